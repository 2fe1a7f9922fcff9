// Stand-in for the host program's core helpers (torneTec.SystemDesk.Core.Helper), written from
// the component's callers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

namespace torneTec.SystemDesk.Core.Helper
{
    /// <summary>Writes data contracts to XML strings and reads them back.</summary>
    public static class DataContractSerializerHelper
    {
        /// <summary>The XML form of <paramref name="value"/> (data contract serialization).</summary>
        public static string Serialize<T>(T value)
        {
            var serializer = new DataContractSerializer(typeof(T));
            var text = new StringBuilder();
            using (var writer = XmlWriter.Create(text, new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true }))
            {
                serializer.WriteObject(writer, value);
            }
            return text.ToString();
        }

        /// <summary>
        /// The value written in <paramref name="xml"/>; the default of <typeparamref name="T"/> for an
        /// empty text or one that is not such a value.
        /// </summary>
        public static T Deserialize<T>(string xml)
        {
            if (string.IsNullOrWhiteSpace(xml))
                return default;
            var serializer = new DataContractSerializer(typeof(T));
            try
            {
                using (var reader = XmlReader.Create(new StringReader(xml)))
                {
                    return (T)serializer.ReadObject(reader);
                }
            }
            catch (Exception e) when (e is SerializationException || e is XmlException || e is InvalidCastException)
            {
                return default;
            }
        }
    }
}

namespace torneTec.SystemDesk.Core.Helper
{
    /// <summary>Adds a value to the list kept under a key of a dictionary of lists, creating the list on first use.</summary>
    public static class DictionaryOfListsExtensions
    {
        public static void Add<TKey, TValue>(this IDictionary<TKey, IList<TValue>> dictionary, TKey key, TValue value)
        {
            if (!dictionary.TryGetValue(key, out IList<TValue> list))
                dictionary[key] = list = new List<TValue>();
            list.Add(value);
        }

        public static void Add<TKey, TValue>(this IDictionary<TKey, List<TValue>> dictionary, TKey key, TValue value)
        {
            if (!dictionary.TryGetValue(key, out List<TValue> list))
                dictionary[key] = list = new List<TValue>();
            list.Add(value);
        }
    }
}
