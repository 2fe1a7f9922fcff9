/*
 * Compares project files with their files on disk and returns one DiffResult per non-default file.
 * CheckDiffs reads the tool preferences and builds a DiffConfig per file. CreateDiffResults then
 * wraps each config's files in a DiffFileCollection and posts it into a dataflow pipeline. The
 * pipeline splits collections into single DiffFile items and routes each one to the ActionBlock of
 * the tool set for its artifact type, which sets the file's Verdict. Once all blocks complete, or
 * cancellation marks unfinished files as errors, each collection becomes a result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Threading.Tasks.Dataflow;
using System.Windows;
using System.Windows.Threading;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Diffs.ToolInterface;
using torneTec.SystemDesk.Components.AutosarSerializer.Internal;
using torneTec.SystemDesk.Components.AutosarSerializer.Preferences.Model;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Progress;
using torneTec.SystemDesk.Core.Services;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.GuiFoundation.Helper;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Diffs;

internal class DiffChecker : DiffBase
{
    /// <summary>
    /// Settable, so another runner can be supplied; it is asked only for files that differ
    /// byte-wise and have a tool configured.
    /// </summary>
    public IComparisonToolRunner ComparisonToolRunner { get; set; } = new ComparisonToolRunner();

    private IAutosarProjectFile[] autosarProjectFiles;
    private DiffToolPreferences settings;
    private DiffConfig[] diffConfigs;

    /// <summary>
    /// Uses its own token source, so only the progress bar's cancel button can cancel this call.
    /// </summary>
    public DiffResult[] CheckDiffs(IEnumerable<IAutosarProjectFile> diffAutosarProjectFiles)
    {
        return CheckDiffs(
            diffAutosarProjectFiles,
            new CancellationTokenSource());
    }

    /// <summary>
    /// Default files are dropped here and get no DiffResult; CreateConfiguration can throw
    /// DiffException before any progress UI is shown.
    /// </summary>
    public DiffResult[] CheckDiffs(IEnumerable<IAutosarProjectFile> diffAutosarProjectFiles, CancellationTokenSource cancellationTokenSource)
    {
        autosarProjectFiles = diffAutosarProjectFiles
            .Where(mf => !mf.IsDefaultFile)
            .ToArray();

        CreateConfiguration();

        return CreateDiffResults(cancellationTokenSource);
    }

    private DiffResult[] CreateDiffResults(CancellationTokenSource cancellationTokenSource)
    {
        using var transaction = UserTransactionManager.CreateTransaction(
            "CreateDiffResults(DiffChecker)",
            Resources.ComparingFilesTransaction,
            integration: true);

        using var progressBarHelper = new ProgressBarHelper(
            ProgressBarSettings.Create(Resources.ComparingFilesTransaction, 0, 100, 1, true));

        using var _ = ((UIElement)BarKeeperComponentAccess.BarKeeper.ApplicationWindow.ApplicationMainWindow).TemporarilyDisable();

        // Starts with one preparation step per config, and each config later adds one step per
        // file; e.g. two configs with 3 and 5 files give 2 + 8 = 10 steps.
        var progress = new DiffCheckerProgress(progressBarHelper, diffConfigs.Length);

        var cancellationToken = cancellationTokenSource.Token;

        // Cancel on the progress bar cancels the one token shared by the splitting block, the tool
        // blocks and the wait below.
        progressBarHelper.Cancel += (_, _) => cancellationTokenSource.Cancel();

        Func<DiffFileCollection, IEnumerable<DiffFile>> getFiles = collection => collection.Files;

        var transformBlock = new TransformManyBlock<DiffFileCollection, DiffFile>(
            getFiles,
            new ExecutionDataflowBlockOptions
            {
                CancellationToken = cancellationToken,
            });

        var toolBlocks = CreateToolExecutionBlocks(progress, cancellationToken);

        var linkOptions = new DataflowLinkOptions
        {
            PropagateCompletion = true,
        };

        // A file goes to the block whose tool equals its artifact type's tool; with no tool set,
        // both sides are null, so the file lands in the null-tool block. PropagateCompletion lets
        // Complete on the splitter finish every tool block.
        foreach (var (tool, executionBlock) in toolBlocks)
        {
            transformBlock.LinkTo(
                executionBlock,
                linkOptions,
                file => GetToolConfig(file.ArtifactType) == tool);
        }

        var collections = new List<DiffFileCollection>(diffConfigs.Length);

        foreach (var diffConfig in diffConfigs)
        {
            var collection = new DiffFileCollection(
                diffConfig,
                WriteTempFiles(diffConfig));

            // Added before posting, so the cancellation handler below also reaches this
            // collection's files.
            collections.Add(collection);

            // The total is raised before the files are posted, so fast comparisons can't push
            // finished steps past it; FinishedStep then counts this config's preparation.
            progress.IncreaseStepCount(collection.Files.Length);
            progress.FinishedStep();

            transformBlock.Post(collection);
        }

        transformBlock.Complete();

        try
        {
            // Only cancellation is caught; a failure inside a tool block faults its Completion and
            // leaves WaitAll as an AggregateException.
            Task.WaitAll(
                [.. toolBlocks.Select(tuple => tuple.Item2.Completion)],
                cancellationToken);
        }
        catch (OperationCanceledException)
        {
            // CreateResult throws on a missing verdict, so files that are still open become errors
            // to let every result be built.
            var unverdictedFiles = collections
                .SelectMany(c => c.Files)
                .Where(f => f.Verdict == null);

            foreach (var file in unverdictedFiles)
            {
                file.Verdict = Verdict.Error;
                file.Error = Resources.Canceled;
            }
        }

        var diffResults = new DiffResult[collections.Count];
        for (int i = 0; i < collections.Count; i++)
        {
            diffResults[i] = collections[i].CreateResult();
        }

        return diffResults;
    }

    /// <summary>
    /// Distinct merges artifact types that share a tool configuration, and all types with no tool
    /// (null), so each tool gets a single block.
    /// </summary>
    private IComparisonToolConfig[] GetToolConfigs()
    {
        return ((ArtifactType[])Enum.GetValues(typeof(ArtifactType)))
            .Select(GetToolConfig)
            .Distinct()
            .ToArray();
    }

    /// <summary>
    /// Returns null when no tool is set for the type; artifact types other than these three throw.
    /// </summary>
    private IComparisonToolConfig GetToolConfig(ArtifactType artifactType)
    {
        return artifactType switch
        {
            ArtifactType.Arxml => settings.ArxmlComparisonTool?.ComparisonTool,
            ArtifactType.Ctlg => settings.CatalogComparisonTool?.ComparisonTool,
            ArtifactType.Diagram => settings.DiagramComparisonTool?.ComparisonTool,
            _ => throw new ArgumentOutOfRangeException(nameof(artifactType), artifactType, null)
        };
    }

    private (IComparisonToolConfig, ActionBlock<DiffFile>)[] CreateToolExecutionBlocks(
        DiffCheckerProgress progress,
        CancellationToken cancellationToken)
    {
        return
        [
            .. GetToolConfigs()
                .Select(tool => CreateToolExecutionBlock(tool, progress, cancellationToken))
        ];
    }

    private (IComparisonToolConfig, ActionBlock<DiffFile>) CreateToolExecutionBlock(
        IComparisonToolConfig tool,
        DiffCheckerProgress progress,
        CancellationToken cancellationToken)
    {
        // MaxDegreeOfParallelism bounds how many comparisons of this tool run at once; with no
        // tool it falls back to 1.
        var executionBlock = new ActionBlock<DiffFile>(
            file =>
            {
                Compare(tool, file);
                progress.FinishedStep();
                Dispatcher.CurrentDispatcher.Invoke(() => { }, DispatcherPriority.ApplicationIdle);
            },
            new ExecutionDataflowBlockOptions
            {
                MaxDegreeOfParallelism = (int?)tool?.MaximumParallelInstances ?? 1,
                CancellationToken = cancellationToken,
            });

        return (tool, executionBlock);
    }

    /// <summary>
    /// The order of checks gives Missing if the real file is absent, the byte-wise result if no
    /// tool is set, Same if the bytes match, otherwise the runner's verdict.
    /// </summary>
    private void Compare(IComparisonToolConfig toolConfig, DiffFile file)
    {
        if (!File.Exists(Path.Combine(file.Config.RealDirectory, file.FileName)))
        {
            file.Verdict = Verdict.Missing;
            return;
        }

        if (toolConfig == null)
        {
            // No tool configured for this type. Do a binary comparison.
            file.Verdict = CompareBinary(file);
            return;
        }

        if (CompareBinary(file) == Verdict.Same)
        {
            // Binary comparison shows the files are the same, but the diff tool might find minor differences.
            // Set the verdict and skip the diff tool. Otherwise, the diff tool might report Verdict.Same or
            // Verdict.MinorDifferences.
            WriteToOutput(file, Resources.MessageBinaryIdenticalToolSkipped);
            file.Verdict = Verdict.Same;
            return;
        }

        file.Verdict = ComparisonToolRunner.Compare(toolConfig, file);
    }

    /// <summary>
    /// fileDir is the temp copy and realDir the real file; only Same or Different come back, never
    /// MinorDifferences.
    /// </summary>
    private static Verdict CompareBinary(DiffFile file)
    {
        var fileDir = Path.Combine(file.Config.TempDirectory, file.FileName);
        var realDir = Path.Combine(file.Config.RealDirectory, file.FileName);

        if (!BinaryComparison.AreIdentical(fileDir, realDir))
        {
            return Verdict.Different;
        }

        return Verdict.Same;
    }

    /// <summary>
    /// Writes lines such as "a.arxml&gt;message"; nothing is written when the output window service
    /// can't be found.
    /// </summary>
    internal static void WriteToOutput(DiffFile file, string message)
    {
        Dispatcher.CurrentDispatcher.Invoke(() =>
        {
            ServiceProvider.TryGetService<IOutputWindowService>()?
                .WriteLine(file.FileName + ">" + message);
        });
    }

    private void CreateConfiguration()
    {
        settings = DiffToolPreferences.ReadFromSettings();

        diffConfigs = autosarProjectFiles
            .Select(mf => new DiffConfig(mf))
            .ToArray();
    }
}
