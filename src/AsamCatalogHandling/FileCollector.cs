/*
 * Builds an AutosarKeyFileDictionary from a catalog. Every File entry of every block whose item is
 * a Files element becomes one URI under the key made from that block's short name, category,
 * domain and revision. URIs are stored exactly as written, so relative entries stay relative.
 * Callers resolve them later against the catalog's folder.
 */
namespace torneTec.SystemDesk.Components.AutosarSerializer.AsamCatalogHandling
{
    using System;
    using System.IO;
    using torneTec.SystemDesk.VirtualEcuImplementationAccess.AsamCatalog.DomainModel;
    using File = torneTec.SystemDesk.VirtualEcuImplementationAccess.AsamCatalog.DomainModel.File;

    /// <summary>
    /// Collect autosar files.
    /// </summary>
    internal class FileCollector : Collector
    {
        /// <summary>
        /// The base directory.
        /// </summary>
        private DirectoryInfo baseDirectory;

        /// <summary>
        /// Initializes a new instance of the <see cref="FileCollector"/> class.
        /// </summary>
        /// <param name="catalog">The catalog.</param>
        /// <param name="baseDirectory">The base directory.</param>
        public FileCollector(Catalog catalog, DirectoryInfo baseDirectory)
        : base(catalog)
        {
            // The base directory is stored here for the collector.
            this.baseDirectory = baseDirectory;
        }

        /// <summary>
        /// Gets or sets the base directory.
        /// </summary>
        /// <value>
        /// The base directory.
        /// </value>
        public DirectoryInfo BaseDirectory
        {
            get { return this.baseDirectory; }
            set { this.baseDirectory = value; }
        }

        /// <summary>
        /// Collects the files.
        /// </summary>
        /// <returns>The collected key file dictionary object</returns>
        public AutosarKeyFileDictionary CollectFiles()
        {
            AutosarKeyFileDictionary keyFileDictionary = new AutosarKeyFileDictionary();
            // A null catalog, a missing Ablocks element or a null block list give an empty
            // dictionary.
            if (this.Catalog != null && this.Catalog.Ablocks.Value != null && this.Catalog.Ablocks.Value.Ablock != null)
            {
                foreach (Ablock aBlock in this.Catalog.Ablocks.Value.Ablock)
                {
                    // Blocks whose item is not a Files element add nothing.
                    if (aBlock.Item.Value is Files files)
                    {
                        foreach (File file in files.File)
                        {
                            // The key parts come from the block, not the file, so every file of
                            // one block falls under the same key.
                            string domain = null;
                            string rev = null;
                            string category = null;
                            string shortLabel = null;
                            if (aBlock.Shortname.Value != null)
                            {
                                shortLabel = aBlock.Shortname.Value.Text.Value;
                            }

                            if (aBlock.Rev.Value != null)
                            {
                                rev = aBlock.Rev.Value;
                            }

                            if (aBlock.Category.Value != null)
                            {
                                category = aBlock.Category.Value.Text.Value;
                            }

                            if (aBlock.Domain.Value != null)
                            {
                                domain = aBlock.Domain.Value.Text.Value;
                            }

                            // File entries without text are skipped.
                            if (file.Text.Value != null)
                            {
                                var fileFullPath = Path.Combine(this.baseDirectory.FullName, file.Text.Value);
                                var key = new AutosarEngineeringKey(shortLabel, category, domain, rev);
                                // Add drops a URI that is already in the key's list. Because key
                                // equality and hashing ignore case, blocks named Foo and foo that
                                // share the other three parts merge into one entry.
                                keyFileDictionary.Add(key, new Uri(file.Text.Value, UriKind.RelativeOrAbsolute));
                            }
                        }
                    }
                }
            }

            // The dictionary is newly built on each call, so later edits to the catalog do not
            // change it.
            return keyFileDictionary;
        }
    }
}
