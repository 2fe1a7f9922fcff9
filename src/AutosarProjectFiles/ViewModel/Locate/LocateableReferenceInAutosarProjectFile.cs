/*
 * Holds a splittable reference id together with its file view model. A caller that later has only
 * a target project file can then ask that view model to find and select the reference inside that
 * file.
 */
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.ViewModel.Locate
{
    internal class LocateableReferenceInAutosarProjectFile : ILocateableInAutosarProjectFile
    {
        private readonly FileViewModel viewModel;
        private readonly SplittableAutosarReferenceId reference;

        public LocateableReferenceInAutosarProjectFile(FileViewModel viewModel, SplittableAutosarReferenceId reference)
        {
            this.viewModel = viewModel;
            this.reference = reference;
        }

        public void LocateAndSelectInAutosarProjectFile(IAutosarProjectFile autosarProjectFile)
        {
            viewModel.LocateAndSelectElementInAutosarProjectFile(reference, autosarProjectFile);
        }
    }
}
