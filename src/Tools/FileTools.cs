/*
 * Turns project-relative paths into resolved file paths through the working-directory manager
 * service. It offers a throwing form, two non-throwing forms that hand back the caught exception,
 * and a form that also validates the result with FileHelper.ValidatePath. The other helpers
 * support file import. They create a file's parent directory, open a read-only import stream whose
 * failures are rewrapped as CannotOpenFileException, and close a stream while turning close errors
 * into submitted messages. They also format a file position for error texts and prepare the
 * default ARXML open-dialog settings.
 */
using System;
using System.IO;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarImport;
using torneTec.SystemDesk.Components.AutosarSerializer.Internal.Exceptions;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs.PersistentFile;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Tools
{
    internal static class FileTools
    {
        /// <summary>
        /// Delegates to the four-out TryBuildFilePath and rethrows the exception it captured, so
        /// callers see what the resolver raised.
        /// </summary>
        public static string BuildFilePath(string path, IProject project)
        {
            string resolvedPath;
            Exception resolveException;

            if (!TryBuildFilePath(path, project, out resolvedPath, out resolveException))
            {
                throw resolveException;
            }

            return resolvedPath;
        }

        /// <summary>
        /// Like <see cref="BuildFilePath"/> but returns <c>false</c> and outputs the exception rather than
        /// throwing it.
        /// </summary>
        public static bool TryBuildFilePath(string path, IProject project, out string resolvedPath)
        {
            // The captured exception is discarded, so callers only learn success or failure.
            Exception resolveException;

            return TryBuildFilePath(path, project, out resolvedPath, out resolveException);
        }

        /// <summary>
        /// Like <see cref="BuildFilePath"/> but returns <c>false</c> and outputs the exception rather than
        /// throwing it.
        /// </summary>
        public static bool TryBuildFilePath(string path, IProject project, out string resolvedPath, out Exception resolveException)
        {
            try
            {
                // Resolution uses the directory of the project file and the project name as
                // context, and the five trailing arguments are passed empty. Because the project
                // accesses sit inside the try, a failure while reading them is also reported as
                // false rather than thrown.
                resolvedPath = ServiceProvider.TryGetService<Core.WorkingDirectory.IWorkingDirectoryManager>().ResolveWorkingDirectory(
                    path,
                    Path.GetDirectoryName(project.File.Value),
                    project.Name.Value,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty);
                resolveException = null;
                return true;
            }
            catch (Exception ex)
            {
                resolveException = ex;
                // An out parameter must be assigned on every path, so a failed resolution yields
                // null together with the exception.
                resolvedPath = null;
                return false;
            }
        }

        /// <summary>
        /// The resolved path is checked using <see cref="FileHelper.ValidatePath"/> if the first
        /// step, i.e., <see cref="WorkingDirectory.IWorkingDirectoryManager.ResolveWorkingDirectory"/>, did not
        /// fail.
        /// </summary>
        public static bool TryBuildFilePathAndCheck(string path, IProject project, out string resolvedPath, out Exception checkException)
        {
            Exception ex;
            // A resolution failure is passed on unchanged, and ValidatePath is not reached.
            if (!TryBuildFilePath(path, project, out resolvedPath, out ex))
            {
                checkException = ex;
                return false;
            }

            try
            {
                FileHelper.ValidatePath(resolvedPath);
                checkException = null;
                return true;
            }
            catch (Exception e)
            {
                checkException = e;
                // The path resolved but failed validation, so it is cleared and a caller ignoring
                // the return value gets no path.
                resolvedPath = null;
                return false;
            }
        }

        /// <summary>
        /// Creates the directory of a file path.
        /// </summary>
        /// <param name="filePath">The file.</param>
        public static void CreateDirectoryForFilePath(string filePath)
        {
            string dirNameOfFilePath = Path.GetDirectoryName(filePath);

            // GetDirectoryName gives an empty string for a bare file name such as "a.arxml" and
            // null for a root path, and then nothing is created. Directory.CreateDirectory creates
            // any missing intermediate directories and does nothing if the directory exists.
            if (!string.IsNullOrWhiteSpace(dirNameOfFilePath))
            {
                Directory.CreateDirectory(dirNameOfFilePath);
            }
        }

        internal static OpenFileDialogConfiguration GetDefaultOpenFileDialogConfiguration(bool multiselect)
        {
            // One filter entry covers both .arxml and .epc files, and FilterIndex is 1-based, so
            // it selects that entry.
            OpenFileDialogConfiguration fileDialogConfiguration = new OpenFileDialogConfiguration()
            {
                Multiselect = multiselect,
                ValidateNames = true,
                CheckPathExists = true,
                Filter = "AUTOSAR XML Files|*.arxml;*.epc",
                FilterIndex = 1
            };
            return fileDialogConfiguration;
        }

        public static string GetFilePosition(this string file, int lineNumber, int linePosition)
        {
            // position and file of error
            return ConvertUri(file) + "(" + lineNumber + "," + linePosition + ")";
        }

        public static string ConvertUri(string p)
        {
            Uri uri = new Uri(p, UriKind.RelativeOrAbsolute);

            return Uri.UnescapeDataString(uri.LocalPath);
        }

        public static ImportFileStream CreateImportFileStream(string resolvedPath, string unresolvedPath)
        {
            try
            {
                // Read-only access with FileShare.Read lets other readers open the file at the
                // same time but refuses writers.
                return new ImportFileStream(resolvedPath, unresolvedPath, FileMode.Open, FileAccess.Read, FileShare.Read);
            }
            catch (Exception ex)
            {
                // Any open failure is rewrapped with the resolved path, reusing the original
                // message and keeping the original as inner exception.
                throw new CannotOpenFileException(ex.Message, resolvedPath, ex);
            }
        }

        public static void CloseFileStreamSafely(FileStream fileStream)
        {
            try
            {
                fileStream.Close();
            }
            catch (Exception ex)
            {
                AutosarSerializerMessages.GenericErrorMessage(
                    string.Format(
                        Resources.ExceptionFailedToCloseFileStream,
                        fileStream.Name,
                        ex.Message)).Submit();
                AutosarSerializerMessages.OnlyLogMessage(ex.ToString()).Submit();
            }
        }

        public static string MakePathRelativeToProject(IProject project, string path)
        {
            var workingDirectoryManager = ServiceProvider.TryGetService<Core.WorkingDirectory.IWorkingDirectoryManager>();
            var projectDir = Path.GetDirectoryName(project.File.Value);
            // Passes the path and the project file's directory, with an empty third argument, to
            // the working-directory manager and returns its rewritten path.
            return workingDirectoryManager.ReplaceProjectDirWorkingDirectoryValueByProjectDirWorkingDirectory(path, projectDir, string.Empty);
        }
    }
}
