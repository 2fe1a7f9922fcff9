/*
 * Collects the chain of split carriers that own a splittable by following OwnerSplitCarrier upward
 * until it is null.
 */
using System.Collections.Generic;

using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles;

internal static class SplittableExtension
{
    public static Stack<ISplitCarrier> GetSplitCarriers(this ISplittable splittable, Stack<ISplitCarrier> owners = null)
    {
        if (owners is null)
        {
            owners = new Stack<ISplitCarrier>();
        }

        // Pushing from the nearest owner outward leaves the outermost carrier on top; a passed-in
        // stack keeps its existing items beneath the new ones.
        for (ISplitCarrier splitCarrier = splittable.OwnerSplitCarrier; splitCarrier is not null; splitCarrier = splitCarrier.OwnerSplitCarrier)
        {
            owners.Push(splitCarrier);
        }

        return owners;
    }
}
