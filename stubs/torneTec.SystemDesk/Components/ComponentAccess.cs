// Stand-in for the host program's component access classes and the interfaces of the other
// components (written from the component's callers). Each access class returns what was
// published in the registry of the stand-in host under the component's interface, or null.
using System;
using System.Collections.Generic;
using torneTec.SystemDesk.ComponentFoundation;
using torneTec.SystemDesk.Components.BarKeeper;
using torneTec.SystemDesk.Components.EcuConfigurationManager.ModuleDefinitionAutoAssignment;
using torneTec.SystemDesk.DomainModel.AUTOSAR.ECUCDescriptionTemplate;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.Components
{
    /// <summary>Access to the bar keeper (ribbon, commands, panels).</summary>
    public static class BarKeeperComponentAccess
    {
        public static IBarKeeper BarKeeper => ComponentRegistry.TryGet<IBarKeeper>();
    }

    /// <summary>Access to the project manager and the navigation manager.</summary>
    public static class ProjectManagerComponentAccess
    {
        public static IProjectManager ProjectManager => ComponentRegistry.TryGet<IProjectManager>();

        public static INavigationManager NavigationManager => ComponentRegistry.TryGet<INavigationManager>();
    }

    /// <summary>Access to the dialog manager.</summary>
    public static class DialogManagerComponentAccess
    {
        public static IDialogManager DialogManager => ComponentRegistry.TryGet<IDialogManager>();
    }

    /// <summary>Access to the validation manager.</summary>
    public static class ValidationManagerComponentAccess
    {
        public static IValidationManager ValidationManager => ComponentRegistry.TryGet<IValidationManager>();
    }

    /// <summary>Access to the project tree view.</summary>
    public static class ARViewComponentAccess
    {
        public static IARView ARView => ComponentRegistry.TryGet<IARView>();
    }

    /// <summary>Access to the preference manager.</summary>
    public static class PreferenceManagerComponentAccess
    {
        public static IPreference Preference => ComponentRegistry.TryGet<IPreference>();
    }

    /// <summary>Access to the diagram manager.</summary>
    public static class DiagramManagerComponentAccess
    {
        public static IDiagramManager DiagramManager => ComponentRegistry.TryGet<IDiagramManager>();
    }

    /// <summary>Access to the ECU configuration manager.</summary>
    public static class EcuConfigurationManagerComponentAccess
    {
        public static IEcuConfigurationManager EcuConfigurationManager => ComponentRegistry.TryGet<IEcuConfigurationManager>();
    }

    /// <summary>The project manager: keeps the active project and the global selection.</summary>
    public interface IProjectManager
    {
        /// <summary>The open project, or null.</summary>
        IProject ActiveProject { get; }

        /// <summary>The objects selected in the views, or null for no selection.</summary>
        object[] GloballySelectedObjects { get; set; }
    }

    /// <summary>The navigation history (back/forward) of the host.</summary>
    public interface INavigationManager
    {
        /// <summary>Adds an entry; <paramref name="navigateTo"/> shows the element again and says whether it could.</summary>
        void AddToNavigationHistory(object navigationElement, Func<object, bool> navigateTo);

        void ActivateUndoRedoNavigationTracking(object trackingObject);

        void DeactivateUndoRedoNavigationTracking(object trackingObject);
    }

    /// <summary>Shows the host's dialogs and queries the model for them.</summary>
    public interface IDialogManager
    {
        /// <summary>Shows the dialog for a view model or a model element; the result of a dialog.</summary>
        bool? ShowDialog(object content, object owner = null, bool isModal = true);

        /// <summary>All elements of type <typeparamref name="T"/> in the active project.</summary>
        IEnumerable<T> QueryElements<T>()
            where T : class;
    }

    /// <summary>Validates model elements on the user's request.</summary>
    public interface IValidationManager
    {
        void ValidateUserDriven(IEnumerable<IBaseElement> elements, IEcuConfiguration element = null);
    }

    /// <summary>The project tree view.</summary>
    public interface IARView
    {
        void ExpandProjectNode();

        /// <summary>Shows <paramref name="element"/> in the tree.</summary>
        void Locate(object element, bool activate);
    }

    /// <summary>The preference manager: preference pages and automation tabs.</summary>
    public interface IPreference
    {
        /// <summary>Whether the preferences shown were changed and not yet applied.</summary>
        bool PreferencesModified { get; set; }

        void RegisterPreferenceControl(string name, string description, Func<object> createControl);

        void RegisterPreferenceTab(IPreferenceTab preferenceTab);
    }

    /// <summary>Imports and exports the graphical composition diagrams.</summary>
    public interface IDiagramManager
    {
        bool ImportDiagram(IGraphicalCompositionDiagram diagram, string filePath, bool interactive);

        bool ExportDiagram(IGraphicalCompositionDiagram diagram, string filePath, bool interactive);
    }

    /// <summary>The ECU configuration manager.</summary>
    public interface IEcuConfigurationManager
    {
        /// <summary>Assigns module definitions to module configurations that have none; one result for each.</summary>
        IList<AutoAssignmentResult> AutoAssignDefinitions(IEnumerable<IEcucModuleConfigurationValues> moduleConfigurations);
    }
}
