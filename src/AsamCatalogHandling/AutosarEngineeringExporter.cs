/*
 * Collects the files of AUTOSAR engineering objects referenced by a list of implementations and
 * writes them into an ASAM catalog file. ExportEngineeringObjects walks four sources in each
 * implementation: the artifact descriptors of its code descriptors, plus its required artifacts,
 * generated artifacts and required generator tools. For each engineering object it builds a key
 * from short label, category, domain and revision label. It then pairs that key with every file
 * URI of the object, made absolute by CombinePathForAutosarEngineeringObject, in an
 * AutosarKeyFileDictionary. A CatalogFileManager bound to a fresh AsamCatalog receives these
 * pairs, and AsamCatalogWriter then serializes that catalog to the target file.
 */
using static torneTec.SystemDesk.Components.ProjectManagerComponentAccess;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Special;
using torneTec.SystemDesk.Core.WorkingDirectory;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Implementation;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.VirtualEcuImplementationAccess.AsamCatalog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using torneTec.SystemDesk.DomainModel.EntityFoundation;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AsamCatalogHandling
{
    /// <summary>
    /// Class for the export of Autosar Engineering Objects to an Catalog.
    /// </summary>
    internal class AutosarEngineeringExporter
    {
        #region data

        /// <summary>
        /// Holds the caller's list reference as passed, so Implementations returns that same list
        /// and changes made through it affect later exports.
        /// </summary>
        readonly List<IImplementation> implementations;

        #endregion data

        #region ctor
        public AutosarEngineeringExporter(List<IImplementation> implementations)
        {
            this.implementations = implementations;
        }
        #endregion

        #region props
        /// <summary>
        /// Gets the implementations with the artifacts.
        /// </summary>
        public List<IImplementation> Implementations => implementations;
        #endregion

        #region methods

        /// <summary>
        /// Resolves working-directory placeholders in the file's original string against the active
        /// project's folder and name, passing empty strings for the remaining arguments. It then
        /// makes the result absolute against projectDirectory.
        /// </summary>
        static Uri CombinePathForAutosarEngineeringObject(DirectoryInfo projectDirectory, Uri engineeringFile)
        {
            // Placeholders are resolved with the active project, while projectDirectory comes from
            // the first implementation's project.
            IProject project = ProjectManager.ActiveProject;
            Uri fileUrl = new Uri(ServiceProvider.TryGetService<IWorkingDirectoryManager>().ResolveWorkingDirectory(engineeringFile.OriginalString, Path.GetDirectoryName(project.File.Value), project.Name.Value, "", "", "", "", ""),
                UriKind.RelativeOrAbsolute);

            // combine path with project path to get absolute one
            return PathOperations.MakeAbsolutePath(new Uri(projectDirectory.FullName, UriKind.RelativeOrAbsolute), fileUrl);
        }

        /// <summary>
        /// Exports the Autosar Engineering Objects from the specified implementations to an Catalog file.
        /// </summary>
        /// <param name="targetFile">The Catalog File.</param>
        /// <param name="fileCreatedOrModified">True, if the catalog file was created/modified successfully.</param>
        /// <returns>True, if at least one Artifact was exported to the catalog file.</returns>
        public bool ExportEngineeringObjects(FileInfo targetFile, string pathsRelativeToDirectory, out bool fileCreatedOrModified)
        {
            // go out if no implementations are available
            if (implementations.Count <= 0)
            {
                // With no implementations nothing is created or written, so the out flag and the
                // result are both false.
                fileCreatedOrModified = false;
                return false;
            }

            AsamCatalog asamCatalog = new AsamCatalog();
            AsamCatalogWriter asamCatalogWriter = new AsamCatalogWriter();
            CatalogFileManager cat = new CatalogFileManager(asamCatalog);

            // extracts the key - value pairs from the implementations
            AutosarKeyFileDictionary elements = new AutosarKeyFileDictionary();
            // The first implementation alone decides the base directory for every relative file
            // path; the guard above ensures First has an element.
            string projectFilePath = implementations.First().GetProject().File.Value;
            Core.FileHelper.ValidatePath(projectFilePath);
            DirectoryInfo projectDirectory = new FileInfo(projectFilePath).Directory;
            // FileInfo.Name includes the extension, so a target "Objects.xml" gives the catalog
            // the name "Objects.xml".
            cat.SetCatalogName(targetFile.Name);
            foreach (IImplementation impl in implementations)
            {
                // Artifact descriptors of code descriptors are used directly, with no null check,
                // unlike the dependency lists below.
                foreach (ICode codeImpl in impl.CodeDescriptors)
                {
                    foreach (IAutosarEngineeringObject autosarEngineeringObject in codeImpl.ArtifactDescriptors)
                    {
                        string shortLabel = autosarEngineeringObject.ShortLabel.Value;
                        string category = autosarEngineeringObject.Category.Value;
                        string domain = autosarEngineeringObject.Domain.Value;
                        string version = autosarEngineeringObject.GetRevisionLabel();
                        IEnumerable<string> eoFileUris = autosarEngineeringObject.EngineeringObjectFileUris;

                        // Four values identify an engineering object, so one key is built once and
                        // reused for every file of that object.
                        AutosarEngineeringKey key = new AutosarEngineeringKey(shortLabel, category, domain, version);
                        foreach (string files in eoFileUris)
                        {
                            // Each file URI becomes its own entry under the shared key; for
                            // example, an object with two file URIs adds two entries with the same
                            // key.
                            elements.Add(key, CombinePathForAutosarEngineeringObject(projectDirectory, new Uri(files, UriKind.RelativeOrAbsolute)));
                        }
                    }
                }

                // Dependencies whose ArtifactDescriptor is unset are skipped, so they contribute
                // no key and no file.
                foreach (IDependencyOnArtifact artifact in impl.RequiredArtifacts)
                {
                    if (artifact.ArtifactDescriptor.Value != null)
                    {
                        IAutosarEngineeringObject autosarEngineeringObject = artifact.ArtifactDescriptor.Value;

                        string shortLabel = autosarEngineeringObject.ShortLabel.Value;
                        string category = autosarEngineeringObject.Category.Value;
                        string domain = autosarEngineeringObject.Domain.Value;
                        string version = autosarEngineeringObject.GetRevisionLabel();
                        IEnumerable<string> eoFileUris = autosarEngineeringObject.EngineeringObjectFileUris;

                        AutosarEngineeringKey key = new AutosarEngineeringKey(shortLabel, category, domain, version);
                        foreach (string files in eoFileUris)
                        {
                            elements.Add(key, CombinePathForAutosarEngineeringObject(projectDirectory, new Uri(files, UriKind.RelativeOrAbsolute)));
                        }
                    }
                }

                // Generated artifacts are collected with the same key and path rules as required
                // artifacts.
                foreach (IDependencyOnArtifact artifact in impl.GeneratedArtifacts)
                {
                    if (artifact.ArtifactDescriptor.Value != null)
                    {
                        IAutosarEngineeringObject autosarEngineeringObject = artifact.ArtifactDescriptor.Value;

                        string shortLabel = autosarEngineeringObject.ShortLabel.Value;
                        string category = autosarEngineeringObject.Category.Value;
                        string domain = autosarEngineeringObject.Domain.Value;
                        string version = autosarEngineeringObject.GetRevisionLabel();
                        IEnumerable<string> eoFileUris = autosarEngineeringObject.EngineeringObjectFileUris;

                        AutosarEngineeringKey key = new AutosarEngineeringKey(shortLabel, category, domain, version);
                        foreach (string files in eoFileUris)
                        {
                            elements.Add(key, CombinePathForAutosarEngineeringObject(projectDirectory, new Uri(files, UriKind.RelativeOrAbsolute)));
                        }
                    }
                }

                // Generator tools are collected with the same rules, so their files land in the
                // same catalog as the other artifacts.
                foreach (IDependencyOnArtifact artifact in impl.RequiredGeneratorTools)
                {
                    if (artifact.ArtifactDescriptor.Value != null)
                    {
                        IAutosarEngineeringObject autosarEngineeringObject = artifact.ArtifactDescriptor.Value;

                        string shortLabel = autosarEngineeringObject.ShortLabel.Value;
                        string category = autosarEngineeringObject.Category.Value;
                        string domain = autosarEngineeringObject.Domain.Value;
                        string version = autosarEngineeringObject.GetRevisionLabel();
                        IEnumerable<string> eoFileUris = autosarEngineeringObject.EngineeringObjectFileUris;

                        AutosarEngineeringKey key = new AutosarEngineeringKey(shortLabel, category, domain, version);
                        foreach (string files in eoFileUris)
                        {
                            elements.Add(key, CombinePathForAutosarEngineeringObject(projectDirectory, new Uri(files, UriKind.RelativeOrAbsolute)));
                        }
                    }
                }
            }

            // puts the elements to the catalog file and writes the file
            cat.AddFiles(elements, new Uri(pathsRelativeToDirectory, UriKind.RelativeOrAbsolute),
                                ServiceProvider.TryGetService<IEnvironmentManager>().ApplicationName,
                                ServiceProvider.TryGetService<IEnvironmentManager>().ShortReleaseVersion);

            // Writing happens even when no entries were collected. In that case a catalog without
            // files is still written and the flag below becomes true while the method returns
            // false.
            asamCatalogWriter.Write(asamCatalog, targetFile.FullName);
            // Set only after the write returns. If the write or the path resolution throws, the
            // exception propagates before this line.
            fileCreatedOrModified = true;

            // True only when at least one key/file entry was collected. For example,
            // implementations that have descriptors but no file URIs give false.
            return elements.Any();
        }

        #endregion
    }
}
