// Stand-in for the host program's reading of AUTOSAR project files (written from the component's callers).
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.EntityFoundation;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.AdminData
{
    /// <summary>The AUTOSAR project files to read, with their documents, and callbacks per file.</summary>
    public class ReadAutosarProjectFilesInput
    {
        /// <summary>Called before a file is read.</summary>
        public delegate void StartReadingAutosarProjectFile(IAutosarProjectFile autosarProjectFile);

        /// <summary>Called after a file was read (also if reading failed).</summary>
        public delegate void FinishedReadingAutosarProjectFile(IAutosarProjectFile autosarProjectFile);

        public ReadAutosarProjectFilesInput(AutosarProjectFileXElementPair[] files, StartReadingAutosarProjectFile startReading, FinishedReadingAutosarProjectFile finishedReading)
        {
            Files = files;
            StartReading = startReading;
            FinishedReading = finishedReading;
        }

        public AutosarProjectFileXElementPair[] Files { get; }

        public StartReadingAutosarProjectFile StartReading { get; }

        public FinishedReadingAutosarProjectFile FinishedReading { get; }
    }

    /// <summary>What reading AUTOSAR project files changed.</summary>
    public class ReadAutosarProjectFilesResult
    {
        public uint AddedElementCount { get; set; }

        public uint UpdatedElementCount { get; set; }

        public uint RemovedElementCount { get; set; }
    }
}
