using System.IO;
using torneTec.SystemDesk.ComponentFoundation;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.Components.AutosarSerializer;
using torneTec.SystemDesk.Components.BarKeeper;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Special;
using torneTec.SystemDesk.DomainModel.Model;

namespace AutosarSerializer.Tests
{
    /// <summary>
    /// The component started once, as examples/Host starts it (batch mode, the component's
    /// constructor, CreateAndPublishParts, StartupCompleted), and a new project in a folder of its own.
    /// Tests that use it belong to the <see cref="HostState"/> collection.
    /// </summary>
    internal static class StartedComponent
    {
        static StartedComponent()
        {
            MessageHelper.MessageForwarder.Instance.WriteToConsole = false;
            ((CommandLineManager)ServiceProvider.TryGetService<ICommandLineManager>()).BatchMode = true;
            // The host's other components, as far as this component asks for them.
            ComponentRegistry.Publish<IBarKeeper>(new HostBarKeeper());
            ComponentRegistry.Publish<IDialogManager>(new HostDialogManager());
            ComponentRegistry.Publish<IValidationManager>(new HostValidationManager());
            ComponentRegistry.Publish<IARView>(new HostArView());
            ComponentRegistry.Publish<IDiagramManager>(new HostDiagramManager());
            ComponentRegistry.Publish<IEcuConfigurationManager>(new HostEcuConfigurationManager());
            ComponentRegistry.Publish<INavigationManager>(new HostNavigationManager());
            var component = new AutosarSerializerComponent();
            component.Initialize();
            component.StartupCompleted();
        }

        public static IAutosarSerializer Serializer => AutosarSerializerComponentAccess.AutosarSerializer;

        /// <summary>Creates a project in a new temporary folder and makes it the active one.</summary>
        public static Project NewProject(out string folder)
        {
            folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Project project = Project.Create(folder);
            ComponentRegistry.Publish<IProjectManager>(new HostProjectManager { ActiveProject = project });
            return project;
        }
    }
}
