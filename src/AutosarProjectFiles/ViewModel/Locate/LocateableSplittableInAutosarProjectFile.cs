/*
 * Holds a splittable element together with its file view model. When a project file is supplied
 * later, the view model can locate and select the element as it is placed in that file.
 */
using System;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.ViewModel.Locate
{
    internal class LocateableSplittableInAutosarProjectFile : ILocateableInAutosarProjectFile
    {
        private readonly FileViewModel viewModel;
        private readonly ISplittable splittable;

        public LocateableSplittableInAutosarProjectFile(FileViewModel viewModel, ISplittable splittable)
        {
            // Only splittable elements can be wrapped; any other element throws here at
            // construction rather than failing later during the locate.
            if (!splittable.IsSplitable) throw new InvalidOperationException();
            this.viewModel = viewModel;
            this.splittable = splittable;
        }

        public void LocateAndSelectInAutosarProjectFile(IAutosarProjectFile autosarProjectFile)
        {
            // The element is paired with the requested file before the lookup, and the out result
            // of the locate call is discarded.
            viewModel.LocateAndSelectElementInAutosarProjectFile(new SplittableInAutosarProjectFile(splittable, autosarProjectFile), out _);
        }
    }
}
