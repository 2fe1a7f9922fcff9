// Stand-in for the host program's other components (project manager, navigation, dialogs,
// validation, project tree, diagrams, ECU configuration), written from the
// component's callers. The stand-in host publishes them in its registry; where the real component
// would show a window, these show nothing and answer as a user who cancels.
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.Components.EcuConfigurationManager.ModuleDefinitionAutoAssignment;
using torneTec.SystemDesk.DomainModel.AUTOSAR.ECUCDescriptionTemplate;
using torneTec.SystemDesk.DomainModel.AUTOSAR.ECUCParameterDefTemplate;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.ComponentFoundation
{
    /// <summary>The stand-in host's project manager: keeps the active project and the global selection.</summary>
    public class HostProjectManager : IProjectManager
    {
        public IProject ActiveProject { get; set; }

        public object[] GloballySelectedObjects { get; set; }
    }

    /// <summary>The stand-in host's navigation history: there is no navigation here, so nothing is kept.</summary>
    public class HostNavigationManager : INavigationManager
    {
        public void AddToNavigationHistory(object navigationElement, Func<object, bool> navigateTo)
        {
        }

        public void ActivateUndoRedoNavigationTracking(object trackingObject)
        {
        }

        public void DeactivateUndoRedoNavigationTracking(object trackingObject)
        {
        }
    }

    /// <summary>
    /// The stand-in host's dialog manager: no dialog can be shown, so each is answered as closed by
    /// a user who cancels; the model is queried from the active project.
    /// </summary>
    public class HostDialogManager : IDialogManager
    {
        public bool? ShowDialog(object content, object owner = null, bool isModal = true)
        {
            return false;
        }

        public IEnumerable<T> QueryElements<T>()
            where T : class
        {
            return ProjectManagerComponentAccess.ProjectManager?.ActiveProject?.QueryElements<T>() ?? Enumerable.Empty<T>();
        }
    }

    /// <summary>The stand-in host's validation manager: it has no validator and no result window, so a request shows nothing.</summary>
    public class HostValidationManager : IValidationManager
    {
        public void ValidateUserDriven(IEnumerable<IBaseElement> elements, IEcuConfiguration element = null)
        {
        }
    }

    /// <summary>The stand-in host's project tree: it draws no tree, so expanding and locating show nothing.</summary>
    public class HostArView : IARView
    {
        public void ExpandProjectNode()
        {
        }

        public void Locate(object element, bool activate)
        {
        }
    }

    /// <summary>The stand-in host's diagram manager: it has no diagram editor, so no diagram can be imported or exported.</summary>
    public class HostDiagramManager : IDiagramManager
    {
        public bool ImportDiagram(IGraphicalCompositionDiagram diagram, string filePath, bool interactive) => false;

        public bool ExportDiagram(IGraphicalCompositionDiagram diagram, string filePath, bool interactive) => false;
    }

    /// <summary>
    /// The stand-in host's ECU configuration manager: a module configuration without a definition
    /// gets the module definition of the active project whose AUTOSAR path it names.
    /// </summary>
    public class HostEcuConfigurationManager : IEcuConfigurationManager
    {
        public IList<AutoAssignmentResult> AutoAssignDefinitions(IEnumerable<IEcucModuleConfigurationValues> moduleConfigurations)
        {
            var definitions = (ProjectManagerComponentAccess.ProjectManager?.ActiveProject?.QueryElements<IEcucModuleDef>()
                               ?? Enumerable.Empty<IEcucModuleDef>()).ToList();
            var results = new List<AutoAssignmentResult>();
            foreach (var moduleConfiguration in moduleConfigurations)
            {
                if (moduleConfiguration.DefinitionRef.Value != null)
                {
                    results.Add(new AutoAssignmentResult(false, false, null));
                    continue;
                }
                string path = moduleConfiguration.DefinitionReference();
                var definition = definitions.FirstOrDefault(d => d.AUTOSARPathName == path);
                if (definition == null)
                {
                    results.Add(new AutoAssignmentResult(true, false, $"No module definition '{path}' found."));
                    continue;
                }
                moduleConfiguration.DefinitionRef.Set(definition);
                results.Add(new AutoAssignmentResult(true, true, null));
            }
            return results;
        }
    }
}
