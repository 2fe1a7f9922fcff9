/*
 * Opens a file stream at a resolved path and also keeps the unresolved path it came from, along
 * with the stream's Name as it was when the file was opened.
 */
using torneTec.SystemDesk.ComponentFoundation;
using System.IO;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarImport
{
    public class ImportFileStream : FileStream
    {
        public string OriginalPath { get; set; }
        public string UnresolvedPath { get; set; }

        public ImportFileStream(string path, string unresolvedPath, FileMode mode, FileAccess access, FileShare share)
            : base(path, mode, access, share)
        {
            UnresolvedPath = unresolvedPath;
            OriginalPath = Name;
        }
    }
}
