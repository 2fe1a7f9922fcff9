/*
 * Puts splittable AUTOSAR reference ids on a WPF data object for drag and drop and reads them
 * back. Each id is stored as a weak reference under a custom format, so the drag payload does not
 * keep the ids alive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.ViewModel
{
   internal static class ReferenceDragDropHelper
   {
      #region [CF MANAGEMENT]

      /// <summary>
      /// Splittable AUTOSAR references clipboard format
      /// </summary>
      public const string CFSplittableAutosarReferences = "CF_SplittableAutosarReferences";

      #endregion
      #region [EXTENSION METHODS]

      /// <summary>
      /// Sets the splittable references.
      /// </summary>
      /// <param name="data">The data.</param>
      /// <param name="elements">The references.</param>
      public static void SetSplittableReferences(this IDataObject data, IEnumerable<SplittableAutosarReferenceId> elements)
      {
         // A lazy sequence is turned into a list first; then each id is wrapped, so two ids become
         // a WeakReference array of length two.
         data.SetData(CFSplittableAutosarReferences, (elements as IList<SplittableAutosarReferenceId> ?? elements.ToList()).Select(item => new WeakReference(item)).ToArray());
      }

      /// <summary>
      /// Gets the splittable references.
      /// </summary>
      /// <param name="data">The data.</param>
      /// <returns>splittable reference list or null</returns>
      public static SplittableAutosarReferenceId[] GetSplittableReferences(this IDataObject data)
      {
         // Returning null here, rather than an empty array, tells callers the format was never
         // set.
         if (!data.GetDataPresent(CFSplittableAutosarReferences))
            return null;
         // The as cast yields null if the data under this format is not a WeakReference array.
         WeakReference[] applicationRecordsWeakRefs = data.GetData(CFSplittableAutosarReferences) as WeakReference[];
         // Collected targets are dropped, so three stored references with one collected give a
         // two-element result.
         if (applicationRecordsWeakRefs != null)
            return applicationRecordsWeakRefs
               .Where(item => item != null && item.IsAlive)
               .Select(item => item.Target as SplittableAutosarReferenceId).ToArray();
         else
            return new SplittableAutosarReferenceId[0];
      }

      #endregion
   }
}
