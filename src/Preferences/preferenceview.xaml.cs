/*
 * Hosts a preference page bound to a PreferenceViewModel that the constructor creates. Changes the
 * view model reports set the shared modified flag, and Ok or Apply push the view model's changes
 * before clearing that flag. Exit code text is validated here before it reaches the view model.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using torneTec.SystemDesk.Components.AutosarSerializer.Preferences.ViewModel;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Preferences;

public partial class PreferenceView
{
    /// <summary>
    /// Write-only shortcut to the preference manager's global modified flag.
    /// </summary>
    private bool PreferencesModified
    {
        set => PreferenceManagerComponentAccess.Preference.PreferencesModified = value;
    }

    private PreferenceViewModel ViewModel { get; }

    public PreferenceView() : base(Properties.Resources.PreferenceTabAutosarProjectFiles, true)
    {
        InitializeComponent();
        ViewModel = new PreferenceViewModel();
        ViewModel.SettingsModified += (_, _) => PreferencesModified = true;
        DataContext = ViewModel;
    }

    public override void Ok()
    {
        base.Ok();
        // The flag is cleared only after the view model has applied its changes.
        ViewModel.Apply();
        PreferencesModified = false;
    }

    public override void Apply()
    {
        base.Apply();
        ViewModel.Apply();
        PreferencesModified = false;
    }

    public override void Help()
    {
        HelpManager.CreateHelpContext(93, 600, HelpContexts.AutosarProjectFilePreferences)?.Show();
    }

    public override bool CanApply()
    {
        return base.CanApply() && ViewModel.CanApply();
    }

    private void ExitCodeTextEdit_OnValidate(object sender, DevExpress.Xpf.Editors.ValidationEventArgs e)
    {
        var value = (string)e.Value;

        // An empty box is accepted, and the view model turns it into an empty code list.
        if (string.IsNullOrEmpty(value))
        {
            e.IsValid = true;
            return;
        }

        // Splits without dropping empty pieces, so "1,,2" or a trailing comma fails on the empty
        // piece; the error names the first piece that does not parse.
        foreach (var exitCodeString in value.Split(','))
        {
            if (!int.TryParse(exitCodeString, out _))
            {
                e.IsValid = false;
                e.ErrorType = DevExpress.XtraEditors.DXErrorProvider.ErrorType.Default;
                e.ErrorContent = string.Format(PreferencesResources.Error_Not32BitSignedInt, exitCodeString);
                return;
            }
        }

        e.IsValid = true;
    }
}

/// <summary>
/// One-way converter that yields true for any non-null value; ConvertBack returns null.
/// </summary>
internal class IsNotNullConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value != null;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return null;
    }
}
