/*
 * Checks the component's jobs on the host's AUTOSAR model: importing files, exporting chosen
 * packages in a chosen schema, loading and saving a project file list, writing a single project
 * file, and exporting and importing catalogs of engineering object files. Each test starts from
 * StartedComponent.NewProject, writes ARXML that Arxml builds from the PkgPackage and OtherPackage
 * fragments, and drives the serializer through the helpers Write, Import and ImportWithCatalog.
 * Results are checked against PkgPaths through the sorted Paths of a root, by reading written
 * files with LINQ to XML, or through LastMessage's parameters. Round trips import into a second
 * fresh project to show that what was written reads back the same.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using torneTec.SystemDesk.Components.AutosarSerializer;
using torneTec.SystemDesk.Components.AutosarSerializer.Exceptions;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Implementation;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.Model;
using Xunit;

namespace AutosarSerializer.Tests
{
    /// <summary>
    /// The component's jobs on the host's AUTOSAR model (import, export, project files and their list,
    /// catalogs), each through its public API as examples/Host calls it, on files the test writes.
    /// </summary>
    [Collection(HostState.Name)]
    public class ModelJobTests
    {
        /// <summary>
        /// The AUTOSAR 4 namespace; the export test requires it on every written element, the root
        /// included, for both schemas.
        /// </summary>
        private static readonly XNamespace Ar = "http://autosar.org/schema/r4.0";

        /// <summary>
        /// What Paths gives for PkgPackage in ordinal order: "/Pkg" comes before "/Pkg/Impl" as a
        /// prefix, and "/Pkg/Sub/If" comes before "/Pkg/Swc" because 'u' sorts before 'w'. The code
        /// descriptor and artifacts inside Impl are not listed, since Paths takes only packages and
        /// their elements.
        /// </summary>
        private static readonly string[] PkgPaths = { "/Pkg", "/Pkg/Impl", "/Pkg/Sub", "/Pkg/Sub/If", "/Pkg/Swc" };

        /// <summary>The package Pkg: a component, an implementation with one engineering object and a required artifact, a sub-package with an interface.</summary>
        private const string PkgPackage =
            "<AR-PACKAGE><SHORT-NAME>Pkg</SHORT-NAME><ELEMENTS>" +
            "<APPLICATION-SW-COMPONENT-TYPE><SHORT-NAME>Swc</SHORT-NAME></APPLICATION-SW-COMPONENT-TYPE>" +
            "<SWC-IMPLEMENTATION><SHORT-NAME>Impl</SHORT-NAME><CODE-DESCRIPTORS><CODE><SHORT-NAME>Code</SHORT-NAME><ARTIFACT-DESCRIPTORS>" +
            "<AUTOSAR-ENGINEERING-OBJECT><SHORT-LABEL>src</SHORT-LABEL><CATEGORY>SWSRC</CATEGORY><REVISION-LABELS><REVISION-LABEL>1.0</REVISION-LABEL></REVISION-LABELS></AUTOSAR-ENGINEERING-OBJECT>" +
            "</ARTIFACT-DESCRIPTORS></CODE></CODE-DESCRIPTORS><REQUIRED-ARTIFACTS><DEPENDENCY-ON-ARTIFACT><SHORT-NAME>Lib</SHORT-NAME>" +
            "<ARTIFACT-DESCRIPTOR><SHORT-LABEL>lib</SHORT-LABEL><CATEGORY>SWOBJ</CATEGORY></ARTIFACT-DESCRIPTOR></DEPENDENCY-ON-ARTIFACT></REQUIRED-ARTIFACTS></SWC-IMPLEMENTATION>" +
            "</ELEMENTS><AR-PACKAGES><AR-PACKAGE><SHORT-NAME>Sub</SHORT-NAME><ELEMENTS>" +
            "<SENDER-RECEIVER-INTERFACE><SHORT-NAME>If</SHORT-NAME></SENDER-RECEIVER-INTERFACE>" +
            "</ELEMENTS></AR-PACKAGE></AR-PACKAGES></AR-PACKAGE>";

        /// <summary>
        /// A second top-level package. Its paths sort before Pkg's, and tests use it to show that
        /// only the chosen package or the project file's own elements are written.
        /// </summary>
        private const string OtherPackage =
            "<AR-PACKAGE><SHORT-NAME>Other</SHORT-NAME><ELEMENTS><APPLICATION-SW-COMPONENT-TYPE><SHORT-NAME>OtherSwc</SHORT-NAME></APPLICATION-SW-COMPONENT-TYPE></ELEMENTS></AR-PACKAGE>";

        /// <summary>An AUTOSAR 4.2.1 file of these packages.</summary>
        private static string Arxml(params string[] packages) =>
            "<AUTOSAR xmlns='http://autosar.org/schema/r4.0' xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance' xsi:schemaLocation='http://autosar.org/schema/r4.0 AUTOSAR_4-2-1.xsd'>" +
            "<AR-PACKAGES>" + string.Concat(packages) + "</AR-PACKAGES></AUTOSAR>";

        private static IAutosarSerializer Serializer => StartedComponent.Serializer;

        /// <summary>
        /// The file's folder is created first, so names with a sub-folder such as "files/a.arxml"
        /// can be written.
        /// </summary>
        private static string Write(string folder, string name, string content)
        {
            string path = Path.Combine(folder, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, content);
            return path;
        }

        /// <summary>
        /// The import runs without a dialog and with all elements selected; catalog sets
        /// ImportCatalog. The result is ImportElements' own return value.
        /// </summary>
        private static bool Import(IAutosar root, string file, bool catalog = false)
        {
            IImportSettings settings = Serializer.GetNewImportSettings();
            settings.AutosarRoot = root;
            settings.FilePaths = new[] { file };
            settings.ShowImportDialog = false;
            settings.SelectAllElements = true;
            settings.ImportCatalog = catalog;
            return Serializer.ImportElements(settings);
        }

        /// <summary>The AUTOSAR paths of the root's packages and elements, sorted.</summary>
        private static List<string> Paths(IAutosar root) => root.ArPackages.SelectMany(Paths).OrderBy(p => p, StringComparer.Ordinal).ToList();

        /// <summary>
        /// A package contributes its own path, then its elements' paths, then those of its
        /// sub-packages recursively; sorting is left to the root overload.
        /// </summary>
        private static IEnumerable<string> Paths(IARPackage package) =>
            new[] { package.AUTOSARPathName }.Concat(package.Elements.Select(e => e.AUTOSARPathName)).Concat(package.ArPackages.SelectMany(Paths));

        /// <summary>The parameters of the last message with this number.</summary>
        private static string[] LastMessage(int number) =>
            MessageHelper.MessageForwarder.Instance.AllMessages.Last(m => m.Message.MessageCode == number).Message.Parameters.Select(p => p.Text).ToArray();

        [Fact]
        public void ImportCreatesTheFilesPackagesAndElementsAndReportsTheCounts()
        {
            IAutosar root = StartedComponent.NewProject(out string folder).RootAUTOSAR.Value;
            string file = Write(folder, "a.arxml", Arxml(PkgPackage));

            // Importing Pkg is expected to create the paths in PkgPaths and report message 21.
            Assert.True(Import(root, file));
            Assert.Equal(PkgPaths, Paths(root));
            IPackageableElement[] elements = root.ArPackages.Single().Elements.ToArray();
            // Swc is not an implementation, while Impl is and keeps its code descriptor Code.
            Assert.IsNotAssignableFrom<IImplementation>(elements.Single(e => e.ShortName.Value == "Swc"));
            Assert.Equal("Code", ((IImplementation)elements.Single(e => e.ShortName.Value == "Impl")).CodeDescriptors.Single().ShortName.Value);
            // Message 21 carries the file and three counts; the first import of the three elements
            // Swc, Impl and If reports 3, 0, 0.
            Assert.Equal(new[] { file, "3", "0", "0" }, LastMessage(21));

            // The same file again updates the three elements in place.
            Assert.True(Import(root, file));
            Assert.Equal(PkgPaths, Paths(root));
            // A second import of the same file keeps the same paths and reports 0, 3, 3, so no
            // element is created twice.
            Assert.Equal(new[] { file, "0", "3", "3" }, LastMessage(21));
        }

        [Theory]
        [InlineData(ArSchemas.AR_00052, "AUTOSAR_00052.xsd")]
        [InlineData(ArSchemas.AR_421, "AUTOSAR_4-2-1.xsd")]
        public void ExportWritesTheChosenPackageInTheChosenSchemaAndItImportsAgain(ArSchemas schema, string xsd)
        {
            IAutosar root = StartedComponent.NewProject(out string folder).RootAUTOSAR.Value;
            Assert.True(Import(root, Write(folder, "a.arxml", Arxml(PkgPackage, OtherPackage))));
            // Both packages are in the model; Other's two paths sort before Pkg's.
            Assert.Equal(new[] { "/Other", "/Other/OtherSwc" }.Concat(PkgPaths), Paths(root));

            IExportSettings settings = Serializer.GetNewExportSettings();
            settings.AutosarRoot = root;
            settings.FilePath = Path.Combine(folder, "e.arxml");
            settings.SchemaVersion = schema;
            settings.ShowExportDialog = false;
            // Only Pkg is chosen, so Other must not be written.
            settings.Packages.Add(root.ArPackages.First(p => p.ShortName.Value == "Pkg"));
            Assert.True(Serializer.ExportElements(settings));

            XElement written = XDocument.Load(settings.FilePath).Root;
            Assert.All(written.DescendantsAndSelf(), e => Assert.Equal(Ar, e.Name.Namespace));
            // The schemaLocation must end with the xsd name of the chosen schema:
            // AUTOSAR_00052.xsd or AUTOSAR_4-2-1.xsd.
            Assert.EndsWith(xsd, (string)written.Attribute(XNamespace.Get("http://www.w3.org/2001/XMLSchema-instance") + "schemaLocation"));
            // Single() fails if Other was written as a second top-level package.
            XElement package = written.Element(Ar + "AR-PACKAGES").Elements(Ar + "AR-PACKAGE").Single();
            Assert.Equal("Pkg", (string)package.Element(Ar + "SHORT-NAME"));
            // Sub is not among the listed elements because it is nested under AR-PACKAGES; it
            // shows up in the reimport below.
            Assert.Equal(
                new[] { "APPLICATION-SW-COMPONENT-TYPE Swc", "SWC-IMPLEMENTATION Impl" },
                package.Element(Ar + "ELEMENTS").Elements().Select(e => e.Name.LocalName + " " + (string)e.Element(Ar + "SHORT-NAME")).OrderBy(s => s));
            Assert.Equal(schema, Serializer.RecognizeFileSchema(settings.FilePath));

            IAutosar fresh = StartedComponent.NewProject(out _).RootAUTOSAR.Value;
            // Importing into a fresh project gives all of PkgPaths, the sub-package and its
            // interface included.
            Assert.True(Import(fresh, settings.FilePath));
            Assert.Equal(PkgPaths, Paths(fresh));
        }

        [Fact]
        public void AProjectFileListIsLoadedSavedAndLoadedAgain()
        {
            Project project = StartedComponent.NewProject(out string folder);
            string file = Write(folder, "files/a.arxml", Arxml(PkgPackage));
            string list = Write(folder, "list.xml",
                "<AutosarProjectFileList Version='2.0'><Project><AutosarProjectFile>files/a.arxml</AutosarProjectFile></Project></AutosarProjectFileList>");

            Serializer.LoadAutosarProjectFileListFrom(list, true, false);
            // The normalized path equals the absolute path written above, so the relative entry is
            // resolved against the list's folder.
            Assert.Equal(new[] { file }, project.GetAllNonDefaultAutosarProjectFiles().Select(f => f.GetNormalizedFilePath()));
            Assert.Equal(PkgPaths, Paths(project.RootAUTOSAR.Value));

            string saved = Path.Combine(folder, "lists", "saved.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(saved));
            Serializer.SaveAutosarProjectFileListAs(saved, true, ReadOnlyFileHandling.WriteAll);
            XElement written = XDocument.Load(saved).Root;
            Assert.Equal("2.0", (string)written.Attribute("Version"));
            // Saved into the lists sub-folder, the entry becomes ../files/a.arxml with the
            // platform's separator, relative to the new list's folder.
            Assert.Equal(new[] { Path.Combine("..", "files", "a.arxml") }, written.Element("Project").Elements("AutosarProjectFile").Select(e => e.Value));

            Project fresh = StartedComponent.NewProject(out _);
            // Loading the saved list into another fresh project finds the same file and the same
            // elements.
            Serializer.LoadAutosarProjectFileListFrom(saved, true, false);
            Assert.Equal(new[] { file }, fresh.GetAllNonDefaultAutosarProjectFiles().Select(f => f.GetNormalizedFilePath()));
            Assert.Equal(PkgPaths, Paths(fresh.RootAUTOSAR.Value));
        }

        [Fact]
        public void AProjectFileIsWrittenWithExactlyItsElementsAndReadBack()
        {
            Project project = StartedComponent.NewProject(out string folder);
            string file = Write(folder, "a.arxml", Arxml(PkgPackage));
            IAutosarProjectFile projectFile = project.RootAUTOSAR.Value.AutosarProjectFiles.AddNew();
            projectFile.TrySetUriWithAutosarProjectFileMacro(file);
            Assert.True(Serializer.LoadAutosarProjectFiles(new[] { projectFile }, RequestConfirmation.Never));
            // Other is imported into the same root but does not belong to the project file.
            Assert.True(Import(project.RootAUTOSAR.Value, Write(folder, "other.arxml", Arxml(OtherPackage))));

            // The project file's schema version is changed before saving, so the save writes
            // AUTOSAR_00052.
            projectFile.SchemaVersion.Set(ArSchemas.AR_00052);
            Assert.True(Serializer.SaveAutosarProjectFiles(new[] { projectFile }, ReadOnlyFileHandling.WriteAll, RequestConfirmation.Never));
            Assert.Equal(ArSchemas.AR_00052, Serializer.RecognizeFileSchema(file));
            // The project file receives only its own elements; nothing of Other is written into
            // it.
            Assert.DoesNotContain("Other", File.ReadAllText(file));

            Project fresh = StartedComponent.NewProject(out _);
            IAutosarProjectFile readBack = fresh.RootAUTOSAR.Value.AutosarProjectFiles.AddNew();
            readBack.TrySetUriWithAutosarProjectFileMacro(file);
            Assert.True(Serializer.LoadAutosarProjectFiles(new[] { readBack }, RequestConfirmation.Never));
            Assert.Equal(PkgPaths, Paths(fresh.RootAUTOSAR.Value));
        }

        /// <summary>The model of a new project with Pkg imported from a file in its folder and the files of its engineering objects from a catalog there.</summary>
        private static IAutosar ImportWithCatalog(out string folder, string sources = "src")
        {
            IAutosar root = StartedComponent.NewProject(out folder).RootAUTOSAR.Value;
            Assert.True(Import(root, Write(folder, "a.arxml", Arxml(PkgPackage))));
            // Each catalog block matches an artifact descriptor by short label and category: src
            // (SWSRC, revision 1.0) and lib (SWOBJ). The file names are relative, src's under the
            // given sources folder.
            Write(folder, "in.ctlg",
                "<CATALOG xmlns='http://www.asam.net/xml/catalog'><SHORT-NAME>in</SHORT-NAME><ABLOCKS><ABLOCK>" +
                "<SHORT-NAME>src</SHORT-NAME><CATEGORY>SWSRC</CATEGORY><REV>1.0</REV><FILES><FILE>" + sources + "/a.c</FILE></FILES></ABLOCK>" +
                "<ABLOCK><SHORT-NAME>lib</SHORT-NAME><CATEGORY>SWOBJ</CATEGORY><FILES><FILE>lib/a.lib</FILE></FILES></ABLOCK></ABLOCKS></CATALOG>");
            // Importing the catalog attaches its files to the matching engineering objects of the
            // imported implementation.
            Serializer.ImportCatalog(root, Path.Combine(folder, "in.ctlg"));
            return root;
        }

        /// <summary>The files of the implementation's code descriptor's engineering object, then those of its required artifact.</summary>
        private static IEnumerable<string> EngineeringObjectFiles(IAutosar root)
        {
            // The model holds exactly one implementation, Impl from PkgPackage.
            IImplementation implementation = root.GetProject().QueryElements<IImplementation>().Single();
            return implementation.CodeDescriptors.Single().ArtifactDescriptors.Single().EngineeringObjectFileUris
                .Concat(implementation.RequiredArtifacts.Single().ArtifactDescriptor.Value.EngineeringObjectFileUris);
        }

        /// <summary>
        /// The expected children of every ABLOCK, flattened in order. lib has no REV because its
        /// descriptor has no revision label, and the FILES entries begin with ../ because the
        /// checked catalogs lie in the out sub-folder.
        /// </summary>
        private static void AssertCatalogBlocks(string catalog, string sources = "src") =>
            Assert.Equal(
                new[] { "SHORT-NAME src", "CATEGORY SWSRC", "REV 1.0", "FILES ../" + sources + "/a.c", "SHORT-NAME lib", "CATEGORY SWOBJ", "FILES ../lib/a.lib" },
                XDocument.Load(catalog).Root.Descendants().Where(e => e.Name.LocalName == "ABLOCK").SelectMany(b => b.Elements()).Select(e => e.Name.LocalName + " " + e.Value));

        /// <summary>The files' paths are written relative to the catalog's folder as they are, a space included.</summary>
        [Theory]
        [InlineData("src")]
        [InlineData("my src")]
        public void ACatalogOfTheImplementationsIsExportedAndImportedBack(string sources)
        {
            IAutosar root = ImportWithCatalog(out string folder, sources);
            string catalog = Path.Combine(folder, "out", "out.ctlg");
            Directory.CreateDirectory(Path.GetDirectoryName(catalog));
            // The catalog is written to the out sub-folder, so its file names must climb one
            // folder up.
            Serializer.ExportCatalog(root, catalog);
            AssertCatalogBlocks(catalog, sources);

            IAutosar fresh = StartedComponent.NewProject(out _).RootAUTOSAR.Value;
            Assert.True(Import(fresh, Path.Combine(folder, "a.arxml")));
            Serializer.ImportCatalog(fresh, catalog);
            // Importing the exported catalog resolves ../src/a.c against the catalog's folder back
            // to the original absolute files, a space in the folder name included.
            Assert.Equal(new[] { Path.Combine(folder, sources, "a.c"), Path.Combine(folder, "lib", "a.lib") }, EngineeringObjectFiles(fresh));
        }

        [Fact]
        public void ACatalogIsWrittenBesideAnExportAndImportedWithIt()
        {
            IAutosar root = ImportWithCatalog(out string folder);
            IExportSettings settings = Serializer.GetNewExportSettings();
            settings.AutosarRoot = root;
            settings.FilePath = Path.Combine(folder, "out", "e.arxml");
            settings.SchemaVersion = ArSchemas.AR_00052;
            settings.ShowExportDialog = false;
            // With ExportCatalog set, the catalog is written next to the export under the export's
            // name plus .ctlg.
            settings.ExportCatalog = true;
            settings.Packages.Add(root.ArPackages.Single());
            // The out folder is created before the export writes into it.
            Directory.CreateDirectory(Path.GetDirectoryName(settings.FilePath));
            Assert.True(Serializer.ExportElements(settings));
            AssertCatalogBlocks(settings.FilePath + ".ctlg");

            IAutosar fresh = StartedComponent.NewProject(out _).RootAUTOSAR.Value;
            // Import with catalog set picks up the catalog next to the file and fills in the
            // engineering object files.
            Assert.True(Import(fresh, settings.FilePath, catalog: true));
            Assert.Equal(new[] { Path.Combine(folder, "src", "a.c"), Path.Combine(folder, "lib", "a.lib") }, EngineeringObjectFiles(fresh));
        }

        [Fact]
        public void HarmlessMistakesAreReportedAndChangeNothing()
        {
            Project project = StartedComponent.NewProject(out string folder);
            IAutosar root = project.RootAUTOSAR.Value;

            // A file that isn't there.
            Assert.False(Import(root, Path.Combine(folder, "missing.arxml")));
            Assert.Empty(root.ArPackages);
            // Message 18 has one parameter, and the missing path appears in it.
            Assert.Contains(Path.Combine(folder, "missing.arxml"), LastMessage(18).Single());

            // A file of a schema version it doesn't import.
            string old = Write(folder, "old.arxml", "<AUTOSAR xmlns='http://autosar.org/3.1.4'><TOP-LEVEL-PACKAGES/></AUTOSAR>");
            Assert.False(Import(root, old));
            Assert.Empty(root.ArPackages);
            Assert.Equal(old, LastMessage(25)[0]);

            // A list without its project part.
            Assert.Throws<AutosarSerializerException>(() => Serializer.LoadAutosarProjectFileListFrom(Write(folder, "empty.xml", "<AutosarProjectFileList Version='2.0'/>"), true, false));
            Assert.Null(project.AutosarProjectFileListPath.Value);

            // A package of another project's model.
            IAutosar other = StartedComponent.NewProject(out string otherFolder).RootAUTOSAR.Value;
            Assert.True(Import(other, Write(otherFolder, "a.arxml", Arxml(PkgPackage))));
            IExportSettings settings = Serializer.GetNewExportSettings();
            settings.AutosarRoot = root;
            settings.FilePath = Path.Combine(folder, "e.arxml");
            settings.SchemaVersion = ArSchemas.AR_00052;
            settings.ShowExportDialog = false;
            // The package belongs to another project's model while the export's root is this
            // project's, so the export returns false and writes no file.
            settings.Packages.Add(other.ArPackages.Single());
            Assert.False(Serializer.ExportElements(settings));
            Assert.False(File.Exists(settings.FilePath));

            // A catalog that isn't there.
            Assert.Throws<Exception>(() => Serializer.ImportCatalog(other, Path.Combine(folder, "missing.ctlg")));
        }
    }
}
