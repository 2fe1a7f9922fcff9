// Stand-in for the host program's GUI foundation (texts), written from the component's callers.
namespace torneTec.SystemDesk.GuiFoundation.Properties
{
    /// <summary>
    /// Texts of the GUI foundation.
    /// </summary>
    public static class Resources
    {
        /// <summary>Name of the undo step that sorts tree nodes.</summary>
        public static string SortTransaction => "Sort";
    }
}
