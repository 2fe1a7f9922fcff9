// Stand-in for the host program's bar keeper (ribbon commands and docked panels), written from the
// component's callers. Panels are plain objects that keep what is set on them; ribbon items are made per key.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using torneTec.SystemDesk.ComponentFoundation;

namespace torneTec.SystemDesk.Components.BarKeeper
{
    /// <summary>Base of the commands that the bar keeper binds to ribbon items.</summary>
    public abstract class AbstractCommand
    {
        /// <summary>Whether the command can run now.</summary>
        public virtual bool CanExecute()
        {
            return true;
        }

        /// <summary>Runs the command.</summary>
        public virtual void Execute()
        {
        }
    }

    /// <summary>The ribbon context a panel belongs to.</summary>
    public enum RibbonPageContext
    {
        AutosarFile,
        AutosarProjectFile,
    }

    /// <summary>The host's main window.</summary>
    public interface IApplicationWindow
    {
        /// <summary>The main window, or null where there is none.</summary>
        Window ApplicationMainWindow { get; }
    }

    /// <summary>A docked panel of the host.</summary>
    public interface IWindow
    {
        /// <summary>Whether the panel is the active one.</summary>
        bool IsActive { get; }

        /// <summary>The control shown in the panel.</summary>
        object Content { get; set; }

        ImageSource WindowIcon { get; set; }

        event EventHandler Activate;

        event EventHandler Deactivate;

        event EventHandler HelpRequested;

        void BringToFront();
    }

    /// <summary>The bar keeper: commands on ribbon items, panels and the main window.</summary>
    public interface IBarKeeper
    {
        /// <summary>Binds <paramref name="command"/> to the ribbon item <paramref name="key"/>.</summary>
        void AddCommand(AbstractCommand command, BarItemKeys key);

        /// <summary>Creates a docked panel; null where none can be made.</summary>
        IWindow CreatePanel(string id, string title, RibbonPageContext context);

        IApplicationWindow ApplicationWindow { get; }

        /// <summary>Whether drag and drop is allowed at the moment.</summary>
        bool IsDropAllowed { get; }

        /// <summary>The ribbon item of <paramref name="key"/>.</summary>
        DevExpress.Xpf.Bars.BarItem GetBarItem(BarItemKeys key);
    }

    /// <summary>
    /// The stand-in host's bar keeper: keeps a ribbon item for each key that a command is added
    /// for or that is asked for, and makes panels; the main window is the application's, where
    /// there is one.
    /// </summary>
    public class HostBarKeeper : IBarKeeper, IApplicationWindow
    {
        /// <summary>The ribbon items, by key.</summary>
        private readonly Dictionary<BarItemKeys, DevExpress.Xpf.Bars.BarItem> barItems = new Dictionary<BarItemKeys, DevExpress.Xpf.Bars.BarItem>();

        /// <summary>
        /// The ribbon item of the key, made when first asked for: a check item or an edit item (a
        /// combo box) where the key names one, else a button; its description is the key's name.
        /// </summary>
        public DevExpress.Xpf.Bars.BarItem GetBarItem(BarItemKeys key)
        {
            if (!barItems.TryGetValue(key, out var item))
            {
                string name = key.ToString();
                item = name.EndsWith("BarCheckItem") ? new DevExpress.Xpf.Bars.BarCheckItem()
                    : name.EndsWith("BarEditItem") ? new DevExpress.Xpf.Bars.BarEditItem { EditSettings = new DevExpress.Xpf.Editors.Settings.ComboBoxEditSettings() }
                    : new DevExpress.Xpf.Bars.BarItem();
                item.Description = name;
                barItems[key] = item;
            }

            return item;
        }

        public IApplicationWindow ApplicationWindow => this;

        public Window ApplicationMainWindow => Application.Current?.MainWindow;

        public bool IsDropAllowed { get; set; } = true;

        public void AddCommand(AbstractCommand command, BarItemKeys key)
        {
            GetBarItem(key);
        }

        public IWindow CreatePanel(string id, string title, RibbonPageContext context)
        {
            return new HostWindow();
        }
    }

    /// <summary>A panel of the stand-in host: keeps its content and state, shows nothing.</summary>
    public class HostWindow : IWindow
    {
        public bool IsActive { get; private set; }

        public object Content { get; set; }

        public ImageSource WindowIcon { get; set; }

        public event EventHandler Activate;

        public event EventHandler Deactivate;

        public event EventHandler HelpRequested;

        public void BringToFront()
        {
            SetActive(true);
        }

        /// <summary>Activates or deactivates the panel and raises the matching event.</summary>
        public void SetActive(bool active)
        {
            if (IsActive == active)
                return;
            IsActive = active;
            (active ? Activate : Deactivate)?.Invoke(this, EventArgs.Empty);
        }
    }
}
