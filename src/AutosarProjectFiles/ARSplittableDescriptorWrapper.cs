/*
 * Relays change notifications from an IARSplittableDescriptor as one
 * SplittableAutosarReferencesChanged event. The constructor subscribes to whichever of
 * INotifyCollectionChanged and INotifyPropertyChanged the descriptor implements. Both handlers
 * raise the same event with the descriptor's own sender and event args, so a listener can tell the
 * sources apart only by the args type. Until Dispose removes the subscriptions, the descriptor's
 * events hold a reference to the wrapper.
 */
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

    public event EventHandler SplittableAutosarReferencesChanged;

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
        // Descriptor has a private setter and is set only in the constructor, so these type tests
        // remove exactly the handlers that were added.
        if (Descriptor is INotifyCollectionChanged collection)
        {
            collection.CollectionChanged -= OnDescriptorCollectionChanged;
        }

        if (Descriptor is INotifyPropertyChanged properties)
        {
            properties.PropertyChanged -= OnDescriptorPropertyChanged;
        }
    }

    private void OnDescriptorCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        SplittableAutosarReferencesChanged?.Invoke(sender, e);
    }

    private void OnDescriptorPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        SplittableAutosarReferencesChanged?.Invoke(sender, e);
    }
}
