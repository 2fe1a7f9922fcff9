// Stand-in for the host program's other components (project manager, navigation, dialogs,
// validation, project tree, diagrams, ECU configuration), written from the
// component's callers. The stand-in host publishes them in its registry; where the real component
// would show a window, these keep what they were asked and answer as a user who cancels.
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

    /// <summary>The stand-in host's navigation history.</summary>
    public class HostNavigationManager : INavigationManager
    {
        /// <summary>The entries, oldest first, with the function that shows each again.</summary>
        public List<KeyValuePair<object, Func<object, bool>>> History { get; } = new List<KeyValuePair<object, Func<object, bool>>>();

        public void AddToNavigationHistory(object navigationElement, Func<object, bool> navigateTo)
        {
            History.Add(new KeyValuePair<object, Func<object, bool>>(navigationElement, navigateTo));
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
        /// <summary>What dialogs were asked for, in order.</summary>
        public List<object> ShownDialogs { get; } = new List<object>();

        public bool? ShowDialog(object content, object owner = null, bool isModal = true)
        {
            ShownDialogs.Add(content);
            return false;
        }

        public IEnumerable<T> QueryElements<T>()
            where T : class
        {
            return ProjectManagerComponentAccess.ProjectManager?.ActiveProject?.QueryElements<T>() ?? Enumerable.Empty<T>();
        }
    }

    /// <summary>The stand-in host's validation manager: keeps each request (there is no result window).</summary>
    public class HostValidationManager : IValidationManager
    {
        /// <summary>The elements of each request, in order.</summary>
        public List<IBaseElement[]> Requests { get; } = new List<IBaseElement[]>();

        public void ValidateUserDriven(IEnumerable<IBaseElement> elements, IEcuConfiguration element = null)
        {
            Requests.Add(elements?.ToArray() ?? new IBaseElement[0]);
        }
    }

    /// <summary>The stand-in host's project tree: keeps what it was asked to show.</summary>
    public class HostArView : IARView
    {
        public int ProjectNodeExpansions { get; private set; }

        /// <summary>The elements located, in order.</summary>
        public List<object> LocatedElements { get; } = new List<object>();

        public void ExpandProjectNode()
        {
            ProjectNodeExpansions++;
        }

        public void Locate(object element, bool activate)
        {
            LocatedElements.Add(element);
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
