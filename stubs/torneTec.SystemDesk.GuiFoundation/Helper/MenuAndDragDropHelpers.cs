// Stand-in for the host program's GUI foundation (context menu and drag and drop helpers), written from the component's callers.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.GuiFoundation.Helper
{
    /// <summary>
    /// Builds context menus.
    /// </summary>
    public static class MenuHelper
    {
        /// <summary>Adds a menu item with header, click handler, icon and shown key gesture.</summary>
        public static MenuItem AddMenuItem(this ItemCollection items, string header, RoutedEventHandler click = null, Image image = null, string gesture = null)
        {
            var item = new MenuItem { Header = header, InputGestureText = gesture ?? string.Empty };
            if (image != null)
            {
                item.Icon = new Image { Source = image.Source, Width = image.Width, Height = image.Height };
            }

            if (click != null)
            {
                item.Click += click;
            }

            items.Add(item);
            return item;
        }

        /// <summary>Adds a separator unless the menu is empty or already ends with one; returns the items.</summary>
        public static ItemCollection AddSeparator(this ItemCollection items)
        {
            if (items.Count > 0 && !(items[items.Count - 1] is Separator))
            {
                items.Add(new Separator());
            }

            return items;
        }
    }

    /// <summary>
    /// Puts domain elements into drag and drop data and reads them back.
    /// </summary>
    public static class DragDropHelper
    {
        /// <summary>The data format under which the domain elements travel.</summary>
        public const string DomainElementsFormat = "CF_DomainElements";

        public static void SetDomainElements(this DataObject data, IEnumerable<IBaseElement> elements)
        {
            data.SetData(DomainElementsFormat, (elements ?? Enumerable.Empty<IBaseElement>()).ToArray());
        }

        /// <summary>The domain elements of the data; null when it holds none.</summary>
        public static IBaseElement[] GetDomainElements(this IDataObject data)
        {
            return data != null && data.GetDataPresent(DomainElementsFormat)
                ? data.GetData(DomainElementsFormat) as IBaseElement[]
                : null;
        }
    }
}
