/*
 * Parses "file:path" selection strings into value pairs that also carry a wildcard flag. Because
 * this is a struct, the HashSet compares all three properties by value, so duplicate strings
 * collapse into one entry.
 */
using System.Collections.Generic;
using System.Linq;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarImport
{
    public struct ElementSelection
    {
        public string FileName { get; private set; }
        public string AutosarPath { get; private set; }
        public bool HasWildcard { get; private set; }

        /// <summary>
        /// A selection of the element with the given path in the given file.
        /// </summary>
        public ElementSelection(string fileName, string autosarPath) : this()
        {
            FileName = fileName;
            AutosarPath = autosarPath;
        }

        public static ElementSelection FromString(string str)
        {
            var result = new ElementSelection();

            // Splitting at the last colon keeps colons in the file part, e.g. "C:\m.arxml:/Pkg/E"
            // gives the file "C:\m.arxml" and the path "/Pkg/E"; without a colon FileName stays
            // null.
            int lastColon = str.LastIndexOf(':');
            if (lastColon == -1)
            {
                result.AutosarPath = str;
            }
            else
            {
                result.FileName = str.Substring(0, lastColon);
                result.AutosarPath = str.Substring(lastColon + 1);
            }

            // Only FromString sets this flag; the constructor leaves it false.
            result.HasWildcard = result.AutosarPath.Contains("*") || result.AutosarPath.Contains("?");
            return result;
        }

        /// <summary>
        /// Null and empty strings are skipped before parsing.
        /// </summary>
        public static ISet<ElementSelection> FromStringArray(string[] arr) => new HashSet<ElementSelection>(from s in arr where !string.IsNullOrEmpty(s) select FromString(s));

        public override string ToString() => FileName == null ? AutosarPath : FileName + ":" + AutosarPath;
    }
}
