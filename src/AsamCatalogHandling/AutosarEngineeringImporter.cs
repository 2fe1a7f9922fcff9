/*
 * Reads an ASAM catalog file and attaches the files it lists to the matching artifact descriptors
 * of a fixed set of implementations. FileCollector turns the catalog into a map from
 * AutosarEngineeringKey to file URIs. ImportEngineeringObjects then walks four descriptor sources
 * of each implementation: code descriptors, required artifacts, generated artifacts and required
 * generator tools. For each source it builds the same kind of key and looks it up in that map.
 * Each matched file is resolved against the catalog's folder, rewritten through the working
 * directory manager, and added to the descriptor's EngineeringObjectFileUris. The implementation
 * list given to the constructor is the only state, and the import changes the descriptors in
 * place.
 */
namespace torneTec.SystemDesk.Components.AutosarSerializer.AsamCatalogHandling
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using torneTec.SystemDesk.Core;
    using torneTec.SystemDesk.Core.WorkingDirectory;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Implementation;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
    using torneTec.SystemDesk.VirtualEcuImplementationAccess.AsamCatalog;
    using torneTec.SystemDesk.VirtualEcuImplementationAccess.AsamCatalog.DomainModel;

    /// <summary>
    /// Imports the asam catalog.
    /// </summary>
    internal class AutosarEngineeringImporter
    {
        /// <summary>
        /// The implementations.
        /// </summary>
        private readonly List<IImplementation> implementations;

        /// <summary>
        /// Initializes a new instance of the <see cref="AutosarEngineeringImporter" /> class.
        /// </summary>
        /// <param name="implementations">The implementations.</param>
        public AutosarEngineeringImporter(List<IImplementation> implementations)
        {
            // The caller's list is kept by reference, so changes made to it later are seen by the
            // import and by Implementations.
            this.implementations = implementations;
        }

        /// <summary>
        /// Gets the implementations.
        /// </summary>
        public List<IImplementation> Implementations
        {
            get { return this.implementations; }
        }

        /// <summary>
        /// Combines the path for autosar engineering object.
        /// </summary>
        /// <param name="projectDirectory">The project directory.</param>
        /// <param name="catalogFile">The catalog file.</param>
        /// <param name="engineeringFile">The engineering file.</param>
        /// <returns>the combined path for the autosar engineering object</returns>
        private static string CombinePathForAutosarEngineeringObject(DirectoryInfo projectDirectory, FileInfo catalogFile, Uri engineeringFile)
        {
            // Catalog entries may be relative or absolute, and Path.Combine inside
            // MakeAbsolutePath keeps a rooted entry as it is. A relative entry is placed under the
            // catalog file's folder: a catalog in C:\cat with entry src\a.c gives C:\cat\src\a.c
            // before FileHelper.GetFullPathAndValidate processes it.
            string text = PathOperations.MakeAbsolutePath(new Uri(catalogFile.DirectoryName, UriKind.RelativeOrAbsolute), engineeringFile).OriginalString;

            // The rewrite uses the project that is active now, with its file's folder and its
            // name, not the project of the implementations.
            var project = ProjectManagerComponentAccess.ProjectManager.ActiveProject;
            var wrkDirMgr = ServiceProvider.TryGetService<IWorkingDirectoryManager>();
            return wrkDirMgr.ReplaceProjectDirWorkingDirectoryValueByProjectDirWorkingDirectory(text, Path.GetDirectoryName(project.File.Value), project.Name.Value);
        }

        /// <summary>
        /// Imports the engineering objects.
        /// </summary>
        /// <param name="sourceFile">The source file.</param>
        public void ImportEngineeringObjects(FileInfo sourceFile)
        {
            // An empty list returns before the catalog is opened, so the source file is then
            // neither read nor checked.
            if (this.implementations.Count <= 0)
            {
                return;
            }

            var catalogReader = new AsamCatalogReader();
            var catalog = catalogReader.Read(sourceFile.FullName);
            var fileCollector = new FileCollector(catalog, sourceFile.Directory);
            // The URIs in this map are still exactly as written in the catalog. They are resolved
            // one at a time in CombinePathForAutosarEngineeringObject.
            var keyFileDictionary = fileCollector.CollectFiles();
            // The project path is taken from the first implementation and validated once, before
            // any descriptor is changed.
            string projectPath = this.implementations.First().GetProject().File.Value;
            FileHelper.ValidatePath(projectPath);
            DirectoryInfo projectDirectory = new FileInfo(projectPath).Directory;

            // The four loops below use the same matching. Only the place the descriptor comes from
            // differs, and the code descriptors loop has no null check on its descriptors.
            foreach (var implementation in this.implementations)
            {
                foreach (var codeDescriptor in implementation.CodeDescriptors)
                {
                    foreach (var artifactDescriptor in codeDescriptor.ArtifactDescriptors)
                    {
                        // The key parts must match the catalog block's short name, category,
                        // domain and revision. Each part is compared case-insensitively, and a
                        // null part matches only null.
                        var key = new AutosarEngineeringKey(artifactDescriptor.ShortLabel.Value, artifactDescriptor.Category.Value, artifactDescriptor.Domain.Value, artifactDescriptor.GetRevisionLabel());
                        // A descriptor with no matching catalog block is left untouched.
                        if (keyFileDictionary.TryGetValue(key, out var files))
                        {
                            foreach (var file in files)
                            {
                                // The resolved path is added only when CheckAdd accepts it. The
                                // path is computed again for the Add call itself.
                                if (artifactDescriptor.EngineeringObjectFileUris.CheckAdd(CombinePathForAutosarEngineeringObject(projectDirectory, sourceFile, file)))
                                {
                                    artifactDescriptor.EngineeringObjectFileUris.Add(CombinePathForAutosarEngineeringObject(projectDirectory, sourceFile, file));
                                }
                            }
                        }
                    }
                }

                // A required artifact with no descriptor set is skipped. Generated artifacts and
                // required generator tools below follow the same rule.
                foreach (var requiredArtifact in implementation.RequiredArtifacts)
                {
                    if (requiredArtifact.ArtifactDescriptor.Value != null)
                    {
                        var artifactDescriptor = requiredArtifact.ArtifactDescriptor.Value;
                        var key = new AutosarEngineeringKey(artifactDescriptor.ShortLabel.Value, artifactDescriptor.Category.Value, artifactDescriptor.Domain.Value, artifactDescriptor.GetRevisionLabel());
                        if (keyFileDictionary.TryGetValue(key, out var files))
                        {
                            foreach (var file in files)
                            {
                                if (artifactDescriptor.EngineeringObjectFileUris.CheckAdd(CombinePathForAutosarEngineeringObject(projectDirectory, sourceFile, file)))
                                {
                                    artifactDescriptor.EngineeringObjectFileUris.Add(CombinePathForAutosarEngineeringObject(projectDirectory, sourceFile, file));
                                }
                            }
                        }
                    }
                }

                foreach (var generatedArtifact in implementation.GeneratedArtifacts)
                {
                    if (generatedArtifact.ArtifactDescriptor.Value != null)
                    {
                        var artifactDescriptor = generatedArtifact.ArtifactDescriptor.Value;
                        var key = new AutosarEngineeringKey(artifactDescriptor.ShortLabel.Value, artifactDescriptor.Category.Value, artifactDescriptor.Domain.Value, artifactDescriptor.GetRevisionLabel());
                        if (keyFileDictionary.TryGetValue(key, out var files))
                        {
                            foreach (var file in files)
                            {
                                if (artifactDescriptor.EngineeringObjectFileUris.CheckAdd(CombinePathForAutosarEngineeringObject(projectDirectory, sourceFile, file)))
                                {
                                    artifactDescriptor.EngineeringObjectFileUris.Add(CombinePathForAutosarEngineeringObject(projectDirectory, sourceFile, file));
                                }
                            }
                        }
                    }
                }

                foreach (var requiredGeneratorTools in implementation.RequiredGeneratorTools)
                {
                    if (requiredGeneratorTools.ArtifactDescriptor.Value != null)
                    {
                        var artifactDescriptor = requiredGeneratorTools.ArtifactDescriptor.Value;
                        var key = new AutosarEngineeringKey(artifactDescriptor.ShortLabel.Value, artifactDescriptor.Category.Value, artifactDescriptor.Domain.Value, artifactDescriptor.GetRevisionLabel());
                        if (keyFileDictionary.TryGetValue(key, out var files))
                        {
                            foreach (var file in files)
                            {
                                if (artifactDescriptor.EngineeringObjectFileUris.CheckAdd(CombinePathForAutosarEngineeringObject(projectDirectory, sourceFile, file)))
                                {
                                    artifactDescriptor.EngineeringObjectFileUris.Add(CombinePathForAutosarEngineeringObject(projectDirectory, sourceFile, file));
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
