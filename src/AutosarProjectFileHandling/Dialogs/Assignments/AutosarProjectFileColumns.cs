/*
 * An ordered collection of columns that can also be looked up by PropertyPrefix. Enumeration
 * follows insertion order through the list, while TryGetValue uses the dictionary.
 */
using System.Collections;
using System.Collections.Generic;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Dialogs.Assignments
{
    internal class AutosarProjectFileColumns : IEnumerable<AutosarProjectFileColumn>
    {
        private List<AutosarProjectFileColumn> autosarProjectFileColumns;
        /// <summary>
        /// The keys are PropertyPrefix values, so each prefix must be unique and non-null:
        /// Dictionary.Add throws on a duplicate or null key, and the constructor then fails.
        /// </summary>
        private Dictionary<string, AutosarProjectFileColumn> mapping;

        public AutosarProjectFileColumns(IEnumerable<AutosarProjectFileColumn> columns)
        {
            this.autosarProjectFileColumns = new List<AutosarProjectFileColumn>();
            this.mapping = new Dictionary<string, AutosarProjectFileColumn>();

            foreach (var column in columns)
            {
                this.Add(column);
            }
        }

        private void Add(AutosarProjectFileColumn c)
        {
            this.autosarProjectFileColumns.Add(c);
            this.mapping.Add(c.PropertyPrefix, c);
        }

        /// <summary>
        /// Returns false and a null column for an unknown prefix.
        /// </summary>
        public bool TryGetValue(string propertyPrefix, out AutosarProjectFileColumn value)
        {
            return this.mapping.TryGetValue(propertyPrefix, out value);
        }

        public IEnumerator<AutosarProjectFileColumn> GetEnumerator()
        {
            return ((IEnumerable<AutosarProjectFileColumn>)this.autosarProjectFileColumns).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
