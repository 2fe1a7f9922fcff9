/*
 * Computes the packageable elements that a set of input elements depends on, directly or through
 * other referenced elements. GetReferencedElements starts the search from each input element, and
 * AddReferencedElements and AddReferencedElementsInternal recurse through each element's
 * referenced objects. Each target is lifted to itself or to its nearest packageable owner, and it
 * is collected unless it is one of the inputs. With the root check on, the inputs must share one
 * AUTOSAR root, and results under other roots are dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.DomainTaggedValue;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal
{
    internal partial class ReferenceSearcher
    {
        private readonly ISet<IPackageableElement> elements;
        private readonly bool searchReferencedImplementations;
        private readonly bool rootAutosarCheck;
        private ISet<IPackageableElement> referencedElements;

        public ReferenceSearcher(IEnumerable<IPackageableElement> elements, bool searchReferencedImplementations = false, bool rootAutosarCheck = true)
        {
            // The inputs are copied into a set, so duplicates collapse and the membership tests
            // during the search are fast.
            this.elements = new HashSet<IPackageableElement>(elements);
            this.searchReferencedImplementations = searchReferencedImplementations;
            this.rootAutosarCheck = rootAutosarCheck;
        }

        /// <summary>
        /// Walks up the Owner chain until it reaches an owner that is packageable. It returns false
        /// when no owner up to the top is packageable.
        /// </summary>
        private static bool TryGetPackageable(IBaseElement target, out IPackageableElement packageable)
        {
            packageable = target as IPackageableElement;

            if (packageable != null)
            {
                return true;
            }

            IBaseElement current = target.Owner;

            while (current != null && !(current is IPackageableElement))
            {
                current = current.Owner;
            }

            packageable = current as IPackageableElement;
            return packageable != null;
        }

        public IList<IPackageableElement> GetReferencedElements()
        {
            // Empty input returns before any cast, so no root is needed in that case.
            if (this.elements.Count == 0)
            {
                return new List<IPackageableElement>(0);
            }

            // The first element's root becomes the reference root. Each element must implement
            // IEntityInRootAutosar, or the cast throws.
            IAutosar autosarRoot = ((IEntityInRootAutosar)this.elements.First()).RootAutosar;

            if (this.rootAutosarCheck)
            {
                foreach (IPackageableElement element in this.elements.Where(element => ((IEntityInRootAutosar)element).RootAutosar != autosarRoot))
                {
                    throw new Exception(string.Format(Resources.ExceptionWrongAutosarRoot, element.AUTOSARPathName));
                }
            }

            // This set is reset on each call, so every search starts from an empty result.
            this.referencedElements = new HashSet<IPackageableElement>();

            foreach (IPackageableElement element in this.elements)
            {
                this.AddReferencedElements(element);
            }

            return this.rootAutosarCheck
                ? this.referencedElements.Where(e => ((IEntityInRootAutosar)e).RootAutosar == autosarRoot).ToList()
                : this.referencedElements.ToList();
        }

        private void AddReferencedElements(IPackageableElement element)
        {
            foreach (object target in element.GetReferencedObjects())
            {
                this.AddReferencedElementsInternal(target);
            }
        }

        private void AddReferencedElementsInternal(object oref)
        {
            if (oref is IBaseElement target && TryGetPackageable(target, out IPackageableElement packageable))
            {
                // Add returns false for an element that was already collected, and that stops the
                // recursion, so cycles in the references end. Input elements are skipped, so they
                // never appear in the result.
                if (!this.elements.Contains(packageable) && this.referencedElements.Add(packageable))
                {
                    this.AddReferencedElements(packageable);
                }
            }
        }
    }
}
