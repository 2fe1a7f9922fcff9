// Stand-in for the host program's schema provider (torneTec.SystemDesk.Core): it recognizes a
// file's AUTOSAR schema from its root element (namespace and schemaLocation) and hands out the
// schema definitions to validate against. The real AUTOSAR schemas are the host's; each schema
// here is the plainest working one: it accepts an AUTOSAR document in its version's namespace and
// rejects one of another namespace or root.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using torneTec.SystemDesk.DomainModel.EntityFoundation;

namespace torneTec.SystemDesk.Core
{
    /// <summary>Recognizes AUTOSAR schema versions and provides their schema definitions.</summary>
    public static class AutosarSchemaProvider
    {
        /// <summary>The namespace of every AUTOSAR 4.x schema version.</summary>
        public const string Autosar4Namespace = "http://autosar.org/schema/r4.0";

        /// <summary>Each version with the schema file its documents name in their schemaLocation.</summary>
        private static readonly Dictionary<ArSchemas, string> SchemaFiles = new Dictionary<ArSchemas, string>
        {
            { ArSchemas.AR_402, "AUTOSAR_4-0-2.xsd" },
            { ArSchemas.AR_403, "AUTOSAR_4-0-3.xsd" },
            { ArSchemas.AR_411, "AUTOSAR_4-1-1.xsd" },
            { ArSchemas.AR_412, "AUTOSAR_4-1-2.xsd" },
            { ArSchemas.AR_413, "AUTOSAR_4-1-3.xsd" },
            { ArSchemas.AR_421, "AUTOSAR_4-2-1.xsd" },
            { ArSchemas.AR_422, "AUTOSAR_4-2-2.xsd" },
            { ArSchemas.AR_430, "AUTOSAR_4-3-0.xsd" },
            { ArSchemas.AR_431, "AUTOSAR_00044.xsd" },
            { ArSchemas.AR_440, "AUTOSAR_00046.xsd" },
            { ArSchemas.AR_00047, "AUTOSAR_00047.xsd" },
            { ArSchemas.AR_00048, "AUTOSAR_00048.xsd" },
            { ArSchemas.AR_00049, "AUTOSAR_00049.xsd" },
            { ArSchemas.AR_00050, "AUTOSAR_00050.xsd" },
            { ArSchemas.AR_00051, "AUTOSAR_00051.xsd" },
            { ArSchemas.AR_00052, "AUTOSAR_00052.xsd" },
        };

        /// <summary>
        /// Reads the root element of the stream and returns its schema version; the stream is set
        /// back to its start. A document that names no known version gives Unknown, or ArSchemaNone
        /// when noneIfUnrecognized is set.
        /// </summary>
        public static ArSchemas RecognizeSchema(FileStream fileStream, bool submitMessages = false, bool noneIfUnrecognized = false)
        {
            ArSchemas result = ArSchemas.Unknown;
            long position = fileStream.Position;
            try
            {
                fileStream.Position = 0;
                var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, CloseInput = false };
                using (XmlReader reader = XmlReader.Create(fileStream, settings))
                {
                    if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "AUTOSAR")
                        result = Recognize(reader.NamespaceURI, reader.GetAttribute("schemaLocation", XmlSchema.InstanceNamespace));
                }
            }
            catch (XmlException)
            {
                result = ArSchemas.Unknown;
            }
            finally
            {
                fileStream.Position = position;
            }

            if (result == ArSchemas.Unknown && noneIfUnrecognized)
                return ArSchemas.ArSchemaNone;
            return result;
        }

        private static ArSchemas Recognize(string namespaceUri, string schemaLocation)
        {
            if (namespaceUri.StartsWith("http://autosar.org/3", StringComparison.Ordinal))
                return ArSchemas.ArSchemas30;
            if (namespaceUri != Autosar4Namespace)
                return ArSchemas.Unknown;

            string file = schemaLocation?.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).LastOrDefault();
            if (file == null)
                return ArSchemas.Unknown;
            file = Path.GetFileName(file);
            foreach (var entry in SchemaFiles)
            {
                if (string.Equals(entry.Value, file, StringComparison.OrdinalIgnoreCase))
                    return entry.Key;
            }
            return ArSchemas.Unknown;
        }

        /// <summary>The schema set that documents of the version validate against.</summary>
        public static XmlSchemaSet GetSchemaDefinition(ArSchemas schema)
        {
            if (schema == ArSchemas.ArSchemas30)
                throw new ArgumentException("No schema definition for " + schema, nameof(schema));
            if (!SchemaFiles.ContainsKey(schema) && schema != ArSchemas.Autosar403420 && schema != ArSchemas.ArSchemas40)
                throw new ArgumentException("No schema definition for " + schema, nameof(schema));
            return CreateSchemaSet(Autosar4Namespace);
        }

        /// <summary>The schema set of the newest version, which the files cleaned of removed elements validate against.</summary>
        public static XmlSchemaSet GetRemovedSchemaDefinition() => GetSchemaDefinition(ArSchemasInfo.Current);

        private static XmlSchemaSet CreateSchemaSet(string targetNamespace)
        {
            string text =
                "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='" + targetNamespace + "' elementFormDefault='qualified'>" +
                "<xs:element name='AUTOSAR'><xs:complexType>" +
                "<xs:sequence><xs:any namespace='##targetNamespace' processContents='skip' minOccurs='0' maxOccurs='unbounded'/></xs:sequence>" +
                "<xs:anyAttribute namespace='##any' processContents='skip'/>" +
                "</xs:complexType></xs:element></xs:schema>";
            var set = new XmlSchemaSet();
            using (var reader = XmlReader.Create(new StringReader(text)))
                set.Add(targetNamespace, reader);
            set.Compile();
            return set;
        }

        /// <summary>The version's name for a user, e.g. "AUTOSAR 4.2.2" or "AUTOSAR 00047".</summary>
        public static string SchemaVersionToString(ArSchemas schema)
        {
            string shortString = SchemaVersionToShortString(schema);
            return SchemaFiles.ContainsKey(schema) ? "AUTOSAR " + shortString : shortString;
        }

        /// <summary>The version's short name, e.g. "4.2.2" or "00047".</summary>
        public static string SchemaVersionToShortString(ArSchemas schema)
        {
            if (!SchemaFiles.TryGetValue(schema, out string file))
                return schema.ToString();
            return file.Substring("AUTOSAR_".Length, file.Length - "AUTOSAR_".Length - ".xsd".Length).Replace('-', '.');
        }

        /// <summary>Parses a name given by SchemaVersionToString or SchemaVersionToShortString, or an enum name; else Unknown.</summary>
        public static ArSchemas StringToSchemaVersion(string schemaString)
        {
            if (string.IsNullOrWhiteSpace(schemaString))
                return ArSchemas.Unknown;
            string text = schemaString.Trim();
            foreach (var schema in SchemaFiles.Keys)
            {
                if (string.Equals(text, SchemaVersionToString(schema), StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(text, SchemaVersionToShortString(schema), StringComparison.OrdinalIgnoreCase))
                    return schema;
            }
            return Enum.TryParse(text, true, out ArSchemas parsed) && Enum.IsDefined(typeof(ArSchemas), parsed) ? parsed : ArSchemas.Unknown;
        }
    }
}
