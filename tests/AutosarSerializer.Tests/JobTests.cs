/*
 * Drives the serializer component's file-level jobs through the IAutosarSerializer that
 * StartedComponent exposes: schema recognition and conversion, cleaning removed elements, template
 * folders, telling ECU configuration files apart, temporary access to a file's data, import/export
 * groups, processing an ECU configuration and checking for differences. Each test first calls
 * StartedComponent.NewProject for a fresh project and its folder, writes ARXML text derived from
 * the shared Arxml constant with string.Replace, then calls the serializer and asserts on its
 * return values, the project's model or the written files. The tests belong to the HostState
 * collection, so they run one after another, and those that change a setting put it back in a
 * finally block.
 */
using System.IO;
using System.Linq;
using torneTec.SystemDesk.Components.AutosarSerializer;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainModel.AUTOSAR.ECUCDescriptionTemplate;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using Xunit;

namespace AutosarSerializer.Tests
{
    /// <summary>The component's jobs, each through its public API as examples/Host calls it.</summary>
    [Collection(HostState.Name)]
    public class JobTests
    {
        /// <summary>
        /// A minimal AUTOSAR 4.2.1 document with one package Pkg holding one application software
        /// component Swc. Tests build variants with Replace on the xsd name, on "&lt;/ELEMENTS&gt;"
        /// (to add elements) or on "&lt;AR-PACKAGES&gt;" (to put ADMIN-DATA in front). Each of
        /// these substrings occurs once, so each Replace changes exactly one place.
        /// </summary>
        private const string Arxml =
            "<AUTOSAR xmlns='http://autosar.org/schema/r4.0' xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance' xsi:schemaLocation='http://autosar.org/schema/r4.0 AUTOSAR_4-2-1.xsd'>" +
            "<AR-PACKAGES><AR-PACKAGE><SHORT-NAME>Pkg</SHORT-NAME><ELEMENTS>" +
            "<APPLICATION-SW-COMPONENT-TYPE><SHORT-NAME>Swc</SHORT-NAME></APPLICATION-SW-COMPONENT-TYPE>" +
            "</ELEMENTS></AR-PACKAGE></AR-PACKAGES></AUTOSAR>";

        [Fact]
        public void ConvertsAFileToAnotherSchemaVersionAndRecognizesIt()
        {
            StartedComponent.NewProject(out string folder);
            string from = Path.Combine(folder, "from.arxml"), to = Path.Combine(folder, "to.arxml");
            File.WriteAllText(from, Arxml);

            // The namespace r4.0 alone does not tell 4.x releases apart; the only other version
            // hint in this text is the xsd name AUTOSAR_4-2-1.xsd, and the expected result is
            // AR_421.
            Assert.Equal(ArSchemas.AR_421, StartedComponent.Serializer.RecognizeFileSchema(from));
            // Both the source and the target schema are passed explicitly. The result is then
            // checked twice: once by recognizing the written file and once by the raw xsd name in
            // its text.
            Assert.True(StartedComponent.Serializer.ConvertAutosarFile(from, to, ArSchemas.AR_421, ArSchemas.AR_00052));
            Assert.Equal(ArSchemas.AR_00052, StartedComponent.Serializer.RecognizeFileSchema(to));
            Assert.Contains("AUTOSAR_00052.xsd", File.ReadAllText(to));
        }

        [Fact]
        public void CleansRemovedElementsAndMigratesAProjectFile()
        {
            StartedComponent.NewProject(out string folder);
            string from = Path.Combine(folder, "from.arxml"), cleaned = Path.Combine(folder, "cleaned.arxml"), migrated = Path.Combine(folder, "migrated.arxml");
            // The source declares AUTOSAR_00052 and gains a COM-FIND-SERVICE-GRANT next to Swc,
            // the element the cleaning is expected to drop.
            File.WriteAllText(from, Arxml.Replace("AUTOSAR_4-2-1.xsd", "AUTOSAR_00052.xsd")
                .Replace("</ELEMENTS>", "<COM-FIND-SERVICE-GRANT><SHORT-NAME>Grant</SHORT-NAME></COM-FIND-SERVICE-GRANT></ELEMENTS>"));
            // The migration target already exists with content before the call, so the migration
            // writes over an existing file.
            File.WriteAllText(migrated, Arxml);

            // Cleaning must remove only the grant; the following two asserts check that the grant
            // is gone and that the Swc is still there.
            Assert.True(StartedComponent.Serializer.CleanRemovedElementsFromFile(from, cleaned));
            Assert.DoesNotContain("COM-FIND-SERVICE-GRANT", File.ReadAllText(cleaned));
            Assert.Contains("APPLICATION-SW-COMPONENT-TYPE", File.ReadAllText(cleaned));
            // Source and target schema are the same here, so the assertion concerns only the
            // removed element, not a version change.
            Assert.True(StartedComponent.Serializer.ConvertForProjectMigration(from, migrated, ArSchemas.AR_00052, ArSchemas.AR_00052));
            Assert.DoesNotContain("COM-FIND-SERVICE-GRANT", File.ReadAllText(migrated));
        }

        [Fact]
        public void ListsInstalledAndUserTemplatesAndKeepsOnlyAnExistingUserFolder()
        {
            StartedComponent.NewProject(out string folder);
            File.WriteAllText(Path.Combine(folder, "Mine.arxml"), Arxml);
            // The current user template folder is kept so the finally block can restore it.
            // Setting the folder can save the user settings, and HostState restores those files
            // after the collection.
            string before = StartedComponent.Serializer.GetUserDefinedAutosarTemplateDirectory();
            try
            {
                // The template the build ships into the program folder.
                Assert.Contains(StartedComponent.Serializer.GetInstalledAutosarTemplateFiles(), f => Path.GetFileName(f) == "Package.arxml");
                // A folder that does not exist is refused with false instead of being stored.
                Assert.False(StartedComponent.Serializer.SetUserDefinedAutosarTemplateDirectory(Path.Combine(folder, "missing")));
                Assert.True(StartedComponent.Serializer.SetUserDefinedAutosarTemplateDirectory(folder));
                // After a successful set, the getter returns the same path string that was passed
                // in.
                Assert.Equal(folder, StartedComponent.Serializer.GetUserDefinedAutosarTemplateDirectory());
                // The expected list is exactly the one file written at the top of the test, given
                // with its full path.
                Assert.Equal(new[] { Path.Combine(folder, "Mine.arxml") }, StartedComponent.Serializer.GetUserDefinedAutosarTemplateFiles());
            }
            finally
            {
                // This runs even when an assertion fails, so later tests see the original folder.
                StartedComponent.Serializer.SetUserDefinedAutosarTemplateDirectory(before);
            }
        }

        [Fact]
        public void TellsAnEcuConfigurationFileByItsCustomProperties()
        {
            StartedComponent.NewProject(out string folder);
            string ecuc = Path.Combine(folder, "ecuc.arxml"), plain = Path.Combine(folder, "plain.arxml");
            // The ADMIN-DATA group SD_CUSTOM_PROPERTIES carries a Name plus SYSTEM and
            // ECU-INSTANCE references. The Name is written as " Ecuc1 " with spaces, while the
            // next assert expects "Ecuc1", so the name comes back trimmed.
            File.WriteAllText(ecuc, Arxml.Replace("<AR-PACKAGES>",
                "<ADMIN-DATA><SDGS><SDG GID='SD_CUSTOM_PROPERTIES'><SD GID='Name'> Ecuc1 </SD>" +
                "<SDG GID='SourceSystemRef'><SDX-REF DEST='SYSTEM'>/Sys/System</SDX-REF></SDG>" +
                "<SDG GID='EcuInstanceRef'><SDX-REF DEST='ECU-INSTANCE'>/Sys/Ecu</SDX-REF></SDG></SDG></SDGS></ADMIN-DATA><AR-PACKAGES>"));
            File.WriteAllText(plain, Arxml);

            Assert.True(StartedComponent.Serializer.IsEcuConfigurationFile(ecuc, out string name, out string system, out string ecu));
            Assert.Equal(new[] { "Ecuc1", "/Sys/System", "/Sys/Ecu" }, new[] { name, system, ecu });
            // A file without that group gives false, and the out name is null rather than empty.
            Assert.False(StartedComponent.Serializer.IsEcuConfigurationFile(plain, out name, out _, out _));
            Assert.Null(name);
            // A missing file also gives false rather than throwing.
            Assert.False(StartedComponent.Serializer.IsEcuConfigurationFile(Path.Combine(folder, "missing.arxml"), out _, out _, out _));
        }

        [Fact]
        public void GivesTemporaryAccessToAFilesDataAndAModuleDefinitionAndTakesItBackOnDispose()
        {
            var project = StartedComponent.NewProject(out string folder);
            string file = Path.Combine(folder, "data.arxml");
            File.WriteAllText(file, Arxml);
            var settings = StartedComponent.Serializer.GetNewImportSettings();
            // The data is loaded under the project's own root, which is why the root can be
            // checked for emptiness once access ends.
            settings.AutosarRoot = project.RootAUTOSAR.Value;
            settings.FilePaths = new[] { file };

            using (var access = StartedComponent.Serializer.AccessAutosarFileData(settings))
            {
                // Inside the using block the root holds the file's single package with its single
                // element.
                var swc = access.AutosarElement.ArPackages.Single().Elements.Single();
                Assert.Equal("Swc", swc.ShortName.Value);
                // While access lasts, the loaded element is linked to the file it came from.
                Assert.True(StartedComponent.Serializer.IsElementContainedInFile(swc, file));
            }

            // Disposing the access takes the loaded packages out of the root again.
            Assert.Empty(project.RootAUTOSAR.Value.ArPackages);
            File.WriteAllText(file, Arxml.Replace("</ELEMENTS>", "<ECUC-MODULE-DEF><SHORT-NAME>Can</SHORT-NAME></ECUC-MODULE-DEF></ELEMENTS>"));
            // The module definition is found by its AUTOSAR path, here package Pkg plus the short
            // name Can.
            using (var access = StartedComponent.Serializer.GetModuleDefinition(file, "/Pkg/Can"))
            {
                Assert.Equal("/Pkg/Can", access.Element.AUTOSARPathName);
            }

            // An AUTOSAR 3 definition, here in a sub-package, is converted to AUTOSAR 4 first.
            File.WriteAllText(file, "<AUTOSAR xmlns='http://autosar.org/3.0.2'><TOP-LEVEL-PACKAGES><AR-PACKAGE><SHORT-NAME>Top</SHORT-NAME><SUB-PACKAGES>" +
                "<AR-PACKAGE><SHORT-NAME>Pkg</SHORT-NAME><ELEMENTS><MODULE-DEF><SHORT-NAME>Can</SHORT-NAME></MODULE-DEF></ELEMENTS></AR-PACKAGE></SUB-PACKAGES></AR-PACKAGE></TOP-LEVEL-PACKAGES></AUTOSAR>");
            // In the AUTOSAR 3 file, Can sits in sub-package Pkg under top-level package Top, so
            // its path gains the extra segment /Top.
            using (var access = StartedComponent.Serializer.GetModuleDefinition(file, "/Top/Pkg/Can"))
            {
                Assert.Equal("/Top/Pkg/Can", access.Element.AUTOSARPathName);
            }

            // The module definition accesses also leave the root without packages once they are
            // disposed.
            Assert.Empty(project.RootAUTOSAR.Value.ArPackages);
        }

        [Fact]
        public void RefusesHarmlessMistakes()
        {
            StartedComponent.NewProject(out string folder);

            // Text that names no schema yields Unknown instead of an exception.
            Assert.Equal(ArSchemas.Unknown, StartedComponent.Serializer.ParseSchemaString("no schema"));
            // Saving an empty list of project files counts as success.
            Assert.True(StartedComponent.Serializer.SaveAutosarProjectFiles(new IAutosarProjectFile[0], ReadOnlyFileHandling.WriteAll, RequestConfirmation.Never));
            // Afterwards the folder holds a single entry with the extension .sdp, so no ARXML file
            // was written for the empty list.
            Assert.Equal(".sdp", Path.GetExtension(Directory.GetFileSystemEntries(folder).Single()));
        }

        [Fact]
        public void ImportsAnIeFileIntoItAndExportsItsElementsBack()
        {
            var project = StartedComponent.NewProject(out string folder);
            string path = Path.Combine(folder, "ie.arxml");
            // The import/export file declares AUTOSAR_00052, and its new elements are to be added
            // to the configuration.
            File.WriteAllText(path, Arxml.Replace("AUTOSAR_4-2-1.xsd", "AUTOSAR_00052.xsd"));
            IImportExportFile file = project.ImportExportFiles.AddNew();
            file.Path.Set(path);
            file.AddNewElementsToConfiguration.Set(true);
            IImportExportGroup group = project.ImportExportGroups.AddNew();
            file.Group.Set(group);

            // Before any import there are no unassigned elements, so no warning is returned.
            Assert.Null(StartedComponent.Serializer.SubmitUnassignedElementsWarning());
            Assert.True(StartedComponent.Serializer.ImportConfigGroup(group));
            // The import records each element it brought in from the file in
            // PackageableElementRefs; here that is only Swc.
            Assert.Equal("/Pkg/Swc", file.PackageableElementRefs.Single().AUTOSARPathName);
            // After the import the same call returns a message of severity Warn.
            Assert.Equal(Severity.Warn, StartedComponent.Serializer.SubmitUnassignedElementsWarning().Message.Severity);
            // The file is deleted, so the following Contains shows that ExportConfigFile wrote it
            // anew from the model.
            File.Delete(path);
            Assert.True(StartedComponent.Serializer.ExportConfigFile(file));
            Assert.Contains("<SHORT-NAME>Swc</SHORT-NAME>", File.ReadAllText(path));
        }

        [Fact]
        public void ProcessesAnEcuConfigurationsModulesAndFindsReferencedElements()
        {
            var project = StartedComponent.NewProject(out string folder);
            // A single file holds the Can module definition, configuration values whose
            // DEFINITION-REF points at /Pkg/Can, a SYSTEM Car and an ECU-INSTANCE Body, and the
            // custom properties that refer to the last two.
            File.WriteAllText(Path.Combine(folder, "ecuc.arxml"), Arxml.Replace("AUTOSAR_4-2-1.xsd", "AUTOSAR_00052.xsd").Replace("</ELEMENTS>",
                "<ECUC-MODULE-DEF><SHORT-NAME>Can</SHORT-NAME></ECUC-MODULE-DEF>" +
                "<ECUC-MODULE-CONFIGURATION-VALUES><SHORT-NAME>CanValues</SHORT-NAME><DEFINITION-REF DEST='ECUC-MODULE-DEF'>/Pkg/Can</DEFINITION-REF></ECUC-MODULE-CONFIGURATION-VALUES>" +
                "<SYSTEM><SHORT-NAME>Car</SHORT-NAME></SYSTEM><ECU-INSTANCE><SHORT-NAME>Body</SHORT-NAME></ECU-INSTANCE></ELEMENTS>").Replace("<AR-PACKAGES>",
                "<ADMIN-DATA><SDGS><SDG GID='SD_CUSTOM_PROPERTIES'><SD GID='Name'>BodyConfig</SD><SDG GID='SourceSystemRef'><SDX-REF DEST='SYSTEM'>/Pkg/Car</SDX-REF></SDG>" +
                "<SDG GID='EcuInstanceRef'><SDX-REF DEST='ECU-INSTANCE'>/Pkg/Body</SDX-REF></SDG></SDG></SDGS></ADMIN-DATA><AR-PACKAGES>"));
            string list = Path.Combine(folder, "list.xml");
            // List version 2.0 with an empty Project part and one ECU configuration E1 that lists
            // ecuc.arxml relative to the list's folder.
            File.WriteAllText(list, "<AutosarProjectFileList Version='2.0'><Project/><EcuConfiguration Name='E1'><AutosarProjectFile>ecuc.arxml</AutosarProjectFile></EcuConfiguration></AutosarProjectFileList>");

            StartedComponent.Serializer.LoadAutosarProjectFileListFrom(list, true, false);
            // Loading the list created exactly one ECU configuration, whose packages hold the
            // file's elements.
            IEcuConfiguration ecuConfiguration = project.EcuConfigurations.Single();
            var elements = ecuConfiguration.ArPackages.Single().Elements.ToList();
            var values = elements.OfType<IEcucModuleConfigurationValues>().Single();
            // The imported elements are handed back in as IARObject, so that their references can
            // be processed.
            StartedComponent.Serializer.ProcessImportedElements(ecuConfiguration, elements.Cast<IARObject>().ToList());

            // After processing, the configuration values' definition reference resolves to the
            // module definition in the same file.
            Assert.Equal("/Pkg/Can", values.DefinitionRef.Value.AUTOSARPathName);
            // The values reference only the module definition, so that is the only element found.
            Assert.Equal(new[] { "/Pkg/Can" }, StartedComponent.Serializer.GetReferencedElements(new IPackageableElement[] { values }, new ReferenceSearchOptions()).Select(e => e.AUTOSARPathName));

            // The custom properties read with the file are written back when it is saved.
            StartedComponent.Serializer.SaveAutosarProjectFiles(project.GetAllNonDefaultAutosarProjectFiles().ToList(), ReadOnlyFileHandling.WriteAll, RequestConfirmation.Never);
            // Reading the saved file again must give the same three custom properties that were
            // read in.
            StartedComponent.Serializer.IsEcuConfigurationFile(Path.Combine(folder, "ecuc.arxml"), out string name, out string system, out string ecu);
            Assert.Equal(new[] { "BodyConfig", "/Pkg/Car", "/Pkg/Body" }, new[] { name, system, ecu });
        }

        [Fact]
        public void ChecksProjectFilesForDifferencesAgainstTheModel()
        {
            var project = StartedComponent.NewProject(out string folder);
            File.WriteAllText(Path.Combine(folder, "pf.arxml"), Arxml);
            string list = Path.Combine(folder, "list.xml");
            File.WriteAllText(list, "<AutosarProjectFileList Version='2.0'><Project><AutosarProjectFile>pf.arxml</AutosarProjectFile></Project></AutosarProjectFileList>");
            StartedComponent.Serializer.LoadAutosarProjectFileListFrom(list, true, false);
            var files = project.GetAllNonDefaultAutosarProjectFiles().ToList();
            // The diff tool preferences are kept so the finally block can restore them after the
            // test's own preferences are written to the settings.
            string before = Settings.Default.DiffToolPreferences;
            ComparisonToolRunnerTests.CmpPreferences().WriteToSettings();
            try
            {
                // Before saving, the file on disk is reported as different from what the model
                // would write.
                Assert.Equal(CheckForDifferencesFileState.Different, StartedComponent.Serializer.CheckForDifferencesDetailed(files).Single().ArxmlResult);
                // Once saved, the file matches the model: the short check returns nothing, and the
                // detailed check reports Same.
                Assert.True(StartedComponent.Serializer.SaveAutosarProjectFiles(files, RequestConfirmation.Never));
                Assert.Empty(StartedComponent.Serializer.CheckForDifferences(files));
                Assert.Equal(CheckForDifferencesFileState.Same, StartedComponent.Serializer.CheckForDifferencesDetailed(files).Single().ArxmlResult);
            }
            finally
            {
                Settings.Default.DiffToolPreferences = before;
            }
        }
    }
}
