using torneTec.SystemDesk.ComponentFoundation;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Components.AutosarSerializer;
using torneTec.SystemDesk.Components.AutosarSerializer.Internal;
using torneTec.SystemDesk.Components.AutosarSerializer.Internal.Commands;
using torneTec.SystemDesk.Components.AutosarSerializer.ImportAutosarTemplates;
using System.IO;
using torneTec.SystemDesk.Components.BarKeeper;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;

namespace torneTec.SystemDesk.Components
{
  /// <summary>
  /// Autosar Serializer Component
  /// </summary>
  public class AutosarSerializerComponent : ComponentBase, IProjectCloseAdmin, IProjectOpenAdmin, IProjectCreationAdmin, IUndoRedo, IImportAdmin
  {
    #region Commands
    /// <summary>
    /// These four fields are set only in PrepareToStart. The project and close callbacks use them
    /// without a null check, so they rely on start-up having run first.
    /// </summary>
    private ImportAutosarCommand importAutosarCommand;
    private ImportAutosarTemplatesCommand importAutosarTemplatesCommand;
    private ImportAutosarEngineeringObjectsCommand importAutosarEngineeringObjectsCommand;
    private ExportAutosarEngineeringObjectsCommand exportAutosarEngineeringObjectsCommand;
    #endregion

    #region Public fields

    /// <summary>
    /// The name of the module
    /// </summary>
    public const string ModuleName = "Autosar Serializer";

    /// <summary>
    /// The outer module number
    /// </summary>
    public const int MainModuleNumber = 93;

    /// <summary>
    /// The inner module number
    /// </summary>
    public const int SubModuleNumber = 600;

    #endregion

    #region Private fields

    /// <summary>
    /// Set only in CreateAndPublishParts; every lifecycle callback below relies on it.
    /// </summary>
    private AutosarSerializerPart autosarSerializerPart;

    #endregion

    #region Internal properties

    /// <summary>
    /// The shown code never reads this.
    /// </summary>
    internal static bool UnitTest { get; set; }

    #endregion

    #region Implementation of ComponentBase

    /// <summary>
    /// See <see cref="ComponentBase"/> for details.
    /// </summary>
    protected override void CreateAndPublishParts()
    {
      // The part must exist before PrepareToStart, which hands it on to the commands and calls its
      // own PrepareToStart.
      autosarSerializerPart = CreateIncludedComponentPart<AutosarSerializerPart, IAutosarSerializer>();
    }

    /// <summary>
    /// See <see cref="ComponentBase"/> for details.
    /// </summary>
    public override void PrepareToStart()
    {
      // The base start-up runs first, before the commands are built from
      // AutosarSerializerComponentAccess.AutosarSerializer.
      base.PrepareToStart();

      // Create commands and add them to the BarKeeper
      importAutosarCommand = new ImportAutosarCommand(AutosarSerializerComponentAccess.AutosarSerializer);
      BarKeeperComponentAccess.BarKeeper.AddCommand(importAutosarCommand, BarItemKeys.ImportAutosarBarButtonItem);
      
      importAutosarTemplatesCommand = new ImportAutosarTemplatesCommand();
      BarKeeperComponentAccess.BarKeeper.AddCommand(importAutosarTemplatesCommand, BarItemKeys.ImportAutosarTemplatesBarButtonItem);

      importAutosarEngineeringObjectsCommand = new ImportAutosarEngineeringObjectsCommand(AutosarSerializerComponentAccess.AutosarSerializer);
      BarKeeperComponentAccess.BarKeeper.AddCommand(importAutosarEngineeringObjectsCommand, BarItemKeys.ImportAutosarEngineeringObjectsBarButtonItem);

      exportAutosarEngineeringObjectsCommand = new ExportAutosarEngineeringObjectsCommand(AutosarSerializerComponentAccess.AutosarSerializer);
      BarKeeperComponentAccess.BarKeeper.AddCommand(exportAutosarEngineeringObjectsCommand, BarItemKeys.ExportAutosarEngineeringObjectsBarButtonItem);

      // The part is prepared only after all four commands are registered with the BarKeeper.
      autosarSerializerPart.PrepareToStart();
    }

    /// <summary>
    /// See <see cref="ComponentBase"/> for details.
    /// </summary>
    public override void StartupCompleted()
    {
      // The folder is created at the end of start-up, so it exists before any template import can
      // browse it.
      string path = Helpers.UserAutosarTemplatePath;
      // CreateDirectory does not fail on an existing folder; the check only skips a needless call.
      if (!Directory.Exists(path))
      {
        Directory.CreateDirectory(path);
      }
      // The setting is written on every start, so it always holds the current user template path.
      Settings.Default.UserDefinedTemplatesFolder = path;
      base.StartupCompleted();
    }

    #endregion

    #region Implementation of IProjectOpenAdmin

    /// <summary>
    /// Called before the opening of the project has been begun.
    /// </summary>
    /// <param name="path"></param>
    public void ProjectOpening(string path)
    {
      // Do nothing
    }

    /// <summary>
    /// Gets called to allow you to control the project opening procedure. If some module vetoes opening the project,
    /// the project will not be opened.
    /// </summary>
    /// <param name="path"></param>
    /// <returns>A return value that is not null (even an empty RawMessage object) cancels the opening.</returns>
    public RawMessage ProjectAllowOpening(string path)
    {
      // Returning null means this component never vetoes opening a project.
      return null;
    }

    /// <summary>
    /// Called after the project has been opened
    /// </summary>
    /// <param name="path"></param>
    public void ProjectOpened(string path)
    {
      // Enable commands
      importAutosarCommand.SetCanExecute(true);
      importAutosarTemplatesCommand.SetCanExecute(true);
      importAutosarEngineeringObjectsCommand.SetCanExecute(true);
      exportAutosarEngineeringObjectsCommand.SetCanExecute(true);

      // The commands are enabled before the part learns of the project, the same order as in
      // ProjectCreated.
      autosarSerializerPart.ProjectOpenedOrCreated(path);
    }

    #endregion

    #region Implementation of IProjectCreationAdmin

    /// <summary>
    /// Called before the creation of the project has been begun.
    /// </summary>
    /// <param name="path"></param>
    public void ProjectCreating(string path)
    {
      // do nothing
    }

    /// <summary>
    /// Called after the project has been created
    /// </summary>
    /// <param name="path"></param>
    public void ProjectCreated(string path)
    {
      // Enable commands
      importAutosarCommand.SetCanExecute(true);
      importAutosarTemplatesCommand.SetCanExecute(true);
      importAutosarEngineeringObjectsCommand.SetCanExecute(true);
      exportAutosarEngineeringObjectsCommand.SetCanExecute(true);

      // Creating a project enables the same commands and runs the same part set-up as opening one.
      autosarSerializerPart.ProjectOpenedOrCreated(path);
    }

    /// <summary>
    /// Gets called to allow you to control the project creation procedure. If some module vetoes the creation of
    /// the project, the project will not be created.
    /// </summary>
    /// <param name="path"></param>
    /// <returns>A return value that is not null (even an empty RawMessage object) cancels the creation.</returns>
    public RawMessage ProjectAllowCreating(string path)
    {
      // Returning null means this component never vetoes creating a project.
      return null;
    }

    #endregion

    #region Implementation of IProjectCloseAdmin

    /// <summary>
    /// Called before the closing of the project has been begun.
    /// </summary>
    /// <param name="path"></param>
    public void ProjectClosing(string path)
    {
      // The part learns of the close before the commands are disabled in ProjectClosed.
      autosarSerializerPart.ProjectClosing(path);
    }

    /// <summary>
    /// Called after the project has been closed
    /// </summary>
    /// <param name="path"></param>
    public void ProjectClosed(string path)
    {
      // Disable commands
      importAutosarCommand.SetCanExecute(false);
      // All four commands follow the project state: on only while a project is open.
      importAutosarTemplatesCommand.SetCanExecute(false);
      importAutosarEngineeringObjectsCommand.SetCanExecute(false);
      exportAutosarEngineeringObjectsCommand.SetCanExecute(false);

      // The commands are disabled before the part finishes its own close handling.
      autosarSerializerPart.ProjectClosed(path);
    }

    /// <summary>
    /// Gets called to allow you to control the project closing procedure. If some module vetoes closing the project,
    /// the project will not be closed.
    /// </summary>
    /// <param name="path"></param>
    /// <returns>A return value that is not null (even an empty RawMessage object) cancels the closing.</returns>
    public RawMessage ProjectAllowClosing(string path)
    {
      // Returning null means this component never vetoes closing a project.
      return null;
    }

    #endregion

    /// <summary>
    /// Called before the undo procedure is started.
    /// </summary>
    public void UndoStarted()
    {
      // Nothing to do here
    }

    /// <summary>
    /// Called after the undo procedure is finished.
    /// </summary>
    /// <param name="undoStepName">The undo step name.</param>
    public void UndoFinished(string undoStepName)
    {
      // The undo may have added or removed files, so both file lists are rebuilt here rather than
      // left to the regular update path.
      autosarSerializerPart.RefreshAutosarIeFilesForUndoRedo();
      autosarSerializerPart.RefreshAutosarProjectFilesForUndoRedo();
    }

    /// <summary>
    /// Called before the redo procedure is started.
    /// </summary>
    public void RedoStarted()
    {
      // Nothing to do here
    }

    /// <summary>
    /// Called after the redo procedure is finished.
    /// </summary>
    /// <param name="redoStepName">The redo step name.</param>
    public void RedoFinished(string redoStepName)
    {
      // Same refresh as after an undo; redo can change the file set just as much.
      autosarSerializerPart.RefreshAutosarIeFilesForUndoRedo();
      autosarSerializerPart.RefreshAutosarProjectFilesForUndoRedo();
    }

    /// <summary>
    /// Pauses both file-list refreshes for the length of an import. Every call here must be matched
    /// by ImportEnded, or the IE and project file lists stay suspended.
    /// </summary>
    public void ImportStarted()
    {
      autosarSerializerPart.SuspendAutosarIeFilesUpdate();
      autosarSerializerPart.SuspendAutosarProjectFilesUpdate();
    }

    /// <summary>
    /// Resumes the refreshes paused in ImportStarted, in the same order: IE files first, then
    /// project files.
    /// </summary>
    public void ImportEnded()
    {
      autosarSerializerPart.ResumeAutosarIeFilesUpdate();
      autosarSerializerPart.ResumeAutosarProjectFilesUpdate();
    }
  }
}
