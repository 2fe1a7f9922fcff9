/*
 * Gives temporary access to AUTOSAR data imported from files into a scratch AUTOSAR root of the
 * active project. The constructor opens a dialog on the project and adds the temporary root, but
 * the import itself runs only on the first read of AutosarElement, through a Lazy. Dispose deletes
 * the temporary root and closes the dialog without committing it. The generic subclass looks up
 * one element by path in the imported data and checks its type.
 */
using System;
using torneTec.SystemDesk.Components.AutosarSerializer.Exceptions;
using torneTec.SystemDesk.Components.AutosarSerializer.Tools;
using static torneTec.SystemDesk.Components.ProjectManagerComponentAccess;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using TemporaryAUTOSARStructure.TemporaryArToplevelStructureClasses;

namespace torneTec.SystemDesk.Components.AutosarSerializer.TemporaryDomainModelAccess
{
    internal class TemporaryDomainModelAccessByImport : ITemporaryDomainModelAccess
    {
        private readonly IDialogContainer dialogContainer;
        private readonly IAutosar tempAutosar;
        private readonly Lazy<IAutosar> lazyImport;

        protected IImportSettings ImportSettings { get; }

        public TemporaryDomainModelAccessByImport(IImportSettings settings)
        {
            ImportSettings = settings;
            var project = ProjectManager.ActiveProject;
            dialogContainer = project.OpenDialog();
            tempAutosar = project.TempAUTOSARs.AddNew(false);
            // Deferring the import means an instance created and disposed without reading
            // AutosarElement never runs the serializer; the Lazy also caches the root, or the
            // exception if the import failed.
            lazyImport = new Lazy<IAutosar>(ImportAutosarData);
        }

        private IAutosar ImportAutosarData()
        {
            // Points the import at the temporary root and forces all messages without an import
            // dialog, overriding whatever the caller set on these settings.
            ImportSettings.AutosarRoot = tempAutosar;
            ImportSettings.MessageLevel = MessageLevel.AllMessages;
            ImportSettings.ShowImportDialog = false;

            if (!AutosarSerializerComponentAccess.AutosarSerializer.ImportElements(ImportSettings))
            {
                // Uses the serializer's last error text when there is one, otherwise a generic
                // resource message.
                throw new AutosarSerializerException(AutosarSerializerComponentAccess.AutosarSerializer.GetLastError()?.MessageText ?? Properties.Resources.ExceptionAutosarImportFailed);
            }

            return tempAutosar;
        }

        public IAutosar AutosarElement => lazyImport.Value;

        public void Dispose()
        {
            // Deletes the temporary root, then marks the dialog as not to be committed before
            // disposing it.
            tempAutosar.Delete();
            dialogContainer.CommitDialog = false;
            dialogContainer.Dispose();
        }
    }

    internal class TemporaryDomainModelAccessByImport<T> : TemporaryDomainModelAccessByImport, ITemporaryDomainModelAccess<T>
        where T : IPackageableElement
    {
        private readonly string elementPath;

        public TemporaryDomainModelAccessByImport(IImportSettings settings, string elementPath) : base(settings)
        {
            this.elementPath = elementPath;
        }

        public T Element
        {
            get
            {
                // Each read of Element triggers the import if it has not run yet and repeats the
                // path lookup; a missing path or an element of another type throws
                // AutosarSerializerException naming the path.
                var importRoot = AutosarElement;
                if (!MiscTools.TryGetExistingElementByPath(elementPath, out var element, importRoot))
                {
                    throw new AutosarSerializerException(
                        string.Format(Properties.Resources.ExceptionNoElementFoundWithPath, elementPath,
                            string.Join(", ", ImportSettings.FilePaths)));
                }
                if (element is not T elementOfSpecificType)
                {
                    throw new AutosarSerializerException(string.Format(Properties.Resources.ExceptionElementWithPathIsNotOfType,
                        elementPath, typeof(T)));
                }

                return elementOfSpecificType;
            }
        }
    }
}
