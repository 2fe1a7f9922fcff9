namespace torneTec.SystemDesk.Components.AutosarSerializer.MasterFileHandling
{
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;
    using torneTec.SystemDesk.Components.AutosarSerializer.AutosarExport;
    using torneTec.SystemDesk.Components.AutosarSerializer.AutosarExport.ExportStructure;
    using torneTec.SystemDesk.Components.AutosarSerializer.Internal;
    using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
    using torneTec.SystemDesk.Core;
    using torneTec.SystemDesk.Core.MessageHelper;
    using torneTec.SystemDesk.Core.Messages;
    using torneTec.SystemDesk.Entities.AUTOSAR403.AutosarTopLevelStructure;
    using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
    using torneTec.SystemDesk.Entities.EntityFoundation;

    /// <summary>
    /// Provides methods normally needed by the AutosarSerializerPart class to write out master files.
    /// </summary>
    internal static class MasterFileWriter
    {
        /// <summary>
        /// Saves the master files. It is not checked whether the elements really belong to the master file. This
        /// must be check by the caller. It is really meant as an internal method to avoid overloading the standard
        /// component part interface. The saving logic needed should really not be outside of the component itself.
        /// </summary>
        /// <param name="files">all files to save</param>
        /// <param name="rootElement">root element</param>
        /// <param name="diagramManager">diagram manager for diagram export</param>
        /// <param name="errContext">error context</param>
        /// <returns>true if everything was fine; false if it can go on writing or should stop at that point</returns>
        internal static bool SaveMasterFiles(IEnumerable<IARFile> files, IAUTOSAR rootElement, IDiagramManager diagramManager, AutosarSerializerPart.ErrorContext errContext)
        {
            bool result = true;

            // get all packages for checking namespaces
            List<IARPackage> allPackages = new List<IARPackage>();
            // The collected package list is filled here but not read again within this method.
            GetAllPackages(rootElement.ArPackages, allPackages);

            foreach (IARFile file in files)
            {
                string fullPath = XmlTools.BuildFilePath(file.Uri.Value);

                ArSchemas schema;
                // Only an existing file whose schema is recognized triggers the overwrite
                // question; a missing file or one with an unrecognized schema is written without
                // asking.
                if (File.Exists(fullPath))
                {
                    // The stream is closed before the writer reopens the same path, so reading the
                    // schema does not hold a lock during the write.
                    using (FileStream fs = new FileStream(fullPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        schema = XmlTools.RecognizeSchema(fs);
                    }
                }
                else
                {
                    schema = ArSchemas.NotDefined;
                }

                if (schema != ArSchemas.NotDefined)
                {
                    // Ask before overwriting
                    string versionstring = XmlTools.SchemaVersionToString(schema);
                    AskMasterFileOverwriteMessage askingCommittment =
                        new AskMasterFileOverwriteMessage(fullPath, versionstring);
                    // The default button is No, so confirming without a deliberate choice leaves
                    // the existing file untouched.
                    DialogResultCode answer = askingCommittment.Submit().SetDefaultButton(DialogResultCode.No).Display().DialogResult;
                    // Any answer other than Yes skips this file and marks the run as not fully
                    // done, but the remaining files are still written.
                    if (answer != DialogResultCode.Yes)
                    {
                        result = false;
                        continue;
                    }
                }
                
                // prepare the export root
                ExportRoot exportRoot = new ExportRoot(rootElement);

                // add all elements to the roots packages
                foreach (IPackageableElement pe in file.ArElementRef)
                {
                    exportRoot.AddElement(pe);
                }

                try
                {
                    // report the writing of the master file
                    new WritingMasterFileMessage(fullPath).Submit();

                    // export diagrams to write in the package vsdx files
                    AutosarExporter.ExportDiagrams(exportRoot, fullPath, diagramManager);

                    // use XmlTextWriter to write out the data
                    using (XmlTextWriter writer = XmlTools.GetDefaultXmlWriter(fullPath))
                    {
                        // Write the opening AUTOSAR tag
                        XmlTools.WriteAutosarStartElement(writer);

                        // Write the package information
                        exportRoot.WriteToXml(writer, SpecialExportMode.None);

                        // End of XML-Tree
                        writer.WriteEndElement();
                    }
                }
                catch (System.Exception e)
                {
                    ((RawMessage)new TraceMessage(DialogFormat.Error, e.ToString())).Submit();

                    // A write failure is reported for this file only; the loop continues with the
                    // next file.
                    SubmittedMessageAdapter errMsg =
                        errContext.SubmitErrorMessage(
                            new MasterFileWriteSingleFileErrorMessage(fullPath, e.Message));

                    errMsg.Display(true);
                    result = false;
                }
                finally
                {
                    // Cleanup runs whether the write succeeded or threw, so diagram export state
                    // is never carried over to the next file.
                    AutosarExporter.ExportDiagramsCleanUp(exportRoot);
                }
            }

            // This message is submitted even when files were skipped or failed; the return value
            // is what tells the caller whether everything was written.
            new WritingMasterFilesFinishedSuccessfullyMessage().Submit();

            return result;
        }

        /// <summary>
        /// Gets all packages recursively.
        /// </summary>
        /// <param name="packages">IARPackage-Collection to examine.</param>
        /// <param name="allPackages">All packages collection.</param>
        private static void GetAllPackages(IEnumerable<IARPackage> packages, List<IARPackage> allPackages)
        {
            foreach (IARPackage package in packages)
            {
                // Contains keeps each package once even if it is reached more than once, but the
                // recursion into its children still runs every time it is reached.
                if (!allPackages.Contains(package))
                {
                    allPackages.Add(package);
                }

                GetAllPackages(package.ArPackages, allPackages);
            }
        }
    }
}
