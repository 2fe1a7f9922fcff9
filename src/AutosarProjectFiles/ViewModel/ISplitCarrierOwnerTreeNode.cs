/*
 * Tree node that owns split carriers, raises property-change notifications and must be disposed.
 * Its two methods each take one ISplittable, reporting a child element that was added or one that
 * was removed.
 */
using System;
using System.ComponentModel;

using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.TreeListControl;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.ViewModel
{
  internal interface ISplitCarrierOwnerTreeNode : ITreeNode, INotifyPropertyChanged, IDisposable
  {
    void ProcessAddedChildElement(ISplittable newItem);
    void ProcessRemovedChildElement(ISplittable oldItem);
  }
}
