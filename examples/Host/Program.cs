// The example host: does the host program's part for this component on machines without the host.
// It creates the component as the host does, runs CreateAndPublishParts and StartupCompleted,
// creates or opens a project in the folder it is given and makes the calls of the component's
// public API that its command line names, one verb to one call. Verbs are chained with "+".
// The messages the component submits are written to the console by the host stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using torneTec.SystemDesk.ComponentFoundation;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.Components.AutosarSerializer;
using torneTec.SystemDesk.Components.BarKeeper;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Special;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.Model;

namespace Host
{
    /// <summary>
    /// Keeps one project for the whole run in a static field. Every helper below reaches it through
    /// the project field or Root, so Main must assign it before any verb runs.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// This is null until Main opens or creates the project after Start, so Root and the
        /// helpers that use it cannot work before that point.
        /// </summary>
        private static Project project;

        /// <summary>
        /// This is evaluated on every access, so it returns the root the project holds at the
        /// moment of the call, not a value captured earlier.
        /// </summary>
        private static IAutosar Root => project.RootAUTOSAR.Value;

        /// <summary>
        /// The serializer is read through the component's access point on each use. The verbs rely
        /// on Start having initialized the component first.
        /// </summary>
        private static IAutosarSerializer Serializer => AutosarSerializerComponentAccess.AutosarSerializer;

        /// <summary>
        /// Returns 2 for too few arguments. Otherwise it returns 0 after saving, even when some
        /// verbs failed, because each verb's exception is caught and printed.
        /// </summary>
        public static int Main(string[] args)
        {
            // At least the folder and one verb are needed. For example, "Host.exe proj" alone
            // stops here before anything is started.
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: Host.exe <project folder> <verb> [arguments] [+ <verb> [arguments]]...");
                return 2;
            }

            // The host services and the component are set up before the project exists. The
            // project manager is published only afterwards, because it carries the project.
            Start();

            // Only the first *.sdp file found in the folder is used. When the folder does not
            // exist or holds none, projectFile stays null and a new project is created at that
            // path.
            string projectFile = Directory.Exists(args[0]) ? Directory.GetFiles(args[0], "*.sdp").FirstOrDefault() : null;
            project = projectFile != null ? Project.Open(projectFile) : Project.Create(args[0]);
            // The component sees the opened or created project as the active one through this
            // registration.
            ComponentRegistry.Publish<IProjectManager>(new HostProjectManager { ActiveProject = project });

            // Collects the verb and arguments of the current call until a "+" closes it.
            var call = new List<string>();
            // A trailing "+" is appended so the last call also runs. For example, "proj recognize
            // a.arxml + default-schema" yields the calls [recognize, a.arxml] and
            // [default-schema]. Two "+" in a row leave the list empty, so call[0] throws and is
            // printed like any other failure.
            foreach (string arg in args.Skip(1).Concat(new[] { "+" }))
            {
                if (arg != "+")
                {
                    call.Add(arg);
                    continue;
                }

                // Each call is echoed first so every result line can be matched to the call that
                // produced it.
                Console.WriteLine("> " + string.Join(" ", call));
                // Catching every exception here keeps one failing verb from stopping the ones
                // after it. Only the exception's type name and message are printed.
                try
                {
                    // Verbs that return null print an empty line.
                    Console.WriteLine(Format(Run(call[0], call.Skip(1).ToArray())));
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.GetType().Name + ": " + e.Message);
                }
                // The list is cleared so the next call starts empty.
                call.Clear();
            }

            // The project is saved once, after all verbs, so the changes of every verb, including
            // those that ran after a failure, are written together.
            project.Save();
            return 0;
        }

        /// <summary>Starts the component as the host does: the host's services and components first, then the component.</summary>
        public static void Start()
        {
            // The run-time WindowsBase stand-in is loaded before anything asks for Mono's (see stubs/WpfRuntime).
            Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), "WindowsBase.dll"));

            // Run from a command line, the host is in batch mode: a question takes its default answer.
            ((CommandLineManager)ServiceProvider.TryGetService<ICommandLineManager>()).BatchMode = true;
            // The host's other components, as far as this component asks for them.
            ComponentRegistry.Publish<IBarKeeper>(new HostBarKeeper());
            // Each Publish registers one object under its interface. All of them happen before the
            // component object is created.
            ComponentRegistry.Publish<IDialogManager>(new HostDialogManager());
            ComponentRegistry.Publish<IValidationManager>(new HostValidationManager());
            ComponentRegistry.Publish<IARView>(new HostArView());
            ComponentRegistry.Publish<IDiagramManager>(new HostDiagramManager());
            ComponentRegistry.Publish<IEcuConfigurationManager>(new HostEcuConfigurationManager());
            ComponentRegistry.Publish<INavigationManager>(new HostNavigationManager());
            // Initialize and then StartupCompleted run only after every host object above is
            // registered.
            var component = new AutosarSerializerComponent();
            component.Initialize();
            component.StartupCompleted();
        }

        /// <summary>
        /// Maps one verb to one serializer call, with a holding the remaining arguments. Too few
        /// arguments give an IndexOutOfRangeException, which Main catches. Verbs whose call returns
        /// nothing return null.
        /// </summary>
        private static object Run(string verb, string[] a)
        {
            switch (verb)
            {
                // This path is passed as typed, whereas many verbs below first make their paths
                // absolute with Path.GetFullPath.
                case "recognize": return Serializer.RecognizeFileSchema(a[0]);
                // Each supported schema is shown by its AR_ name through Format, separated by
                // spaces.
                case "import-schemas": return string.Join(" ", Serializer.GetSupportedImportSchemas().Select(s => Format(s)));
                case "export-schemas": return string.Join(" ", Serializer.GetSupportedExportSchemas().Select(s => Format(s)));
                case "default-schema": return Serializer.GetDefaultSchemaVersion();
                // Schema parses an enumeration name. By contrast, parse-schema passes its raw
                // string to ParseSchemaString.
                case "schema-name": return Serializer.GetSchemaName(Schema(a[0]));
                case "parse-schema": return Serializer.ParseSchemaString(a[0]);
                // The arguments are source file, target file, source schema name and target schema
                // name, in that order.
                case "convert": return Serializer.ConvertAutosarFile(a[0], a[1], Schema(a[2]), Schema(a[3]));
                case "clean": return Serializer.CleanRemovedElementsFromFile(a[0], a[1]);
                case "migrate": return Serializer.ConvertForProjectMigration(a[0], a[1], Schema(a[2]), Schema(a[3]));
                case "import": return Serializer.ImportElements(ImportSettings(a));
                // Every argument counts as a file, each made absolute.
                case "import-user-driven": Serializer.ImportElementsUserDriven(Root, a.Select(Path.GetFullPath).ToArray()); return null;
                case "import-config-file": return Serializer.ImportConfigFile(IeFile(a[0]));
                case "import-config-files": return Serializer.ImportConfigFiles(a.Select(IeFile).ToList());
                // The first argument is the group name. The remaining arguments are files that
                // Group assigns to that group.
                case "import-config-group": return Serializer.ImportConfigGroup(Group(a[0], a.Skip(1).ToArray()));
                // A lambda is needed here because Group's params parameter does not match a
                // one-argument delegate. Each name gets its group with no files added.
                case "import-config-groups": return Serializer.ImportConfigGroups(a.Select(n => Group(n)).ToList());
                case "process-imported": return ProcessImported(a[0]);
                // The arguments are the target file, a schema name, and then the AUTOSAR paths of
                // the packages or elements to export.
                case "export": return Serializer.ExportElements(ExportSettings(a[0], Schema(a[1]), a.Skip(2)));
                case "export-config-file": return Serializer.ExportConfigFile(IeFile(a[0]));
                case "export-config-files": return Serializer.ExportConfigFiles(a.Select(IeFile).ToList());
                case "export-config-group": return Serializer.ExportConfigGroup(Group(a[0], a.Skip(1).ToArray()));
                case "export-config-groups": return Serializer.ExportConfigGroups(a.Select(n => Group(n)).ToList());
                // Loads every project file without asking for confirmation; the save verb below
                // also writes read-only files.
                case "load-project-files": return Serializer.LoadAutosarProjectFiles(project.GetAllAutosarProjectFiles().ToList(), RequestConfirmation.Never);
                case "save-project-files": return Serializer.SaveAutosarProjectFiles(project.GetAllAutosarProjectFiles().ToList(), ReadOnlyFileHandling.WriteAll, RequestConfirmation.Never);
                // The first true marks the call as automation and the false skips ECU
                // configuration synchronization. The loaded file list is then printed.
                case "load-list-from": Serializer.LoadAutosarProjectFileListFrom(Path.GetFullPath(a[0]), true, false); return Files();
                case "save-list-as": Serializer.SaveAutosarProjectFileListAs(Path.GetFullPath(a[0]), true, ReadOnlyFileHandling.WriteAll); return null;
                case "load-list": Serializer.LoadAutosarProjectFileList(true, false); return Files();
                case "save-list": Serializer.SaveAutosarProjectFileList(true, ReadOnlyFileHandling.WriteAll); return null;
                // Prints the URI of each file with differences, one per line. The output is empty
                // when nothing differs.
                case "check-differences": return string.Join(Environment.NewLine, Serializer.CheckForDifferences(project.GetAllAutosarProjectFiles().ToList()).Select(f => f.Uri.Value));
                case "check-differences-detailed": return string.Join(Environment.NewLine, Serializer.CheckForDifferencesDetailed(project.GetAllAutosarProjectFiles().ToList()).Select(r => r.AutosarProjectFile.Uri.Value + ": " + r.ArxmlResult));
                // With no warning the result is null and prints as an empty line.
                case "unassigned-warning": return Serializer.SubmitUnassignedElementsWarning()?.MessageText;
                case "import-catalog": Serializer.ImportCatalog(Root, Path.GetFullPath(a[0])); return null;
                case "export-catalog": Serializer.ExportCatalog(Root, Path.GetFullPath(a[0])); return null;
                case "installed-templates": return string.Join(Environment.NewLine, Serializer.GetInstalledAutosarTemplateFiles());
                case "user-templates": return string.Join(Environment.NewLine, Serializer.GetUserDefinedAutosarTemplateFiles());
                case "user-template-dir": return Serializer.GetUserDefinedAutosarTemplateDirectory();
                case "set-user-template-dir": return Serializer.SetUserDefinedAutosarTemplateDirectory(Path.GetFullPath(a[0]));
                case "access-file-data":
                    // The paths are joined into a string inside the using block, so they are read
                    // before Dispose reverts the temporary access. A null access returns null.
                    using (ITemporaryDomainModelAccess access = Serializer.AccessAutosarFileData(ImportSettings(a)))
                        return access == null ? null : string.Join(Environment.NewLine, access.AutosarElement.ArPackages.SelectMany(Paths));
                case "module-definition":
                    // The arguments are the definition file and the definition reference. The path
                    // is read before the access is disposed.
                    using (var access = Serializer.GetModuleDefinition(Path.GetFullPath(a[0]), a[1]))
                        return access?.Element?.AUTOSARPathName;
                // The AUTOSAR path must name a packageable element, or the cast throws and Main
                // prints the exception.
                case "contains": return Serializer.IsElementContainedInFile((IPackageableElement)Element(a[0]), Path.GetFullPath(a[1]));
                case "is-ecuc-file":
                    // When the file is not an ECU configuration file the out strings may be null.
                    // Concatenation turns a null into an empty string.
                    bool isEcuc = Serializer.IsEcuConfigurationFile(Path.GetFullPath(a[0]), out string ecuConfigName, out string system, out string ecu);
                    return isEcuc + " " + ecuConfigName + " " + system + " " + ecu;
                // Each argument is an AUTOSAR path, searched with default ReferenceSearchOptions.
                case "referenced": return string.Join(Environment.NewLine, Serializer.GetReferencedElements(a.Select(Element).Cast<IPackageableElement>().ToList(), new ReferenceSearchOptions()).Select(e => e.AUTOSARPathName));
                case "last-error": return Serializer.GetLastError()?.MessageText;
                // Begin and end are separate verbs so a chain can enclose imports, as in
                // "begin-bulk-import + import a.arxml + end-bulk-import".
                case "begin-bulk-import": Serializer.BeginBulkImport(); return null;
                case "end-bulk-import": Serializer.EndBulkImport(); return null;
                default: throw new ArgumentException("unknown verb " + verb);
            }
        }

        /// <summary>A schema version by its AR_ name (the enumeration's other names are aliases).</summary>
        private static object Format(object result) =>
            result is ArSchemas schema ? Enum.GetNames(typeof(ArSchemas)).FirstOrDefault(n => n.StartsWith("AR_") && Schema(n) == schema) ?? result : result;

        /// <summary>
        /// Enum.Parse is case-sensitive here. It also accepts alias names and numeric strings, and
        /// throws ArgumentException for unknown names.
        /// </summary>
        private static ArSchemas Schema(string name) => (ArSchemas)Enum.Parse(typeof(ArSchemas), name);

        /// <summary>
        /// Every argument is a file path. The dialog is switched off and all elements are selected,
        /// so the import needs no user input.
        /// </summary>
        private static IImportSettings ImportSettings(string[] files)
        {
            // Starts from the serializer's fresh settings, so any value not set here keeps the
            // component's default.
            IImportSettings settings = Serializer.GetNewImportSettings();
            settings.AutosarRoot = Root;
            settings.FilePaths = files.Select(Path.GetFullPath).ToArray();
            settings.ShowImportDialog = false;
            settings.SelectAllElements = true;
            return settings;
        }

        /// <summary>
        /// Packages go into Packages. Anything else is cast to IPackageableElement and throws if it
        /// is not one.
        /// </summary>
        private static IExportSettings ExportSettings(string file, ArSchemas schema, IEnumerable<string> paths)
        {
            IExportSettings settings = Serializer.GetNewExportSettings();
            settings.AutosarRoot = Root;
            settings.FilePath = Path.GetFullPath(file);
            settings.SchemaVersion = schema;
            settings.ShowExportDialog = false;
            foreach (IReferrable element in paths.Select(Element))
            {
                if (element is IARPackage package)
                    settings.Packages.Add(package);
                else
                    settings.Elements.Add((IPackageableElement)element);
            }

            return settings;
        }

        /// <summary>The project's IE file with this path; the host adds it to the project when it has none.</summary>
        private static IImportExportFile IeFile(string path)
        {
            // Paths are made absolute first, so "a.arxml" and "./a.arxml" find the same entry. The
            // match that follows is exact string equality.
            path = Path.GetFullPath(path);
            IImportExportFile file = project.ImportExportFiles.FirstOrDefault(f => f.Path.Value == path);
            if (file == null)
            {
                // The new entry is added to the project before its path and flags are set.
                file = project.ImportExportFiles.AddNew();
                file.Path.Set(path);
                // As when a file is added in the host: its first import takes all its elements and assigns them to it.
                file.ImportAllElements.Set(true);
                file.AddNewElementsToConfiguration.Set(true);
            }

            return file;
        }

        /// <summary>The project's IE group of this name with the files given; the host adds what the project lacks.</summary>
        private static IImportExportGroup Group(string name, params string[] files)
        {
            // Groups are matched by exact name and created only when absent, so repeated calls
            // reuse the same group.
            IImportExportGroup group = project.ImportExportGroups.FirstOrDefault(g => g.Name.Value == name);
            if (group == null)
            {
                group = project.ImportExportGroups.AddNew();
                group.Name.Set(name);
            }

            // Each named file is found or added through IeFile, and its Group value is set to this
            // group.
            foreach (IImportExportFile file in files.Select(IeFile))
            {
                file.Group.Set(group);
            }

            return group;
        }

        /// <summary>
        /// First throws when no ECU configuration has this name, and Main prints the exception. The
        /// method returns true because ProcessImportedElements returns nothing.
        /// </summary>
        private static bool ProcessImported(string ecuConfigurationName)
        {
            IEcuConfiguration ecuConfiguration = project.EcuConfigurations.First(e => e.Name.Value == ecuConfigurationName);
            // Walks every package of the configuration, keeps the packageable elements, and casts
            // them to the IARObject list type the method takes.
            Serializer.ProcessImportedElements(ecuConfiguration, ecuConfiguration.ArPackages.SelectMany(SelfAndDescendants).OfType<IPackageableElement>().Cast<IARObject>().ToList());
            return true;
        }

        /// <summary>
        /// Lists the URIs of all the project's AUTOSAR project files, one per line.
        /// </summary>
        private static string Files() => string.Join(Environment.NewLine, project.GetAllAutosarProjectFiles().Select(f => f.Uri.Value));

        /// <summary>The package and every package and element below it.</summary>
        private static IEnumerable<IReferrable> SelfAndDescendants(IARPackage package) =>
            new IReferrable[] { package }.Concat(package.Elements).Concat(package.ArPackages.SelectMany(SelfAndDescendants));

        /// <summary>
        /// Writes depth first: the package path, then its elements indented by two spaces, then its
        /// subpackages with no further indent. For example, /A holding x and subpackage B gives
        /// "/A", "  /A/x", "/A/B".
        /// </summary>
        private static IEnumerable<string> Paths(IARPackage package) =>
            new[] { package.AUTOSARPathName }.Concat(package.Elements.Select(e => "  " + e.AUTOSARPathName)).Concat(package.ArPackages.SelectMany(Paths));

        /// <summary>The package or element of the project's root with this AUTOSAR path.</summary>
        private static IReferrable Element(string path) => Root.ArPackages.SelectMany(SelfAndDescendants).First(e => e.AUTOSARPathName == path);
    }
}
