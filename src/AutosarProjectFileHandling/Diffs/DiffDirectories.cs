/*
 * Keeps diff temp directories under one folder in the application's local temp path, where they
 * are created and cleared.
 */
using System;
using System.IO;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Diffs;

internal static class DiffDirectories
{
    /// <summary>
    /// Computed once, when the class is first used.
    /// </summary>
    public static string MainDirectory = Path.Combine(
        ServiceProvider.TryGetService<torneTec.SystemDesk.Core.Special.IEnvironmentManager>().ApplicationLocalTempPath,
        "AutosarProjectFileDiffs");

    public static void ClearAll()
    {
        TempDirectories.ClearAll(MainDirectory);
    }

    /// <summary>
    /// Any failure to create the directory becomes a DiffException with the temp-directory message,
    /// and the original exception is kept as the inner one.
    /// </summary>
    public static string CreateNew()
    {
        try
        {
            return TempDirectories.CreateNew(MainDirectory);
        }
        catch (Exception ex)
        {
            throw new DiffException(
                AutosarSerializerMessages.TempDirCreationErrorMessage(ex.Message), ex);
        }
    }
}
