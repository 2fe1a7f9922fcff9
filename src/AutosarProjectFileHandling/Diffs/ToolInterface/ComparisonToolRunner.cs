/*
 * Runs a configured external comparison tool on one diff file and turns its exit code into a
 * Verdict. The tool's argument template is filled from the file's own config, the process is
 * started without the shell and awaited, and its output lines are optionally forwarded to the diff
 * output while it runs. Start or wait failures and error exit codes are recorded in the file's
 * Error text.
 */
using System;
using System.Diagnostics;
using System.Linq;
using torneTec.SystemDesk.Components.AutosarSerializer.Preferences.Model;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Diffs.ToolInterface
{
    /// <summary>
    /// Runs a comparison tool
    /// </summary>
    internal class ComparisonToolRunner : IComparisonToolRunner
    {
        public Verdict Compare(IComparisonToolConfig toolConfig, DiffFile file)
        {
            var commandLineArgs = file.Config.ReplaceArguments(toolConfig.CommandLineArguments, file.FileName);

            int exitCode;
            Process instance = null;
            try
            {
                // UseShellExecute must be false here, because stream redirection and
                // CreateNoWindow only work without the shell.
                var startInfo = new ProcessStartInfo(toolConfig.Path, commandLineArgs)
                {
                    UseShellExecute = false
                };
                if (toolConfig.HideConsoleWindow)
                {
                    startInfo.CreateNoWindow = true;
                }
                if (toolConfig.ShowOutput)
                {
                    // enable output and error message redirection if we want to show them in the result list
                    startInfo.RedirectStandardOutput = true;
                    startInfo.RedirectStandardError = true;
                }

                // Handlers are attached before Start so no line written early is lost.
                instance = new Process { StartInfo = startInfo };
                if (toolConfig.ShowOutput)
                {
                    instance.OutputDataReceived += (_, eventArgs) => Instance_OnDataReceived(file, eventArgs);
                    instance.ErrorDataReceived += (_, eventArgs) => Instance_OnDataReceived(file, eventArgs);
                }

                instance.Start();
                // redirect output message (reading the stream) asynchronously, parallel with the wait for exit code
                // => prevent deadlocks if the used comparison tool writes a lot
                if (toolConfig.ShowOutput)
                {
                    // Both streams are read asynchronously while WaitForExit blocks; reading one
                    // synchronously could stall if the tool fills the other's buffer.
                    instance.BeginOutputReadLine();
                    instance.BeginErrorReadLine();
                }
                instance.WaitForExit();
                exitCode = instance.ExitCode;
            }
            catch (Exception ex)
            {
                // Any failure to start or wait becomes an Error verdict carrying the exception
                // text instead of propagating.
                file.Error = string.Format(Resources.ExceptionCouldNotStartCompareTool, ex.Message);
                return Verdict.Error;
            }
            finally
            {
                // Runs on success and failure alike, so the process handle is always released
                // before the exit code is interpreted.
                instance?.Dispose();
                instance = null;
            }

            var exitCodeString = $"Exit Code {exitCode}";

            // The lists are checked in order Error, Different, MinorDifferences, Identical; an
            // exit code listed in both Error and Different, e.g. 1, yields Error.
            if (toolConfig.ExitCodesError.Contains(exitCode))
            {
                file.Error = exitCodeString;
                return Verdict.Error;
            }

            if (toolConfig.ExitCodesDifferent.Contains(exitCode))
            {
                return Verdict.Different;
            }

            if (toolConfig.ExitCodesMinorDifferences.Contains(exitCode))
            {
                return Verdict.MinorDifferences;
            }

            if (toolConfig.ExitCodesIdentical.Contains(exitCode))
            {
                return Verdict.Same;
            }

            // Exit codes in none of the lists fall back to this setting; only the Error choice
            // records the exit code text on the file.
            switch (toolConfig.TreatOtherExitCodesAs)
            {
                case DiffComparisonToolExitCodeInterpretation.Error:
                    file.Error = exitCodeString;
                    return Verdict.Error;

                case DiffComparisonToolExitCodeInterpretation.Identical:
                    return Verdict.Same;

                case DiffComparisonToolExitCodeInterpretation.MinorDifferences:
                    return Verdict.MinorDifferences;

                case DiffComparisonToolExitCodeInterpretation.Different:
                    return Verdict.Different;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private static void Instance_OnDataReceived(DiffFile file, DataReceivedEventArgs e)
        {
            // A null line signals the end of a redirected stream.
            if (e.Data == null)
            {
                // event is called with an empty data param when the output is complete => nothing to do here
                return;
            }

            // write line from the stream to the test step result, so the user sees some progress
            DiffChecker.WriteToOutput(file, e.Data);
        }
    }
}
