using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles;

internal partial class ARSplittableDescriptorWrapper : IDisposable
{
    public IARSplittableDescriptor Descriptor { get; private set; }

    /// <summary>
    /// Raised for both collection and property changes of the descriptor; subscribers must handle
    /// either kind of event args.
    /// </summary>
    public event EventHandler SplittableAutosarReferencesChanged;

    private void OnDescriptorCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        SplittableAutosarReferencesChanged?.Invoke(sender, e);
    }

    private void OnDescriptorPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        SplittableAutosarReferencesChanged?.Invoke(sender, e);
    }
}
