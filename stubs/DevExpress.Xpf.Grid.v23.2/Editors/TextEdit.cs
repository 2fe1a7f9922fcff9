// Stand-in for the DevExpress WPF suite, written from how this project's code and XAML use it.
using System;
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Editors
{
    /// <summary>
    /// A text editor.
    /// </summary>
    public class TextEdit : Control
    {
        /// <summary>
        /// Identifies <see cref="EditValue"/>.
        /// </summary>
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register(
            nameof(EditValue),
            typeof(object),
            typeof(TextEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnEditValueChanged));

        /// <summary>
        /// Identifies <see cref="MaskType"/>.
        /// </summary>
        public static readonly DependencyProperty MaskTypeProperty = DependencyProperty.Register(
            nameof(MaskType),
            typeof(MaskType),
            typeof(TextEdit),
            new PropertyMetadata(MaskType.Simple));

        /// <summary>
        /// Identifies <see cref="ValidateOnTextInput"/>.
        /// </summary>
        public static readonly DependencyProperty ValidateOnTextInputProperty = DependencyProperty.Register(
            nameof(ValidateOnTextInput),
            typeof(bool),
            typeof(TextEdit),
            new PropertyMetadata(false));

        /// <summary>
        /// Raised to validate a new <see cref="EditValue"/>.
        /// </summary>
        public event EventHandler<ValidationEventArgs> Validate;

        /// <summary>
        /// The edited value.
        /// </summary>
        public object EditValue
        {
            get => this.GetValue(EditValueProperty);
            set => this.SetValue(EditValueProperty, value);
        }

        /// <summary>
        /// Input mask kind.
        /// </summary>
        public MaskType MaskType
        {
            get => (MaskType)this.GetValue(MaskTypeProperty);
            set => this.SetValue(MaskTypeProperty, value);
        }

        /// <summary>
        /// Whether input is validated while typing.
        /// </summary>
        public bool ValidateOnTextInput
        {
            get => (bool)this.GetValue(ValidateOnTextInputProperty);
            set => this.SetValue(ValidateOnTextInputProperty, value);
        }

        private static void OnEditValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var edit = (TextEdit)d;
            edit.Validate?.Invoke(edit, new ValidationEventArgs(e.NewValue));
        }
    }
}
