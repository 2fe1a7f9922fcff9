/*
 * Re-reads either the ports or the internal behaviors of an existing component from an AUTOSAR XML
 * file. The owner type is checked first. The single file is then opened through AutosarImporter
 * and its schema recognized, validated and converted. The file is loaded as an XDocument, and the
 * component entry is located by its package path, short name and the XML tag derived from its
 * runtime type. That entry alone is written to a memory stream and handed as an XmlReader to the
 * owner's own read method, inside the scope opened by DelayTargetResolve. The file streams are
 * closed in a finally block whether the update succeeds, returns early or throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarImport;
using torneTec.SystemDesk.Components.AutosarSerializer.Internal;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.Components.AutosarSerializer.SchemaUtils;
using torneTec.SystemDesk.Entities.AUTOSAR403.AutosarTopLevelStructure;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Behavior;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Implementation;

namespace torneTec.SystemDesk.Components.AutosarSerializer.SpecialImportExport
{
    internal class ElementUpdater
    {
        /// <summary>
        /// Import the given part and replace the existing element.
        /// </summary>
        public static bool UpdateElements(string filePath, IPackageableElement elementOwner, UpdateType updateType, IAUTOSAR autosarRoot, AutosarSerializerPart autosarSerializer, AutosarSerializerPart.ErrorContext errContext)
        {
            // check owner type
            if (updateType == UpdateType.InternalBehaviors && !(elementOwner is IAtomicSwComponentType))
            {
                // Checked before any file is opened, so a wrong owner type fails without streams
                // to clean up.
                throw new ArgumentException("To update " + updateType + " the passed object must be of type IAtomicSwComponentType.", "elementOwner");
            }

            if (updateType == UpdateType.Ports && !(elementOwner is ISwComponentType))
            {
                throw new ArgumentException("To update " + updateType + " the passed object must be of type ISwComponentType.", "elementOwner");
            }

            // create internal temporary stream
            List<FileStream> importFileResults = new List<FileStream>();

            // Every return and exception below passes through the finally block, which closes the
            // streams that CreateFileStreams added to the list.
            try
            {
                // load stream to memory
                AutosarImporter.CreateFileStreams(new[] { filePath }, importFileResults);

                // On failure the method returns false without reading the document.
                bool success = AutosarImporter.RecognizeValidateConvertSchema(importFileResults, errContext);
                if (!success)
                {
                    return false;
                }

                // Index 0 is used because exactly one path was passed in.
                XDocument xDocument = XDocument.Load(importFileResults[0]);
                // The only accepted tag is the one for the owner's runtime type, so a same-named
                // entry of another kind is skipped.
                string xmlTypeString = XmlTools.TypeToXmlTypeString(elementOwner.GetType());

                XElement xmlElement;
                bool found = AutosarXmlSearcher.TryFindElement(xDocument, elementOwner, out xmlElement, new[] { xmlTypeString });
                if (!found)
                {
                    // Reports the owner's path, the expected tag and the stream's file name, then
                    // returns false with no model change.
                    errContext.SubmitErrorMessage(new ElementNotFoundInFileMessage(elementOwner.AUTOSARPathName, xmlTypeString, importFileResults[0].Name)).Display(true);
                    return false;
                }

                // load xml into memory
                using (MemoryStream ms = new MemoryStream())
                {
                    // Saving the entry on its own makes it the root of the reader's input; the
                    // Seek rewinds the stream so reading starts at the beginning.
                    xmlElement.Save(ms);
                    ms.Seek(0, SeekOrigin.Begin);

                    // import element          
                    using (XmlReader xmlReader = XmlTools.GetDefaultXmlReader(ms))
                    {
                        // Positions the reader on the entry's start tag, past the XML declaration.
                        xmlReader.MoveToContent();

                        // Both branches run inside this scope, including ImportImplementations, so
                        // all of them finish before the scope is disposed.
                        using (autosarRoot.DelayTargetResolve())
                        {
                            // do the update
                            switch (updateType)
                            {
                                case UpdateType.InternalBehaviors:
                                    UpdateInternalBehaviors((IAtomicSwComponentType)elementOwner, xmlReader);
                                    // Reuses the already converted streams for the implementation
                                    // import.
                                    ImplementationImporter.ImportImplementations((IAtomicSwComponentType)elementOwner, autosarRoot, importFileResults, autosarSerializer);
                                    break;

                                case UpdateType.Ports:
                                    UpdatePorts((ISwComponentType)elementOwner, xmlReader);
                                    break;

                                default:
                                    // Reached only for values outside the two defined UpdateType
                                    // members.
                                    throw new ArgumentOutOfRangeException("updateType");
                            }
                        }
                    } // dispose(xmlReader)
                }

                // successful completion message
                (new ImportFinishedSuccessfullyMessage()).Submit();
            }
            finally
            {
                // Runs on every exit path, including the early false returns.
                AutosarImporter.CloseFileStreamsSafely(importFileResults);
            }
            // Returned only after the update finished and the success message was submitted.
            return true;
        }




        /// <summary>
        /// Delegates entirely to the component's own reader method, which receives the reader
        /// already positioned on the entry.
        /// </summary>
        private static void UpdatePorts(ISwComponentType portOwner, XmlReader reader)
        {
            portOwner.ReadPortsFromXml(reader);
        }





        /// <summary>
        /// Delegates to the component's internal-behavior reader on the same reader position.
        /// </summary>
        private static void UpdateInternalBehaviors(IAtomicSwComponentType ibOwner, XmlReader reader)
        {
            ibOwner.ReadInternalBehaviorsFromXml(reader);
        }
    }
}
