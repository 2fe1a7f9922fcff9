/*
 * Groups the files compared for one config and turns their verdicts into a DiffResult.
 */
using System;
using System.Linq;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Diffs;

internal class DiffFileCollection
{
    public DiffConfig Config { get; }

    public DiffFile[] Files { get; }

    public DiffFileCollection(DiffConfig config, DiffFile[] files)
    {
        Config = config;
        Files = files;
    }

    /// <summary>
    /// Throws while any file lacks a verdict, so it may run only after comparison or after
    /// cancellation has marked the files; each file goes to the bucket that matches its verdict.
    /// </summary>
    public DiffResult CreateResult()
    {
        if (Files.Any(o => o.Verdict == null))
        {
            throw new InvalidOperationException("One or more files have no verdict.");
        }

        return new DiffResult(
            Config,
            [.. Files.Where(o => o.Verdict == Verdict.Different)],
            [.. Files.Where(o => o.Verdict == Verdict.MinorDifferences)],
            [.. Files.Where(o => o.Verdict == Verdict.Same)],
            [.. Files.Where(o => o.Verdict == Verdict.Missing)],
            [.. Files.Where(o => o.Verdict == Verdict.Error)]);
    }
}
