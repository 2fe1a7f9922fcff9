// Stand-in for the DevExpress WPF suite, written from how this project's code and XAML use it.
using System.Windows;

namespace DevExpress.Xpf.Editors
{
    /// <summary>
    /// A numeric editor with a range.
    /// </summary>
    public class SpinEdit : TextEdit
    {
        /// <summary>
        /// Identifies <see cref="Value"/>.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            nameof(Value),
            typeof(decimal),
            typeof(SpinEdit),
            new FrameworkPropertyMetadata(0m, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Identifies <see cref="MinValue"/>.
        /// </summary>
        public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register(
            nameof(MinValue),
            typeof(decimal),
            typeof(SpinEdit),
            new PropertyMetadata(decimal.MinValue));

        /// <summary>
        /// Identifies <see cref="MaxValue"/>.
        /// </summary>
        public static readonly DependencyProperty MaxValueProperty = DependencyProperty.Register(
            nameof(MaxValue),
            typeof(decimal),
            typeof(SpinEdit),
            new PropertyMetadata(decimal.MaxValue));

        /// <summary>
        /// The edited number.
        /// </summary>
        public decimal Value
        {
            get => (decimal)this.GetValue(ValueProperty);
            set => this.SetValue(ValueProperty, value);
        }

        /// <summary>
        /// Smallest allowed value.
        /// </summary>
        public decimal MinValue
        {
            get => (decimal)this.GetValue(MinValueProperty);
            set => this.SetValue(MinValueProperty, value);
        }

        /// <summary>
        /// Largest allowed value.
        /// </summary>
        public decimal MaxValue
        {
            get => (decimal)this.GetValue(MaxValueProperty);
            set => this.SetValue(MaxValueProperty, value);
        }
    }
}
