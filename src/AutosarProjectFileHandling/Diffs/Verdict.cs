/*
 * Outcome of a comparison, as returned by IComparisonToolRunner.Compare.
 */
namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Diffs
{
    internal enum Verdict
    {
        Different,
        MinorDifferences,
        Same,
        Missing,
        Error,
    }
}
