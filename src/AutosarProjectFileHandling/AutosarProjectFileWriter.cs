/*
 * Writes project files to disk one at a time. For each file a dialog is opened and left
 * uncommitted, and the file is made the root's preferred project file. Within that scope its
 * diagrams are exported, ECU configuration custom properties are copied into admin data, and its
 * content is written as an AUTOSAR XML document. Catalog export follows, and then, if needed, an
 * in-place conversion from the default schema to the file's target schema. A failure in one file
 * is logged and displayed but does not stop the rest, and the success flag passed through every
 * call makes the overall result false.
 */
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarExport;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.SupportStructure;
using torneTec.SystemDesk.Components.AutosarSerializer.Internal;
using torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Components.AutosarSerializer.Tools;
using torneTec.SystemDesk.Core.Progress;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling
{
   internal static class AutosarProjectFileWriter
   {
      /// <summary>
      /// Saves <paramref name="files"/> to disk.
      /// </summary>
      internal static bool SaveAutosarProjectFiles(IEnumerable<WrittenAutosarProjectFile> files, IAutosar rootElement, AutosarSerializerPart.ErrorContext errContext)
      {
         // The bar runs from 0 to the file count plus one, and the step starts at 1, so three
         // files report 1, 2 and 3 on a 0 to 4 scale.
         ProgressBarSettings settings = ProgressBarSettings.Create(Properties.Resources.DialogTitleAutosarProjectFileProgress, 0, files.Count() + 1, 1.0d);
         bool success = true;

         using (ProgressBarHelper progress = new ProgressBarHelper(settings))
         {
            double i = 1;

            foreach (WrittenAutosarProjectFile file in files)
            {
               progress.ReportProgress(file.Entity.Uri.Value, i);
               // Each file is written to its temporary path, with catalog paths made relative to
               // the resolved directory; the earlier result is passed in, so a single false
               // carries through to the end.
               success = SaveSingleAutosarProjectFile(success, file,
                  rootElement, errContext,
                  file.TempFilePath, file.ResolvedDirectory, true);
               i++;
            }
         }

         return success;
      }

      /// <summary>
      /// success is the result so far; it is returned unchanged on success, combined with the
      /// conversion result, and set to false if anything throws.
      /// </summary>
      internal static bool SaveSingleAutosarProjectFile(bool success, WrittenAutosarProjectFile file, IAutosar rootElement, AutosarSerializerPart.ErrorContext errContext, string resolvedFilePath, string catalogPathsRelativeToDirectory, bool prepareCopyForDiff = false)
      {
         try
         {
            IAutosarProjectFile afile = file.Entity;
            // The inner scope is disposed first, so the preferred file is restored before the
            // dialog closes.
            using (var dialogContainer = afile.GetProject().OpenDialog())
            using (new TemporarilyPreferredAutosarProjectFile(rootElement, afile))
            {
               // If the dialog isn't committed then at least the custom properties are not saved.
               dialogContainer.CommitDialog = false;

               // Export diagrams
               AutosarExporter.ExportDiagrams(afile.GetMainSplitCompositionSwcs(), resolvedFilePath, false);

               // Custom properties go into admin data before the XML is written so they are
               // serialized with it; the uncommitted dialog discards that change afterwards.
               if (afile.GetMainSplitCarrier() is IEcuConfiguration cfg)
               {
                  cfg.WriteCustomPropertiesToAdminData();
               }

               // Creation of *.arxml file
               using (XmlTextWriter xmlWriter = XmlTools.GetDefaultXmlWriter(resolvedFilePath))
               {
                  XmlTools.WriteAutosarStartElement(xmlWriter);
                  afile.WriteToXml(xmlWriter);
                  // Closes the AUTOSAR root element opened by the helper, after the file's content
                  // has been written inside it.
                  xmlWriter.WriteEndElement();
               }
            }

            // Export IModel instances to catalog
            AutosarExporter.ExportCatalog(afile.GetMainSplitImplementations().ToList(), resolvedFilePath, true, catalogPathsRelativeToDirectory);

            // Perform schema conversion.
            if (file.TargetSchemaVersion != AutosarCapability.GetDefaultSchemaVersion())
            {
               if (prepareCopyForDiff)
               {
                  // Called before the conversion overwrites the file on disk.
                  file.PrepareCopyForDiff(resolvedFilePath);
               }

               success &= AutosarSchemaConverter.ConvertFile(resolvedFilePath, resolvedFilePath, AutosarCapability.GetDefaultSchemaVersion(), file.TargetSchemaVersion, errContext, out SchemaConverterOutput output, true, 
                  // Checking the output file doesn't make sense here.
                  // AutosarSerializerPart does have means to display errors on saving in DomainDialogs, other tooling doesn't.
                  enableValidation: false);

               // The converter output is kept on the file only when a conversion ran.
               file.SetConverterOutput(output);
            }
         }
         catch (Exception ex)
         {
            // The full exception goes to the log, while the user sees only the path and the
            // exception message.
            AutosarSerializerMessages.OnlyLogMessage(ex.ToString()).Submit();
            errContext.SubmitErrorMessage(AutosarSerializerMessages.AutosarProjectFileWriteSingleFileErrorMessage(resolvedFilePath, ex.Message)).Display(true);

            success = false;
         }

         return success;
      }
   }
}
