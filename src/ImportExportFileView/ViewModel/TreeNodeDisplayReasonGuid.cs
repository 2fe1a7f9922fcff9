using System;

namespace torneTec.SystemDesk.Components.AutosarSerializer.ImportExportFileView.ViewModel
{
    /// <summary>
    /// Maps each display reason to a fixed GUID so that a node keeps the same identity across tree
    /// refreshes.
    /// </summary>
    internal static class TreeNodeDisplayReasonGuid
    {
        #region Data

        /// <summary>
        /// These values must never change, or tree state keyed on them such as expansion or
        /// selection is lost.
        /// </summary>
        private static Guid guidReal = new Guid(@"02EF7AE2-81A3-478D-B17B-1B7C2A828B17");
        private static Guid guidRealChild = new Guid(@"351A06DA-B4A0-4FCB-83DE-556F122B5735");
        private static Guid guidVirtual = new Guid(@"C8F17E9F-CE59-40E3-AC35-F78603172CA6");

        #endregion

        #region Public Members

        /// <summary>
        /// Return a guid from input enum.
        /// </summary>
        /// <remarks>
        /// This is used from the tree to determine what to show.
        /// Therefore a shown element in the gui must return the same 
        /// guid all the time. Otherwise the tree jumps.
        /// </remarks>
        /// <param name="dr">TreeNodeDisplayReason</param>
        /// <returns>Assigned GUID</returns>
        public static Guid Get(TreeNodeDisplayReason dr)
        {
            switch (dr)
            {
                case TreeNodeDisplayReason.Real:
                    return guidReal;
                case TreeNodeDisplayReason.RealChild:
                    return guidRealChild;
                case TreeNodeDisplayReason.Virtual:
                    return guidVirtual;
                default:
                    // An unknown enum value throws instead of returning a shared GUID, which would
                    // make distinct nodes collide.
                    throw new ArgumentOutOfRangeException(nameof(dr), dr, null);
            }
        }

        #endregion
    }
}
