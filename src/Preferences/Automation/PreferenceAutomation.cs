/*
 * Exposes the serializer's project-file settings through a name-based preference interface, where
 * every name is derived from a resource label by PreferenceHelper.ConvertToPreferenceName.
 * SetPreference and GetPreference match the name exactly and route it either to Settings.Default
 * or to a DiffToolPreferences object read from and written back to settings. CallMethod registers
 * a new diff tool from an executable path, and GetCollection hands out the tool configuration
 * collection. Names that match no branch raise the matching not-found exception.
 */
namespace torneTec.SystemDesk.Components.AutosarSerializer.Preferences.Automation
{
	using System;
	using System.Linq;

	using torneTec.SystemDesk.Components;
	using torneTec.SystemDesk.Components.AutosarSerializer.Preferences.Model;
	using torneTec.SystemDesk.Components.AutosarSerializer.Preferences.ToolSupport;
	using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
	using torneTec.SystemDesk.Components.AutosarSerializer.Tools;
	using torneTec.SystemDesk.Components.PreferenceManager.Exceptions;
	using torneTec.SystemDesk.Core;
	using torneTec.SystemDesk.DomainModel.EntityFoundation;

	/// <summary>
	/// The preference automation for the AUTOSAR Serializer.
	/// </summary>
	internal class PreferenceAutomation : IPreferenceTab
	{
		#region Members

		/// <summary>
		///     The name of the default schema version preference.
		/// </summary>
		internal static readonly string PreferenceDefaultSchemaVersion =
			PreferenceHelper.ConvertToPreferenceName(PreferencesResources.Label_DefaultSchemaVersion);

		/// <summary>
		///     The name of the preference for simple diagram file names.
		/// </summary>
		internal static readonly string PreferenceUseSimpleNamesForDiagramFiles =
			PreferenceHelper.ConvertToPreferenceName(PreferencesResources.CheckBox_UseSimpleNamesForDiagramFiles);

		/// <summary>
		///     The name of the ARXML comparison tool preference.
		/// </summary>
		internal static readonly string PreferenceArxmlComparisonTool = PreferenceHelper.ConvertToPreferenceName(
			PreferencesResources.FileType_Arxml + " " + PreferencesResources.Header_ComparisonTool);

		/// <summary>
		///     The name of the catalog comparison tool preference.
		/// </summary>
		internal static readonly string PreferenceCatalogComparisonTool = PreferenceHelper.ConvertToPreferenceName(
			PreferencesResources.FileType_Catalog + " " + PreferencesResources.Header_ComparisonTool);

		/// <summary>
		///     The name of the diagram comparison tool preference.
		/// </summary>
		internal static readonly string PreferenceDiagramComparisonTool = PreferenceHelper.ConvertToPreferenceName(
			PreferencesResources.FileType_Diagram + " " + PreferencesResources.Header_ComparisonTool);

		/// <summary>
		///     The name of the ARXML difference viewer preference.
		/// </summary>
		internal static readonly string PreferenceArxmlDifferenceViewer = PreferenceHelper.ConvertToPreferenceName(
			PreferencesResources.FileType_Arxml + " " + PreferencesResources.Header_DifferenceViewer);

		/// <summary>
		///     The name of the catalog difference viewer preference.
		/// </summary>
		internal static readonly string PreferenceCatalogDifferenceViewer = PreferenceHelper.ConvertToPreferenceName(
			PreferencesResources.FileType_Catalog + " " + PreferencesResources.Header_DifferenceViewer);

		/// <summary>
		///     The name of the diagram difference viewer preference.
		/// </summary>
		internal static readonly string PreferenceDiagramDifferenceViewer = PreferenceHelper.ConvertToPreferenceName(
			PreferencesResources.FileType_Diagram + " " + PreferencesResources.Header_DifferenceViewer);

		/// <summary>
		///     The name of the tool configuration collection.
		/// </summary>
		internal static readonly string PreferenceCollectionToolConfiguration = PreferenceHelper.ConvertToPreferenceName(
			PreferencesResources.GroupBoxHeader_ToolConfiguration);

		/// <summary>
		///     The name of the method that adds an AUTOSAR compare tool.
		/// </summary>
		internal static readonly string PreferenceMethodAddAutosarCompare = PreferenceHelper.ConvertToPreferenceName(
			PreferencesResources.Button_NewAutosarCompareToolConfiguration);

		/// <summary>
		///     The name of the method that adds a Beyond Compare tool.
		/// </summary>
		internal static readonly string PreferenceMethodAddBeyondCompare = PreferenceHelper.ConvertToPreferenceName(
			PreferencesResources.Button_NewBeyondCompareToolConfiguration);

		/// <summary>
		///     The name of the method that adds a WinMerge tool.
		/// </summary>
		internal static readonly string PreferenceMethodAddWinMerge =
			PreferenceHelper.ConvertToPreferenceName(PreferencesResources.Button_NewWinMergeToolConfiguration);

		#endregion

		#region Properties

		#region IPreferenceTab - Properties

		/// <inheritdoc />
		public string Name => PreferenceHelper.ConvertToPreferenceName(Resources.PreferenceTabAutosarProjectFiles);

		/// <inheritdoc />
		public string[] Preferences => new[]
		{
			PreferenceDefaultSchemaVersion,
			PreferenceUseSimpleNamesForDiagramFiles,
			PreferenceArxmlComparisonTool,
			PreferenceCatalogComparisonTool,
			PreferenceDiagramComparisonTool,
			PreferenceArxmlDifferenceViewer,
			PreferenceCatalogDifferenceViewer,
			PreferenceDiagramDifferenceViewer,
			PreferenceCollectionToolConfiguration,
			PreferenceMethodAddAutosarCompare,
			PreferenceMethodAddBeyondCompare,
			PreferenceMethodAddWinMerge
		};

		#endregion

		#endregion

		#region Methods

		#region IPreferenceTab - Methods

		/// <inheritdoc />
		public void SetPreference(string name, object value)
		{
			// Names are compared with string.Equals, so matching is exact and case-sensitive, and
			// a null name throws a NullReferenceException before any branch runs.
			if (name.Equals(PreferenceDefaultSchemaVersion))
			{
				// The value must be a string, or the cast throws an InvalidCastException. A result
				// of ArSchemas.Unknown means the text could not be parsed.
				var schema = AutosarSchemaProvider.StringToSchemaVersion((string)value);

				if (schema == ArSchemas.Unknown)
				{
					throw new Exception(PreferencesResources.Exception_CouldNotParseSchemaVersion);
				}

				// The schema must appear in both the import list and the export list. A version
				// that can be read but not written is rejected, and so is the reverse.
				if (
					!AutosarCapability.GetSupportedImportSchemas().Contains(schema) ||
					!AutosarCapability.GetSupportedExportSchemas().Contains(schema))
				{
					throw new Exception(PreferencesResources.Exception_SchemaVersionNotSupported);
				}

				// This is assigned only after both checks pass, so invalid input leaves the stored
				// default unchanged.
				Settings.Default.DefaultAutosarProjectFileSchemaVersion = schema;
			}
			else if (name.Equals(PreferenceUseSimpleNamesForDiagramFiles))
			{
				// The unboxing cast throws on null or on any value that is not a boxed bool.
				Settings.Default.UseSimpleNamesForDiagramFiles = (bool)value;
			}
			else if (name.Equals(PreferenceArxmlComparisonTool))
			{
				// Each lambda chooses which of the six tool slots the shared helper fills. This
				// keeps the lookup and persistence in one place per tool kind.
				SetComparisonTool(value, (preferences, tool) => { preferences.ArxmlComparisonTool = tool; });
			}
			else if (name.Equals(PreferenceCatalogComparisonTool))
			{
				SetComparisonTool(value, (preferences, tool) => { preferences.CatalogComparisonTool = tool; });
			}
			else if (name.Equals(PreferenceDiagramComparisonTool))
			{
				SetComparisonTool(value, (preferences, tool) => { preferences.DiagramComparisonTool = tool; });
			}
			else if (name.Equals(PreferenceArxmlDifferenceViewer))
			{
				SetDifferenceViewer(value, (preferences, tool) => { preferences.ArxmlViewerTool = tool; });
			}
			else if (name.Equals(PreferenceCatalogDifferenceViewer))
			{
				SetDifferenceViewer(value, (preferences, tool) => { preferences.CatalogViewerTool = tool; });
			}
			else if (name.Equals(PreferenceDiagramDifferenceViewer))
			{
				SetDifferenceViewer(value, (preferences, tool) => { preferences.DiagramViewerTool = tool; });
			}
			else
			{
				// Collection and method names are also listed in Preferences, yet they end here,
				// because only GetCollection and CallMethod accept them.
				throw new PropertyNotFoundException(name);
			}

			// The save runs only after a branch completes without throwing, so a rejected value is
			// never persisted.
			SettingsManager.TrySave(Settings.Default);
		}

		/// <summary>
		/// Resolves a display name to a configured DiffTool and stores it in one comparison slot. A
		/// null slot stands for the built-in binary comparison.
		/// </summary>
		private static void SetComparisonTool(
			object value,
			Action<DiffToolPreferences, DiffTool> setDiffTool)
		{
			var valueString = (string)value;
			var preferences = DiffToolPreferences.ReadFromSettings();
			// Empty text or the binary comparison label both give null. Any other text must equal
			// a configured tool's Name exactly. For example, "X" with no tool named "X" throws
			// CollectionElementNotFoundException, which names the tool configuration collection.
			var tool = string.IsNullOrEmpty(valueString) || (valueString == PreferencesResources.ToolName_BinaryComparison)
				? null
				: preferences.DiffTools.FirstOrDefault(o => o.Name == valueString) ??
				  throw new CollectionElementNotFoundException(
					  PreferenceCollectionToolConfiguration,
					  valueString);
			// The whole preferences object is written back, so the other slots keep the values
			// that were just read.
			setDiffTool(preferences, tool);
			preferences.WriteToSettings();
		}

		/// <summary>
		/// This mirrors SetComparisonTool, but the sentinel that clears the slot is the "none"
		/// label, because a viewer slot has no binary fallback.
		/// </summary>
		private static void SetDifferenceViewer(
			object value,
			Action<DiffToolPreferences, DiffTool> setDiffTool)
		{
			var valueString = (string)value;
			var preferences = DiffToolPreferences.ReadFromSettings();
			var tool = string.IsNullOrEmpty(valueString) || (valueString == PreferencesResources.ToolName_None)
				? null
				: preferences.DiffTools.FirstOrDefault(o => o.Name == valueString) ??
				  throw new CollectionElementNotFoundException(
					  PreferenceCollectionToolConfiguration,
					  valueString);
			setDiffTool(preferences, tool);
			preferences.WriteToSettings();
		}

		/// <inheritdoc />
		public object GetPreference(string name)
		{
			// Each branch returns the same text form that SetPreference accepts, so a value read
			// here can be passed back unchanged.
			if (name.Equals(PreferenceDefaultSchemaVersion))
			{
				return AutosarSchemaProvider.SchemaVersionToString(
					Settings.Default.DefaultAutosarProjectFileSchemaVersion);
			}

			if (name.Equals(PreferenceUseSimpleNamesForDiagramFiles))
			{
				return Settings.Default.UseSimpleNamesForDiagramFiles;
			}

			if (name.Equals(PreferenceArxmlComparisonTool))
			{
				// Settings are read fresh on every call. An empty slot is reported as the binary
				// comparison label rather than null, and SetPreference turns that label back into
				// null.
				return DiffToolPreferences.ReadFromSettings().ArxmlComparisonTool?.Name ?? PreferencesResources.ToolName_BinaryComparison;
			}

			if (name.Equals(PreferenceCatalogComparisonTool))
			{
				return DiffToolPreferences.ReadFromSettings().CatalogComparisonTool?.Name ?? PreferencesResources.ToolName_BinaryComparison;
			}

			if (name.Equals(PreferenceDiagramComparisonTool))
			{
				return DiffToolPreferences.ReadFromSettings().DiagramComparisonTool?.Name ?? PreferencesResources.ToolName_BinaryComparison;
			}

			if (name.Equals(PreferenceArxmlDifferenceViewer))
			{
				// Viewer slots report an empty slot as the "none" label, which matches the
				// sentinel used in SetDifferenceViewer.
				return DiffToolPreferences.ReadFromSettings().ArxmlViewerTool?.Name ?? PreferencesResources.ToolName_None;
			}

			if (name.Equals(PreferenceCatalogDifferenceViewer))
			{
				return DiffToolPreferences.ReadFromSettings().CatalogViewerTool?.Name ?? PreferencesResources.ToolName_None;
			}

			if (name.Equals(PreferenceDiagramDifferenceViewer))
			{
				return DiffToolPreferences.ReadFromSettings().DiagramViewerTool?.Name ?? PreferencesResources.ToolName_None;
			}

			throw new PropertyNotFoundException(name);
		}

		/// <inheritdoc />
		public void CallMethod(string name, object[] parameters)
		{
			// Each method name maps to one SupportedToolType. The return statements keep a matched
			// call from reaching the throw at the end.
			if (name.Equals(PreferenceMethodAddAutosarCompare))
			{
				AddTool(parameters, SupportedToolType.AutosarCompare);
				return;
			}

			if (name.Equals(PreferenceMethodAddBeyondCompare))
			{
				AddTool(parameters, SupportedToolType.BeyondCompare);
				return;
			}

			if (name.Equals(PreferenceMethodAddWinMerge))
			{
				AddTool(parameters, SupportedToolType.WinMerge);
				return;
			}

			throw new MethodNotFoundException(name);
		}

		/// <summary>
		/// Validates the path first, so a bad parameter array throws before any settings are read
		/// or changed.
		/// </summary>
		private static void AddTool(object[] parameters, SupportedToolType toolType)
		{
			var path = GetPath(parameters);

			var preferences = DiffToolPreferences.ReadFromSettings();

			// The tool is added to the in-memory preferences, which reach the stored settings only
			// through the write and save below.
			AutoSetup.AddSupportedTool(
				preferences,
				toolType,
				path: path);

			// WriteToSettings moves the tool list into settings, and TrySave then persists
			// Settings.Default. Unlike SetPreference, this path saves on its own because
			// CallMethod has no shared save step.
			preferences.WriteToSettings();

			SettingsManager.TrySave(Settings.Default);
		}

		/// <summary>
		/// Accepts exactly one parameter, and it must be a string. A null array, an empty array, {
		/// path, extra } or { 5 } all throw. A null first element also fails, because the "is
		/// string" test is false for null.
		/// </summary>
		private static string GetPath(object[] parameters)
		{
			if (
				(parameters == null) ||
				(parameters.Length != 1) ||
				!(parameters[0] is string)
			)
			{
				throw new Exception(PreferencesResources.Exception_SupplyExecutablePathAsParameter);
			}

			return (string)parameters[0];
		}

		/// <inheritdoc />
		public IPreferenceCollection GetCollection(string name)
		{
			// A new ToolCollection is created on each call, so callers do not share an instance.
			if (name.Equals(PreferenceCollectionToolConfiguration))
			{
				return new ToolCollection();
			}

			throw new CollectionNotFoundException(name);
		}

		#endregion

		#endregion
	}
}
