using torneTec.SystemDesk.Components.AutosarSerializer.Preferences.Model;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Diffs.ToolInterface
{
  /// <summary>
  ///   Provides access to the diff configuration settings.
  /// </summary>
  internal interface IComparisonToolConfig
  {
    /// <summary>
    ///   Gets the path to the diff tool application to be used.
    /// </summary>
    string Path { get; }

    /// <summary>
    ///   Gets the command-line arguments to be passed to the diff tool.
    /// </summary>
    string CommandLineArguments { get; }

    /// <summary>
    ///   Gets the exit code which should be interpreted as "ArtifactFiles are identical".
    /// </summary>
    int[] ExitCodesIdentical { get; }

    /// <summary>
    ///   Gets the exit code which should be interpreted as "ArtifactFiles have minor differences".
    /// </summary>
    int[] ExitCodesMinorDifferences { get; }

    /// <summary>
    ///   Gets the exit code which should be interpreted as "ArtifactFiles are different".
    /// </summary>
    int[] ExitCodesDifferent { get; }

    /// <summary>
    ///   Gets the exit code which should be interpreted as "an error occurred".
    /// </summary>
    int[] ExitCodesError { get; }

    /// <summary>
    ///   Gets what the diff tool should return exit codes for otherwise unknown exit codes.
    /// </summary>
    DiffComparisonToolExitCodeInterpretation TreatOtherExitCodesAs { get; }

    /// <summary>
    ///   Gets the maximal number comparison instances that are allowed to be opened simultaneously.
    /// </summary>
    uint MaximumParallelInstances { get; }

    /// <summary>
    ///   Gets a value indicating whether a console window showing the output of the comparison
    ///   should be shown to the user.
    /// </summary>
    bool HideConsoleWindow { get; }

    /// <summary>
    ///   Gets a value indicating whether the output produced by the comparison tool should be
    ///   replicated to the Log window.
    /// </summary>
    bool ShowOutput { get; }
  }
}
