// Stand-in for the host program's entity foundation: value holders, lists and check results (written from the component's callers).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.DomainModel.EntityFoundation.Core
{
    /// <summary>The answer of a check on the model: ok or not, with the message that says why not.</summary>
    public class ElementCheckResult
    {
        /// <summary>Creates a result.</summary>
        public ElementCheckResult(bool isOk, RawMessage message = null)
        {
            IsOk = isOk;
            Message = message;
        }

        /// <summary>A result that allows nothing and says nothing.</summary>
        public static ElementCheckResult Empty => new ElementCheckResult(false);

        /// <summary>A positive result.</summary>
        public static ElementCheckResult Ok => new ElementCheckResult(true);

        /// <summary>A negative result with a message text.</summary>
        public static ElementCheckResult Fail(string text)
        {
            RawMessage message = RawMessage.CreateMessage("DomainModel", 0, 0, 0, Severity.Error, DialogFormat.OnlyLog);
            message.AddParameter(torneTec.SystemDesk.Core.Enumerations.LinkType.None, null, text);
            return new ElementCheckResult(false, message);
        }

        /// <summary>Whether the checked action is allowed.</summary>
        public bool IsOk { get; }

        /// <summary>Same as <see cref="IsOk"/>.</summary>
        public bool Value => IsOk;

        /// <summary>Why the action is not allowed (null if it is).</summary>
        public RawMessage Message { get; }

        public static implicit operator bool(ElementCheckResult result) => result != null && result.IsOk;
    }

    /// <summary>Names one property of an entity type (the static descriptors such as <c>ProjectStatic.Name</c>).</summary>
    public class PropertyDescriptor
    {
        public PropertyDescriptor(string propertyName)
        {
            PropertyName = propertyName;
        }

        /// <summary>The property's name, as given in PropertyChanged events.</summary>
        public string PropertyName { get; }

        /// <summary>Raised when the property changes in any entity; the sender is the entity.</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        internal void Raise(object sender, PropertyChangedEventArgs e) => PropertyChanged?.Invoke(sender, e);
    }

    /// <summary>Names one list property of an entity type; raises CollectionChanged for a change in that list of any entity.</summary>
    public class ListDescriptor : PropertyDescriptor
    {
        public ListDescriptor(string propertyName) : base(propertyName)
        {
        }

        /// <summary>Raised when the list changes in any entity.</summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        internal void Raise(object sender, NotifyCollectionChangedEventArgs e) => CollectionChanged?.Invoke(sender, e);
    }

    /// <summary>One property value of an entity (<c>x.Name.Value</c>, <c>x.Name.Set(v)</c>, <c>x.Uri.TrySet(v)</c>).</summary>
    public class EntityProperty<T> : INotifyPropertyChanged
    {
        private readonly Action<string> ownerNotify;
        private readonly Func<T, ElementCheckResult> check;
        private T value;

        public EntityProperty(string propertyName, Action<string> ownerNotify = null, T initialValue = default(T), Func<T, ElementCheckResult> check = null)
        {
            PropertyName = propertyName;
            this.ownerNotify = ownerNotify;
            this.check = check;
            value = initialValue;
        }

        /// <summary>The property's name, as given in PropertyChanged events of the owner.</summary>
        public string PropertyName { get; }

        /// <summary>The current value.</summary>
        public T Value => value;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Sets the value (no check).</summary>
        public void Set(T newValue)
        {
            if (EqualityComparer<T>.Default.Equals(value, newValue))
            {
                return;
            }

            value = newValue;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(PropertyName));
            ownerNotify?.Invoke(PropertyName);
        }

        /// <summary>Checks whether the value can be set.</summary>
        public ElementCheckResult CheckSet(T newValue) => check != null ? check(newValue) : ElementCheckResult.Ok;

        /// <summary>Sets the value if the check allows it.</summary>
        public ElementCheckResult TrySet(T newValue)
        {
            ElementCheckResult result = CheckSet(newValue);
            if (result)
            {
                Set(newValue);
            }

            return result;
        }

        /// <summary>Resets the value to its default.</summary>
        public void Clear() => Set(default(T));
    }

    /// <summary>A list of an entity (elements, references, files): observable, with the host's add helpers.</summary>
    public class EntityList<T> : ObservableCollection<T>, ICreateableListDescriptor<T>
    {
        private readonly Func<T> factory;
        private readonly ListDescriptor descriptor;

        public EntityList(string propertyName = null, Func<T> factory = null, ListDescriptor descriptor = null)
        {
            PropertyName = propertyName;
            this.factory = factory;
            this.descriptor = descriptor;
        }

        /// <summary>The list's property name.</summary>
        public string PropertyName { get; }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnCollectionChanged(e);
            descriptor?.Raise(this, e);
        }

        /// <summary>Checks whether an item can be added.</summary>
        public ElementCheckResult CheckAdd(T item) => item != null && !Contains(item) ? ElementCheckResult.Ok : ElementCheckResult.Empty;

        /// <summary>Checks whether a new item can be created in this list.</summary>
        public ElementCheckResult CheckAddNew() => factory != null ? ElementCheckResult.Ok : ElementCheckResult.Fail("Items of this list cannot be created.");

        /// <summary>Creates a new item and adds it.</summary>
        public T AddNew(bool createUniqueName = true)
        {
            if (factory == null)
            {
                throw new InvalidOperationException("Items of the list " + PropertyName + " cannot be created.");
            }

            T item = factory();
            Add(item);
            return item;
        }

        /// <summary>Creates a new item and adds it, if allowed.</summary>
        public ElementCheckResult TryAddNew(out T newItem, bool createUniqueName = true)
        {
            ElementCheckResult result = CheckAddNew();
            newItem = result ? AddNew(createUniqueName) : default(T);
            return result;
        }
    }

    /// <summary>A list into which new items can be created.</summary>
    public interface ICreateableListDescriptor<T> : IList<T>, INotifyCollectionChanged
    {
        T AddNew(bool createUniqueName = true);
    }
}

namespace torneTec.SystemDesk.DomainModel.EntityFoundation.Core
{
    /// <summary>Sequence helpers of the entity foundation.</summary>
    public static class EnumerableExtension
    {
        /// <summary>The one distinct item of the sequence; default if it is empty or holds different items.</summary>
        public static T UniqueOrDefault<T>(this IEnumerable<T> source)
        {
            List<T> distinct = source.Distinct().Take(2).ToList();
            return distinct.Count == 1 ? distinct[0] : default(T);
        }
    }
}

namespace torneTec.SystemDesk.DomainModel.EntityFoundation.Core
{
    /// <summary>
    /// The icon of an entity. Its WPF image source is made only when asked for (the images are blank
    /// placeholders); it converts to a WPF <see cref="System.Windows.Controls.Image"/> where one is needed.
    /// </summary>
    public sealed class EntityImage
    {
        public EntityImage(string name)
        {
            Name = name;
        }

        /// <summary>The image's name.</summary>
        public string Name { get; }

        /// <summary>The image (a blank 16x16 bitmap).</summary>
        public System.Windows.Media.ImageSource Source => CreateBlank();

        private static System.Windows.Media.ImageSource CreateBlank() =>
            System.Windows.Media.Imaging.BitmapSource.Create(16, 16, 96, 96, System.Windows.Media.PixelFormats.Bgra32, null, new byte[16 * 16 * 4], 16 * 4);

        public static implicit operator System.Windows.Controls.Image(EntityImage image) =>
            image == null ? null : new System.Windows.Controls.Image { Source = image.Source, Width = 16, Height = 16 };
    }
}
