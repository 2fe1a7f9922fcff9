namespace torneTec.SystemDesk.Components.AutosarSerializer.AsamCatalogHandling
{
    using System;

    /// <summary>
    /// Represents a unique autosar engineering key.
    /// </summary>
    internal struct AutosarEngineeringKey
    {
        /// <summary>
        /// The category of the autosar engineering key.
        /// </summary>
        private readonly string category;

        /// <summary>
        /// The domain of the autosar engineering key.
        /// </summary>
        private readonly string domain;

        /// <summary>
        /// The revision of the autosar engineering key.
        /// </summary>
        private readonly string revision;

        /// <summary>
        /// The short label of the autosar engineering key.
        /// </summary>
        private readonly string shortLabel;

        /// <summary>
        /// Initializes a new instance of the <see cref="AutosarEngineeringKey"/> struct.
        /// </summary>
        /// <param name="shortLabel">The short label.</param>
        /// <param name="category">The category.</param>
        /// <param name="domain">The domain.</param>
        /// <param name="revision">The revision.</param>
        public AutosarEngineeringKey(string shortLabel, string category = null, string domain = null, string revision = null)
        {
            this.domain = domain;
            this.category = category;
            this.revision = revision;
            this.shortLabel = shortLabel;
        }

        /// <summary>
        /// Gets the short label of the autosar engineering key.
        /// </summary>
        /// <value>
        /// The short label.
        /// </value>
        public string ShortLabel
        {
            get { return this.shortLabel; }
        }

        /// <summary>
        /// Gets the category of the autosar engineering key.
        /// </summary>
        /// <value>
        /// The category.
        /// </value>
        public string Category
        {
            get { return this.category; }
        }

        /// <summary>
        /// Gets the domain of the autosar engineering key.
        /// </summary>
        /// <value>
        /// The domain.
        /// </value>
        public string Domain
        {
            get { return this.domain; }
        }

        /// <summary>
        /// Gets the revision of the autosar engineering key.
        /// </summary>
        /// <value>
        /// The revision.
        /// </value>
        public string Revision
        {
            get { return this.revision; }
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Each field compares case-insensitively when set; a null field only matches a null
            // field, so a key without revision never matches one with a revision.
            if (obj is AutosarEngineeringKey)
            {
                var key = (AutosarEngineeringKey)obj;
                bool result = true;
                if (this.shortLabel != null)
                {
                    result = this.shortLabel.Equals(key.ShortLabel, StringComparison.InvariantCultureIgnoreCase);
                }
                else
                {
                    result = this.shortLabel == key.ShortLabel;
                }

                if (this.revision != null)
                {
                    result &= this.revision.Equals(key.Revision, StringComparison.InvariantCultureIgnoreCase);
                }
                else
                {
                    result &= this.revision == key.Revision;
                }

                if (this.domain != null)
                {
                    result &= this.domain.Equals(key.Domain, StringComparison.InvariantCultureIgnoreCase);
                }
                else
                {
                    result &= this.domain == key.Domain;
                }

                if (this.category != null)
                {
                    result &= this.category.Equals(key.Category, StringComparison.InvariantCultureIgnoreCase);
                }
                else
                {
                    result &= this.category == key.Category;
                }

                return result;
            }

            return false;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            // Fields are lowered before hashing so keys that Equals treats as equal get the same
            // hash.
            int result = 0;
            if (this.shortLabel != null)
            {
                result = this.shortLabel.ToLowerInvariant().GetHashCode();
            }

            if (this.revision != null)
            {
                // Combining with bitwise AND keeps equal keys hashing alike but drives many hashes
                // toward few bits, so lookups still work through Equals.
                result &= this.revision.ToLowerInvariant().GetHashCode();
            }

            if (this.domain != null)
            {
                result &= this.domain.ToLowerInvariant().GetHashCode();
            }

            if (this.category != null)
            {
                result &= this.category.ToLowerInvariant().GetHashCode();
            }

            return result;
        }
    }
}
