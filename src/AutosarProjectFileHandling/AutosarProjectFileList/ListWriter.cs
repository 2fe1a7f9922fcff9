/*
 * Builds an XML list of the project's non-default AUTOSAR project files and saves it to disk.
 * Files attached to the project itself go under one Project element, and each ECU configuration's
 * files go under its own EcuConfiguration element. Every file path is written relative to the list
 * file's folder. After saving, Write stores the list location in the project and offers to save
 * all project files. Write must run before the private helpers, because they read
 * resolvedListPath, which Write assigns.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Core.Services;
using torneTec.SystemDesk.DomainModel.AUTOSAR;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.Components.AutosarSerializer.Tools;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.AutosarProjectFileList
{
    internal class ListWriter
    {
        private readonly IProject project;
        private readonly string listPath;
        private readonly ReadOnlyFileHandling readOnlyFileHandling;
        /// <summary>
        /// When true, the follow-up save of all project files uses RequestConfirmation.Never
        /// instead of RequestConfirmation.IfIssuesExisting.
        /// </summary>
        private readonly bool fromAutomation;
        /// <summary>
        /// Null until Write resolves it; GetAutosarProjectFileElement relies on it being set first.
        /// </summary>
        private string resolvedListPath;

        public ListWriter(IProject project, string listPath, ReadOnlyFileHandling readOnlyFileHandling, bool fromAutomation)
        {
            this.project = project;
            this.listPath = listPath;
            this.readOnlyFileHandling = readOnlyFileHandling;
            this.fromAutomation = fromAutomation;
        }

        public void Write()
        {
            // Resolved before any elements are built, since every AutosarProjectFile entry is made
            // relative to this path.
            resolvedListPath = FileTools.BuildFilePath(listPath,project);
            // EcuConfiguration elements below are distinguished only by their Name attribute, and
            // this check runs before any output is built.
            Helper.CheckEcuConfigurationNameUniqueness(project);

            XDocument xDoc = new XDocument();
            XElement root = new XElement("AutosarProjectFileList");
            xDoc.Add(root);
            // The resulting shape is an AutosarProjectFileList root with Version 2.0, one Project
            // child, then one EcuConfiguration child per configuration, each holding
            // AutosarProjectFile entries.
            root.Add(new XAttribute("Version", "2.0"));
            XElement projectElement = new XElement("Project");
            root.Add(projectElement);
            AddAutosarProjectFileElements(projectElement, this.project.RootAUTOSAR.Value.AutosarProjectFiles);
            foreach (var ecuConfiguration in this.project.EcuConfigurations)
            {
                var ecuConfigurationRoot = new XElement("EcuConfiguration");
                ecuConfigurationRoot.Add(new XAttribute("Name", ecuConfiguration.Name.Value));
                root.Add(ecuConfigurationRoot);
                AddAutosarProjectFileElements(ecuConfigurationRoot, ecuConfiguration.AutosarProjectFiles);
            }

            string listFilePath = resolvedListPath;
            FileHelper.ValidatePath(listFilePath);
            FileInfo listFile = new FileInfo(listFilePath);
            if (listFile.Exists)
            {
                // If the user declines, a cancel message is submitted and Write returns early, so
                // no file is saved, the project's stored list path is unchanged and no later
                // prompt or warning runs.
                if (!ServiceProvider.TryGetService<IMessageInteractionService>().AskOverwriteFile(listFile.FullName, DialogResultCode.Yes))
                {
                    AutosarSerializerMessages.UserCanceledAutosarProjectFileListWritingMessage().Submit();
                    return;
                }
                // The read-only flag is cleared so the Save call can overwrite the file, and the
                // change is reported as an info message.
                if (listFile.IsReadOnly)
                {
                    listFile.IsReadOnly = false;
                    AutosarSerializerMessages.RemovedReadOnlyFlagInfoMessage(listFile.FullName).Submit();
                }
            }
            xDoc.Save(listFilePath);
            using (UserTransactionManager.CreateTransaction("RememberLastUsedAutosarProjectListFile(AutosarSerializer)", string.Empty))
            {
                // The stored path is relative to the project, unlike the entries inside the list,
                // which are relative to the list's folder.
                string relativeListPath = FileTools.MakePathRelativeToProject(this.project, listFilePath);
                this.project.AutosarProjectFileListPath.Set(relativeListPath);
            }
            // The question defaults to No, so all project files are saved only on an explicit Yes.
            if (AutosarSerializerMessages.WriteAllAutosarProjectFilesAfterListSavedQuestionMessage().Submit()
                    .SetDefaultButton(DialogResultCode.No)
                    .Display().DialogResult == DialogResultCode.Yes)
            {
                var autosarSerializer = (AutosarSerializerPart)AutosarSerializerComponentAccess.AutosarSerializer;
                autosarSerializer.SaveAutosarProjectFiles(this.project.GetAllAutosarProjectFiles(), this.readOnlyFileHandling, this.fromAutomation ? RequestConfirmation.Never : RequestConfirmation.IfIssuesExisting);
            }
            // Submitted whether or not the user chose to save the project files.
            AutosarSerializerComponentAccess.AutosarSerializer.SubmitUnassignedElementsWarning();
        }

        private void AddAutosarProjectFileElements(XElement autosarProjectFileRootElement, IEnumerable<IAutosarProjectFile> autosarProjectFileDescriptor)
        {
            foreach (IAutosarProjectFile autosarProjectFile in autosarProjectFileDescriptor)
            {
                // Default files are left out of the list entirely.
                if (!autosarProjectFile.IsDefaultFile)
                {
                    XElement autosarFileElement = GetAutosarProjectFileElement(autosarProjectFile);
                    autosarProjectFileRootElement.Add(autosarFileElement);
                }
            }
        }

        private XElement GetAutosarProjectFileElement(IAutosarProjectFile autosarProjectFile)
        {
            // The stored Uri is first resolved against the project, then re-expressed relative to
            // the list's folder.
            string autosarProjectFilePath = FileTools.BuildFilePath(autosarProjectFile.Uri.Value, project);
            return new XElement("AutosarProjectFile", MakePathRelativeToList(resolvedListPath, autosarProjectFilePath));
        }

        private static string MakePathRelativeToList(string listPath, string filePath)
        {
            string makeRelativePath = FileHelper.ConvertToRelativePath(Path.GetDirectoryName(listPath), filePath);
            // If the converted path equals the input (compared case-insensitively), the conversion
            // is treated as having failed; a warning is submitted, but the unchanged path is still
            // returned and written.
            if (string.Equals(makeRelativePath, filePath, System.StringComparison.InvariantCultureIgnoreCase))
            {
                AutosarSerializerMessages.CouldNotMakePathRelativeWarningMessage(filePath).Submit();
            }
            return makeRelativePath;
        }
    }
}
