/*
 * One file to compare for a config, holding its artifact type and, once compared, its verdict and
 * any error text.
 */
namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Diffs;

internal class DiffFile
{
    public DiffConfig Config { get; }

    public ArtifactType ArtifactType { get; }

    public string FileName { get; }

    /// <summary>
    /// Null means not yet compared.
    /// </summary>
    public Verdict? Verdict { get; set; }

    public string Error { get; set; }

    public DiffFile(DiffConfig config, string fileName)
    {
        Config = config;
        ArtifactType = GetArtifactTypeFromFileName(fileName);
        FileName = fileName;
        Verdict = null;
        Error = null;
    }

    /// <summary>
    /// The check is case-sensitive, so any name not ending exactly in .ctlg or .diagram, such as
    /// model.CTLG, counts as Arxml.
    /// </summary>
    private static ArtifactType GetArtifactTypeFromFileName(string fileName)
    {
        if (fileName.EndsWith(".ctlg"))
        {
            return ArtifactType.Ctlg;
        }
        if (fileName.EndsWith(".diagram"))
        {
            return ArtifactType.Diagram;
        }
        return ArtifactType.Arxml;
    }
}
