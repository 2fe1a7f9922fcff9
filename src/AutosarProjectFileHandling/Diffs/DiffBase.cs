using System.IO;
using System.Linq;

#nullable enable

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Diffs
{
    internal class DiffBase
    {
        /// <summary>
        /// Writes the temporary files that are to be compared using the specified path (which is considered the main file)
        /// as base path for all resulting files.
        /// </summary>
        /// <returns>The array of all (temporary) files written.</returns>
        protected DiffFile[] WriteTempFiles(DiffConfig diffConfig)
        {
            // A separate error context keeps diff-time errors apart from the main operation's
            // messages.
            AutosarSerializerPart asap = (AutosarSerializerPart)AutosarSerializerComponentAccess.AutosarSerializer;
            AutosarSerializerPart.ErrorContext ec = new AutosarSerializerPart.ErrorContext(asap);

            if (!AutosarProjectFileWriter.SaveSingleAutosarProjectFile(
                true, new SupportStructure.WrittenAutosarProjectFile(diffConfig.AutosarProjectFile, ec),
                diffConfig.AutosarProjectFile.RootAutosar, ec, diffConfig.TempFilePath, diffConfig.RealDirectory, false))
            {
                // Falls back to a generic text when no last error is recorded.
                throw new DiffException(Messages.AutosarSerializerMessages.GenericErrorMessage(string.Format(Properties.Resources.ExceptionCouldNotWriteAutosarProjectFileToShowDiff, asap.GetLastError()?.MessageText ?? Properties.Resources.UnknownError)));
            }

            // Collects every file the save wrote, including diagrams and catalogs, not just the
            // main file.
            string[] tempFiles = Directory.GetFiles(diffConfig.TempDirectory);

            // Order by extension to make sure the first file is the ARXML file, then diagrams, 
            // and then component catalogs.
            return tempFiles.Select(Path.GetFileName)
                .OrderBy(Path.GetExtension).Select(o => new DiffFile(diffConfig, o!)).ToArray();
        }
    }
}
