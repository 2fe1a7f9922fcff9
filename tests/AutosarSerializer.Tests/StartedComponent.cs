using System.IO;
using torneTec.SystemDesk.ComponentFoundation;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.Components.AutosarSerializer;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainModel.Model;

namespace AutosarSerializer.Tests
{
    /// <summary>
    /// The component started once by examples/Host's start (batch mode, the host's components, the
    /// component's constructor, CreateAndPublishParts, StartupCompleted), and a new project in a
    /// folder of its own.
    /// Tests that use it belong to the <see cref="HostState"/> collection.
    /// </summary>
    internal static class StartedComponent
    {
        static StartedComponent()
        {
            Host.Program.Start();
            MessageHelper.MessageForwarder.Instance.WriteToConsole = false;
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
