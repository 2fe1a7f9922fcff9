namespace torneTec.SystemDesk.Components.AutosarSerializer.AsamCatalogHandling
{
    using torneTec.SystemDesk.VirtualEcuImplementationAccess.AsamCatalog.DomainModel;

    /// <summary>
    /// Base class for collectors.
    /// </summary>
    internal abstract class Collector
    {
        /// <summary>
        /// The catalog.
        /// </summary>
        private Catalog catalog;

        /// <summary>
        /// Initializes a new instance of the <see cref="Collector"/> class.
        /// </summary>
        /// <param name="catalog">The catalog.</param>
        protected Collector(Catalog catalog)
        {
            // Derived collectors read blocks through this catalog; a null catalog makes them
            // return empty results.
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
    }
}
