/*
 * Reads AUTOSAR project files into an existing model root. An import structure is built from each
 * file's stream and paired with its file entity. All files are then read in one undo transaction,
 * with bulk import active and with target resolution and unique-name creation held back until
 * every file is read. A background thread reports progress from an element index shared through
 * ImportState, and on failure that same index names the element being read. After the transaction
 * each file's diagrams and catalog are imported, and an ECU configuration root gets its custom
 * properties back from admin data. Schema recognition and validation is a separate check that
 * reports unsupported or invalid files through the error context.
 */
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarExport;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarImport;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarImport.ImportStructure;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.SupportStructure;
using torneTec.SystemDesk.Components.AutosarSerializer.Internal;
using torneTec.SystemDesk.Components.AutosarSerializer.Internal.Exceptions;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.Components.AutosarSerializer.Tools;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Progress;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.AdminData;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.ECUCDescriptionTemplate;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Schema;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling
{
   internal static class AutosarProjectFileReader
   {
      #region Load Autosar Project Files

      /// <summary>
      /// Extracts nodes from raw xml documents and finally load them into the Entity Tree
      /// </summary>
      /// <returns>returns true if no exception has occurred</returns>
      public static bool LoadAutosarProjectFiles(List<ReadAutosarProjectFile> files, IAutosar rootElement, AutosarSerializerPart.ErrorContext errContext)
      {
         //Initialize helper structure
         List<ImportRoot> importRoots = AutosarImporter.CreateImportStructure(files.Select(file => file.FileStream), rootElement, false, null);

         // Roots and files are matched by position, which relies on CreateImportStructure
         // returning one root per stream in the order the streams were given.
         for (int i = 0; i < importRoots.Count; i++)
         {
            importRoots[i].AutosarProjectFile = files[i].Entity;
         }

         // The progress total is the highest node index of the last root, which assumes indices
         // keep rising across roots; with no files, Last throws before anything is imported.
         ImportState state = new ImportState(importRoots.Last().ImportNodes.Max(node => node.Index));

         // Filled from the read result and reported in the final success message.
         uint added = 0;
         uint updated = 0;
         uint removed = 0;

         //Load all AutosarProjectFiles into the tree in a single undo transaction.
         using (UserTransactionManager.CreateTransaction("LoadAutosarProjectFiles(AutosarSerializer)", Resources.ProgressDialogCaptionReadingAutosarProjectFiles))
         using (ProgressBarHelper progress = new ProgressBarHelper(ProgressBarSettings.Create(Resources.ProgressDialogCaptionReadingAutosarProjectFiles, 0, 100, 1.0d)))
         {
            // Progress runs on a 0 to 100 scale: 25 before reading, 93 and 96 after it, and 97
            // before diagrams and catalogs.
            progress.ReportProgress(25);

            try
            {
               // Begin is paired with End in the finally block, so bulk mode ends even when
               // reading throws.
               BulkImport.Begin();

               //No targets will be resolved until all files are loaded. This should save much time for files loaded at the same time because they probably have many references to each other.
               //If a file is loaded after all other files are present this doesn't have an effect.
               using (rootElement.GetProject().DelayTargetResolve())
               using (ElementNameHelper.DelayUniqueNameCreation())
               {
                  // Both delay scopes are still open here, so the resolving-references step is
                  // reported just before they are disposed.
                  ReadAutosarProjectFilesResult result = ImportAutosarProjectFiles(rootElement, state, files, importRoots, progress);
                  added = result.AddedElementCount;
                  updated = result.UpdatedElementCount;
                  removed = result.RemovedElementCount;

                  //resolve references
                  progress.ReportProgress(Resources.ProgressDialogTextResolvingReferences, 93);
               }

               progress.ReportProgress(Resources.ProgressDialogTextProcessing, 96);
            }
            finally
            {
               BulkImport.End();
            }
            // Reported after bulk mode has ended, just before diagrams and catalogs are imported
            // outside the transaction.
            progress.ReportProgress(Resources.ProgressDialogTextDiagramsAndEngineeringObjects, 97);
         }

         //Import the diagrams and catalogs of each file.
         foreach (ReadAutosarProjectFile file in files)
         {
            IAutosarProjectFile afile = file.Entity;
            string fullPath = file.ResolvedFilePath;

            // Diagram files are looked up relative to the directory of the file's resolved path.
            DiagramImporter diagramImporter = new DiagramImporter(Path.GetDirectoryName(fullPath));

            foreach (ICompositionSwComponentType component in afile.GetMainSplitCompositionSwcs())
            {
               diagramImporter.ImportDiagrams(component);
            }

            // The catalog sits next to the project file under its full name plus a suffix, for
            // example "model/a.arxml" gives "model/a.arxml.ctlg".
            string catalogPath = fullPath + ".ctlg";

            List<DomainModel.AUTOSAR.CommonStructure.Implementation.IImplementation> implementations = afile.GetMainSplitImplementations().ToList();
            AutosarImporter.ImportCatalog(catalogPath, implementations);
         }

         // Moves custom properties out of admin data after reading; the writer puts them back into
         // admin data before saving.
         if (rootElement is IEcuConfiguration cfg)
         {
            cfg.ReadAndRemoveCustomPropertiesFromAdminData(true, true);
         }

         AutosarSerializerMessages.ReadingAutosarProjectFilesFinishedSuccessfullyMessage(added.ToString(), updated.ToString(), removed.ToString()).Submit();
         // Errors leave as exceptions, so the method returns true whenever it returns at all.
         return true;
      }

      /// <summary>
      /// Starts the progress thread, reads all files through the model root, and turns a
      /// file-specific failure into an exception that carries the file's original path and element
      /// path.
      /// </summary>
      internal static ReadAutosarProjectFilesResult ImportAutosarProjectFiles(IAutosar autosar, ImportState state, List<ReadAutosarProjectFile> files, List<ImportRoot> importRoots, ProgressBarHelper progress)
      {
         // The returned thread polls the shared state and keeps running until state.Active is
         // cleared in the finally block.
         Thread updateProgress = AutosarImporter.ReportIndexBasedProgress(state, progress);

         try
         {
            ReadAutosarProjectFilesInput input = new ReadAutosarProjectFilesInput(importRoots.Select(r => new AutosarProjectFileXElementPair(r.AutosarProjectFile, r.RawElement)).ToArray(),
               GetStartReadingCallback(files), GetFinishedReadingCallback(files));

            // Index is passed by reference, so the reader advances it in place; the progress
            // thread and the catch block both see the latest value.
            return autosar.ReadAutosarProjectFiles(ref state.Index, input);
         }
         catch (ExceptionWithAutosarProjectFile e)
         {
            // Index has already moved past the element being read, so the failing element is the
            // one before it: an Index of 42 points to the node with Index 41.
            uint elementIndex = state.Index - 1;

            ImportRoot importRoot = importRoots.FirstOrDefault(r => r.AutosarProjectFile == e.AutosarProjectFile);

            // A file that is not among the import roots cannot be mapped to a path, so the
            // original exception is rethrown unchanged.
            if (importRoot == null)
            {
               throw;
            }

            // Falls back to "unknown" when no node in that root carries the computed index.
            string path = importRoot.ImportNodes.FirstOrDefault(n => n.Index == elementIndex)?.AutosarPath ?? "unknown";

            throw new ExceptionWithElementInformationException(importRoot.OriginalPath, path, e);
         }
         finally
         {
            // Clearing Active lets the progress thread finish; Join waits at most 750 ms, so a
            // slow thread cannot hold up the return or the exception.
            state.Active = false;
            updateProgress.Join(750);
         }
      }

      private static ReadAutosarProjectFilesInput.StartReadingAutosarProjectFile GetStartReadingCallback(IEnumerable<ReadAutosarProjectFile> files)
      {
         return autosarProjectFile =>
         {
            // Single throws if no file, or more than one file, has this entity.
            ReadAutosarProjectFile fileStreamFile = files.Single(rmf => rmf.Entity == autosarProjectFile);

            AutosarSerializerMessages.OnlyLogMessage(string.Format(Resources.TraceMessageStartingImport, fileStreamFile.FileStream.Name, fileStreamFile.FileStream.OriginalPath)).Submit();
         };
      }

      private static ReadAutosarProjectFilesInput.FinishedReadingAutosarProjectFile GetFinishedReadingCallback(IEnumerable<ReadAutosarProjectFile> files)
      {
         return autosarProjectFile =>
         {
            ReadAutosarProjectFile fileStreamFile = files.Single(rmf => rmf.Entity == autosarProjectFile);

            // Output conversion messages even if the import failed.
            using (MiscTools.UseAsContext(AutosarSerializerMessages.FinishedReadingAutosarProjectFileMessage(fileStreamFile.ResolvedFilePath).Submit()))
            {
               // Submitting inside the finished-message context groups the conversion messages
               // under it.
               fileStreamFile.SubmitConversionMessages();
            }
         };
      }

      #endregion

      #region Test AutosarProjectFile

      /// <summary>
      /// Tests whether the Autosar version of the given file stream is supported
      /// </summary>
      /// <param name="fileStream">file stream with Autosar schema file</param>
      /// <param name="errContext">The compile error list to be used.</param>
      /// <param name="displayMessages">if <see langword="true"/>, generated messages will be displayed</param>
      /// <param name="detectedAutosarVersion">returns the detected Autosar version</param>
      /// <returns>returns if the given file stream has a supported Autosar version</returns>
      public static bool RecognizeSchemaAndValidate(ImportFileStream fileStream, AutosarSerializerPart.ErrorContext errContext, bool displayMessages, out ArSchemas detectedAutosarVersion)
      {
         ArSchemas schema = AutosarSchemaProvider.RecognizeSchema(fileStream, true);
         // The detected schema is handed back even when it turns out to be unsupported.
         detectedAutosarVersion = schema;

         // The version is checked before validation; each failure submits an error, shows it only
         // when displayMessages is true, and returns false.
         if (!AutosarCapability.GetSupportedAutosarProjectFileSchemas().Contains(schema))
         {
            var m = errContext.SubmitErrorMessage(AutosarSerializerMessages.UnsupportedAutosarProjectFileSchemaVersionForReadingMessage(AutosarSchemaProvider.SchemaVersionToString(schema), fileStream.Name));

            if (displayMessages)
            {
               m.Display();
            }

            return false;
         }

         if (!SchemaValidation.TryValidateSchema(fileStream, schema, true))
         {
            var m = errContext.SubmitErrorMessage(AutosarSerializerMessages.AutosarProjectFileReadErrorNoDetailMessage());

            if (displayMessages)
            {
               m.Display();
            }

            return false;
         }

         return true;
      }

      #endregion
   }
}
