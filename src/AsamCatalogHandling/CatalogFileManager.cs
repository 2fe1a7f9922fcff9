/*
 * Writes key-to-file mappings into an ASAM catalog model and empties the file lists of chosen
 * blocks. AddFiles appends one Ablock per key, filled from an AutosarKeyFileDictionary such as the
 * one FileCollector builds. It stores each file path relative to a base directory. ClearFiles
 * rebuilds each existing block's key in the same way the collectors do and empties the file list
 * of every block whose key is in the given list. Both methods act on the catalog held in the
 * Catalog property.
 */
namespace torneTec.SystemDesk.Components.AutosarSerializer.AsamCatalogHandling
{
    using System;
    using System.Collections.Generic;
    using torneTec.SystemDesk.VirtualEcuImplementationAccess.AsamCatalog.DomainModel;

    /// <summary>
    /// Manages catalog files.
    /// </summary>
    internal class CatalogFileManager
    {
        /// <summary>
        /// The catalog.
        /// </summary>
        private Catalog catalog;

        /// <summary>
        /// Initializes a new instance of the <see cref="CatalogFileManager"/> class.
        /// </summary>
        /// <param name="catalog">The catalog.</param>
        public CatalogFileManager(Catalog catalog)
        {
            // The catalog is kept by reference, so every change below edits the caller's catalog
            // object.
            this.catalog = catalog;
        }

        /// <summary>
        /// Gets or sets the catalog.
        /// </summary>
        /// <value>
        /// The catalog.
        /// </value>
        public Catalog Catalog
        {
            get { return this.catalog; }
            set { this.catalog = value; }
        }

        /// <summary>
        /// Sets the catalog name.
        /// </summary>
        /// <param name="name">The name.</param>
        public void SetCatalogName(string name)
        {
            // Each call puts in a new Shortname element first, replacing any earlier one, and then
            // sets its text.
            this.catalog.Shortname.Set(new Shortname());
            this.catalog.Shortname.Value.Text.Set(name);
        }

        /// <summary>
        /// Adds the files.
        /// </summary>
        /// <param name="keyFileDictionary">The key file dictionary.</param>
        /// <param name="baseDirectory">The base directory.</param>
        /// <param name="creator">The creator.</param>
        /// <param name="creatorVersion">The creator version.</param>
        public void AddFiles(AutosarKeyFileDictionary keyFileDictionary, Uri baseDirectory, string creator = null, string creatorVersion = null)
        {
            // A copy of the dictionary is enumerated, with its file lists copied too, so the
            // caller's dictionary is not touched while blocks are built.
            AutosarKeyFileDictionary newKeyFileDictionary = (AutosarKeyFileDictionary)keyFileDictionary.Clone();
            // Creator and creator version are filled only when they are absent, so values already
            // in the catalog are kept.
            if (this.catalog.Creator.Value == null)
            {
                this.catalog.Creator.Set(creator);
            }

            if (this.catalog.Creatorversion.Value == null)
            {
                this.catalog.Creatorversion.Set(creatorVersion);
            }

            if (this.catalog != null)
            {
                // A catalog without an Ablocks element gets an empty one so that blocks can be
                // appended.
                if (this.catalog.Ablocks.Value == null)
                {
                    this.catalog.Ablocks.Set(new Ablocks());
                }

                // One new block is appended per key, even when the catalog already has a block
                // with an equal key, so repeated calls add more blocks.
                foreach (var keyFilesPair in newKeyFileDictionary)
                {
                    var block = this.catalog.Ablocks.Value.Ablock.Add(new Ablock());
                    // The Shortname element is always created, but its text is set only for a
                    // non-null short label.
                    block.Shortname.Set(new Shortname());
                    if (keyFilesPair.Key.ShortLabel != null)
                    {
                        block.Shortname.Value.Text.Set(keyFilesPair.Key.ShortLabel);
                    }

                    // Category, domain and revision are written only when they are non-null. A
                    // block read back by the collectors therefore gives null for those parts
                    // again.
                    if (keyFilesPair.Key.Category != null)
                    {
                        block.Category.Set(new Category());
                        block.Category.Value.Text.Set(keyFilesPair.Key.Category);
                    }

                    if (keyFilesPair.Key.Domain != null)
                    {
                        block.Domain.Set(new Domain());
                        block.Domain.Value.Text.Set(keyFilesPair.Key.Domain);
                    }

                    if (keyFilesPair.Key.Revision != null)
                    {
                        block.Rev.Set(keyFilesPair.Key.Revision);
                    }

                    block.Item.Set(new Files());
                    var files = block.Item.Value as Files;
                    foreach (var file in keyFilesPair.Value)
                    {
                        // Both URIs must be absolute, because MakeRelativePath reads AbsolutePath
                        // from each. For example, base C:\cat and file C:\cat\src\a.c are stored
                        // as src\a.c.
                        files!.File.Add(new File()).Text.Set(PathOperations.MakeRelativePath(baseDirectory, file).OriginalString);
                    }
                }
            }
        }

        /// <summary>
        /// Clears the files.
        /// </summary>
        /// <param name="keyList">The key list.</param>
        public void ClearFiles(List<AutosarEngineeringKey> keyList)
        {
            // A null catalog, a missing Ablocks element or a null block list leave the catalog
            // unchanged.
            if (this.catalog != null && this.catalog.Ablocks.Value != null && this.catalog.Ablocks.Value.Ablock != null)
            {
                foreach (Ablock aBlock in this.Catalog.Ablocks.Value.Ablock)
                {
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

                    // The key is built from the same four block fields and in the same order as in
                    // the collectors, so it compares equal to keys they produced.
                    var key = new AutosarEngineeringKey(shortLabel, category, domain, rev);
                    // Contains uses AutosarEngineeringKey.Equals, so the match is case-insensitive
                    // for each part.
                    if (keyList.Contains(key) && aBlock.Item.Value != null)
                    {
                            Files list = aBlock.Item.Value as Files;
                            if (list != null)
                            {
                                // The predicate accepts every entry, so all File entries of a
                                // matching block are removed. The block itself and its name,
                                // category, domain and revision remain.
                                list.File.RemoveAll(x =>
                                   {
                                       return true;
                                   });
                            }
                    }
                }
            }
        }
    }
}
