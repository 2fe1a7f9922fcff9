// Stand-in for the host program's component foundation (torneTec.SystemDesk.ComponentFoundation),
// written from the component's callers: component and part bases, the lifecycle interfaces and a
// small registry in which parts are published and from which the access classes read them.
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.ComponentFoundation
{
    /// <summary>
    /// The registry of the stand-in host: the components that were created and the parts (and
    /// other component services) published under their interface types.
    /// </summary>
    public static class ComponentRegistry
    {
        private static readonly object Gate = new object();
        private static readonly Dictionary<Type, object> Published = new Dictionary<Type, object>();
        private static readonly List<ComponentBase> Components = new List<ComponentBase>();

        /// <summary>Publishes <paramref name="instance"/> under <typeparamref name="TInterface"/>, replacing an earlier one.</summary>
        public static void Publish<TInterface>(TInterface instance)
            where TInterface : class
        {
            lock (Gate)
            {
                if (instance == null)
                    Published.Remove(typeof(TInterface));
                else
                    Published[typeof(TInterface)] = instance;
            }
        }

        /// <summary>The instance published under <typeparamref name="TInterface"/>, or null.</summary>
        public static TInterface TryGet<TInterface>()
            where TInterface : class
        {
            lock (Gate)
            {
                return Published.TryGetValue(typeof(TInterface), out var instance) ? (TInterface)instance : null;
            }
        }

        /// <summary>The components created so far, in order of creation.</summary>
        public static IReadOnlyList<ComponentBase> AllComponents
        {
            get
            {
                lock (Gate)
                {
                    return Components.ToList();
                }
            }
        }

        internal static void AddComponent(ComponentBase component)
        {
            lock (Gate)
            {
                Components.Add(component);
            }
        }
    }

    /// <summary>
    /// Base of a component: the host creates it, calls <see cref="CreateAndPublishParts"/>, then
    /// <see cref="PrepareToStart"/> and <see cref="StartupCompleted"/>.
    /// </summary>
    public abstract class ComponentBase
    {
        protected ComponentBase()
        {
            ComponentRegistry.AddComponent(this);
        }

        /// <summary>Creates the component's parts and publishes them.</summary>
        protected virtual void CreateAndPublishParts()
        {
        }

        /// <summary>
        /// The host's first call after construction: runs <see cref="CreateAndPublishParts"/>.
        /// </summary>
        public void Initialize()
        {
            CreateAndPublishParts();
        }

        /// <summary>Called before start-up: commands, panels and preferences are set up here.</summary>
        public virtual void PrepareToStart()
        {
        }

        /// <summary>Called when the host has started.</summary>
        public virtual void StartupCompleted()
        {
        }

        /// <summary>
        /// Creates a part of this component and publishes it under <typeparamref name="TInterface"/>,
        /// so that the component's access class returns it.
        /// </summary>
        protected TPart CreateIncludedComponentPart<TPart, TInterface>()
            where TPart : class, TInterface, new()
            where TInterface : class
        {
            var part = new TPart();
            ComponentRegistry.Publish<TInterface>(part);
            return part;
        }
    }

    /// <summary>Base of a part of the component <typeparamref name="TComponent"/>.</summary>
    public abstract class ComponentPartBase<TComponent>
        where TComponent : ComponentBase
    {
    }

    /// <summary>Callbacks around the opening of a project.</summary>
    public interface IProjectOpenAdmin
    {
        void ProjectOpening(string path);

        /// <summary>A result that is not null vetoes the opening.</summary>
        RawMessage ProjectAllowOpening(string path);

        void ProjectOpened(string path);
    }

    /// <summary>Callbacks around the creation of a project.</summary>
    public interface IProjectCreationAdmin
    {
        void ProjectCreating(string path);

        void ProjectCreated(string path);

        /// <summary>A result that is not null vetoes the creation.</summary>
        RawMessage ProjectAllowCreating(string path);
    }

    /// <summary>Callbacks around the closing of a project.</summary>
    public interface IProjectCloseAdmin
    {
        void ProjectClosing(string path);

        void ProjectClosed(string path);

        /// <summary>A result that is not null vetoes the closing.</summary>
        RawMessage ProjectAllowClosing(string path);
    }

    /// <summary>Callbacks around undo and redo.</summary>
    public interface IUndoRedo
    {
        void UndoStarted();

        void UndoFinished(string undoStepName);

        void RedoStarted();

        void RedoFinished(string redoStepName);
    }

    /// <summary>Callbacks around a (bulk) import.</summary>
    public interface IImportAdmin
    {
        void ImportStarted();

        void ImportEnded();
    }

    /// <summary>The state of the running host: gives access to all components.</summary>
    public class ApplicationStateManager
    {
        private static readonly ApplicationStateManager Instance = new ApplicationStateManager();

        private ApplicationStateManager()
        {
        }

        public static ApplicationStateManager GetInstance() => Instance;

        /// <summary>Calls <paramref name="action"/> for every component that implements <typeparamref name="T"/>.</summary>
        public void DoForAllComponents<T>(Action<T> action)
            where T : class
        {
            foreach (var component in ComponentRegistry.AllComponents.OfType<T>())
                action(component);
        }
    }

    /// <summary>Keys of the host's ribbon and bar items that commands are bound to.</summary>
    public enum BarItemKeys
    {
        ShowTypeInformationBarCheckItem,
        NewAutosarFileBarButtonItem,
        AddAutosarFileBarButtonItem,
        NewAutosarFileGroupBarButtonItem,
        ImportAllAutosarFilesBarButtonItem,
        ExportAllAutosarFilesBarButtonItem,
        AutosarProjectFileSynchronizeEcuConfigurationsBarCheckItem,
        ValidateAutosarProjectFilesBarButtonItem,
        NewAutosarProjectFileBarButtonItem,
        AddAutosarProjectFileBarButtonItem,
        ManageAutosarProjectFileAssignmentsBarButtonItem,
        ReadAutosarProjectFilesBarButtonItem,
        WriteAutosarProjectFilesBarButtonItem,
        AutosarProjectFileCheckForDifferencesBarButtonItem,
        SaveAutosarProjectFileListBarButtonItem,
        SaveAutosarProjectFileListBarSplitButtonItem,
        SaveAutosarProjectFileListAsBarButtonItem,
        LoadAutosarProjectFileListBarButtonItem,
        LoadAutosarProjectFileListBarSplitButtonItem,
        LoadAutosarProjectFileListFromBarButtonItem,
        MoveUpBarButtonItem,
        MoveDownBarButtonItem,
        SortBarButtonItem,
        AutosarProjectFileReadOnlyHandlingBarEditItem,
        ImportAutosarBarButtonItem,
        ImportAutosarTemplatesBarButtonItem,
        ImportAutosarEngineeringObjectsBarButtonItem,
        ExportAutosarEngineeringObjectsBarButtonItem,
    }
}
