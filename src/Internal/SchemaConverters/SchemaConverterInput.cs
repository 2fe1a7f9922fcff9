using System;
using System.Xml.Linq;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters
{
    /// <summary>
    /// Schema converter input
    /// </summary>
    internal class SchemaConverterInput 
    {
        /// <summary>
        /// Source file name
        /// </summary>
        public String SourceFile { get; private set; }
        /// <summary>
        /// Target file name
        /// </summary>
        public String TargetFile { get; private set; }
        /// <summary>
        /// Target xml document
        /// </summary>
        public XDocument Document { get; private set; }
                
        /// <summary>
        /// Constructor, with source and target file names
        /// </summary>
        /// <param name="sourceFile">source file name</param>
        /// <param name="targetFile">target file name</param>
        public SchemaConverterInput(string sourceFile, string targetFile)
        {
            // Only the file names are set here; Document stays null for instances made this way.
            SourceFile = sourceFile;
            TargetFile = targetFile;
        }

        /// <summary>
        /// Constructor, with XML document
        /// </summary>
        /// <param name="document">target xml document</param>
        public SchemaConverterInput(XDocument document)
        {
            // Only the document is set here; SourceFile and TargetFile stay null for instances
            // made this way.
            Document = document;
        }
    }
}
