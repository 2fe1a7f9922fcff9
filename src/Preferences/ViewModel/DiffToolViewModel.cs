/*
 * Wraps one diff tool model for data binding, exposing its name, selection flags, comparison
 * settings and viewer settings as bindable properties. Every setter writes straight into the
 * model, raises change notification and then calls the parent's OnSettingsModified; the two
 * selection flags also call UpdateToolSelection on the parent. Exit code lists are edited as
 * comma-separated text and converted to and from integer arrays. The fallback interpretation is
 * shown as display text, mapped to its enum through a shared two-way table.
 */
using System;
using System.Linq;
using torneTec.SystemDesk.Components.AutosarSerializer.Preferences.Model;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.PropertyChanged;
using torneTec.SystemDesk.GuiFoundation.Helper.ValidationErrors;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Preferences.ViewModel;

/// <summary>
/// Implements ISelectableToolViewModel so it can share a selection with the default entry, with
/// both tool names taken from this tool's own Name.
/// </summary>
internal class DiffToolViewModel : BasePropertyChanged, ISelectableToolViewModel
{
    public PreferenceViewModel Parent { get; }

    public Model.DiffTool DiffTool { get; }

    /// <summary>
    /// Two-way table between each exit code interpretation and its display text;
    /// TreatOtherExitCodesAs reads it by enum and writes it by string, so the display texts must
    /// stay distinct.
    /// </summary>
    internal static readonly ReadOnlyMap<DiffComparisonToolExitCodeInterpretation, string> ExitCodeMapping =
        new ReadOnlyMap<DiffComparisonToolExitCodeInterpretation, string>(new[]
        {
            (DiffComparisonToolExitCodeInterpretation.Error,
                PreferencesResources.ExitCodeInterpretation_Error),
            (DiffComparisonToolExitCodeInterpretation.Identical,
                PreferencesResources.ExitCodeInterpretation_Identical),
            (DiffComparisonToolExitCodeInterpretation.MinorDifferences,
                PreferencesResources.ExitCodeInterpretation_MinorDifferences),
            (DiffComparisonToolExitCodeInterpretation.Different,
                PreferencesResources.ExitCodeInterpretation_Different)
        });

    /// <summary>
    /// Choice list for the fallback interpretation, built in ascending order of the enum's
    /// underlying values by looking up each value's text in ExitCodeMapping.
    /// </summary>
    public string[] TreatOtherExitCodesAsItems { get; } = Enum
        .GetValues(typeof(DiffComparisonToolExitCodeInterpretation))
        .Cast<DiffComparisonToolExitCodeInterpretation>()
        .Select(code => ExitCodeMapping[code]).ToArray();

    public DiffToolViewModel(PreferenceViewModel parent, Model.DiffTool diffTool)
    {
        Parent = parent;
        DiffTool = diffTool;
    }

    #region Diff tool

    public string Name
    {
        get
        {
            return DiffTool.Name;
        }
        set
        {
            // Clears the previous name error first, so a successful assignment leaves no stale
            // message behind.
            DeleteError("Name");
            // The model's Name setter may throw; its message then becomes a validation error and
            // the parent is told the name is invalid, instead of the exception reaching the
            // binding.
            try
            {
                DiffTool.Name = value;
                Parent.ToolHasValidName = true;
            }
            catch (Exception e)
            {
                AddError("Name", e.Message, Severity.Error);
                Parent.ToolHasValidName = false;
            }
            OnPropertyChanged();
            // ComparisonToolName and DifferenceViewerName both forward to Name, so their listeners
            // are notified too; these notifications and OnSettingsModified run even when the
            // assignment failed.
            OnPropertyChanged("ComparisonToolName");
            OnPropertyChanged("DifferenceViewerName");
            Parent.OnSettingsModified();
        }
    }

    public string ComparisonToolName => Name;

    public string DifferenceViewerName => Name;

    public bool IsComparisonToolSelected
    {
        get => DiffTool.IsComparisonToolSelected;
        set
        {
            DiffTool.IsComparisonToolSelected = value;
            OnPropertyChanged();
            Parent.OnSettingsModified();
            // The parent is told about the selection only after the model already holds the new
            // flag.
            Parent.UpdateToolSelection();
        }
    }

    public string ComparisonToolExecutablePath
    {
        get
        {
            return DiffTool.ComparisonTool.Path;
        }
        set
        {
            DiffTool.ComparisonTool.Path = value;
            OnPropertyChanged();
            Parent.OnSettingsModified();
        }
    }

    public string ComparisonToolCommandLineArguments
    {
        get
        {
            return DiffTool.ComparisonTool.CommandLineArguments;
        }
        set
        {
            DiffTool.ComparisonTool.CommandLineArguments = value;
            OnPropertyChanged();
            Parent.OnSettingsModified();
        }
    }

    public bool IsViewerToolSelected
    {
        get => DiffTool.IsViewerToolSelected;
        set
        {
            DiffTool.IsViewerToolSelected = value;
            OnPropertyChanged();
            Parent.OnSettingsModified();
            Parent.UpdateToolSelection();
        }
    }

    public string ExitCodesIdentical
    {
        get
        {
            // Shows the stored codes joined without spaces, so [0, 1] is shown as "0,1".
            return string.Join(",", DiffTool.ComparisonTool.ExitCodesIdentical);

        }
        set
        {
            // Parses comma-separated text into codes. Null counts as empty and empty pieces are
            // dropped, so ",,2" gives [2]. int.Parse accepts surrounding spaces, so "0, 1" gives
            // [0, 1]. A non-numeric piece throws before the assignment, which leaves the model
            // unchanged and raises no notification.
            DiffTool.ComparisonTool.ExitCodesIdentical =
                (value ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse)
                .ToArray();
            OnPropertyChanged();
            Parent.OnSettingsModified();
        }
    }

    public string ExitCodesMinorDifferences
    {
        get
        {
            return string.Join(",", DiffTool.ComparisonTool.ExitCodesMinorDifferences);

        }
        set
        {
            // Same parsing and failure rules as ExitCodesIdentical.
            DiffTool.ComparisonTool.ExitCodesMinorDifferences =
                (value ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse)
                .ToArray();
            OnPropertyChanged();
            Parent.OnSettingsModified();
        }
    }

    public string ExitCodesDifferent
    {
        get
        {
            return string.Join(",", DiffTool.ComparisonTool.ExitCodesDifferent);

        }
        set
        {
            // Same parsing and failure rules as ExitCodesIdentical.
            DiffTool.ComparisonTool.ExitCodesDifferent =
                (value ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse)
                .ToArray();
            OnPropertyChanged();
            Parent.OnSettingsModified();
        }
    }

    public string ExitCodesError
    {
        get
        {
            return string.Join(",", DiffTool.ComparisonTool.ExitCodesError);

        }
        set
        {
            // Same parsing and failure rules as ExitCodesIdentical.
            DiffTool.ComparisonTool.ExitCodesError =
                (value ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
            OnPropertyChanged();
            Parent.OnSettingsModified();
        }
    }

    public string TreatOtherExitCodesAs
    {
        get
        {
            // Returns the display text of the stored interpretation.
            return ExitCodeMapping[DiffTool.ComparisonTool.TreatOtherExitCodesAs];
        }
        set
        {
            // Maps the chosen display text back to its enum; the value is expected to come from
            // TreatOtherExitCodesAsItems, which holds exactly the texts in ExitCodeMapping.
            DiffTool.ComparisonTool.TreatOtherExitCodesAs = ExitCodeMapping[value];
            OnPropertyChanged();
            Parent.OnSettingsModified();
        }
    }

    public uint MaximumParallelInstances
    {
        get
        {
            return DiffTool.ComparisonTool.MaximumParallelInstances;
        }
        set
        {
            DiffTool.ComparisonTool.MaximumParallelInstances = value;
            OnPropertyChanged();
            Parent.OnSettingsModified();
        }
    }

    public bool HideConsoleWindow
    {
        get => DiffTool.ComparisonTool.HideConsoleWindow;

        set
        {
            DiffTool.ComparisonTool.HideConsoleWindow = value;
            OnPropertyChanged();
            Parent.OnSettingsModified();
        }
    }

    public bool ShowOutput
    {
        get => DiffTool.ComparisonTool.ShowOutput;

        set
        {
            DiffTool.ComparisonTool.ShowOutput = value;
            OnPropertyChanged();
            Parent.OnSettingsModified();
        }
    }

    public string DifferenceViewerExecutablePath
    {
        get
        {
            return DiffTool.ViewerTool.Path;
        }
        set
        {
            DiffTool.ViewerTool.Path = value;
            OnPropertyChanged();
            Parent.OnSettingsModified();
        }
    }

    public string DifferenceViewerCommandLineArguments
    {
        get
        {
            return DiffTool.ViewerTool.CommandLineArguments;
        }
        set
        {
            DiffTool.ViewerTool.CommandLineArguments = value;
            OnPropertyChanged();
            Parent.OnSettingsModified();
        }
    }
    #endregion // Diff tool
}
