// Stand-in for the host program's preference manager automation interfaces and exceptions
// (written from the component's callers).
using System;
using System.Text;

namespace torneTec.SystemDesk.Components
{
    /// <summary>A tab of preferences that automation can read, write and call methods on.</summary>
    public interface IPreferenceTab
    {
        string Name { get; }

        string[] Preferences { get; }

        void SetPreference(string name, object value);

        object GetPreference(string name);

        void CallMethod(string name, object[] parameters);

        IPreferenceCollection GetCollection(string name);
    }

    /// <summary>A collection of named elements inside a preference tab.</summary>
    public interface IPreferenceCollection
    {
        IPreferenceCollection ParentCollection { get; }

        string ParentCollectionElementName { get; }

        string Name { get; }

        string[] Preferences { get; }

        string[] Elements { get; }

        void AddElement(string name, object value);

        void RemoveElement(string name);

        void SetPreference(string collectionElement, string preferenceName, object preferenceValue);

        object GetPreference(string collectionElement, string preferenceName);

        void CallMethod(string collectionElement, string methodName, object[] parameters);

        IPreferenceCollection GetCollection(string collectionElement, string collectionName);
    }

    /// <summary>Helpers for preference automation.</summary>
    public static class PreferenceHelper
    {
        /// <summary>
        /// Turns a label text into a preference name: letters and digits only, each word starting
        /// with a capital ("&amp;Use simple names:" becomes "UseSimpleNames").
        /// </summary>
        public static string ConvertToPreferenceName(string text)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;
            var name = new StringBuilder(text.Length);
            bool startOfWord = true;
            foreach (char c in text)
            {
                if (char.IsLetterOrDigit(c))
                {
                    name.Append(startOfWord ? char.ToUpperInvariant(c) : c);
                    startOfWord = false;
                }
                else if (c != '&')
                {
                    startOfWord = true;
                }
            }
            return name.ToString();
        }
    }
}

namespace torneTec.SystemDesk.Components.PreferenceManager.Exceptions
{
    /// <summary>A preference that a tab or collection does not have.</summary>
    public class PropertyNotFoundException : Exception
    {
        public PropertyNotFoundException(string propertyName)
            : base($"Preference '{propertyName}' not found.")
        {
        }

        public PropertyNotFoundException(string collectionName, string collectionElement, string propertyName)
            : base($"Preference '{propertyName}' not found in element '{collectionElement}' of collection '{collectionName}'.")
        {
        }
    }

    /// <summary>A method that a tab or collection does not have.</summary>
    public class MethodNotFoundException : Exception
    {
        public MethodNotFoundException(string methodName)
            : base($"Method '{methodName}' not found.")
        {
        }
    }

    /// <summary>A collection that a tab or collection does not have.</summary>
    public class CollectionNotFoundException : Exception
    {
        public CollectionNotFoundException(string collectionName)
            : base($"Collection '{collectionName}' not found.")
        {
        }
    }

    /// <summary>An element that a collection does not have.</summary>
    public class CollectionElementNotFoundException : Exception
    {
        public CollectionElementNotFoundException(string collectionName, string elementName)
            : base($"Element '{elementName}' not found in collection '{collectionName}'.")
        {
        }
    }
}
