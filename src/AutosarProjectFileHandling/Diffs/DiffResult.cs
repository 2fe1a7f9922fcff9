/*
 * Result of comparing one project file: its config plus its files, sorted by verdict into
 * different, minor differences, same, missing and error.
 */
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.DomainModel.EntityFoundation;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Diffs;

internal class DiffResult
{
    public DiffConfig DiffConfig { get; }

    /// <summary>
    /// Read through the config, so it always matches DiffConfig.
    /// </summary>
    public IAutosarProjectFile AutosarProjectFile => DiffConfig.AutosarProjectFile;

    public DiffFile[] Different { get; }

    public DiffFile[] MinorDifferences { get; }

    public DiffFile[] Same { get; }

    public DiffFile[] Missing { get; }

    public DiffFile[] Error { get; }

    /// <summary>
    /// Each sequence is copied into an array here, so later changes to the sources don't affect the
    /// result.
    /// </summary>
    public DiffResult(
        DiffConfig diffConfig,
        IEnumerable<DiffFile> different,
        IEnumerable<DiffFile> minorDifferences,
        IEnumerable<DiffFile> same,
        IEnumerable<DiffFile> missing,
        IEnumerable<DiffFile> error)
    {
        DiffConfig = diffConfig;
        Different = different.ToArray();
        MinorDifferences = minorDifferences.ToArray();
        Same = same.ToArray();
        Missing = missing.ToArray();
        Error = error.ToArray();
    }
}
