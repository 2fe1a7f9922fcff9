/*
 * Builds the AutosarSerializer's user-facing messages as RawMessage objects. Each message has a
 * factory that calls RawMessage.CreateMessage with fixed arguments. Messages that carry data also
 * have a builder, usually the factory's name without the Create prefix, which creates the message
 * through that factory and then appends its parameters one after another. A parameter is a
 * model-entity link labelled via ElementNameHelper.GetMessageInfos, a URL link for a file path, or
 * plain text. The overloads near the top first derive text, such as an element's AUTOSAR path and
 * XPath, a file name or a supported-version list joined by Enumerate, and then delegate to the
 * string-based builders further down. No state is held, so the builders can be called in any
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.Components.AutosarSerializer.Tools;
using torneTec.SystemDesk.Components.AutosarSerializer.Internal;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Diffs;
using torneTec.SystemDesk.DomainModel.Diagram;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Messages
{
	/// <summary>
	/// The class has only static members but is not declared static. With no access modifier it is
	/// internal to its assembly. Every factory passes the same first three arguments to
	/// CreateMessage and differs only in the fourth number, the Severity and the DialogFormat. A
	/// new message therefore needs a fourth value that no other factory here uses, and its builder
	/// should add parameters in the order its summary lists them.
	/// </summary>
	class AutosarSerializerMessages
	{
		#region XmlSchemaException

		/// <summary>
		/// Derives the element's AUTOSAR path and absolute XPath through the XElement extension
		/// methods and forwards them to the three-string overload. The warning therefore carries
		/// message text, AR path and XPath as three plain-text parameters, in that order.
		/// </summary>
		internal static RawMessage SchemaConverterWarningMessage(string message, XElement element)
		{
			return SchemaConverterWarningMessage(message, element.GetAutosarPath(), element.GetAbsoluteXPath());
		}

		/// <summary>
		/// Info counterpart of the XElement warning overload above. It derives the same AUTOSAR
		/// path and XPath but routes them through CreateSchemaConverterInfoMessage, so only the
		/// severity differs.
		/// </summary>
		internal static RawMessage SchemaConverterInfoMessage(string message, XElement element)
		{
			return SchemaConverterInfoMessage(message, element.GetAutosarPath(), element.GetAbsoluteXPath());
		}

		/// <summary>
		/// Variant of the two-argument DuplicatePathInfoMessage further down. Both use the same
		/// factory and the same two-parameter layout, an entity link followed by the path as text,
		/// but this one labels the entity with the caller-supplied parent short name instead of a
		/// type name.
		/// </summary>
		internal static RawMessage DuplicatePathInfoMessage(IBaseElement ElementName, string parentElementShortName, string ElementPath)
		{
			RawMessage message = CreateDuplicatePathInfoMessage();
			string typeName;
			string shortName;
			ElementNameHelper.GetMessageInfos(ElementName, out typeName, out shortName);
			// The element becomes a clickable entity link whose visible text is
			// parentElementShortName. The raw ElementPath follows as plain text.
			message.AddParameter(Core.Enumerations.LinkType.Entity, ElementName, parentElementShortName);
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, ElementPath));
			return message;
		}
		/// <summary>
		/// Unlike the two-argument overload in the XmlSchemaException region, this one gives the
		/// URL link a separate target and label: filePath is the target and fileName is the visible
		/// text. The exception text is appended second as plain text.
		/// </summary>
		internal static RawMessage XmlSchemaExceptionMessage(string fileName, string filePath, string exceptionText)
		{
			RawMessage message = CreateXmlSchemaExceptionMessage();
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.URL, filePath, fileName));
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, exceptionText));
			return message;
		}

		/// <summary>
		/// Labels the diagram link with the diagram's own Name.Value. The IBaseElement overload
		/// further down labels it with the type name from ElementNameHelper instead. Both share the
		/// same factory.
		/// </summary>
		internal static RawMessage DiagramWasNotExportedWarningMessage(IGraphicalCompositionDiagram diagram)
		{
			RawMessage message = CreateDiagramWasNotExportedWarningMessage();
			message.AddParameter(Core.Enumerations.LinkType.Entity, diagram, diagram.Name.Value);
			return message;
		}

		/// <summary>
		/// Computes the four parameters that the string overload further down expects from the
		/// caller: the project-file entity labelled with its Uri.Value, the linked ARXML file, the
		/// additional-files suffix and the schema version. The order matches that overload's
		/// summary: AUTOSAR file, ARXML file, additional files, version.
		/// </summary>
		internal static RawMessage WritingAutosarProjectFileMessage(IAutosarProjectFile autosarProjectFile, string arxmlFilePath, string[] additionalFiles, ArSchemas schemaVersion)
		{
			RawMessage message = CreateWritingAutosarProjectFileMessage();
			message.AddParameter(Core.Enumerations.LinkType.Entity, autosarProjectFile, autosarProjectFile.Uri.Value);
			// The link target is the full path, while the visible text is only the file name. For
			// example, "out\\model.arxml" is shown as "model.arxml".
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.URL, arxmlFilePath, System.IO.Path.GetFileName(arxmlFilePath)));
			// An empty array yields "", so nothing is appended. Otherwise the names get a leading
			// ", ": {"a.arxml","b.arxml"} becomes ", a.arxml, b.arxml", which reads as a
			// continuation of the ARXML file name shown just before it. Passing null throws on
			// Length.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, additionalFiles.Length == 0 ? "" : ", " + String.Join(", ", additionalFiles)));
			// Uses the long form from SchemaVersionToString. The supported-version lists built
			// elsewhere in this class use SchemaVersionToShortString.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, AutosarSchemaProvider.SchemaVersionToString(schemaVersion)));
			return message;
		}

		/// <summary>
		/// Builds the supported-versions text itself, each project-file schema in short form joined
		/// by Enumerate. The entity link is labelled with the project file's Uri.Value, whereas the
		/// IBaseElement overload further down labels it with the type name and expects the versions
		/// text preformatted.
		/// </summary>
		internal static RawMessage UnsupportedAutosarProjectFileSchemaVersionForWritingMessage(string schemaFound, IAutosarProjectFile autosarProjectFile)
		{
			RawMessage message = CreateUnsupportedAutosarProjectFileSchemaVersionForWritingMessage();
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, schemaFound));
			message.AddParameter(Core.Enumerations.LinkType.Entity, autosarProjectFile, autosarProjectFile.Uri.Value);
			// Enumerate turns the supported schemas into a single sentence-style string. With
			// three schemas it reads "x, y and z", and with none it is an empty string.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, Enumerate(AutosarCapability.GetSupportedAutosarProjectFileSchemas(), AutosarSchemaProvider.SchemaVersionToShortString)));
			return message;
		}

		/// <summary>
		/// Fills in the list of schemas supported for import, each as its short string and joined
		/// by Enumerate, then defers to the three-string overload. That overload links fileName as
		/// a URL and shows schemaFound and the list as text.
		/// </summary>
		internal static RawMessage UnsupportedImportSchemaVersionMessage(string fileName, string schemaFound)
		{
			return UnsupportedImportSchemaVersionMessage(fileName, schemaFound, Enumerate(AutosarCapability.GetSupportedImportSchemas(), AutosarSchemaProvider.SchemaVersionToShortString));
		}

		/// <summary>
		/// Same pattern as the import variant, but the list comes from
		/// GetSupportedAutosarProjectFileSchemas. The project file arrives as a path string, which
		/// the target overload adds as a URL link.
		/// </summary>
		internal static RawMessage UnsupportedAutosarProjectFileSchemaVersionForReadingMessage(string schemaFound, string autosarProjectFile)
		{
			return UnsupportedAutosarProjectFileSchemaVersionForReadingMessage(schemaFound, autosarProjectFile, Enumerate(AutosarCapability.GetSupportedAutosarProjectFileSchemas(), AutosarSchemaProvider.SchemaVersionToShortString));
		}

		/// <summary>
		/// Supplies the default schema version as text in its long form through
		/// SchemaVersionToString. The caller therefore passes only the path, and the string
		/// overload links it as a URL.
		/// </summary>
		internal static RawMessage CouldNotDetermineFileVersionMessage(string filePath)
		{
			return CouldNotDetermineFileVersionMessage(filePath, AutosarSchemaProvider.SchemaVersionToString(AutosarCapability.GetDefaultSchemaVersion()));
		}
		/// <summary>
		/// Sorts the artifact types by their default ordering before formatting. The text is then
		/// the same whatever order the caller supplies. Duplicates are kept, so {B, A, B} becomes
		/// "A, B and B" in display strings. An empty sequence yields an empty parameter.
		/// </summary>
		internal static RawMessage NoDiffViewerConfiguredErrorMessage(IEnumerable<ArtifactType> fileTypes)
		{
			RawMessage message = CreateNoDiffViewerConfiguredErrorMessage();
			// Each type is converted with GetDisplayString inside Enumerate. The result is one
			// plain-text parameter, matching the string overload that takes an already-formatted
			// fileType.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, Enumerate(fileTypes.OrderBy(o => o), (type => type.GetDisplayString()))));
			return message;
		}

		/// <summary>
		/// Format the given enumeration values to "enum1, enum2 and enum3"
		/// </summary>
		internal static String Enumerate<T>(IEnumerable<T> values, Func<T, string> transform)
		{
			// ToArray runs transform exactly once per value and fixes the count before the switch.
			// A lazily evaluated source is therefore enumerated only a single time.
			string[] converted = values.Select(transform).ToArray();
			// Examples: {} gives "", {"A"} gives "A", and {"A","B"} gives "A and B" because
			// Take(1) leaves only "A" before " and ". {"A","B","C"} gives "A, B and C". No comma
			// is placed before "and".
			switch (converted.Length)
			{
				// Returns String.Empty rather than null. Callers can pass the result straight on
				// as a text parameter without a null check.
				case 0:    return String.Empty;
				case 1:    return converted[0];
				default:   return String.Join(", ", converted.Take(converted.Length - 1)) + " and " + converted[converted.Length - 1];
			}
		}

		/// <summary>
		/// Shared by both XmlSchemaExceptionMessage overloads. It is the only factory in the class
		/// that uses DialogFormat.CloseOnly; every other Error message here uses ApplyAndClose.
		/// </summary>
		private static RawMessage CreateXmlSchemaExceptionMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 2, Severity.Error, DialogFormat.CloseOnly); }
		/// <summary>
		/// Parameter:
		/// System.String File Name
		/// System.String Exc.Text
		/// </summary>
		internal static RawMessage XmlSchemaExceptionMessage(string fileName, string exceptionText)
		{
			RawMessage message = CreateXmlSchemaExceptionMessage();
			// Only one string is handed to the URL link item, so the link has no separate label.
			// The three-argument overload passes path and display name separately.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.URL, fileName));
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, exceptionText));
			return message;
		}   
		#endregion

		#region ReadingAutosarProjectFiles

		/// <summary>
		/// Info message used at the start of reading project files. Its builder adds the root name
		/// as a plain-text parameter rather than as an entity link.
		/// </summary>
		private static RawMessage CreateReadingAutosarProjectFilesMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 3, Severity.Info, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.String Autosar Root Name
		/// </summary>
		internal static RawMessage ReadingAutosarProjectFilesMessage(string AutosarRootName)
		{
			RawMessage message = CreateReadingAutosarProjectFilesMessage();
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, AutosarRootName));
			return message;
		}   
		#endregion

		#region Export

		/// <summary>
		/// Messages without parameters are exposed directly as internal one-line factories
		/// returning the CreateMessage result. They have no builder and no Create-prefixed
		/// counterpart.
		/// </summary>
		internal static RawMessage PreparingExportMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 4, Severity.Info, DialogFormat.ApplyAndClose); }
		private static RawMessage CreateExportingMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 5, Severity.Info, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.String File Path
		/// </summary>
		internal static RawMessage ExportingMessage(string FilePath)
		{
			RawMessage message = CreateExportingMessage();
			// The export path is added with LinkType.None, so it shows as plain text. Most other
			// file paths in this class, including the one in ExportFinishedSuccessfullyMessage,
			// are added as URL links.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, FilePath));
			return message;
		}

		/// <summary>
		/// Info, not Warn or Error, so a user cancel is reported as a normal outcome of the export.
		/// </summary>
		internal static RawMessage ExportCanceledByUserMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 7, Severity.Info, DialogFormat.ApplyAndClose); }
		private static RawMessage CreateExportFinishedSuccessfullyMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 8, Severity.Info, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.Int32 Element Count
		/// System.Int32 Package Count
		/// System.String File Path
		/// </summary>
		internal static RawMessage ExportFinishedSuccessfullyMessage(int ElementCount, int PackageCount, string FilePath)
		{
			RawMessage message = CreateExportFinishedSuccessfullyMessage();
			// Counts are passed as ints, while
			// ReadingAutosarProjectFilesFinishedSuccessfullyMessage receives its counts as
			// strings. The order is element count, package count, then the linked output file.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, ElementCount));
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, PackageCount));
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.URL, FilePath));
			return message;
		}

		/// <summary>
		/// Error-severity factory whose builder takes a single free-text parameter. The Import,
		/// SchemaConverter and project-file write errors below follow the same shape, each with its
		/// own fourth argument.
		/// </summary>
		private static RawMessage CreateExportErrorMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 9, Severity.Error, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.String ErrorMessage
		/// </summary>
		internal static RawMessage ExportErrorMessage(string ErrorMessage)
		{
			RawMessage message = CreateExportErrorMessage();
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, ErrorMessage));
			return message;
		}

		private static RawMessage CreateConvertingAutosarMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 10, Severity.Info, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.String File Path
		/// System.String From Version
		/// System.String To Version
		/// </summary>
		internal static RawMessage ConvertingAutosarMessage(string FilePath, string FromVersion, string ToVersion)
		{
			RawMessage message = CreateConvertingAutosarMessage();
			// The converted file comes first as a link, followed by source and target versions as
			// plain text. Swapping FromVersion and ToVersion in a caller would silently reverse
			// the wording.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.URL, FilePath));
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, FromVersion));
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, ToVersion));
			return message;
		}

		private static RawMessage CreateSchemaConverterErrorMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 11, Severity.Error, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.String ErrorMessage
		/// </summary>
		internal static RawMessage SchemaConverterErrorMessage(string ErrorMessage)
		{
			// The converter's error text is passed through unchanged as one plain-text parameter.
			RawMessage message = CreateSchemaConverterErrorMessage();
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, ErrorMessage));
			return message;
		}

		private static RawMessage CreateAutosarProjectFileWriteErrorMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 13, Severity.Error, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.String ErrorMessage
		/// </summary>
		internal static RawMessage AutosarProjectFileWriteErrorMessage(string ErrorMessage)
		{
			// Used for project-file write failures that are not tied to a single file.
			// AutosarProjectFileWriteSingleFileErrorMessage adds the file link in front of the
			// text.
			RawMessage message = CreateAutosarProjectFileWriteErrorMessage();
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, ErrorMessage));
			return message;
		}

		/// <summary>
		/// Parameterless Info message emitted before project files are written.
		/// </summary>
		internal static RawMessage PrepareWritingAutosarProjectFilesMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 14, Severity.Info, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Shared by both WritingAutosarProjectFileMessage overloads. Both must add the same four
		/// parameters in the same order.
		/// </summary>
		private static RawMessage CreateWritingAutosarProjectFileMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 15, Severity.Info, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.String AUTOSAR File
		/// System.String ARXML File
		/// System.String Additional Files
		/// System.String Autosar Version
		/// </summary>
		internal static RawMessage WritingAutosarProjectFileMessage(IBaseElement autosarProjectFile, string arxmlFile, string additionalFiles, string autosarVersion)
		{
			RawMessage message = CreateWritingAutosarProjectFileMessage();
			string typeName;
			string shortName;
			// The entity link is labelled with the type name returned by GetMessageInfos. The
			// caller must preformat additionalFiles and autosarVersion, which the
			// IAutosarProjectFile overload near the top does itself.
			ElementNameHelper.GetMessageInfos(autosarProjectFile, out typeName, out shortName);
			message.AddParameter(Core.Enumerations.LinkType.Entity, autosarProjectFile, typeName);
			// Here the ARXML file is added as a single-string URL link with no separate display
			// name. The other overload shows only the file name.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.URL, arxmlFile));
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, additionalFiles));
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, autosarVersion));
			return message;
		}

		private static RawMessage CreateAutosarProjectFileWriteSingleFileErrorMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 16, Severity.Error, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.String File Path
		/// System.String ErrorMessage
		/// </summary>
		internal static RawMessage AutosarProjectFileWriteSingleFileErrorMessage(string FilePath, string ErrorMessage)
		{
			RawMessage message = CreateAutosarProjectFileWriteSingleFileErrorMessage();
			// Path first, then error text. AutosarProjectFileReadErrorWithFilePathMessage and
			// ImportErrorWithFilePathMessage use the reverse order, with error text first and path
			// second.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.URL, FilePath));
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, ErrorMessage));
			return message;
		}   
		#endregion

		#region Import

		private static RawMessage CreatePreparingImportMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 17, Severity.Info, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.String FileList
		/// </summary>
		internal static RawMessage PreparingImportMessage(string FileList)
		{
			RawMessage message = CreatePreparingImportMessage();
			// The file list arrives already joined into one string by the caller and is shown as
			// plain text.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, FileList));
			return message;
		}

		private static RawMessage CreateImportErrorMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 18, Severity.Error, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.String ErrorMessage
		/// </summary>
		internal static RawMessage ImportErrorMessage(string ErrorMessage)
		{
			RawMessage message = CreateImportErrorMessage();
			// The import error text is added unchanged as a single plain-text parameter.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, ErrorMessage));
			return message;
		}

		/// <summary>
		/// Info-level cancel notice, mirroring ExportCanceledByUserMessage on the export side.
		/// </summary>
		internal static RawMessage ImportCanceledByUserMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 19, Severity.Info, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameterless progress message for the import phase.
		/// </summary>
		internal static RawMessage ImportingMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 20, Severity.Info, DialogFormat.ApplyAndClose); }
		private static RawMessage CreateImportedElementsMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 21, Severity.Info, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.String FilePath
		/// System.Int32 NewElementCount
		/// System.Int32 UpdatedElementCount
		/// System.String ReplacedElementCount
		/// </summary>
		internal static RawMessage ImportedElementsMessage(string FilePath, int NewElementCount, int UpdatedElementCount, string ReplacedElementCount)
		{
			RawMessage message = CreateImportedElementsMessage();
			// Parameter order is file link, new count, updated count, replaced count. New and
			// updated are ints, but the replaced count is a string.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.URL, FilePath));
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, NewElementCount));
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, UpdatedElementCount));
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, ReplacedElementCount));
			return message;
		}

		/// <summary>
		/// Parameterless Info message. ImportFinishedWithWarningsMessage further down is its
		/// Warn-level alternative.
		/// </summary>
		internal static RawMessage ImportFinishedSuccessfullyMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 22, Severity.Info, DialogFormat.ApplyAndClose); }
		private static RawMessage CreateDiagramImportWarningMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 23, Severity.Warn, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.String ErrorMessage
		/// </summary>
		internal static RawMessage DiagramImportWarningMessage(string ErrorMessage)
		{
			RawMessage message = CreateDiagramImportWarningMessage();
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.URL, ErrorMessage));
			return message;
		}

		private static RawMessage CreateDiagramExportWarningMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 24, Severity.Warn, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.String ErrorMessage
		/// </summary>
		internal static RawMessage DiagramExportWarningMessage(string ErrorMessage)
		{
			RawMessage message = CreateDiagramExportWarningMessage();
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.URL, ErrorMessage));
			return message;
		}

		/// <summary>
		/// Error-severity factory shared by the string overload below and by the convenience
		/// overload near the top that computes the supported-version list.
		/// </summary>
		private static RawMessage CreateUnsupportedImportSchemaVersionMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 25, Severity.Error, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.String FileName
		/// System.String SchemaFound
		/// System.String Versions
		/// </summary>
		internal static RawMessage UnsupportedImportSchemaVersionMessage(string fileName, string schemaFound, string versions)
		{
			RawMessage message = CreateUnsupportedImportSchemaVersionMessage();
			// Order is file link, the schema that was found, then the text listing supported
			// versions. The convenience overload supplies the last one via Enumerate.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.URL, fileName));
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, schemaFound));
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, versions));
			return message;
		}

		private static RawMessage CreateAutosarProjectFileReadErrorMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 26, Severity.Error, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.String ErrorMessage
		/// </summary>
		internal static RawMessage AutosarProjectFileReadErrorMessage(string ErrorMessage)
		{
			RawMessage message = CreateAutosarProjectFileReadErrorMessage();
			// The project-file read error carries only the text. The WithFilePath and
			// WithElementInformation variants further down add location parameters.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, ErrorMessage));
			return message;
		}

		/// <summary>
		/// Error variant with no parameters, for failures where no detail text is available.
		/// </summary>
		internal static RawMessage ImportErrorNoDetailMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 27, Severity.Error, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Project-file counterpart of ImportErrorNoDetailMessage, also without parameters.
		/// </summary>
		internal static RawMessage AutosarProjectFileReadErrorNoDetailMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 28, Severity.Error, DialogFormat.ApplyAndClose); }
		private static RawMessage CreateReadingAutosarProjectFilesFinishedSuccessfullyMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 30, Severity.Info, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.String NewElementCount
		/// System.String UpdatedElementCount
		/// System.String DeletedElementCount
		/// </summary>
		internal static RawMessage ReadingAutosarProjectFilesFinishedSuccessfullyMessage(string NewElementCount, string UpdatedElementCount, string DeletedElementCount)
		{
			RawMessage message = CreateReadingAutosarProjectFilesFinishedSuccessfullyMessage();
			// All three counts arrive as strings and are added in the order new, updated, deleted.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, NewElementCount));
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, UpdatedElementCount));
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, DeletedElementCount));
			return message;
		}

		private static RawMessage CreateSchemaValidationMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 34, Severity.Info, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.String FilePath
		/// System.String SchemaVersion
		/// </summary>
		internal static RawMessage SchemaValidationMessage(string FilePath, string SchemaVersion)
		{
			RawMessage message = CreateSchemaValidationMessage();
			// The validated file is linked first and the schema version follows as text.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.URL, FilePath));
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, SchemaVersion));
			return message;
		}

		private static RawMessage CreateNoConverterFoundMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 37, Severity.Error, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.String FromVersion
		/// System.String ToVersion
		/// </summary>
		internal static RawMessage NoConverterFoundMessage(string FromVersion, string ToVersion)
		{
			RawMessage message = CreateNoConverterFoundMessage();
			// From and to versions are added as plain text in that order.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, FromVersion));
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, ToVersion));
			return message;
		}

		/// <summary>
		/// Question severity with DialogFormat.ApprovalButtons, so this message is set up to ask
		/// the user to approve rather than only to inform.
		/// </summary>
		private static RawMessage CreateAskElementReplaceMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 38, Severity.Question, DialogFormat.ApprovalButtons); }
		/// <summary>
		/// Parameter:
		/// System.String ReplaceCount
		/// </summary>
		internal static RawMessage AskElementReplaceMessage(string ReplaceCount)
		{
			RawMessage message = CreateAskElementReplaceMessage();
			// The count of elements to be replaced is passed as preformatted text.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, ReplaceCount));
			return message;
		}   
		#endregion

		/// <summary>
		/// Warn severity. Its builder takes the path and the fallback version text. The convenience
		/// overload near the top fills that text from GetDefaultSchemaVersion.
		/// </summary>
		private static RawMessage CreateCouldNotDetermineFileVersionMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 39, Severity.Warn, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.String FilePath
		/// System.String defaultVersion
		/// </summary>
		internal static RawMessage CouldNotDetermineFileVersionMessage(string FilePath, string defaultVersion)
		{
			RawMessage message = CreateCouldNotDetermineFileVersionMessage();
			// File link first, then the fallback version as text.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.URL, FilePath));
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, defaultVersion));
			return message;
		}

		internal static RawMessage WritingAutosarProjectFilesFinishedSuccessfullyMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 40, Severity.Info, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameterless Info message. It is not a warning despite reporting an excess of
		/// validation errors.
		/// </summary>
		internal static RawMessage SchemaValidationTooManyErrorsMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 41, Severity.Info, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameterless Warn message for duplicate paths in a project file. Per-element details go
		/// through DuplicatePathInfoMessage.
		/// </summary>
		internal static RawMessage DuplicateElementPathsAutosarProjectFileMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 42, Severity.Warn, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Shared by both DuplicatePathInfoMessage overloads. Both produce an entity link followed
		/// by the path as plain text.
		/// </summary>
		private static RawMessage CreateDuplicatePathInfoMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 43, Severity.Info, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// torneTec.SystemDesk.DomainModel.EntityFoundation.Core.IBaseElement ElementName
		/// System.String ElementPath
		/// </summary>
		internal static RawMessage DuplicatePathInfoMessage(IBaseElement ElementName, string ElementPath)
		{
			RawMessage message = CreateDuplicatePathInfoMessage();
			string typeName;
			string shortName;
			// The visible text of the entity link is the type name that GetMessageInfos reports
			// for the element.
			ElementNameHelper.GetMessageInfos(ElementName, out typeName, out shortName);
			message.AddParameter(Core.Enumerations.LinkType.Entity, ElementName, typeName);
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, ElementPath));
			return message;
		}

		/// <summary>
		/// The catalog messages from here on follow two shapes. Info messages carry only the linked
		/// file path, while Error messages such as CatalogImportFailedMessage add the exception
		/// text after the path.
		/// </summary>
		private static RawMessage CreateCatalogExportSuccessfullMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 44, Severity.Info, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.String FilePath
		/// </summary>
		internal static RawMessage CatalogExportSuccessfullMessage(string FilePath)
		{
			RawMessage message = CreateCatalogExportSuccessfullMessage();
			// The exported catalog file is the only parameter, added as a URL link.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.URL, FilePath));
			return message;
		}

		private static RawMessage CreateCatalogSchemaValidationFailedMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 45, Severity.Error, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.String FilePath
		/// </summary>
		internal static RawMessage CatalogSchemaValidationFailedMessage(string FilePath)
		{
			RawMessage message = CreateCatalogSchemaValidationFailedMessage();
			// Validation failure reports only the file. No validation detail text is attached.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.URL, FilePath));
			return message;
		}

		private static RawMessage CreateCatalogImportSuccessfullyMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 46, Severity.Info, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.String FilePath
		/// </summary>
		internal static RawMessage CatalogImportSuccessfullyMessage(string FilePath)
		{
			RawMessage message = CreateCatalogImportSuccessfullyMessage();
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.URL, FilePath));
			return message;
		}

		private static RawMessage CreateCatalogImportFailedMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 47, Severity.Error, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.String FilePath
		/// System.String ExceptionText
		/// </summary>
		internal static RawMessage CatalogImportFailedMessage(string FilePath, string ExceptionText)
		{
			RawMessage message = CreateCatalogImportFailedMessage();
			// File link first, then the exception text as plain text. The analysis and export
			// failure messages below use the same layout.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.URL, FilePath));
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, ExceptionText));
			return message;
		}

		/// <summary>
		/// Error-severity message whose only parameter is the catalog file link.
		/// </summary>
		private static RawMessage CreateCatalogIsTornetecContainerManagementCatalogFormatMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 48, Severity.Error, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.String FilePath
		/// </summary>
		internal static RawMessage CatalogIsTornetecContainerManagementCatalogFormatMessage(string FilePath)
		{
			RawMessage message = CreateCatalogIsTornetecContainerManagementCatalogFormatMessage();
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.URL, FilePath));
			return message;
		}

		private static RawMessage CreateCatalogAnalysisSuccessfullyMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 49, Severity.Info, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.String FilePath
		/// </summary>
		internal static RawMessage CatalogAnalysisSuccessfullyMessage(string FilePath)
		{
			RawMessage message = CreateCatalogAnalysisSuccessfullyMessage();
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.URL, FilePath));
			return message;
		}

		private static RawMessage CreateCatalogAnalysisFailedMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 50, Severity.Error, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.String FilePath
		/// System.String ExceptionText
		/// </summary>
		internal static RawMessage CatalogAnalysisFailedMessage(string FilePath, string ExceptionText)
		{
			RawMessage message = CreateCatalogAnalysisFailedMessage();
			// Same file-then-exception layout as CatalogImportFailedMessage, with its own fourth
			// argument and builder.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.URL, FilePath));
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, ExceptionText));
			return message;
		}

		private static RawMessage CreateExecuteCatalogAnalysisMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 51, Severity.Info, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.String FilePath
		/// </summary>
		internal static RawMessage ExecuteCatalogAnalysisMessage(string FilePath)
		{
			RawMessage message = CreateExecuteCatalogAnalysisMessage();
			// Progress message naming the catalog file that is about to be analysed.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.URL, FilePath));
			return message;
		}

		private static RawMessage CreateExecuteCatalogImportMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 52, Severity.Info, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.String FilePath
		/// </summary>
		internal static RawMessage ExecuteCatalogImportMessage(string FilePath)
		{
			RawMessage message = CreateExecuteCatalogImportMessage();
			// Progress message naming the catalog file that is about to be imported.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.URL, FilePath));
			return message;
		}

		private static RawMessage CreateExecuteCatalogExportMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 53, Severity.Info, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.String FilePath
		/// </summary>
		internal static RawMessage ExecuteCatalogExportMessage(string FilePath)
		{
			RawMessage message = CreateExecuteCatalogExportMessage();
			// Progress message naming the catalog file that is about to be exported.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.URL, FilePath));
			return message;
		}

		private static RawMessage CreateCatalogExportFailedMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 54, Severity.Error, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.String FilePath
		/// System.String ExceptionText
		/// </summary>
		internal static RawMessage CatalogExportFailedMessage(string FilePath, string ExceptionText)
		{
			RawMessage message = CreateCatalogExportFailedMessage();
			// Same file-then-exception layout as the other catalog failure messages.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.URL, FilePath));
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, ExceptionText));
			return message;
		}

		/// <summary>
		/// Parameterless progress messages for the catalog analysis and import phases.
		/// </summary>
		internal static RawMessage AnalyseCatalogsMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 55, Severity.Info, DialogFormat.ApplyAndClose); }
		internal static RawMessage ImportCatalogsMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 56, Severity.Info, DialogFormat.ApplyAndClose); }
		private static RawMessage CreateMacroResolveErrorMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 57, Severity.Error, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.String MacroName
		/// System.String AdditionalInfo
		/// </summary>
		internal static RawMessage MacroResolveErrorMessage(string MacroName, string AdditionalInfo)
		{
			RawMessage message = CreateMacroResolveErrorMessage();
			// Macro name and additional info are both plain text, in that order.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, MacroName));
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, AdditionalInfo));
			return message;
		}

		private static RawMessage CreateSchemaConverterInfoMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 58, Severity.Info, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.String Message
		/// System.String ArPath
		/// System.String XPath
		/// </summary>
		internal static RawMessage SchemaConverterInfoMessage(string Message, string ArPath, string XPath)
		{
			RawMessage message = CreateSchemaConverterInfoMessage();
			// Three plain-text parameters, message, AR path and XPath. The XElement overload near
			// the top computes the last two.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, Message));
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, ArPath));
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, XPath));
			return message;
		}

		private static RawMessage CreateSchemaConverterWarningMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 59, Severity.Warn, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.String Message
		/// System.String ArPath
		/// System.String XPath
		/// </summary>
		internal static RawMessage SchemaConverterWarningMessage(string Message, string ArPath, string XPath)
		{
			RawMessage message = CreateSchemaConverterWarningMessage();
			// Same three-parameter layout as the info variant, but with Warn severity from its own
			// factory.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, Message));
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, ArPath));
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, XPath));
			return message;
		}

		private static RawMessage CreateGenericErrorMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 60, Severity.Error, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.String ErrorMessage
		/// </summary>
		internal static RawMessage GenericErrorMessage(string ErrorMessage)
		{
			RawMessage message = CreateGenericErrorMessage();
			// Catch-all error that carries whatever text the caller supplies.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, ErrorMessage));
			return message;
		}

		private static RawMessage CreateFileDoesNotExistMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 61, Severity.Error, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.String filePath
		/// </summary>
		internal static RawMessage FileDoesNotExistMessage(string filePath)
		{
			RawMessage message = CreateFileDoesNotExistMessage();
			// The missing file is still added as a URL link, even though the file does not exist.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.URL, filePath));
			return message;
		}

		/// <summary>
		/// Parameterless Info message.
		/// </summary>
		internal static RawMessage NoReferencedElementsMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 62, Severity.Info, DialogFormat.ApplyAndClose); }
		private static RawMessage CreateAutosarProjectFileReadErrorWithFilePathMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 63, Severity.Error, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.String ErrorMessage
		/// System.String FilePath
		/// </summary>
		internal static RawMessage AutosarProjectFileReadErrorWithFilePathMessage(string ErrorMessage, string FilePath)
		{
			RawMessage message = CreateAutosarProjectFileReadErrorWithFilePathMessage();
			// Error text comes first and the linked file second. This is the reverse of
			// AutosarProjectFileWriteSingleFileErrorMessage, so callers must not assume a common
			// order.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, ErrorMessage));
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.URL, FilePath));
			return message;
		}

		/// <summary>
		/// Combines Warn severity with DialogFormat.ApprovalButtons. Unlike
		/// DuplicateElementPathsNormalMessage, it is set up for a user decision rather than a plain
		/// notice.
		/// </summary>
		internal static RawMessage EcuConfigurationDuplicateElementPathsMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 64, Severity.Warn, DialogFormat.ApprovalButtons); }
		private static RawMessage CreateEcuConfigurationDuplicatePathInfoMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 65, Severity.Info, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.String ElementPath
		/// torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses.IReferrable Element1
		/// torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses.IReferrable Element2
		/// torneTec.SystemDesk.DomainModel.EntityFoundation.Core.IEcuConfiguration EcuConfiguration
		/// </summary>
		internal static RawMessage EcuConfigurationDuplicatePathInfoMessage(string ElementPath, DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses.IReferrable Element1, DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses.IReferrable Element2, DomainModel.EntityFoundation.Core.IEcuConfiguration EcuConfiguration)
		{
			RawMessage message = CreateEcuConfigurationDuplicatePathInfoMessage();
			// The shared path comes first as plain text, followed by three entity links.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, ElementPath));
			string typename;
			string shortName;
			// The typename and shortName locals are reused. Each GetMessageInfos call overwrites
			// them before the following AddParameter reads typename, so every link carries its own
			// element's type name.
			ElementNameHelper.GetMessageInfos(Element1, out typename, out shortName);
			message.AddParameter(Core.Enumerations.LinkType.Entity, Element1, typename);
			ElementNameHelper.GetMessageInfos(Element2, out typename, out shortName);
			message.AddParameter(Core.Enumerations.LinkType.Entity, Element2, typename);
			ElementNameHelper.GetMessageInfos(EcuConfiguration, out typename, out shortName);
			// The ECU configuration is added last. The parameter order is path, first element,
			// second element, configuration.
			message.AddParameter(Core.Enumerations.LinkType.Entity, EcuConfiguration, typename);
			return message;
		}

		internal static RawMessage ExportingReferencedProjectElementsMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 66, Severity.Info, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Error severity with no parameters.
		/// </summary>
		internal static RawMessage AddEcuConfigurationFilesSeparatelyMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 67, Severity.Error, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameterless Info message.
		/// </summary>
		internal static RawMessage ExtendedSchemaSupport403Message() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 68, Severity.Info, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameterless Warn message.
		/// </summary>
		internal static RawMessage TryingAgainWithDifferentDocVersionMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 69, Severity.Warn, DialogFormat.ApplyAndClose); }
		internal static RawMessage DuplicateElementPathsNormalMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 70, Severity.Warn, DialogFormat.ApplyAndClose); }
		private static RawMessage CreateFileCleaningMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 75, Severity.Info, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.String FilePath
		/// </summary>
		internal static RawMessage FileCleaningMessage(string FilePath)
		{
			RawMessage message = CreateFileCleaningMessage();
			// The cleaned file is the only parameter and is added as a URL link.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.URL, FilePath));
			return message;
		}

		private static RawMessage CreateImportErrorWithFilePathMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 78, Severity.Error, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.String ErrorMessage
		/// System.String FilePath
		/// </summary>
		internal static RawMessage ImportErrorWithFilePathMessage(string ErrorMessage, string FilePath)
		{
			RawMessage message = CreateImportErrorWithFilePathMessage();
			// Error text first and file link second, the same order as
			// AutosarProjectFileReadErrorWithFilePathMessage.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, ErrorMessage));
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.URL, FilePath));
			return message;
		}

		/// <summary>
		/// Parameterless messages about conversion and cleaning. The first is Info and the
		/// following removed-data and finished-with-warnings messages are Warn.
		/// </summary>
		internal static RawMessage ConvertedDataToEquivalentRepresentationMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 79, Severity.Info, DialogFormat.ApplyAndClose); }
		internal static RawMessage ConverterRemovedDataWarningMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 80, Severity.Warn, DialogFormat.ApplyAndClose); }
		internal static RawMessage CleanerRemovedDataWarningMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 81, Severity.Warn, DialogFormat.ApplyAndClose); }
		internal static RawMessage ImportFinishedWithWarningsMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 82, Severity.Warn, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Warn with ApprovalButtons. CleaningRemovedElements and
		/// ConverterAndCleaningRemovedElements below share this setup and differ only in their
		/// fourth argument.
		/// </summary>
		private static RawMessage CreateConversionRemovedElementsMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 83, Severity.Warn, DialogFormat.ApprovalButtons); }
		/// <summary>
		/// Parameter:
		/// System.String FilePath
		/// </summary>
		internal static RawMessage ConversionRemovedElementsMessage(string FilePath)
		{
			RawMessage message = CreateConversionRemovedElementsMessage();
			// The affected file is linked as the single parameter.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.URL, FilePath));
			return message;
		}

		private static RawMessage CreateCleaningRemovedElementsMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 84, Severity.Warn, DialogFormat.ApprovalButtons); }
		/// <summary>
		/// Parameter:
		/// System.String FilePath
		/// </summary>
		internal static RawMessage CleaningRemovedElementsMessage(string FilePath)
		{
			RawMessage message = CreateCleaningRemovedElementsMessage();
			// The affected file is linked as the single parameter, as in
			// ConversionRemovedElementsMessage.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.URL, FilePath));
			return message;
		}

		private static RawMessage CreateConverterAndCleaningRemovedElementsMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 85, Severity.Warn, DialogFormat.ApprovalButtons); }
		/// <summary>
		/// Parameter:
		/// System.String FilePath
		/// </summary>
		internal static RawMessage ConverterAndCleaningRemovedElementsMessage(string FilePath)
		{
			RawMessage message = CreateConverterAndCleaningRemovedElementsMessage();
			// The affected file is linked as the single parameter, as in the conversion-only and
			// cleaning-only variants.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.URL, FilePath));
			return message;
		}

		/// <summary>
		/// The only factory here that uses Severity.Debug and DialogFormat.OnlyLog. Its builder
		/// wraps arbitrary text for log-only output.
		/// </summary>
		private static RawMessage CreateOnlyLogMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 86, Severity.Debug, DialogFormat.OnlyLog); }
		internal static RawMessage OnlyLogMessage(string text)
		{
			RawMessage message = CreateOnlyLogMessage();
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, text));
			return message;
		}

		private static RawMessage CreateGenericInfoMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 87, Severity.Info, DialogFormat.ApplyAndClose); }
		internal static RawMessage GenericInfoMessage(string text)
		{
			RawMessage message = CreateGenericInfoMessage();
			// Counterpart of OnlyLogMessage that uses Info severity and ApplyAndClose instead.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, text));
			return message;
		}

		private static RawMessage CreateImportErrorWithElementInformationMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 90, Severity.Error, DialogFormat.ApplyAndClose); }
		internal static RawMessage ImportErrorWithElementInformationMessage(string ErrorMessage, string FilePath, string AutosarPath)
		{
			RawMessage message = CreateImportErrorWithElementInformationMessage();
			// Order is error text, file link, then the AUTOSAR path of the failing element as
			// plain text.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, ErrorMessage));
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.URL, FilePath));
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, AutosarPath));
			return message;
		}

		private static RawMessage CreateAutosarProjectFileReadErrorWithElementInformationMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 91, Severity.Error, DialogFormat.ApplyAndClose); }
		internal static RawMessage AutosarProjectFileReadErrorWithElementInformationMessage(string ErrorMessage, string FilePath, string AutosarPath)
		{
			RawMessage message = CreateAutosarProjectFileReadErrorWithElementInformationMessage();
			// Same three-parameter layout as ImportErrorWithElementInformationMessage, but uses
			// the project-file read factory.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, ErrorMessage));
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.URL, FilePath));
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, AutosarPath));
			return message;
		}

		private static RawMessage CreateDuplicateDiagramNameWarningMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 92, Severity.Warn, DialogFormat.ApplyAndClose); }
		internal static RawMessage DuplicateDiagramNameWarningMessage(string name)
		{
			RawMessage message = CreateDuplicateDiagramNameWarningMessage();
			// The duplicated diagram name is passed as plain text, not as an entity link.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, name));
			return message;
		}

		/// <summary>
		/// Shared by both DiagramWasNotExportedWarningMessage overloads. This one takes any
		/// IBaseElement, while the other takes a graphical composition diagram.
		/// </summary>
		private static RawMessage CreateDiagramWasNotExportedWarningMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 93, Severity.Warn, DialogFormat.ApplyAndClose); }
		internal static RawMessage DiagramWasNotExportedWarningMessage(IBaseElement diagram)
		{
			RawMessage message = CreateDiagramWasNotExportedWarningMessage();
			string typeName;
			string shortName;
			ElementNameHelper.GetMessageInfos(diagram, out typeName, out shortName);
			// The link is labelled with the element's type name, where the diagram-typed overload
			// uses the diagram's Name.Value.
			message.AddParameter(Core.Enumerations.LinkType.Entity, diagram, typeName);
			return message;
		}

		/// <summary>
		/// Parameterless Warn message.
		/// </summary>
		internal static RawMessage UnassignedElementsWarningMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 94, Severity.Warn, DialogFormat.ApplyAndClose); }
		private static RawMessage CreateRemovedReadOnlyFlagInfoMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 95, Severity.Info, DialogFormat.ApplyAndClose); }
		internal static RawMessage RemovedReadOnlyFlagInfoMessage(string file)
		{
			RawMessage message = CreateRemovedReadOnlyFlagInfoMessage();
			// The file whose read-only flag was removed is linked as the only parameter.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.URL, file));
			return message;
		}

		private static RawMessage CreateCouldNotMakePathRelativeWarningMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 96, Severity.Warn, DialogFormat.ApplyAndClose); }
		internal static RawMessage CouldNotMakePathRelativeWarningMessage(string path)
		{
			RawMessage message = CreateCouldNotMakePathRelativeWarningMessage();
			// The path that could not be made relative is added as a URL link.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.URL, path));
			return message;
		}

		/// <summary>
		/// Question messages with ApprovalButtons, used for decisions about the project file list
		/// and no parameters.
		/// </summary>
		internal static RawMessage AutosarProjectFileListNoChangesQuestionMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 97, Severity.Question, DialogFormat.ApprovalButtons); }
		internal static RawMessage AutosarProjectFileListChangedQuestionMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 98, Severity.Question, DialogFormat.ApprovalButtons); }
		internal static RawMessage WriteAllAutosarProjectFilesAfterListSavedQuestionMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 99, Severity.Question, DialogFormat.ApprovalButtons); }
		private static RawMessage CreateSavingAutosarProjectFileListMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 100, Severity.Info, DialogFormat.ApplyAndClose); }
		internal static RawMessage SavingAutosarProjectFileListMessage(string listPath)
		{
			RawMessage message = CreateSavingAutosarProjectFileListMessage();
			// The list file being saved is linked as the only parameter.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.URL, listPath));
			return message;
		}

		private static RawMessage CreateLoadingAutosarProjectFileListMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 101, Severity.Info, DialogFormat.ApplyAndClose); }
		internal static RawMessage LoadingAutosarProjectFileListMessage(string listPath)
		{
			RawMessage message = CreateLoadingAutosarProjectFileListMessage();
			// The list file being loaded is linked as the only parameter.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.URL, listPath));
			return message;
		}

		/// <summary>
		/// Parameterless Info progress messages for validating and checking the project file list.
		/// </summary>
		internal static RawMessage ValidatingAutosarProjectFileListMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 102, Severity.Info, DialogFormat.ApplyAndClose); }
		internal static RawMessage CheckingAutosarProjectFilesInListMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 103, Severity.Info, DialogFormat.ApplyAndClose); }
		internal static RawMessage UserCanceledAutosarProjectFileListWritingMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 104, Severity.Info, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// The only factory here that uses DialogFormat.ApprovalButtonsExtended.
		/// </summary>
		internal static RawMessage ReadOnlyFilesQuestionMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 112, Severity.Question, DialogFormat.ApprovalButtonsExtended); }
		/// <summary>
		/// Parameterless Warn message.
		/// </summary>
		internal static RawMessage UnwrittenReadOnlyFilesWarningMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 113, Severity.Warn, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Shared by both NoDiffViewerConfiguredErrorMessage overloads. The enumerable overload
		/// reduces its input to the single string this one accepts.
		/// </summary>
		private static RawMessage CreateNoDiffViewerConfiguredErrorMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 114, Severity.Error, DialogFormat.ApplyAndClose); }
		internal static RawMessage NoDiffViewerConfiguredErrorMessage(string fileType)
		{
			RawMessage message = CreateNoDiffViewerConfiguredErrorMessage();
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, fileType));
			return message;
		}

		private static RawMessage CreateDiffViewerStartErrorMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 116, Severity.Error, DialogFormat.ApplyAndClose); }
		internal static RawMessage DiffViewerStartErrorMessage(string reason, string executablePath, string arguments)
		{
			RawMessage message = CreateDiffViewerStartErrorMessage();
			// Order is reason as text, the executable as a URL link, then the argument string as
			// text.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, reason));
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.URL, executablePath));
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, arguments));
			return message;
		}

		private static RawMessage CreateTempDirCreationErrorMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 117, Severity.Error, DialogFormat.ApplyAndClose); }
		internal static RawMessage TempDirCreationErrorMessage(string reason)
		{
			RawMessage message = CreateTempDirCreationErrorMessage();
			// Only the reason text is carried. No path parameter is added.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, reason));
			return message;
		}

		private static RawMessage CreateUnsupportedAutosarProjectFileSchemaVersionForWritingMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 120, Severity.Error, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.String SchemaFound
		/// torneTec.SystemDesk.DomainModel.EntityFoundation.Core.IBaseElement AutosarProjectFile
		/// System.String Versions
		/// </summary>
		internal static RawMessage UnsupportedAutosarProjectFileSchemaVersionForWritingMessage(string schemaFound, IBaseElement autosarProjectFile, string versions)
		{
			// Expects the versions text preformatted. The IAutosarProjectFile overload near the
			// top builds it with Enumerate and uses the URI as link text.
			RawMessage message = CreateUnsupportedAutosarProjectFileSchemaVersionForWritingMessage();
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, schemaFound));
			string typeName;
			string shortName;
			ElementNameHelper.GetMessageInfos(autosarProjectFile, out typeName, out shortName);
			// The project file entity sits between found schema and versions, labelled with its
			// type name.
			message.AddParameter(Core.Enumerations.LinkType.Entity, autosarProjectFile, typeName);
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, versions));
			return message;
		}

		/// <summary>
		/// Info-level notice that writing was cancelled by the user.
		/// </summary>
		internal static RawMessage AutosarProjectFileWritingCanceledByUserMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 121, Severity.Info, DialogFormat.ApplyAndClose); }
		private static RawMessage CreateUnsupportedAutosarProjectFileSchemaVersionForReadingMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 122, Severity.Error, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.String SchemaFound
		/// System.String AutosarProjectFile
		/// System.String Versions
		/// </summary>
		internal static RawMessage UnsupportedAutosarProjectFileSchemaVersionForReadingMessage(string schemaFound, string autosarProjectFile, string versions)
		{
			// Same order as the writing variant, found schema, project file, versions, but here
			// the project file is a path string added as a URL link rather than as an entity.
			RawMessage message = CreateUnsupportedAutosarProjectFileSchemaVersionForReadingMessage();
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, schemaFound));
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.URL, autosarProjectFile));
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, versions));
			return message;
		}

		/// <summary>
		/// Parameterless Info messages for the reading phase.
		/// </summary>
		internal static RawMessage AutosarProjectFileReadingCanceledByUserMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 123, Severity.Info, DialogFormat.ApplyAndClose); }
		internal static RawMessage PrepareReadingAutosarProjectFilesMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 124, Severity.Info, DialogFormat.ApplyAndClose); }
		private static RawMessage CreateFinishedReadingAutosarProjectFileMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 125, Severity.Info, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.String AutosarProjectFile
		/// </summary>
		internal static RawMessage FinishedReadingAutosarProjectFileMessage(string autosarProjectFile)
		{
			RawMessage message = CreateFinishedReadingAutosarProjectFileMessage();
			// The finished project file is linked as the only parameter.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.URL, autosarProjectFile));
			return message;
		}

		/// <summary>
		/// Parameterless Warn message.
		/// </summary>
		internal static RawMessage DomainModelRemovedDataWarningMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 126, Severity.Warn, DialogFormat.ApplyAndClose); }
		private static RawMessage CreateAutoAssigningImportedModuleConfigurations() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 127, Severity.Info, DialogFormat.ApplyAndClose); }
		internal static RawMessage AutoAssigningImportedModuleConfigurations(int numberOfModuleConfigurations)
		{
			RawMessage message = CreateAutoAssigningImportedModuleConfigurations();
			// The number of module configurations is passed as an int.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, numberOfModuleConfigurations));
			return message;
		}

		private static RawMessage CreateAutoAssignedImportedModuleConfigurations() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 128, Severity.Info, DialogFormat.ApplyAndClose); }
		internal static RawMessage AutoAssignedImportedModuleConfigurations(string additionalInfo)
		{
			RawMessage message = CreateAutoAssignedImportedModuleConfigurations();
			// The additional info is passed through as a single plain-text parameter.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, additionalInfo));
			return message;
		}

		/// <summary>
		/// The only factory here that uses DialogFormat.ApprovalButtonsCancelOnly.
		/// </summary>
		internal static RawMessage RemoveArFileMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 129, Severity.Warn, DialogFormat.ApprovalButtonsCancelOnly); }
		/// <summary>
		/// Parameterless Info and Warn messages.
		/// </summary>
		internal static RawMessage NoAutosarProjectFileMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 133, Severity.Info, DialogFormat.ApplyAndClose); }
		internal static RawMessage DuplicateElementsWarningMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 134, Severity.Warn, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// The only factory here that uses DialogFormat.ApplyWithoutCancelOnly.
		/// </summary>
		private static RawMessage CreateImportIntoAutosarProjectFileInfoMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 135, Severity.Info, DialogFormat.ApplyWithoutCancelOnly); }
		/// <summary>
		/// Parameter:
		/// torneTec.SystemDesk.DomainModel.EntityFoundation.Core.IBaseElement AutosarRoot
		/// torneTec.SystemDesk.DomainModel.EntityFoundation.Core.IBaseElement AutosarProjectFile
		/// </summary>
		internal static RawMessage ImportIntoAutosarProjectFileInfoMessage(IBaseElement autosarRoot, IBaseElement autosarProjectFile)
		{
			RawMessage message = CreateImportIntoAutosarProjectFileInfoMessage();
			string typeName;
			string shortName;
			// The type-name locals are reused. GetMessageInfos runs once per element, and each
			// AddParameter reads the value just written, root first, then project file.
			ElementNameHelper.GetMessageInfos(autosarRoot, out typeName, out shortName);
			message.AddParameter(Core.Enumerations.LinkType.Entity, autosarRoot, typeName);
			ElementNameHelper.GetMessageInfos(autosarProjectFile, out typeName, out shortName);
			message.AddParameter(Core.Enumerations.LinkType.Entity, autosarProjectFile, typeName);
			return message;
		}

		private static RawMessage CreateResetWorkingDirectoryOfModuleCofigurationWarningMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 136, Severity.Warn, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// torneTec.SystemDesk.DomainModel.EntityFoundation.Core.IBaseElement moduleConfig
		/// System.String previousValue
		/// System.String error
		/// System.String newValue
		/// </summary>
		internal static RawMessage ResetWorkingDirectoryOfModuleCofigurationWarningMessage(IBaseElement moduleConfig, String previousValue, String error, String newValue)
		{
			// Parameters go in the order module configuration link, previous directory value,
			// error text, new value. The last three are plain text.
			RawMessage message = CreateResetWorkingDirectoryOfModuleCofigurationWarningMessage();
			String typeName;
			String shortName;
			// The module configuration link is labelled with the type name reported by
			// GetMessageInfos.
			ElementNameHelper.GetMessageInfos(moduleConfig, out typeName, out shortName);
			message.AddParameter(Core.Enumerations.LinkType.Entity, moduleConfig, typeName);
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, previousValue));
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, error));
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, newValue));
			return message;
		}

		private static RawMessage CreateMigratingAutosarDataMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 137, Severity.Info, DialogFormat.ApplyAndClose); }
		/// <summary>
		/// Parameter:
		/// System.String fromSchema
		/// System.String toSchema
		/// </summary>
		internal static RawMessage MigratingAutosarDataMessage(String fromSchema, String toSchema)
		{
			RawMessage message = CreateMigratingAutosarDataMessage();
			// Source schema then target schema, both as plain text.
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, fromSchema));
			message.AddParameter(MessageHelper.ParameterLinkItem.Create(Core.Enumerations.LinkType.None, toSchema));
			return message;
		}
		
		/// <summary>
		/// Parameterless Warn message.
		/// </summary>
		internal static RawMessage AutosarProjectFileDuplicateDiagramFilePathWarningMessage() { return RawMessage.CreateMessage("AutosarSerializer", 93, 600, 138, Severity.Warn, DialogFormat.ApplyAndClose); }
	}
}
