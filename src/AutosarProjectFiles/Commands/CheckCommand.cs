// ReSharper disable All

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.Commands
{
  using DevExpress.Xpf.Bars;

  /// <summary>
  /// Base for commands mirrored by a toolbar check item; subclasses bring the item in line with
  /// their own state through UpdateCheckState.
  /// </summary>
  internal abstract class CheckCommand : AutosarProjectFileBaseCommand
  {
    protected CheckCommand(BarCheckItem relatedCheckItem)
    {
      this.RelatedCheckItem = relatedCheckItem;
    }

    // ReSharper disable once UnusedMember.Global
    protected BarCheckItem RelatedCheckItem
    {
      get;
    }

    internal bool IsChecked
    {
      // Reads false when there is no item or when its nullable IsChecked is null or false.
      get => this.RelatedCheckItem?.IsChecked == true;
      set
      {
        // Writes only a changed value, and writes nothing when there is no item.
        if (this.RelatedCheckItem != null && this.IsChecked != value)
        {
          this.RelatedCheckItem.IsChecked = value;
        }
      }
    }

    public abstract void UpdateCheckState();
  }
}
