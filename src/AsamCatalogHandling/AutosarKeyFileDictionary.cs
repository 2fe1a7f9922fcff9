namespace torneTec.SystemDesk.Components.AutosarSerializer.AsamCatalogHandling
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Manages a autosar key - file dictionary.
    /// </summary>
    internal class AutosarKeyFileDictionary : IEnumerable<KeyValuePair<AutosarEngineeringKey, List<Uri>>>, ICloneable
    {
        /// <summary>
        /// The dictionary.
        /// </summary>
        private readonly Dictionary<AutosarEngineeringKey, List<Uri>> dictionary;

        /// <summary>
        /// Initializes a new instance of the <see cref="AutosarKeyFileDictionary"/> class.
        /// </summary>
        public AutosarKeyFileDictionary()
        {
            this.dictionary = new Dictionary<AutosarEngineeringKey, List<Uri>>();
        }

        /// <summary>
        /// Gets the <see cref="System.Collections.Generic.List{Uri}" /> with the specified key by index.
        /// </summary>
        /// <value>
        /// The <see cref="System.Collections.Generic.List{Uri}" />.
        /// </value>
        /// <param name="key">The key.</param>
        public List<Uri> this[AutosarEngineeringKey key]
        {
            get
            {
                // A missing key returns null rather than throwing, unlike a plain dictionary
                // indexer.
                this.TryGetValue(key, out var files);
                return files;
            }
        }

        /// <summary>
        /// Adds the specified key file pair.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="keyFilePair">The key file pair.</param>
        public void Add(AutosarEngineeringKey key, Uri keyFilePair)
        {
            // The file list for a key stays free of duplicates; equality is Uri equality, so
            // differently written paths to the same file are both kept.
            if (this.dictionary.TryGetValue(key, out var files))
            {
                if (!files.Contains(keyFilePair))
                {
                    files.Add(keyFilePair);
                }
            }
            else
            {
                files = new List<Uri>()
                {
                    keyFilePair,
                };
                this.dictionary.Add(key, files);
            }
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="result">The result.</param>
        /// <returns>determines whether the <see cref="List{Uri}" /> with the specified key was found</returns>
        public bool TryGetValue(AutosarEngineeringKey key, out List<Uri> result)
        {
            return this.dictionary.TryGetValue(key, out result);
        }

        /// <summary>
        /// Removes the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>determines whether the <see cref="List{Uri}" /> with the specified key was removed</returns>
        public bool Remove(AutosarEngineeringKey key)
        {
            return this.dictionary.Remove(key);
        }

        #region IEnumerable<KeyValuePair<AutosarEngineeringKey,List<Uri>>> Members

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="IEnumerator{T}"/> that can be used to iterate through the collection.
        /// </returns>
        public IEnumerator<KeyValuePair<AutosarEngineeringKey, List<Uri>>> GetEnumerator()
        {
            return this.dictionary.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="IEnumerator"/> object that can be used to iterate through the collection.
        /// </returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.dictionary.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public object Clone()
        {
            var newInstance = new AutosarKeyFileDictionary();
            foreach (var keyEntry in this.dictionary)
            {
                // Lists are copied so the clone can be changed without touching the original's
                // lists; the Uri objects themselves are shared.
                List<Uri> files = new List<Uri>();
                foreach (var file in keyEntry.Value)
                {
                    files.Add(file);
                }

                newInstance.dictionary.Add(keyEntry.Key, files);
            }

            return newInstance;
        }
    }

}
