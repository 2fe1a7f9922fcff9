/*
 * Static helpers for reading and writing AUTOSAR XML files. On the read side, a file's schema
 * version is recognized from the root element's namespace and, for release 4.0, from its
 * schemaLocation. The file can then be validated against bundled 4.0.2 or 4.0.3 schema
 * definitions, with problems reported as messages that carry the file path, line and column. Both
 * read-side checks seek the FileStream back to the start in a finally block, so a caller can
 * recognize, validate and then parse the same stream in that order. On the write side, writers are
 * created, the AUTOSAR root is opened and each packageable element gets its start tag from its
 * model interface. Two lookup tables tie names to enum values and to model interfaces, and a path
 * resolver walks the package tree by short names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Entities.AUTOSAR403.AutosarTopLevelStructure;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Entities.AUTOSAR403.ECUCParameterDefTemplate;
using torneTec.SystemDesk.Entities.EntityFoundation;
using AUTOSAR403 = torneTec.SystemDesk.Entities.AUTOSAR403;

namespace torneTec.SystemDesk.Components.AutosarSerializer {
	/// <summary>
	/// All state is held in the two static dictionaries below. They are built once in their
	/// initializers and are only read by the methods of this class.
	/// </summary>
	public static class XmlTools {
		
		/// <summary>
		/// Writes the XML declaration and opens the AUTOSAR root element with its namespace
		/// declarations, but does not close the root. The caller must write the content and then
		/// end the element and the document on the same writer.
		/// </summary>
		public static void WriteAutosarStartElement(XmlTextWriter result) {
			result.WriteStartDocument();

			// In unit-test mode no comment is written, so the output carries no text that depends
			// on the build version.
			if (!AutosarSerializerComponent.UnitTest) {
				result.WriteComment("Created with SystemDesk " + EnvironmentManager.ApplicationBuildVersion);
			}
			result.WriteStartElement("AUTOSAR");
			// Declares the xsi prefix in the reserved xmlns namespace, then makes the r4.0
			// namespace the default namespace. This lets the schemaLocation attribute below be
			// written with the xsi prefix.
			result.WriteAttributeString("xmlns", "xsi", "http://www.w3.org/2000/xmlns/", "http://www.w3.org/2001/XMLSchema-instance");
			result.WriteAttributeString("xmlns", "http://autosar.org/schema/r4.0");
			// The schemaLocation value pairs the r4.0 namespace with the 4.0.3 schema file name.
			// Recognize40Schema later reads exactly this kind of suffix to tell 4.0.x versions
			// apart.
			result.WriteAttributeString("xsi", "schemaLocation", "http://www.w3.org/2001/XMLSchema-instance", "http://autosar.org/schema/r4.0 AUTOSAR_4-0-3.xsd");
		}

		#region AUTOSAR Schema Version

		/// <summary>
		/// Each entry pairs a schema enum with a display name (Item1) and a version pattern
		/// (Item2). SchemaVersionToString reads Item1. StringToSchemaVersion tries Item1 first and
		/// Item2 second. The Unknown entry must stay in the table, because SchemaVersionToString
		/// falls back to it.
		/// </summary>
		private static readonly Dictionary<ArSchemas, Tuple<String, String>> schemaMapping = new Dictionary<ArSchemas,Tuple<string,string>>() {
			{ArSchemas.AUTOSAR_3_0_0, new Tuple<string, string>("AUTOSAR 3.0.0 or older", "^(3\\.0\\.0)|([1-2]\\.\\d+\\.\\d+)$")},
			{ArSchemas.Unknown, new Tuple<string, string>("unknown", "unknown")},
			{ArSchemas.AUTOSAR_3_0_2, new Tuple<string, string>("AUTOSAR 3.0.2", "^3\\.0\\.2$")},
			{ArSchemas.AUTOSAR_3_0_4, new Tuple<string, string>("AUTOSAR 3.0.4", "^3\\.0\\.4$")},
			{ArSchemas.AUTOSAR_3_0_6, new Tuple<string, string>("AUTOSAR 3.0.6", "^3\\.0\\.6$")},
			{ArSchemas.AUTOSAR_3_0_7, new Tuple<string, string>("AUTOSAR 3.0.7", "^3\\.0\\.7$")},
			{ArSchemas.AUTOSAR_3_1_0, new Tuple<string, string>("AUTOSAR 3.1.0", "^3\\.1\\.0$")},
			{ArSchemas.AUTOSAR_3_1_2, new Tuple<string, string>("AUTOSAR 3.1.2", "^3\\.1\\.2$")},
			{ArSchemas.AUTOSAR_3_1_4, new Tuple<string, string>("AUTOSAR 3.1.4", "^3\\.1\\.4$")},
			{ArSchemas.AUTOSAR_3_1_4_DAI_4, new Tuple<string, string>("AUTOSAR 3.1.4.Dai", "^3\\.1\\.4\\.Dai$")},
			{ArSchemas.AUTOSAR_3_1_5, new Tuple<string, string>("AUTOSAR 3.1.5", "^3\\.1\\.5$")},
			{ArSchemas.AUTOSAR_3_2_1, new Tuple<string, string>("AUTOSAR 3.2.1", "^3\\.2\\.1$")},
			{ArSchemas.AUTOSAR_4_0_1, new Tuple<string, string>("AUTOSAR 4.0.1", "^4\\.0\\.1$")},
			{ArSchemas.AUTOSAR_4_0_2, new Tuple<string, string>("AUTOSAR 4.0.2", "^4\\.0\\.2$")},
			{ArSchemas.AUTOSAR_4_0_3, new Tuple<string, string>("AUTOSAR 4.0.3", "^4\\.0\\.3$")}
		}; 
		
		/// <summary>
		/// Reads the namespace (different versions have different namespaces) of an AUTOSAR file.
		/// </summary>
		/// <param name="fileStream">The AUTOSAR file.</param>
		/// <returns>The schema version of the file's namespace.</returns>
		public static ArSchemas RecognizeSchema(FileStream fileStream) {
			// Only the root element is read. Its local name must be AUTOSAR, and its namespace URI
			// selects the version. A namespace not listed in the switch falls through to Unknown.
			try {
				// XmlReader.Create without settings leaves CloseInput false, so disposing the
				// reader keeps the FileStream open for the seek in the finally block.
				using (XmlReader reader = XmlReader.Create(fileStream)) {
					// MoveToContent skips the XML declaration, comments and whitespace, so the
					// reader lands on the root element.
					reader.MoveToContent();
					if (reader.LocalName != "AUTOSAR") {
						return ArSchemas.Unknown;
					}

					string ns = reader.NamespaceURI;
					switch (ns) {
						// All 4.0.x files share this one namespace, so the exact 4.0 version has
						// to come from the schemaLocation attribute instead.
						case "http://autosar.org/schema/r4.0":
							return Recognize40Schema(reader, fileStream.Name);
						case "http://autosar.org/3.0.0":
							return ArSchemas.AUTOSAR_3_0_0;
						case "http://autosar.org/3.0.2":
							return ArSchemas.AUTOSAR_3_0_2;
						case "http://autosar.org/3.0.4":
							return ArSchemas.AUTOSAR_3_0_4;
						case "http://autosar.org/3.0.6":
							return ArSchemas.AUTOSAR_3_0_6;
						case "http://autosar.org/3.0.7":
							return ArSchemas.AUTOSAR_3_0_7;
						case "http://autosar.org/3.1.0":
							return ArSchemas.AUTOSAR_3_1_0;
						case "http://autosar.org/3.1.2":
							return ArSchemas.AUTOSAR_3_1_2;
						case "http://autosar.org/3.1.4":
							return ArSchemas.AUTOSAR_3_1_4;
						case "http://autosar.org/3.1.4.DAI.4":
							return ArSchemas.AUTOSAR_3_1_4_DAI_4;
						case "http://autosar.org/3.1.5":
							return ArSchemas.AUTOSAR_3_1_5;
						case "http://autosar.org/3.2.1":
							return ArSchemas.AUTOSAR_3_2_1;
					}
				}
			} catch (XmlException xmle) {
				// Malformed XML does not propagate. It becomes a message positioned at the
				// exception's line and column, and the method returns Unknown.
				MessageForwarder.SubmitMessage(new XmlSchemaExceptionMessage(GetFilePosition(fileStream.Name, xmle.LineNumber, xmle.LinePosition), ConvertUri(fileStream.Name), xmle.Message));
			} finally {
				// Rewinding runs on every path, including early returns and errors, so the caller
				// always gets the stream back at position 0.
				fileStream.Seek(0, SeekOrigin.Begin);
			}
			return ArSchemas.Unknown;
		}

		/// <summary>
		/// Maps the schemaLocation suffix to a 4.0.x version. The plain, compact, strict and
		/// strict-compact file names are accepted for each of 4.0.1, 4.0.2 and 4.0.3. If the
		/// attribute is missing or no suffix matches, a message is submitted and 4.0.3 is assumed,
		/// so a 4.0 file never yields Unknown here.
		/// </summary>
		private static ArSchemas Recognize40Schema(XmlReader reader, String filePath) {
			// MoveToAttribute with a single string matches the qualified name, so the attribute is
			// found only when its prefix is literally xsi.
			if (reader.MoveToAttribute("xsi:schemaLocation")) {
				string loc = reader.Value.ToLowerInvariant();
				if (loc.EndsWith("autosar_4-0-1.xsd") || loc.EndsWith("autosar_4-0-1_compact.xsd") || loc.EndsWith("autosar_4-0-1_strict.xsd") || loc.EndsWith("autosar_4-0-1_strict_compact.xsd")) {
					return ArSchemas.AUTOSAR_4_0_1;
				} else if (loc.EndsWith("autosar_4-0-2.xsd") || loc.EndsWith("autosar_4-0-2_compact.xsd") || loc.EndsWith("autosar_4-0-2_strict.xsd") || loc.EndsWith("autosar_4-0-2_strict_compact.xsd")) {
					return ArSchemas.AUTOSAR_4_0_2;
				} else if (loc.EndsWith("autosar_4-0-3.xsd") || loc.EndsWith("autosar_4-0-3_compact.xsd") || loc.EndsWith("autosar_4-0-3_strict.xsd") || loc.EndsWith("autosar_4-0-3_strict_compact.xsd")) {
					return ArSchemas.AUTOSAR_4_0_3;
				}
			}
			// This is the fallback for a missing attribute or an unrecognized file name. The user
			// is told the version could not be determined, and the newest 4.0 version known here
			// is returned.
			new CouldNotDetermineFileVersionMessage(filePath).Submit();
			return ArSchemas.AUTOSAR_4_0_3;
		}

		/// <summary>
		/// Returns the display name, such as "AUTOSAR 4.0.3". An enum value without an entry falls
		/// back to the Unknown entry's name, "unknown".
		/// </summary>
		internal static String SchemaVersionToString(ArSchemas schema) {
			Tuple<string, string> content;
			if (schemaMapping.TryGetValue(schema, out content)) {
				return content.Item1;
			}
			// This recursion ends only because ArSchemas.Unknown has an entry in schemaMapping.
			// Without that entry the call would recurse without end.
			return SchemaVersionToString(ArSchemas.Unknown);
		}

		/// <summary>
		/// Reverses SchemaVersionToString and also accepts bare version numbers. An exact display
		/// name such as "AUTOSAR 3.1.2" is found in the first loop. A plain number such as "3.1.2"
		/// is found in the second loop by the ^3\.1\.2$ pattern. Unmatched strings give Unknown.
		/// </summary>
		internal static ArSchemas StringToSchemaVersion(String schemaString) {
			foreach (var pair in schemaMapping) {
				if (pair.Value.Item1 == schemaString) {
					return pair.Key;
				}
			}
			// Patterns are tried in dictionary enumeration order, and the first match wins. For
			// example, "2.1.4" matches the 1.x/2.x alternative of the AUTOSAR_3_0_0 pattern. The
			// Unknown pattern "unknown" has no anchors, so it matches any string that contains
			// that word.
			foreach (var pair in schemaMapping) {
				var regex = new Regex(pair.Value.Item2, RegexOptions.CultureInvariant);
				if (regex.IsMatch(schemaString)) {
					return pair.Key;
				}
			}
			return ArSchemas.Unknown;
		}

		/// <summary>
		/// Only 4.0.3 and 4.0.2 are offered for export. These are also the only versions for which
		/// GetSchemaDefinition returns a definition.
		/// </summary>
		internal static ArSchemas[] GetSupportedExportSchemas() {
			return new ArSchemas[] { ArSchemas.AUTOSAR_4_0_3, ArSchemas.AUTOSAR_4_0_2 };
		}

		internal static ArSchemas[] GetSupportedImportSchemas() {
			return new ArSchemas[] { ArSchemas.AUTOSAR_4_0_3, ArSchemas.AUTOSAR_4_0_2 }; // do *not* support 4.0.1 (kat schemas not compatible)
		}
		#endregion
		#region Schema Validation
		
		/// <summary>
		/// Returns a reader over the schema text embedded in the resources for 4.0.2 and 4.0.3.
		/// Every other value gives null, so callers must pass one of those two versions.
		/// </summary>
		internal static XmlReader GetSchemaDefinition(ArSchemas schema) {
			switch (schema) {
				case ArSchemas.AUTOSAR_4_0_2:
					return XmlReader.Create(new StringReader(Resources.AUTOSAR_4_0_2));
				case ArSchemas.AUTOSAR_4_0_3:
					return XmlReader.Create(new StringReader(Resources.AUTOSAR_4_0_3));
				default:
					return null;
			}
		}

		/// <summary>
		/// Reads the whole file through a validating reader and returns true only when no schema
		/// error was seen. With multipleMessages set, every error is counted and the first 100 are
		/// reported. Without it, the first error throws and ends the read. Either way, the stream
		/// is rewound before returning.
		/// </summary>
		public static bool TryValidateSchema(FileStream fileStream, ArSchemas schema, bool multipleMessages = true) {
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.Schemas.Add("http://autosar.org/schema/r4.0", GetSchemaDefinition(schema));
			// Any definitions for the xml namespace that were pulled in while adding the AUTOSAR
			// schema are removed first. That way only the bundled xml.xsd added next defines that
			// namespace.
			foreach (XmlSchema definedSchema in settings.Schemas.Schemas("http://www.w3.org/XML/1998/namespace")) {
				settings.Schemas.Remove(definedSchema);
			}
			settings.Schemas.Add("http://www.w3.org/XML/1998/namespace", XmlReader.Create(new StringReader(Resources.xml_xsd)));
			settings.IgnoreComments = true;
			// Whitespace is kept, so the line and column numbers of reported errors refer to the
			// file as written.
			settings.IgnoreWhitespace = false;
			settings.ValidationType = ValidationType.Schema;
			int errorCount = 0;
			// When a ValidationEventHandler is attached, schema errors go to the handler and
			// reading continues. When none is attached, the reader throws
			// XmlSchemaValidationException at the first error, which the catch below turns into
			// one message and a false result.
			if (multipleMessages) {
				settings.ValidationEventHandler += (sender, args) => {
					// errorCount is a captured local passed by ref, so increments made in the
					// handler are visible in the return statement after the read loop.
					HandleValidationException(sender, args, ref errorCount, fileStream);
				};
				// The summary message is made the current message context while validating. The
				// finally block removes it, and only in this mode, because only this mode sets it.
				MessageHelper.SubmittedMessageAdapter validationMessage = new SchemaValidationMessage(fileStream.Name, SchemaVersionToString(schema)).Submit();
				if (validationMessage != null)
					validationMessage.SetAsContext();
			}
			try {
				using (var xmlReader = XmlReader.Create(fileStream, settings)) {
					while (xmlReader.Read()) { 
						//no need to do anything here. We parse the file afterwards 
						//and xsd errors are thrown as exceptions
					}
				}
			} 
			catch (XmlSchemaValidationException xsveex) {
				MessageForwarder.SubmitMessage(new XmlSchemaExceptionMessage(GetFilePosition(fileStream.Name, xsveex.LineNumber, xsveex.LinePosition), ConvertUri(fileStream.Name), xsveex.Message));
				return false;
			} catch(XmlException xmlex) {
				MessageForwarder.SubmitMessage(new XmlSchemaExceptionMessage(GetFilePosition(fileStream.Name, xmlex.LineNumber, xmlex.LinePosition), ConvertUri(fileStream.Name), xmlex.Message));
				return false;
			} finally {
				// The context is removed and the stream rewound even when an exception ends the
				// read, so the caller can parse the file from the start afterwards.
				if (multipleMessages)
					MessageForwarder.RemoveContext();
				fileStream.Seek(0, SeekOrigin.Begin);
			}

			// In multiple-message mode the read completes even with errors, so the result comes
			// from the count. For example, 3 reported errors give false.
			return errorCount == 0;
		}
		
		/// <summary>
		/// Called once for each validation event. Messages are capped so a badly broken file does
		/// not flood the output. For example, with 250 errors, 100 messages are submitted, then one
		/// too-many-errors notice at the 101st, and errorCount ends at 250.
		/// </summary>
		private static void HandleValidationException(object sender, ValidationEventArgs args, ref int errorCount, FileStream fileStream) {
			errorCount++;

			// Errors beyond 101 are still counted but not reported, so the caller's zero test
			// stays correct.
			if (errorCount <= 100) {
				MessageForwarder.SubmitMessage(new XmlSchemaExceptionMessage(GetFilePosition(fileStream.Name, args.Exception.LineNumber, args.Exception.LinePosition), ConvertUri(fileStream.Name), args.Exception.Message));
			} else if (errorCount == 101) {
				MessageForwarder.SubmitMessage(new SchemaValidationTooManyErrorsMessage());
			}
		}
		#endregion
		#region File name handling
		
		/// <summary>
		/// Returns the absolute path of a Uri. Replaces escape sequences with its equivalent characters
		/// </summary>
		/// <param name="p">Path to convert.</param>
		/// <returns></returns>
		internal static string ConvertUri(string p) {
			// The input must form an absolute URI, such as a full file path or a file URI, because
			// LocalPath is not available on relative URIs. Any %XX sequences left in the local
			// path, such as %20, are turned back into their characters.
			Uri url = new Uri(p, UriKind.RelativeOrAbsolute);
			return Uri.UnescapeDataString(url.LocalPath);
		}


		internal static string GetFilePosition(string file, int lineNumber, int linePosition) {
			return ConvertUri(file) + "(" + lineNumber + "," + linePosition + ")";
		}

		/// <summary>
		/// Returns the absolute path to an external file reference. (e.g. PROJECT-ROOT/drives/config/simple.arxml)
		/// </summary>
		/// <param name="uri">The Uri to extract the filepath from</param>
		/// <returns>A string containing the absolute path to the external file.</returns>
		internal static string BuildFilePath(Uri uri) {
			// A relative reference is resolved against the project root, with a backslash appended
			// so the root is treated as a directory. An absolute reference is returned as its
			// unescaped local path.
			if (!uri.IsAbsoluteUri) {
				return UriTools.GetAbsoluteFileName(EnvironmentManager.ProjectRoot + @"\", uri);
			}
			else {
				return Uri.UnescapeDataString(uri.LocalPath);
			}
		}

		#endregion
		#region XML Tools

		/// <summary>
		/// Maps XML element names to model interfaces. XmlTypeStringToType looks up by name, and
		/// TypeToXmlTypeString searches by assignability. Apart from AUTOSAR and AR-PACKAGE, the
		/// names match the start tags chosen in WriteTypeSpecificStartElement, so an added element
		/// kind needs an entry in both places.
		/// </summary>
		static readonly Dictionary<string, Type> elementTypeMapping = new Dictionary<string,Type>()
			{
				{"AUTOSAR", typeof(IAUTOSAR)},
				{"AR-PACKAGE", typeof(IARPackage)},
				{"ALIAS-NAME-SET", typeof(AUTOSAR403.CommonStructure.FlatMap.IAliasNameSet)},
				{"APPLICATION-ARRAY-DATA-TYPE", typeof(AUTOSAR403.SWComponentTemplate.Datatype.IApplicationArrayDataType)},
				{"APPLICATION-PRIMITIVE-DATA-TYPE", typeof(AUTOSAR403.SWComponentTemplate.Datatype.IApplicationPrimitiveDataType)},
				{"APPLICATION-RECORD-DATA-TYPE", typeof(AUTOSAR403.SWComponentTemplate.Datatype.IApplicationRecordDataType)},
				{"APPLICATION-SW-COMPONENT-TYPE", typeof(AUTOSAR403.SWComponentTemplate.Components.IApplicationSwComponentType)},
				{"BLUEPRINT-MAPPING-SET", typeof(AUTOSAR403.StandardizationTemplate.IBlueprintMappingSet)},
				{"BSW-IMPLEMENTATION", typeof(AUTOSAR403.BswModuleTemplate.BswImplementation.IBswImplementation)},
				{"BSW-MODULE-DESCRIPTION", typeof(AUTOSAR403.BswModuleTemplate.BswOverview.IBswModuleDescription)},
				{"BSW-MODULE-ENTRY", typeof(AUTOSAR403.BswModuleTemplate.BswInterfaces.IBswModuleEntry)},
				{"BSW-MODULE-TIMING", typeof(AUTOSAR403.CommonStructure.Timing.IBswModuleTiming)},
				{"CALIBRATION-PARAMETER-VALUE-SET", typeof(AUTOSAR403.SWComponentTemplate.MeasurementAndCalibration.ICalibrationParameterValueSet)},
				{"CAN-CLUSTER", typeof(AUTOSAR403.SystemTemplate.Fibex.Fibex4Can.ICanCluster)},
				{"CAN-FRAME", typeof(AUTOSAR403.SystemTemplate.Fibex.Fibex4Can.ICanFrame)},
				{"CAN-TP-CONFIG", typeof(AUTOSAR403.SystemTemplate.TransportProtocols.ICanTpConfig)},
				{"CLIENT-SERVER-INTERFACE", typeof(AUTOSAR403.SWComponentTemplate.PortInterface.IClientServerInterface)},
				{"COLLECTION", typeof(ICollection)},
				{"COMPLEX-DEVICE-DRIVER-SW-COMPONENT-TYPE", typeof(AUTOSAR403.SWComponentTemplate.Components.IComplexDeviceDriverSwComponentType)},
				{"COMPOSITION-SW-COMPONENT-TYPE", typeof(AUTOSAR403.SWComponentTemplate.Composition.ICompositionSwComponentType)},
				{"COMPU-METHOD", typeof(AUTOSAR403.AsamHdo.ComputationMethod.ICompuMethod)},
				{"CONSTANT-SPECIFICATION", typeof(AUTOSAR403.CommonStructure.Constants.IConstantSpecification)},
				{"CONSTANT-SPECIFICATION-MAPPING-SET", typeof(AUTOSAR403.CommonStructure.Constants.IConstantSpecificationMappingSet)},
				{"DATA-CONSTR", typeof(AUTOSAR403.AsamHdo.Constraints.IDataConstr)},
				{"DATA-TYPE-MAPPING-SET", typeof(AUTOSAR403.SWComponentTemplate.Datatype.IDataTypeMappingSet)},
				{"DCM-I-PDU", typeof(AUTOSAR403.SystemTemplate.Fibex.FibexCore.IDcmIPdu)},
				{"DOCUMENTATION", typeof(AUTOSAR403.GenericStructure.DocumentationOnM1.IDocumentation)},
				{"ECU-ABSTRACTION-SW-COMPONENT-TYPE", typeof(AUTOSAR403.SWComponentTemplate.Components.IEcuAbstractionSwComponentType)},
				{"ECU-INSTANCE", typeof(AUTOSAR403.SystemTemplate.Fibex.FibexCore.IEcuInstance)},
				{"ECU-TIMING", typeof(AUTOSAR403.CommonStructure.Timing.IEcuTiming)},
				{"ECUC-DEFINITION-COLLECTION", typeof(IEcucDefinitionCollection)},
				{"ECUC-MODULE-CONFIGURATION-VALUES", typeof(AUTOSAR403.ECUCDescriptionTemplate.IEcucModuleConfigurationValues)},
				{"ECUC-MODULE-DEF", typeof(IEcucModuleDef)},
				{"ECUC-VALUE-COLLECTION", typeof(AUTOSAR403.ECUCDescriptionTemplate.IEcucValueCollection)},
				{"END-TO-END-PROTECTION-SET", typeof(AUTOSAR403.SWComponentTemplate.EndToEndProtection.IEndToEndProtectionSet)},
				{"ETHERNET-CLUSTER", typeof(AUTOSAR403.SystemTemplate.Fibex.Fibex4Ethernet.IEthernetCluster)},
				{"ETHERNET-FRAME", typeof(AUTOSAR403.SystemTemplate.Fibex.Fibex4Ethernet.IEthernetFrame)},
				{"EVALUATED-VARIANT-SET", typeof(AUTOSAR403.GenericStructure.VariantHandling.IEvaluatedVariantSet)},
				{"FLAT-MAP", typeof(AUTOSAR403.CommonStructure.FlatMap.IFlatMap)},
				{"FLEXRAY-AR-TP-CONFIG", typeof(AUTOSAR403.SystemTemplate.TransportProtocols.IFlexrayArTpConfig)},
				{"FLEXRAY-CLUSTER", typeof(AUTOSAR403.SystemTemplate.Fibex.Fibex4Flexray.IFlexrayCluster)},
				{"FLEXRAY-FRAME", typeof(AUTOSAR403.SystemTemplate.Fibex.Fibex4Flexray.IFlexrayFrame)},
				{"FLEXRAY-TP-CONFIG", typeof(AUTOSAR403.SystemTemplate.TransportProtocols.IFlexrayTpConfig)},
				{"GATEWAY", typeof(AUTOSAR403.SystemTemplate.Fibex.Fibex4Multiplatform.IGateway)},
				{"HW-CATEGORY", typeof(AUTOSAR403.EcuResourceTemplate.HwElementCategory.IHwCategory)},
				{"HW-ELEMENT", typeof(AUTOSAR403.EcuResourceTemplate.IHwElement)},
				{"HW-TYPE", typeof(AUTOSAR403.EcuResourceTemplate.HwElementCategory.IHwType)},
				{"I-SIGNAL", typeof(AUTOSAR403.SystemTemplate.Fibex.FibexCore.IISignal)},
				{"I-SIGNAL-GROUP", typeof(AUTOSAR403.SystemTemplate.Fibex.FibexCore.IISignalGroup)},
				{"I-SIGNAL-I-PDU", typeof(AUTOSAR403.SystemTemplate.Fibex.FibexCore.IISignalIPdu)},
				{"I-SIGNAL-I-PDU-GROUP", typeof(AUTOSAR403.SystemTemplate.Fibex.FibexCore.IISignalIPduGroup)},
				{"IMPLEMENTATION-DATA-TYPE", typeof(AUTOSAR403.CommonStructure.ImplementationDataTypes.IImplementationDataType)},
				{"INTERPOLATION-ROUTINE-MAPPING-SET", typeof(AUTOSAR403.SWComponentTemplate.MeasurementAndCalibration.IInterpolationRoutineMappingSet)},
				{"J-1939-TP-CONFIG", typeof(AUTOSAR403.SystemTemplate.TransportProtocols.IJ1939TpConfig)},
				{"KEYWORD-SET", typeof(AUTOSAR403.StandardizationTemplate.IKeywordSet)},
				{"LIN-CLUSTER", typeof(AUTOSAR403.SystemTemplate.Fibex.Fibex4Lin.ILinCluster)},
				{"LIN-EVENT-TRIGGERED-FRAME", typeof(AUTOSAR403.SystemTemplate.Fibex.Fibex4Lin.ILinEventTriggeredFrame)},
				{"LIN-SPORADIC-FRAME", typeof(AUTOSAR403.SystemTemplate.Fibex.Fibex4Lin.ILinSporadicFrame)},
				{"LIN-TP-CONFIG", typeof(AUTOSAR403.SystemTemplate.TransportProtocols.ILinTpConfig)},
				{"LIN-UNCONDITIONAL-FRAME", typeof(AUTOSAR403.SystemTemplate.Fibex.Fibex4Lin.ILinUnconditionalFrame)},
				{"MODE-DECLARATION-GROUP", typeof(AUTOSAR403.CommonStructure.ModeDeclaration.IModeDeclarationGroup)},
				{"MODE-SWITCH-INTERFACE", typeof(AUTOSAR403.SWComponentTemplate.PortInterface.IModeSwitchInterface)},
				{"MULTIPLEXED-I-PDU", typeof(AUTOSAR403.SystemTemplate.Fibex.FibexCore.IMultiplexedIPdu)},
				{"N-PDU", typeof(AUTOSAR403.SystemTemplate.Fibex.FibexCore.INPdu)},
				{"NM-CONFIG", typeof(AUTOSAR403.SystemTemplate.NetworkManagement.INmConfig)},
				{"NM-PDU", typeof(AUTOSAR403.SystemTemplate.Fibex.FibexCore.INmPdu)},
				{"NV-BLOCK-SW-COMPONENT-TYPE", typeof(AUTOSAR403.SWComponentTemplate.Components.INvBlockSwComponentType)},
				{"NV-DATA-INTERFACE", typeof(AUTOSAR403.SWComponentTemplate.PortInterface.INvDataInterface)},
				{"PARAMETER-INTERFACE", typeof(AUTOSAR403.SWComponentTemplate.PortInterface.IParameterInterface)},
				{"PARAMETER-SW-COMPONENT-TYPE", typeof(AUTOSAR403.SWComponentTemplate.Components.IParameterSwComponentType)},
				{"PDUR-I-PDU-GROUP", typeof(AUTOSAR403.SystemTemplate.Fibex.FibexCore.IPdurIPduGroup)},
				{"PHYSICAL-DIMENSION", typeof(AUTOSAR403.AsamHdo.Units.IPhysicalDimension)},
				{"PORT-INTERFACE-MAPPING-SET", typeof(AUTOSAR403.SWComponentTemplate.PortInterface.IPortInterfaceMappingSet)},
				{"PORT-PROTOTYPE-BLUEPRINT", typeof(AUTOSAR403.StandardizationTemplate.IPortPrototypeBlueprint)},
				{"POST-BUILD-VARIANT-CRITERION", typeof(AUTOSAR403.GenericStructure.VariantHandling.IPostBuildVariantCriterion)},
				{"POST-BUILD-VARIANT-CRITERION-VALUE-SET", typeof(AUTOSAR403.GenericStructure.VariantHandling.IPostBuildVariantCriterionValueSet)},
				{"PREDEFINED-VARIANT", typeof(AUTOSAR403.GenericStructure.VariantHandling.IPredefinedVariant)},
				{"SENDER-RECEIVER-INTERFACE", typeof(AUTOSAR403.SWComponentTemplate.PortInterface.ISenderReceiverInterface)},
				{"SENSOR-ACTUATOR-SW-COMPONENT-TYPE", typeof(AUTOSAR403.SWComponentTemplate.Components.ISensorActuatorSwComponentType)},
				{"SERVICE-PROXY-SW-COMPONENT-TYPE", typeof(AUTOSAR403.SWComponentTemplate.Components.IServiceProxySwComponentType)},
				{"SERVICE-SW-COMPONENT-TYPE", typeof(AUTOSAR403.SWComponentTemplate.Components.IServiceSwComponentType)},
				{"SW-ADDR-METHOD", typeof(AUTOSAR403.DataDictionary.ISwAddrMethod)},
				{"SW-AXIS-TYPE", typeof(AUTOSAR403.DataDictionary.ISwAxisType)},
				{"SW-BASE-TYPE", typeof(AUTOSAR403.AsamHdo.BaseTypes.ISwBaseType)},
				{"SW-RECORD-LAYOUT", typeof(AUTOSAR403.DataDictionary.ISwRecordLayout)},
				{"SW-SYSTEMCONST", typeof(AUTOSAR403.DataDictionary.ISwSystemconst)},
				{"SW-SYSTEMCONSTANT-VALUE-SET", typeof(AUTOSAR403.GenericStructure.VariantHandling.ISwSystemconstantValueSet)},
				{"SWC-BSW-MAPPING", typeof(AUTOSAR403.CommonStructure.SwcBswMapping.ISwcBswMapping)},
				{"SWC-IMPLEMENTATION", typeof(AUTOSAR403.SWComponentTemplate.SwcImplementation.ISwcImplementation)},
				{"SWC-TIMING", typeof(AUTOSAR403.CommonStructure.Timing.ISwcTiming)},
				{"SYSTEM", typeof(AUTOSAR403.SystemTemplate.ISystem)},
				{"SYSTEM-SIGNAL", typeof(AUTOSAR403.SystemTemplate.Fibex.FibexCore.ISystemSignal)},
				{"SYSTEM-SIGNAL-GROUP", typeof(AUTOSAR403.SystemTemplate.Fibex.FibexCore.ISystemSignalGroup)},
				{"SYSTEM-TIMING", typeof(AUTOSAR403.CommonStructure.Timing.ISystemTiming)},
				{"TRIGGER-INTERFACE", typeof(AUTOSAR403.SWComponentTemplate.PortInterface.ITriggerInterface)},
				{"TTCAN-CLUSTER", typeof(AUTOSAR403.SystemTemplate.Fibex.Fibex4Ttcan.ITtcanCluster)},
				{"UNIT", typeof(AUTOSAR403.AsamHdo.Units.IUnit)},
				{"UNIT-GROUP", typeof(AUTOSAR403.AsamHdo.Units.IUnitGroup)},
				{"USER-DEFINED-I-PDU", typeof(AUTOSAR403.SystemTemplate.Fibex.FibexCore.IUserDefinedIPdu)},
				{"USER-DEFINED-PDU", typeof(AUTOSAR403.SystemTemplate.Fibex.FibexCore.IUserDefinedPdu)},
				{"VFB-TIMING", typeof(AUTOSAR403.CommonStructure.Timing.IVfbTiming)},
				{"XCP-PDU", typeof(AUTOSAR403.SystemTemplate.Fibex.FibexCore.IXcpPdu)}
			};

		/// <summary>
		/// Marker type returned for unknown element names. Its private constructor means it is only
		/// ever used as a Type, never instantiated.
		/// </summary>
		internal class UnknownType { private UnknownType() { } }


		/// <summary>
		/// Returns typeof(UnknownType) rather than null for names not in the table. Callers can
		/// therefore compare against that marker without a null check.
		/// </summary>
		internal static Type XmlTypeStringToType(string xmlType) {
			Type result;
			if (elementTypeMapping.TryGetValue(xmlType, out result)) {
				return result;
			} else {
				return typeof(UnknownType);
			}
		} 

		/// <summary>
		/// Returns the name of the first entry whose interface the given type implements, in
		/// dictionary enumeration order. Returns null if none matches. A concrete class such as an
		/// IARPackage implementation yields "AR-PACKAGE".
		/// </summary>
		internal static string TypeToXmlTypeString(Type type) {
			foreach (var pair in elementTypeMapping) {
				if (pair.Value.IsAssignableFrom(type))
					return pair.Key;
			}
			return null;
		}

		/// <summary>
		/// Returns an existing element for an AUTOSAR path (for eaxmple "/TEMP/XCPModTimingStim/A2L_FILE_A")
		/// </summary>
		/// <param name="autosarPath">The path. All parts except the last denote the parent element of the target element. The last part denotes the short name of the target element. "/" may not be the last part and each pair of "/" must contain a non-empty string.</param>
		/// <param name="existing">out values in case of success.</param>
		/// <param name="autosarRoot">The root element of the AUTOSAR file</param>
		/// <returns>True in case of success.</returns>
		public static bool TryGetExistingElementByPath(String autosarPath, out Object existing, IAUTOSAR autosarRoot) {
			// The path needs at least one non-empty segment after splitting. A lone "/" or a
			// trailing "/" is rejected here. An empty string would fail on the index below.
			if (autosarPath == "/") {
				throw new ArgumentException("Argument autosarPath must not be '/'.");
			}
			if (autosarPath.EndsWith("/")) {
				throw new ArgumentException("Argument autosarPath must not end with '/'");
			}

			// Empty segments are dropped, so "/A//B" is handled like "/A/B", and a leading slash
			// is optional. The last segment is the target's short name, and the rest form the
			// package chain. For "/TEMP/XCPModTimingStim/A2L_FILE_A" the chain is TEMP,
			// XCPModTimingStim and the target is A2L_FILE_A.
			List<string> decomposedPath = autosarPath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries).ToList();
			string destinationElementName = decomposedPath[decomposedPath.Count - 1];
			decomposedPath.RemoveAt(decomposedPath.Count - 1);
			IARPackage currentPackage;
			// With a one-segment path, only top-level packages are searched. Top-level elements
			// are not considered.
			if (decomposedPath.Count == 0) {
				//Top-level
				foreach (IARPackage package in autosarRoot.ArPackages) {
					if (package.ShortName.Value == destinationElementName) {
						existing = package;
						return true;
					}
				}
			} else {
				currentPackage = null;
				// The first top-level package whose short name matches wins. Its segment is
				// consumed, and descent continues from there.
				foreach (IARPackage package in autosarRoot.ArPackages) {
					if (package.ShortName.Value == decomposedPath.ElementAt(0)) {
						currentPackage = package;
						decomposedPath.RemoveAt(0);
						break;
					}
				}
				if (currentPackage == null) {
					existing = null;
					return false;
				}
				// Each iteration consumes one segment by finding a child package with that short
				// name. If any segment has no matching child, the lookup fails at once.
				while (decomposedPath.Count > 0) {
					bool packageFound = false;
					foreach (IARPackage package in currentPackage.ArPackages) {
						if (package.ShortName.Value == decomposedPath.ElementAt(0)) {
							currentPackage = package;
							decomposedPath.RemoveAt(0);
							packageFound = true;
							break;
						}
					}
					if (!packageFound) {
						existing = null;
						return false;
					}
				}
				//after loop decomposedPath is empty
				foreach (IARPackage package in currentPackage.ArPackages) {
					if (package.ShortName.Value == destinationElementName) {
						existing = package;
						return true;
					}
				}
				// Only the current package's direct elements are compared. The first short-name
				// match is returned.
				foreach (IPackageableElement element in currentPackage.Elements) {
					if (element.ShortName.Value == destinationElementName) {
						existing = element;
						return true;
					}
				}
			}
			existing = null;
			return false;
		}

		/// <summary>
		/// Creates an XmlTextWriter.
		/// </summary>
		/// <param name="filePath">The path for the output file of the XmlTextWriter.</param>
		/// <returns>A new XmlTextWriter with default attributes.</returns>
		public static XmlTextWriter GetDefaultXmlWriter(string filePath) {
			// UTF8Encoding(false) writes no byte order mark. The writer owns the file it opens, so
			// the caller must close it.
			XmlTextWriter writer = new XmlTextWriter(filePath, new UTF8Encoding(false));
			writer.Formatting = Formatting.Indented;
			// In normal use, each level is indented by one tab. Unit tests keep XmlTextWriter's
			// default indentation of two spaces.
			if (!AutosarSerializerComponent.UnitTest) {
				writer.IndentChar = '\t';
				writer.Indentation = 1;
			}
			return writer;
		}

		/// <summary>
		/// Creates an XmlReader.
		/// </summary>
		/// <param name="stream">The source of the XmlReader.</param>
		/// <returns>A new XmlReader with default attributes.</returns>
		public static XmlReader GetDefaultXmlReader(Stream stream) {
			// This reader is for parsing only. It drops comments and whitespace and skips
			// validation, unlike the validating reader in TryValidateSchema, which keeps
			// whitespace.
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.IgnoreComments = true;
			settings.IgnoreWhitespace = true;
			settings.ValidationType = ValidationType.None;
			return XmlReader.Create(stream, settings);
		}
		#endregion

		/// <summary>
		/// Converts the begin of a member name to upper case and removes all subsequent dashes.
		/// </summary>
		/// <param name="name">The name to convert.</param>
		/// <returns>The converted name.</returns>
		public static string GetCamelCaseName(string name) {
			// The name must be non-empty, since its first character is read without a check.
			// Lowercasing first means only the first character and the characters after dashes end
			// up upper case.
			name = name.ToLowerInvariant();
			StringBuilder builder = new StringBuilder();
			builder.Append(Char.ToUpperInvariant(name[0]));
			
			// A dash is skipped and the character after it is uppercased. For example,
			// "AR-PACKAGE" becomes "ar-package" and then "ArPackage". With a double dash, as in
			// "a--b", the second dash is dropped without uppercasing the next character, giving
			// "Ab".
			for (int i = 1; i < name.Length; i++) {
				if (name[i] == '-') {
					i++;
					// A trailing dash ends the name, so "ab-" gives "Ab".
					if (i == name.Length) {
						return builder.ToString();
					} else if (name[i] != '-') {
						builder.Append(Char.ToUpperInvariant(name[i]));
					}
				} else {
					builder.Append(name[i]);
				}
			}
			return builder.ToString();
		}

		/// <summary>
		/// Writes the start element name according to the xml type.
		/// </summary>
		/// <param name="writer">The output writer to write the start element to.</param>
		/// <param name="singleElement">The object to determine the right name for.</param>
		public static void WriteTypeSpecificStartElement(System.Xml.XmlWriter writer, AUTOSAR403.GenericStructure.GeneralTemplateClasses.IPackageableElement singleElement) {
			// The interfaces are tested in order and the first match writes the tag. If an element
			// implemented two of these interfaces, the earlier branch would decide its name.
			if (singleElement is AUTOSAR403.CommonStructure.FlatMap.IAliasNameSet) {
				writer.WriteStartElement("ALIAS-NAME-SET");
			} else if (singleElement is AUTOSAR403.SWComponentTemplate.Datatype.IApplicationArrayDataType) {
				writer.WriteStartElement("APPLICATION-ARRAY-DATA-TYPE");
			} else if (singleElement is AUTOSAR403.SWComponentTemplate.Datatype.IApplicationPrimitiveDataType) {
				writer.WriteStartElement("APPLICATION-PRIMITIVE-DATA-TYPE");
			} else if (singleElement is AUTOSAR403.SWComponentTemplate.Datatype.IApplicationRecordDataType) {
				writer.WriteStartElement("APPLICATION-RECORD-DATA-TYPE");
			} else if (singleElement is AUTOSAR403.SWComponentTemplate.Components.IApplicationSwComponentType) {
				writer.WriteStartElement("APPLICATION-SW-COMPONENT-TYPE");
			} else if (singleElement is AUTOSAR403.StandardizationTemplate.IBlueprintMappingSet) {
				writer.WriteStartElement("BLUEPRINT-MAPPING-SET");
			} else if (singleElement is AUTOSAR403.BswModuleTemplate.BswImplementation.IBswImplementation) {
				writer.WriteStartElement("BSW-IMPLEMENTATION");
			} else if (singleElement is AUTOSAR403.BswModuleTemplate.BswOverview.IBswModuleDescription) {
				writer.WriteStartElement("BSW-MODULE-DESCRIPTION");
			} else if (singleElement is AUTOSAR403.BswModuleTemplate.BswInterfaces.IBswModuleEntry) {
				writer.WriteStartElement("BSW-MODULE-ENTRY");
			} else if (singleElement is AUTOSAR403.CommonStructure.Timing.IBswModuleTiming) {
				writer.WriteStartElement("BSW-MODULE-TIMING");
			} else if (singleElement is AUTOSAR403.SWComponentTemplate.MeasurementAndCalibration.ICalibrationParameterValueSet) {
				writer.WriteStartElement("CALIBRATION-PARAMETER-VALUE-SET");
			} else if (singleElement is AUTOSAR403.SystemTemplate.Fibex.Fibex4Can.ICanCluster) {
				writer.WriteStartElement("CAN-CLUSTER");
			} else if (singleElement is AUTOSAR403.SystemTemplate.Fibex.Fibex4Can.ICanFrame) {
				writer.WriteStartElement("CAN-FRAME");
			} else if (singleElement is AUTOSAR403.SystemTemplate.TransportProtocols.ICanTpConfig) {
				writer.WriteStartElement("CAN-TP-CONFIG");
			} else if (singleElement is AUTOSAR403.SWComponentTemplate.PortInterface.IClientServerInterface) {
				writer.WriteStartElement("CLIENT-SERVER-INTERFACE");
			} else if (singleElement is AUTOSAR403.GenericStructure.GeneralTemplateClasses.ICollection) {
				writer.WriteStartElement("COLLECTION");
			} else if (singleElement is AUTOSAR403.SWComponentTemplate.Components.IComplexDeviceDriverSwComponentType) {
				writer.WriteStartElement("COMPLEX-DEVICE-DRIVER-SW-COMPONENT-TYPE");
			} else if (singleElement is AUTOSAR403.SWComponentTemplate.Composition.ICompositionSwComponentType) {
				writer.WriteStartElement("COMPOSITION-SW-COMPONENT-TYPE");
			} else if (singleElement is AUTOSAR403.AsamHdo.ComputationMethod.ICompuMethod) {
				writer.WriteStartElement("COMPU-METHOD");
			} else if (singleElement is AUTOSAR403.CommonStructure.Constants.IConstantSpecification) {
				writer.WriteStartElement("CONSTANT-SPECIFICATION");
			} else if (singleElement is AUTOSAR403.CommonStructure.Constants.IConstantSpecificationMappingSet) {
				writer.WriteStartElement("CONSTANT-SPECIFICATION-MAPPING-SET");
			} else if (singleElement is AUTOSAR403.AsamHdo.Constraints.IDataConstr) {
				writer.WriteStartElement("DATA-CONSTR");
			} else if (singleElement is AUTOSAR403.SWComponentTemplate.Datatype.IDataTypeMappingSet) {
				writer.WriteStartElement("DATA-TYPE-MAPPING-SET");
			} else if (singleElement is AUTOSAR403.SystemTemplate.Fibex.FibexCore.IDcmIPdu) {
				writer.WriteStartElement("DCM-I-PDU");
			} else if (singleElement is AUTOSAR403.GenericStructure.DocumentationOnM1.IDocumentation) {
				writer.WriteStartElement("DOCUMENTATION");
			} else if (singleElement is AUTOSAR403.SWComponentTemplate.Components.IEcuAbstractionSwComponentType) {
				writer.WriteStartElement("ECU-ABSTRACTION-SW-COMPONENT-TYPE");
			} else if (singleElement is AUTOSAR403.SystemTemplate.Fibex.FibexCore.IEcuInstance) {
				writer.WriteStartElement("ECU-INSTANCE");
			} else if (singleElement is AUTOSAR403.CommonStructure.Timing.IEcuTiming) {
				writer.WriteStartElement("ECU-TIMING");
			} else if (singleElement is AUTOSAR403.ECUCParameterDefTemplate.IEcucDefinitionCollection) {
				writer.WriteStartElement("ECUC-DEFINITION-COLLECTION");
			} else if (singleElement is AUTOSAR403.ECUCDescriptionTemplate.IEcucModuleConfigurationValues) {
				writer.WriteStartElement("ECUC-MODULE-CONFIGURATION-VALUES");
			} else if (singleElement is AUTOSAR403.ECUCParameterDefTemplate.IEcucModuleDef) {
				writer.WriteStartElement("ECUC-MODULE-DEF");
			} else if (singleElement is AUTOSAR403.ECUCDescriptionTemplate.IEcucValueCollection) {
				writer.WriteStartElement("ECUC-VALUE-COLLECTION");
			} else if (singleElement is AUTOSAR403.SWComponentTemplate.EndToEndProtection.IEndToEndProtectionSet) {
				writer.WriteStartElement("END-TO-END-PROTECTION-SET");
			} else if (singleElement is AUTOSAR403.SystemTemplate.Fibex.Fibex4Ethernet.IEthernetCluster) {
				writer.WriteStartElement("ETHERNET-CLUSTER");
			} else if (singleElement is AUTOSAR403.SystemTemplate.Fibex.Fibex4Ethernet.IEthernetFrame) {
				writer.WriteStartElement("ETHERNET-FRAME");
			} else if (singleElement is AUTOSAR403.GenericStructure.VariantHandling.IEvaluatedVariantSet) {
				writer.WriteStartElement("EVALUATED-VARIANT-SET");
			} else if (singleElement is AUTOSAR403.CommonStructure.FlatMap.IFlatMap) {
				writer.WriteStartElement("FLAT-MAP");
			} else if (singleElement is AUTOSAR403.SystemTemplate.TransportProtocols.IFlexrayArTpConfig) {
				writer.WriteStartElement("FLEXRAY-AR-TP-CONFIG");
			} else if (singleElement is AUTOSAR403.SystemTemplate.Fibex.Fibex4Flexray.IFlexrayCluster) {
				writer.WriteStartElement("FLEXRAY-CLUSTER");
			} else if (singleElement is AUTOSAR403.SystemTemplate.Fibex.Fibex4Flexray.IFlexrayFrame) {
				writer.WriteStartElement("FLEXRAY-FRAME");
			} else if (singleElement is AUTOSAR403.SystemTemplate.TransportProtocols.IFlexrayTpConfig) {
				writer.WriteStartElement("FLEXRAY-TP-CONFIG");
			} else if (singleElement is AUTOSAR403.SystemTemplate.Fibex.Fibex4Multiplatform.IGateway) {
				writer.WriteStartElement("GATEWAY");
			} else if (singleElement is AUTOSAR403.EcuResourceTemplate.HwElementCategory.IHwCategory) {
				writer.WriteStartElement("HW-CATEGORY");
			} else if (singleElement is AUTOSAR403.EcuResourceTemplate.IHwElement) {
				writer.WriteStartElement("HW-ELEMENT");
			} else if (singleElement is AUTOSAR403.EcuResourceTemplate.HwElementCategory.IHwType) {
				writer.WriteStartElement("HW-TYPE");
			} else if (singleElement is AUTOSAR403.SystemTemplate.Fibex.FibexCore.IISignal) {
				writer.WriteStartElement("I-SIGNAL");
			} else if (singleElement is AUTOSAR403.SystemTemplate.Fibex.FibexCore.IISignalGroup) {
				writer.WriteStartElement("I-SIGNAL-GROUP");
			} else if (singleElement is AUTOSAR403.SystemTemplate.Fibex.FibexCore.IISignalIPdu) {
				writer.WriteStartElement("I-SIGNAL-I-PDU");
			} else if (singleElement is AUTOSAR403.SystemTemplate.Fibex.FibexCore.IISignalIPduGroup) {
				writer.WriteStartElement("I-SIGNAL-I-PDU-GROUP");
			} else if (singleElement is AUTOSAR403.CommonStructure.ImplementationDataTypes.IImplementationDataType) {
				writer.WriteStartElement("IMPLEMENTATION-DATA-TYPE");
			} else if (singleElement is AUTOSAR403.SWComponentTemplate.MeasurementAndCalibration.IInterpolationRoutineMappingSet) {
				writer.WriteStartElement("INTERPOLATION-ROUTINE-MAPPING-SET");
			} else if (singleElement is AUTOSAR403.SystemTemplate.TransportProtocols.IJ1939TpConfig) {
				writer.WriteStartElement("J-1939-TP-CONFIG");
			} else if (singleElement is AUTOSAR403.StandardizationTemplate.IKeywordSet) {
				writer.WriteStartElement("KEYWORD-SET");
			} else if (singleElement is AUTOSAR403.SystemTemplate.Fibex.Fibex4Lin.ILinCluster) {
				writer.WriteStartElement("LIN-CLUSTER");
			} else if (singleElement is AUTOSAR403.SystemTemplate.Fibex.Fibex4Lin.ILinEventTriggeredFrame) {
				writer.WriteStartElement("LIN-EVENT-TRIGGERED-FRAME");
			} else if (singleElement is AUTOSAR403.SystemTemplate.Fibex.Fibex4Lin.ILinSporadicFrame) {
				writer.WriteStartElement("LIN-SPORADIC-FRAME");
			} else if (singleElement is AUTOSAR403.SystemTemplate.TransportProtocols.ILinTpConfig) {
				writer.WriteStartElement("LIN-TP-CONFIG");
			} else if (singleElement is AUTOSAR403.SystemTemplate.Fibex.Fibex4Lin.ILinUnconditionalFrame) {
				writer.WriteStartElement("LIN-UNCONDITIONAL-FRAME");
			} else if (singleElement is AUTOSAR403.CommonStructure.ModeDeclaration.IModeDeclarationGroup) {
				writer.WriteStartElement("MODE-DECLARATION-GROUP");
			} else if (singleElement is AUTOSAR403.SWComponentTemplate.PortInterface.IModeSwitchInterface) {
				writer.WriteStartElement("MODE-SWITCH-INTERFACE");
			} else if (singleElement is AUTOSAR403.SystemTemplate.Fibex.FibexCore.IMultiplexedIPdu) {
				writer.WriteStartElement("MULTIPLEXED-I-PDU");
			} else if (singleElement is AUTOSAR403.SystemTemplate.Fibex.FibexCore.INPdu) {
				writer.WriteStartElement("N-PDU");
			} else if (singleElement is AUTOSAR403.SystemTemplate.NetworkManagement.INmConfig) {
				writer.WriteStartElement("NM-CONFIG");
			} else if (singleElement is AUTOSAR403.SystemTemplate.Fibex.FibexCore.INmPdu) {
				writer.WriteStartElement("NM-PDU");
			} else if (singleElement is AUTOSAR403.SWComponentTemplate.Components.INvBlockSwComponentType) {
				writer.WriteStartElement("NV-BLOCK-SW-COMPONENT-TYPE");
			} else if (singleElement is AUTOSAR403.SWComponentTemplate.PortInterface.INvDataInterface) {
				writer.WriteStartElement("NV-DATA-INTERFACE");
			} else if (singleElement is AUTOSAR403.SWComponentTemplate.PortInterface.IParameterInterface) {
				writer.WriteStartElement("PARAMETER-INTERFACE");
			} else if (singleElement is AUTOSAR403.SWComponentTemplate.Components.IParameterSwComponentType) {
				writer.WriteStartElement("PARAMETER-SW-COMPONENT-TYPE");
			} else if (singleElement is AUTOSAR403.SystemTemplate.Fibex.FibexCore.IPdurIPduGroup) {
				writer.WriteStartElement("PDUR-I-PDU-GROUP");
			} else if (singleElement is AUTOSAR403.AsamHdo.Units.IPhysicalDimension) {
				writer.WriteStartElement("PHYSICAL-DIMENSION");
			} else if (singleElement is AUTOSAR403.SWComponentTemplate.PortInterface.IPortInterfaceMappingSet) {
				writer.WriteStartElement("PORT-INTERFACE-MAPPING-SET");
			} else if (singleElement is AUTOSAR403.StandardizationTemplate.IPortPrototypeBlueprint) {
				writer.WriteStartElement("PORT-PROTOTYPE-BLUEPRINT");
			} else if (singleElement is AUTOSAR403.GenericStructure.VariantHandling.IPostBuildVariantCriterion) {
				writer.WriteStartElement("POST-BUILD-VARIANT-CRITERION");
			} else if (singleElement is AUTOSAR403.GenericStructure.VariantHandling.IPostBuildVariantCriterionValueSet) {
				writer.WriteStartElement("POST-BUILD-VARIANT-CRITERION-VALUE-SET");
			} else if (singleElement is AUTOSAR403.GenericStructure.VariantHandling.IPredefinedVariant) {
				writer.WriteStartElement("PREDEFINED-VARIANT");
			} else if (singleElement is AUTOSAR403.SWComponentTemplate.PortInterface.ISenderReceiverInterface) {
				writer.WriteStartElement("SENDER-RECEIVER-INTERFACE");
			} else if (singleElement is AUTOSAR403.SWComponentTemplate.Components.ISensorActuatorSwComponentType) {
				writer.WriteStartElement("SENSOR-ACTUATOR-SW-COMPONENT-TYPE");
			} else if (singleElement is AUTOSAR403.SWComponentTemplate.Components.IServiceProxySwComponentType) {
				writer.WriteStartElement("SERVICE-PROXY-SW-COMPONENT-TYPE");
			} else if (singleElement is AUTOSAR403.SWComponentTemplate.Components.IServiceSwComponentType) {
				writer.WriteStartElement("SERVICE-SW-COMPONENT-TYPE");
			} else if (singleElement is AUTOSAR403.DataDictionary.ISwAddrMethod) {
				writer.WriteStartElement("SW-ADDR-METHOD");
			} else if (singleElement is AUTOSAR403.DataDictionary.ISwAxisType) {
				writer.WriteStartElement("SW-AXIS-TYPE");
			} else if (singleElement is AUTOSAR403.AsamHdo.BaseTypes.ISwBaseType) {
				writer.WriteStartElement("SW-BASE-TYPE");
			} else if (singleElement is AUTOSAR403.DataDictionary.ISwRecordLayout) {
				writer.WriteStartElement("SW-RECORD-LAYOUT");
			} else if (singleElement is AUTOSAR403.DataDictionary.ISwSystemconst) {
				writer.WriteStartElement("SW-SYSTEMCONST");
			} else if (singleElement is AUTOSAR403.GenericStructure.VariantHandling.ISwSystemconstantValueSet) {
				writer.WriteStartElement("SW-SYSTEMCONSTANT-VALUE-SET");
			} else if (singleElement is AUTOSAR403.CommonStructure.SwcBswMapping.ISwcBswMapping) {
				writer.WriteStartElement("SWC-BSW-MAPPING");
			} else if (singleElement is AUTOSAR403.SWComponentTemplate.SwcImplementation.ISwcImplementation) {
				writer.WriteStartElement("SWC-IMPLEMENTATION");
			} else if (singleElement is AUTOSAR403.CommonStructure.Timing.ISwcTiming) {
				writer.WriteStartElement("SWC-TIMING");
			} else if (singleElement is AUTOSAR403.SystemTemplate.ISystem) {
				writer.WriteStartElement("SYSTEM");
			} else if (singleElement is AUTOSAR403.SystemTemplate.Fibex.FibexCore.ISystemSignal) {
				writer.WriteStartElement("SYSTEM-SIGNAL");
			} else if (singleElement is AUTOSAR403.SystemTemplate.Fibex.FibexCore.ISystemSignalGroup) {
				writer.WriteStartElement("SYSTEM-SIGNAL-GROUP");
			} else if (singleElement is AUTOSAR403.CommonStructure.Timing.ISystemTiming) {
				writer.WriteStartElement("SYSTEM-TIMING");
			} else if (singleElement is AUTOSAR403.SWComponentTemplate.PortInterface.ITriggerInterface) {
				writer.WriteStartElement("TRIGGER-INTERFACE");
			} else if (singleElement is AUTOSAR403.SystemTemplate.Fibex.Fibex4Ttcan.ITtcanCluster) {
				writer.WriteStartElement("TTCAN-CLUSTER");
			} else if (singleElement is AUTOSAR403.AsamHdo.Units.IUnit) {
				writer.WriteStartElement("UNIT");
			} else if (singleElement is AUTOSAR403.AsamHdo.Units.IUnitGroup) {
				writer.WriteStartElement("UNIT-GROUP");
			} else if (singleElement is AUTOSAR403.SystemTemplate.Fibex.FibexCore.IUserDefinedIPdu) {
				writer.WriteStartElement("USER-DEFINED-I-PDU");
			} else if (singleElement is AUTOSAR403.SystemTemplate.Fibex.FibexCore.IUserDefinedPdu) {
				writer.WriteStartElement("USER-DEFINED-PDU");
			} else if (singleElement is AUTOSAR403.CommonStructure.Timing.IVfbTiming) {
				writer.WriteStartElement("VFB-TIMING");
			} else if (singleElement is AUTOSAR403.SystemTemplate.Fibex.FibexCore.IXcpPdu) {
				// If no interface matches, no start element is written. Any content the caller
				// writes next then goes into whatever element is currently open.
				writer.WriteStartElement("XCP-PDU");
			}
		}
	}
}
