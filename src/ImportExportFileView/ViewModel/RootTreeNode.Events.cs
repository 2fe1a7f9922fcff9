using System;
using System.Collections.Specialized;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Threading;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.GuiFoundation.Helper.ReactiveExtensions;

namespace torneTec.SystemDesk.Components.AutosarSerializer.ImportExportFileView.ViewModel
{
    /// <summary>
    /// Root node for Project tree: the events it follows.
    /// </summary>
    internal sealed partial class RootTreeNode
    {
        #region Events

        /// <summary>
        /// Follows the project's files and groups (their nodes are added and removed), the group of
        /// each file, and the packages and elements of the model, whose changes are throttled into
        /// the buffers and handled on the dispatcher.
        /// </summary>
        public override void ConnectEvents()
        {
            base.ConnectEvents();
            Project.ImportExportFiles.CollectionChanged += EntityCollectionChanged;
            Project.ImportExportGroups.CollectionChanged += EntityCollectionChanged;
            foreach (var file in Project.ImportExportFiles)
            {
                file.PropertyChanged += GroupPropertyChanged;
            }

            packagesChangedObservable = Observable.FromEventPattern<NotifyCollectionChangedEventHandler, NotifyCollectionChangedEventArgs>(
                handler => ARPackageStatic.ArPackages.CollectionChanged += handler,
                handler => ARPackageStatic.ArPackages.CollectionChanged -= handler)
                .ThrottledBufferedObservable(TimeSpan.FromMilliseconds(700), packagesBuffer);
            packagesChangedSubscription = packagesChangedObservable.ObserveOnDispatcher(DispatcherPriority.Loaded).Subscribe(ArPackagesCollectionChanged);
            elementsChangedObservable = Observable.FromEventPattern<NotifyCollectionChangedEventHandler, NotifyCollectionChangedEventArgs>(
                handler => ARPackageStatic.Elements.CollectionChanged += handler,
                handler => ARPackageStatic.Elements.CollectionChanged -= handler)
                .ThrottledBufferedObservable(TimeSpan.FromMilliseconds(700), elementsBuffer);
            elementsChangedSubscription = elementsChangedObservable.ObserveOnDispatcher(DispatcherPriority.Loaded).Subscribe(ElementsCollectionChanged);
        }

        public override void DisconnectEvents()
        {
            base.DisconnectEvents();
            Project.ImportExportFiles.CollectionChanged -= EntityCollectionChanged;
            Project.ImportExportGroups.CollectionChanged -= EntityCollectionChanged;
            foreach (var file in Project.ImportExportFiles)
            {
                file.PropertyChanged -= GroupPropertyChanged;
            }

            packagesChangedSubscription?.Dispose();
            packagesChangedSubscription = null;
            elementsChangedSubscription?.Dispose();
            elementsChangedSubscription = null;
        }

        /// <summary>
        /// An added file is followed for its group and a removed one no longer, before their nodes
        /// are added or removed.
        /// </summary>
        protected override void EntityCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (var file in e.OldItems?.OfType<IImportExportFile>() ?? Enumerable.Empty<IImportExportFile>())
            {
                file.PropertyChanged -= GroupPropertyChanged;
            }

            foreach (var file in e.NewItems?.OfType<IImportExportFile>() ?? Enumerable.Empty<IImportExportFile>())
            {
                file.PropertyChanged += GroupPropertyChanged;
            }

            base.EntityCollectionChanged(sender, e);
        }

        #endregion
    }
}
