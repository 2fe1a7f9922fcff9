// Stand-in for the host program's environment and command line services
// (torneTec.SystemDesk.Core.Special), written from the component's callers. The stand-in host keeps
// all its folders below one base folder: the environment variable AUTOSARSERIALIZER_HOST_DIR, or a
// folder below the temporary folder.
using System;
using System.IO;

namespace torneTec.SystemDesk.Core.Special
{
    /// <summary>The host's folders, name and versions.</summary>
    public interface IEnvironmentManager
    {
        /// <summary>The installation folder.</summary>
        string ApplicationRoot { get; }

        /// <summary>The folder of data shared by the users.</summary>
        string ApplicationProgramData { get; }

        /// <summary>The folder for temporary files.</summary>
        string ApplicationLocalTempPath { get; }

        /// <summary>The folder of the BSW module definitions that come with the host.</summary>
        string BswModuleDefsPath { get; }

        /// <summary>The folder of the host's XML schemas.</summary>
        string XmlSchemaRoot { get; }

        string ApplicationName { get; }

        string ShortReleaseVersion { get; }

        string LongReleaseVersion { get; }

        string ShortTechnicalVersion { get; }

        Version BuildVersion { get; }
    }

    /// <summary>How the host was started.</summary>
    public interface ICommandLineManager
    {
        /// <summary>Whether the host runs without user interaction.</summary>
        bool BatchMode { get; }
    }

    /// <summary>
    /// The stand-in host's environment: every folder lies below <see cref="BaseDirectory"/>. The
    /// name and versions can be set.
    /// </summary>
    public class EnvironmentManager : IEnvironmentManager
    {
        /// <summary>The environment variable that names the base folder.</summary>
        public const string BaseDirectoryVariable = "AUTOSARSERIALIZER_HOST_DIR";

        public EnvironmentManager()
            : this(Environment.GetEnvironmentVariable(BaseDirectoryVariable))
        {
        }

        public EnvironmentManager(string baseDirectory)
        {
            BaseDirectory = Path.GetFullPath(string.IsNullOrEmpty(baseDirectory)
                                                 ? Path.Combine(Path.GetTempPath(), "AutosarSerializerHost")
                                                 : baseDirectory);
        }

        /// <summary>The folder below which all the host's folders lie.</summary>
        public string BaseDirectory { get; }

        /// <summary>The program's folder, where the host (this assembly) and its components are installed.</summary>
        public string ApplicationRoot => Path.GetDirectoryName(typeof(EnvironmentManager).Assembly.Location);

        public string ApplicationProgramData => Path.Combine(BaseDirectory, "ProgramData");

        public string ApplicationLocalTempPath => Path.Combine(BaseDirectory, "Temp");

        public string BswModuleDefsPath => Path.Combine(ApplicationRoot, "BswModuleDefs");

        public string XmlSchemaRoot => Path.Combine(ApplicationRoot, "XmlSchemas");

        public string ApplicationName { get; set; } = "AutosarSerializerHost";

        public string ShortReleaseVersion { get; set; } = "1.0";

        public string LongReleaseVersion { get; set; } = "1.0.0";

        public string ShortTechnicalVersion { get; set; } = "1.0";

        public Version BuildVersion { get; set; } = new Version(1, 0, 0, 0);
    }

    /// <summary>The stand-in host's command line state.</summary>
    public class CommandLineManager : ICommandLineManager
    {
        public bool BatchMode { get; set; }
    }
}
