namespace torneTec.SystemDesk.Components.AutosarSerializer.AsamCatalogHandling
{
#pragma warning disable S4457, HAA0302 // Parameter validation in "async"/"await" methods should be wrapped, creation of string is necessary.
    using System;
    using System.IO;
    using System.Xml;

    /// <summary>
    /// Ignores namespace.
    /// </summary>
    internal class NamespaceIgnorantXmlTextReader : XmlTextReader
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NamespaceIgnorantXmlTextReader"/> class.
        /// </summary>
        /// <param name="reader">The reader.</param>
        public NamespaceIgnorantXmlTextReader(TextReader reader)
            : base(reader)
        {
            // Disabling the resolver stops the reader from fetching external DTDs or entities
            // while parsing.
            this.XmlResolver = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NamespaceIgnorantXmlTextReader"/> class.
        /// </summary>
        /// <param name="stream">The stream.</param>
        public NamespaceIgnorantXmlTextReader(Stream stream)
            : base(stream)
        {
            this.XmlResolver = null;
        }

        /// <summary>
        /// Gets the namespace URI (as defined in the W3C Namespace specification) of the node on which the reader is positioned.
        /// </summary>
        public override string NamespaceURI
        {
            // Every node reports an empty namespace, so catalogs of any schema namespace
            // deserialize against the same unqualified model.
            get { return string.Empty; }
        }

        /// <summary>
        /// Extracts the namespace.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <returns>returns the namsepace</returns>
        public static string ExtractNamespace(string filename)
        {
            // Any load failure, including a missing file or malformed XML, yields an empty string
            // instead of an exception.
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(filename);
                return xmlDoc.DocumentElement!.NamespaceURI;
            }
            catch (Exception)
            {
                // exceptions are expected here and are deliberately not logged
                return string.Empty;
            }
        }
    }
#pragma warning restore S4457, HAA0302
}
