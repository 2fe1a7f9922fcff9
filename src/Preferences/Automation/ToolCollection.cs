/*
 * Exposes the stored diff tool configurations to preference automation as a top-level collection
 * whose elements are the tool names. Every member reloads DiffToolPreferences from the settings on
 * each call, so no state is kept between calls. AddElement, RemoveElement and SetPreference change
 * the loaded model, call WriteToSettings, then ask SettingsManager to save
 * Properties.Settings.Default. SetPreference and GetPreference map each fixed preference name to a
 * property of the tool, its ComparisonTool or its ViewerTool, passing exit code lists as
 * comma-separated text. Unknown tools, preference names, methods and nested collections raise
 * exceptions.
 */
namespace torneTec.SystemDesk.Components.AutosarSerializer.Preferences.Automation
{
    using System.Linq;

    /// <inheritdoc />
    /// <summary>
    ///     Automation preference collection for diff tool specific settings.
    /// </summary>
    internal class ToolCollection : IPreferenceCollection
    {
        /// <inheritdoc />
        public IPreferenceCollection ParentCollection => null;

        /// <inheritdoc />
        public string ParentCollectionElementName => null;

        /// <inheritdoc />
        public string Name => PreferenceAutomation.PreferenceCollectionToolConfiguration;

        /// <summary>
        ///     The preference support, in addition to the member <see cref="Elements"/>.
        /// </summary>
        public string[] Preferences => new[]
        {
            PreferenceToolConfigurationName, 
            PreferenceComparison, 
            PreferenceComparisonExecutablePath,
            PreferenceComparisonCommandLineArguments, 
            PreferenceExitCodesIdentical, 
            PreferenceExitCodesMinorDifferences, 
            PreferenceExitCodesDifferent,
            PreferenceExitCodesError, 
            PreferenceTreatOtherExitCodesAs, 
            PreferenceMaxParallelInstances, 
            PreferenceHideConsoleWindow,
            PreferenceShowOutput,
            PreferenceDifferenceViewing, 
            PreferenceDifferenceViewingExecutablePath, 
            PreferenceDifferenceViewingCommandLineArguments
        };

        /// <inheritdoc />
        /// <summary>
        ///     The defined diff tool preferences.
        /// </summary>
        public string[] Elements => Model.DiffToolPreferences.ReadFromSettings()
                                         .DiffTools.Select(o => o.Name)
                                         .ToArray();

        /// <inheritdoc />
        /// <summary>
        ///     Add and persist a new diff tool config by the specified given name.
        /// </summary>
        public void AddElement(string name, object value)
        {
            // Loaded fresh on each call, so changes saved elsewhere since the last call are seen
            // and nothing is cached in this object.
            Model.DiffToolPreferences preferences = Model.DiffToolPreferences.ReadFromSettings();
            // Nothing here checks whether a tool with this name already exists; if names repeat,
            // the lookups in this class use the first tool that matches.
            Model.DiffTool newDiffTool = preferences.AddNewDiffTool();

            newDiffTool.Name = name;

            // The model is copied into the settings before the save, because saving first would
            // store the previous state.
            preferences.WriteToSettings();

            // Runs only after WriteToSettings, so the saved settings include the new tool.
            Core.SettingsManager.TrySave(Properties.Settings.Default);
        }

        /// <inheritdoc />
        /// <summary>
        ///     Delete and persist the diff tool config by the specified given name.
        /// </summary>
        public void RemoveElement(string name)
        {
            Model.DiffToolPreferences preferences = Model.DiffToolPreferences.ReadFromSettings();

            // Names are compared with string ==, which is ordinal and case-sensitive, so "Tool"
            // does not match "tool". The throw expression stops the method before anything is
            // deleted or written.
            Model.DiffTool diffTool = preferences.DiffTools.FirstOrDefault(o => o.Name == name) ??
                                      throw new PreferenceManager.Exceptions.CollectionElementNotFoundException(Name, name);
            // Deletes the exact instance found above, so if two tools share a name only the first
            // one is removed.
            preferences.DeleteDiffTool(diffTool);

            preferences.WriteToSettings();

            Core.SettingsManager.TrySave(Properties.Settings.Default);
        }

        /// <inheritdoc />
        /// <summary>
        ///     Set value for a specific diff tool.
        /// </summary>
        public void SetPreference(string collectionElement, string preferenceName, object preferenceValue)
        {
            Model.DiffToolPreferences preferences = Model.DiffToolPreferences.ReadFromSettings();

            // Uses the same exact, first-match lookup as RemoveElement.
            Model.DiffTool diffTool = preferences.DiffTools.FirstOrDefault(o => o.Name == collectionElement);
            // An unknown element throws before any preference name is checked, so a wrong tool
            // name is reported even when the preference name is also wrong.
            if (diffTool == null)
            {
                throw new PreferenceManager.Exceptions.CollectionElementNotFoundException(Name, collectionElement);
            }

            // Checked in order with ordinal, case-sensitive Equals, so the first branch whose name
            // matches wins. A null preferenceName throws NullReferenceException here.
            if (preferenceName.Equals(PreferenceToolConfigurationName))
            {
                // Rename the diff tool
                diffTool.Name = (string)preferenceValue;
            }
            else if (preferenceName.Equals(PreferenceComparison))
            {
                // Unboxing requires a boxed bool. A null value throws NullReferenceException and
                // any other type throws InvalidCastException, and in both cases nothing is
                // written.
                diffTool.IsComparisonToolSelected = (bool)preferenceValue;
            }
            else if (preferenceName.Equals(PreferenceComparisonExecutablePath))
            {
                // A direct string cast, so null is accepted and stored as the path.
                diffTool.ComparisonTool.Path = (string)preferenceValue;
            }
            else if (preferenceName.Equals(PreferenceComparisonCommandLineArguments))
            {
                diffTool.ComparisonTool.CommandLineArguments = (string)preferenceValue;
            }
            else if (preferenceName.Equals(PreferenceExitCodesIdentical))
            {
                // The text is split on commas and empty pieces are dropped, then each piece is
                // parsed as an int. For example, "1, 2,,3" gives [1, 2, 3], because int.Parse
                // allows surrounding spaces. Null or "" gives an empty array. A piece such as " "
                // or "x" throws FormatException before the settings are written.
                diffTool.ComparisonTool.ExitCodesIdentical = ((string)preferenceValue ?? "").Split(new[] { ',' },
                                                                                          System.StringSplitOptions.RemoveEmptyEntries)
                                                                                   .Select(int.Parse)
                                                                                   .ToArray();
            }
            else if (preferenceName.Equals(PreferenceExitCodesMinorDifferences))
            {
                // Parsed like the identical-codes list: null becomes an empty array, and any piece
                // that is not an int throws before anything is saved.
                diffTool.ComparisonTool.ExitCodesMinorDifferences = ((string)preferenceValue ?? "").Split(new[] { ',' },
                                                                                                    System.StringSplitOptions.RemoveEmptyEntries)
                                                                                             .Select(int.Parse)
                                                                                             .ToArray();
            }
            else if (preferenceName.Equals(PreferenceExitCodesDifferent))
            {
                // Uses the same comma parsing as the other exit code lists.
                diffTool.ComparisonTool.ExitCodesDifferent = ((string)preferenceValue ?? "").Split(new[] { ',' },
                                                                                           System.StringSplitOptions.RemoveEmptyEntries)
                                                                                    .Select(int.Parse)
                                                                                    .ToArray();
            }
            else if (preferenceName.Equals(PreferenceExitCodesError))
            {
                // Uses the same comma parsing as the other exit code lists.
                diffTool.ComparisonTool.ExitCodesError = ((string)preferenceValue ?? "").Split(new[] { ',' },
                                                                                      System.StringSplitOptions.RemoveEmptyEntries)
                                                                               .Select(int.Parse)
                                                                               .ToArray();
            }
            else if (preferenceName.Equals(PreferenceTreatOtherExitCodesAs))
            {
                // The text is turned into the stored value through the ExitCodeMapping indexer.
                // GetPreference indexes the same mapping the other way, so the text a caller reads
                // can be passed back here.
                diffTool.ComparisonTool.TreatOtherExitCodesAs = ViewModel.DiffToolViewModel.ExitCodeMapping[(string)preferenceValue];
            }
            else if (preferenceName.Equals(PreferenceMaxParallelInstances))
            {
                // The value must be a boxed int, so a boxed uint or long throws
                // InvalidCastException. GetPreference returns a uint, so its result cannot be
                // passed back unchanged. In the default unchecked context, -1 becomes 4294967295.
                diffTool.ComparisonTool.MaximumParallelInstances = (uint)(int)preferenceValue;
            }
            else if (preferenceName.Equals(PreferenceHideConsoleWindow))
            {
                // Unboxed like the other flags, so anything other than a boxed bool throws.
                diffTool.ComparisonTool.HideConsoleWindow = (bool)preferenceValue;
            }
            else if (preferenceName.Equals(PreferenceShowOutput))
            {
                diffTool.ComparisonTool.ShowOutput = (bool)preferenceValue;
            }
            else if (preferenceName.Equals(PreferenceDifferenceViewing))
            {
                // Selects or deselects the viewer tool, independently of IsComparisonToolSelected.
                diffTool.IsViewerToolSelected = (bool)preferenceValue;
            }
            else if (preferenceName.Equals(PreferenceDifferenceViewingExecutablePath))
            {
                // Like the comparison path, but stored on ViewerTool.
                diffTool.ViewerTool.Path = (string)preferenceValue;
            }
            else if (preferenceName.Equals(PreferenceDifferenceViewingCommandLineArguments))
            {
                diffTool.ViewerTool.CommandLineArguments = (string)preferenceValue;
            }
            else
            {
                // Thrown only after the tool lookup succeeded, with the collection, element and
                // preference names. The settings are not written.
                throw new PreferenceManager.Exceptions.PropertyNotFoundException(Name, collectionElement, preferenceName);
            }

            // Reached only after a branch matched and its cast or parse succeeded, so a failed set
            // leaves the stored settings unchanged.
            preferences.WriteToSettings();

            // The save runs after WriteToSettings so that the file holds the change just copied
            // into the settings.
            Core.SettingsManager.TrySave(Properties.Settings.Default);
        }

        /// <inheritdoc />
        /// <summary>
        ///     Get the value of setting for a specific diff tool.
        /// </summary>
        public object GetPreference(string collectionElement, string preferenceName)
        {
            // Read-only: the model is loaded and queried but never written back.
            Model.DiffTool diffTool = Model.DiffToolPreferences.ReadFromSettings()
                                           .DiffTools.FirstOrDefault(o => o.Name == collectionElement);

            if (diffTool == null)
            {
                throw new PreferenceManager.Exceptions.CollectionElementNotFoundException(Name, collectionElement);
            }

            // Checked in the same order as in SetPreference, and each name returns as soon as it
            // matches.
            if (preferenceName.Equals(PreferenceToolConfigurationName))
            {
                return diffTool.Name;
            }

            if (preferenceName.Equals(PreferenceComparison))
            {
                return diffTool.IsComparisonToolSelected;
            }

            if (preferenceName.Equals(PreferenceComparisonExecutablePath))
            {
                return diffTool.ComparisonTool.Path;
            }

            if (preferenceName.Equals(PreferenceComparisonCommandLineArguments))
            {
                return diffTool.ComparisonTool.CommandLineArguments;
            }

            if (preferenceName.Equals(PreferenceExitCodesIdentical))
            {
                // Joined with "," and no spaces, so [1, 2, 3] becomes "1,2,3" and an empty list
                // becomes "". SetPreference parses both forms back into the same arrays.
                return string.Join(",", diffTool.ComparisonTool.ExitCodesIdentical);
            }

            if (preferenceName.Equals(PreferenceExitCodesMinorDifferences))
            {
                // Formatted the same way as the identical-codes list.
                return string.Join(",", diffTool.ComparisonTool.ExitCodesMinorDifferences);
            }

            if (preferenceName.Equals(PreferenceExitCodesDifferent))
            {
                // Formatted the same way as the identical-codes list.
                return string.Join(",", diffTool.ComparisonTool.ExitCodesDifferent);
            }

            if (preferenceName.Equals(PreferenceExitCodesError))
            {
                // Formatted the same way as the identical-codes list.
                return string.Join(",", diffTool.ComparisonTool.ExitCodesError);
            }

            if (preferenceName.Equals(PreferenceTreatOtherExitCodesAs))
            {
                // Turns the stored value into text through the same mapping that SetPreference
                // uses to read it.
                return ViewModel.DiffToolViewModel.ExitCodeMapping[diffTool.ComparisonTool.TreatOtherExitCodesAs];
            }

            if (preferenceName.Equals(PreferenceMaxParallelInstances))
            {
                // Returned as a boxed uint, while SetPreference expects a boxed int.
                return diffTool.ComparisonTool.MaximumParallelInstances;
            }

            if (preferenceName.Equals(PreferenceHideConsoleWindow))
            {
                return diffTool.ComparisonTool.HideConsoleWindow;
            }

            if (preferenceName.Equals(PreferenceShowOutput))
            {
                return diffTool.ComparisonTool.ShowOutput;
            }

            if (preferenceName.Equals(PreferenceDifferenceViewing))
            {
                return diffTool.IsViewerToolSelected;
            }

            if (preferenceName.Equals(PreferenceDifferenceViewingExecutablePath))
            {
                return diffTool.ViewerTool.Path;
            }

            if (preferenceName.Equals(PreferenceDifferenceViewingCommandLineArguments))
            {
                return diffTool.ViewerTool.CommandLineArguments;
            }

            // Reached only when none of the fixed preference names matched.
            throw new PreferenceManager.Exceptions.PropertyNotFoundException(Name, collectionElement, preferenceName);
        }

        /// <inheritdoc />
        /// <summary>
        ///     This method is not supported.
        /// </summary>
        public void CallMethod(string collectionElement, string methodName, object[] parameters)
        {
            // The collection defines no callable methods, so every method name throws.
            throw new PreferenceManager.Exceptions.MethodNotFoundException(methodName);
        }

        /// <inheritdoc />
        /// <summary>
        ///     This method is not supported.
        /// </summary>
        public IPreferenceCollection GetCollection(string collectionElement, string collectionName)
        {
            // Tools have no nested collections, so every collection name throws.
            throw new PreferenceManager.Exceptions.CollectionNotFoundException(collectionName);
        }

        /// <summary>
        /// Each preference name is built once from a resource label through
        /// ConvertToPreferenceName. Changing the label text therefore changes the name that
        /// automation callers must use.
        /// </summary>
        internal static readonly string PreferenceToolConfigurationName =
            PreferenceHelper.ConvertToPreferenceName(Properties.PreferencesResources.Label_ToolConfigurationName);

        internal static readonly string PreferenceComparison =
            PreferenceHelper.ConvertToPreferenceName(Properties.PreferencesResources.CheckBox_Comparison);

        /// <summary>
        /// Built from the comparison checkbox label, a space, and the shared executable path label.
        /// The prefix keeps it apart from the viewer tool path, which uses the same second label.
        /// </summary>
        internal static readonly string PreferenceComparisonExecutablePath =
            PreferenceHelper.ConvertToPreferenceName(Properties.PreferencesResources.CheckBox_Comparison +
                                                     " " +
                                                     Properties.PreferencesResources.Label_ExecutablePath);

        /// <summary>
        /// Built like the comparison path name, but with the command line label, so it stays
        /// distinct from the viewer tool arguments name.
        /// </summary>
        internal static readonly string PreferenceComparisonCommandLineArguments =
            PreferenceHelper.ConvertToPreferenceName(Properties.PreferencesResources.CheckBox_Comparison +
                                                     " " +
                                                     Properties.PreferencesResources.Label_CommandLineArguments);

        /// <summary>
        /// The four exit code names come from separate labels, so each list has its own name.
        /// </summary>
        internal static readonly string PreferenceExitCodesIdentical =
            PreferenceHelper.ConvertToPreferenceName(Properties.PreferencesResources.Label_ExitCodesIdentical);

        internal static readonly string PreferenceExitCodesMinorDifferences =
        PreferenceHelper.ConvertToPreferenceName(Properties.PreferencesResources.Label_ExitCodesMinorDifferences);

        internal static readonly string PreferenceExitCodesDifferent =
            PreferenceHelper.ConvertToPreferenceName(Properties.PreferencesResources.Label_ExitCodesDifferent);

        internal static readonly string PreferenceExitCodesError =
            PreferenceHelper.ConvertToPreferenceName(Properties.PreferencesResources.Label_ExitCodesError);

        internal static readonly string PreferenceTreatOtherExitCodesAs =
            PreferenceHelper.ConvertToPreferenceName(Properties.PreferencesResources.Label_TreatOtherExitCodesAs);

        /// <summary>
        /// This name pairs with the uint property MaximumParallelInstances.
        /// </summary>
        internal static readonly string PreferenceMaxParallelInstances =
            PreferenceHelper.ConvertToPreferenceName(Properties.PreferencesResources.Label_MaximumParallelInstances);

        internal static readonly string PreferenceHideConsoleWindow =
            PreferenceHelper.ConvertToPreferenceName(Properties.PreferencesResources.CheckBox_HideConsoleWindow);

        internal static readonly string PreferenceShowOutput =
            PreferenceHelper.ConvertToPreferenceName(Properties.PreferencesResources.CheckBox_ShowOutput);

        internal static readonly string PreferenceDifferenceViewing =
            PreferenceHelper.ConvertToPreferenceName(Properties.PreferencesResources.CheckBox_DifferenceViewing);

        /// <summary>
        /// Uses the difference viewing checkbox label as its prefix, so it differs from the
        /// comparison executable path name even though both end with the same label.
        /// </summary>
        internal static readonly string PreferenceDifferenceViewingExecutablePath =
            PreferenceHelper.ConvertToPreferenceName(Properties.PreferencesResources.CheckBox_DifferenceViewing +
                                                     " " +
                                                     Properties.PreferencesResources.Label_ExecutablePath);

        /// <summary>
        /// Uses the viewing prefix plus the command line label, so it differs from the comparison
        /// arguments name.
        /// </summary>
        internal static readonly string PreferenceDifferenceViewingCommandLineArguments =
            PreferenceHelper.ConvertToPreferenceName(Properties.PreferencesResources.CheckBox_DifferenceViewing +
                                                     " " +
                                                     Properties.PreferencesResources.Label_CommandLineArguments);
    }
}
