/*
 * Declares two export modes as an enum: None and PortsOnly.
 */
namespace torneTec.SystemDesk.Components.AutosarSerializer
{
    public enum SpecialExportMode
    {
        None,

        PortsOnly,
    }
}
