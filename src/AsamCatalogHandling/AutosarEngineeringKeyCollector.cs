/*
 * Lists one AutosarEngineeringKey for each catalog block whose item is a Files element. The key is
 * built from the block's short name, category, domain and revision, and any part the block lacks
 * stays null. Blocks whose fields are equal produce equal keys, and each one is added.
 */
namespace torneTec.SystemDesk.Components.AutosarSerializer.AsamCatalogHandling
{
    using System.Collections.Generic;
    using torneTec.SystemDesk.VirtualEcuImplementationAccess.AsamCatalog.DomainModel;

    /// <summary>
    /// Collects autosar engineering objects.
    /// </summary>
    internal class AutosarEngineeringKeyCollector : Collector
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="AutosarEngineeringKeyCollector"/> class.
        /// </summary>
        /// <param name="catalog">The catalog.</param>
        public AutosarEngineeringKeyCollector(Catalog catalog)
        : base(catalog)
        {
        }

        /// <summary>
        /// Collects the autosar engineering keys.
        /// </summary>
        /// <returns>collects the autosar engineering keys</returns>
        public List<AutosarEngineeringKey> CollectAutosarEngineeringKeys()
        {
            List<AutosarEngineeringKey> keys = new List<AutosarEngineeringKey>();
            // A null catalog, a missing Ablocks element or a null block list all give an empty
            // list.
            if (this.Catalog != null && this.Catalog.Ablocks.Value != null && this.Catalog.Ablocks.Value.Ablock != null)
            {
                foreach (Ablock aBlock in this.Catalog.Ablocks.Value.Ablock)
                {
                    // Blocks holding any item other than Files produce no key.
                    if (aBlock.Item.Value is Files)
                    {
                        string domain = null;
                        string rev = null;
                        string category = null;
                        string shortLabel = null;
                        if (aBlock.Shortname.Value != null)
                        {
                            // The short name is read from its Text, while the revision below is
                            // taken directly as a string.
                            shortLabel = aBlock.Shortname.Value.Text.Value;
                        }

                        if (aBlock.Rev.Value != null)
                        {
                            rev = aBlock.Rev.Value;
                        }

                        if (aBlock.Category.Value != null)
                            category = aBlock.Category.Value.Text.Value;

                        if (aBlock.Domain.Value != null)
                            domain = aBlock.Domain.Value.Text.Value;

                        // The argument order is shortLabel, category, domain, revision, which
                        // matches the constructor, not the order the fields were read.
                        var key = new AutosarEngineeringKey(shortLabel, category, domain, rev);
                        keys.Add(key);
                    }
                }
            }

            return keys;
        }
    }
}
