using System.Collections.Specialized;
using System.ComponentModel;

using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles;

internal partial class ARSplittableDescriptorWrapper
{
    /// <summary>
    /// Wraps the descriptor and forwards its collection and property changes until disposed.
    /// </summary>
    public ARSplittableDescriptorWrapper(IARSplittableDescriptor descriptor)
    {
        Descriptor = descriptor;
        if (descriptor is INotifyCollectionChanged collection)
        {
            collection.CollectionChanged += OnDescriptorCollectionChanged;
        }

        if (descriptor is INotifyPropertyChanged properties)
        {
            properties.PropertyChanged += OnDescriptorPropertyChanged;
        }
    }

    /// <summary>
    /// Stops forwarding the descriptor's changes.
    /// </summary>
    public void Dispose()
    {
        if (Descriptor is INotifyCollectionChanged collection)
        {
            collection.CollectionChanged -= OnDescriptorCollectionChanged;
        }

        if (Descriptor is INotifyPropertyChanged properties)
        {
            properties.PropertyChanged -= OnDescriptorPropertyChanged;
        }
    }
}
