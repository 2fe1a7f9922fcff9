/*
 * Selects what ElementUpdater.UpdateElements re-reads: internal behaviors or ports.
 */
namespace torneTec.SystemDesk.Components.AutosarSerializer.SpecialImportExport
{
    public enum UpdateType
    {
        InternalBehaviors,

        Ports
    }
}
