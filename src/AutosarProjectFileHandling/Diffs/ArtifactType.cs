/*
 * Names three kinds of diff artifact: Arxml, Ctlg and Diagram.
 */
namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Diffs
{
    internal enum ArtifactType
    {
        Arxml,
        Ctlg,
        Diagram
    }
}
