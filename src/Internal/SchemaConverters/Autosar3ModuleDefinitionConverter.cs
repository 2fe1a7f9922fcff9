/*
 * Turns one AUTOSAR 3 module definition into a standalone AUTOSAR 4 file in the application's
 * local temp folder. CanConvert resolves the file path and checks for the 3.0 schema, and it also
 * sets ResolvedDefinitionFile, which ExecuteConversion loads, so CanConvert or that property must
 * be set before Convert. Convert loads the document, strips everything except the MODULE-DEF whose
 * AUTOSAR path equals DefinitionRef, rewrites namespace, names and values, saves the result and
 * validates it against the 4.0 schema. The output name is fixed, so each conversion overwrites the
 * previous file.
 */
using torneTec.SystemDesk.Components.AutosarSerializer.Exceptions;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Components.AutosarSerializer.Tools;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Special;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.XPath;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters;

/// <summary>
/// Handles special cases of the module definition schema when converting an AUTOSAR 3 module definition to AUTOSAR 4.
/// </summary>
internal class Autosar3ModuleDefinitionConverter
{
	/// <summary>
	/// Contains translation of outdated AUTOSAR 3 element names to their changed AUTOSAR 4 element names if either they have been changed only
	/// or changed and their contents need adaption.
	/// </summary>
	private readonly Dictionary<string, string> elementNameTranslations = new Dictionary<string, string>
	{
		{
			"TOP-LEVEL-PACKAGES",
			"AR-PACKAGES"
		},
		{
			"SUB-PACKAGES",
			"AR-PACKAGES"
		},
		{
			"MODULE-DEF",
			"ECUC-MODULE-DEF"
		},
		{
			"CHOICE-CONTAINER-DEF",
			"ECUC-CHOICE-CONTAINER-DEF"
		},
		{
			"PARAM-CONF-CONTAINER-DEF",
			"ECUC-PARAM-CONF-CONTAINER-DEF"
		},
		{
			"BOOLEAN-PARAM-DEF",
			"ECUC-BOOLEAN-PARAM-DEF"
		},
		{
			"DERIVED-BOOLEAN-PARAM-DEF",
			"ECUC-BOOLEAN-PARAM-DEF"
		},
		{
			"ENUMERATION-PARAM-DEF",
			"ECUC-ENUMERATION-PARAM-DEF"
		},
		{
			"DERIVED-ENUMERATION-PARAM-DEF",
			"ECUC-ENUMERATION-PARAM-DEF"
		},
		{
			"FLOAT-PARAM-DEF",
			"ECUC-FLOAT-PARAM-DEF"
		},
		{
			"DERIVED-FLOAT-PARAM-DEF",
			"ECUC-FLOAT-PARAM-DEF"
		},
		{
			"INTEGER-PARAM-DEF",
			"ECUC-INTEGER-PARAM-DEF"
		},
		{
			"DERIVED-INTEGER-PARAM-DEF",
			"ECUC-INTEGER-PARAM-DEF"
		},
		{
			"STRING-PARAM-DEF",
			"ECUC-STRING-PARAM-DEF"
		},
		{
			"DERIVED-STRING-PARAM-DEF",
			"ECUC-STRING-PARAM-DEF"
		},
		{
			"FUNCTION-NAME-DEF",
			"ECUC-FUNCTION-NAME-DEF"
		},
		{
			"LINKER-SYMBOL-DEF",
			"ECUC-LINKER-SYMBOL-DEF"
		},
		{
			"CHOICE-REFERENCE-PARAM-DEF",
			"ECUC-CHOICE-REFERENCE-DEF"
		},
		{
			"FOREIGN-REFERENCE-PARAM-DEF",
			"ECUC-FOREIGN-REFERENCE-DEF"
		},
		{
			"INSTANCE-REFERENCE-PARAM-DEF",
			"ECUC-INSTANCE-REFERENCE-DEF"
		},
		{
			"REFERENCE-PARAM-DEF",
			"ECUC-REFERENCE-DEF"
		},
		{
			"SYMBOLIC-NAME-REFERENCE-PARAM-DEF",
			"ECUC-SYMBOLIC-NAME-REFERENCE-DEF"
		},
		{
			"ENUMERATION-LITERAL-DEF",
			"ECUC-ENUMERATION-LITERAL-DEF"
		}
	};

	/// <summary>
	/// Contains Autosar 4 elements that should be deleted if they have no direct Autosar 3 equivalent.
	/// </summary>
	private readonly string[] elementNameDeletions = new string[14]
	{
		"LONG-NAME",
		"CATEGORY",
		"ADMIN-DATA",
		"INTRODUCTION",
		"LONG-NAME",
		"API-SERVICE-PREFIX",
		"REFINED-MODULE-DEF-REF",
		"SUPPORTED-CONFIG-VARIANTS",
		"POST-BUILD-CHANGEABLE",
		"MULTIPLE-CONFIGURATION-CONTAINER",
		"CONFIGURATION-CLASS-AFFECTION",
		"IMPLEMENTATION-CONFIG-CLASSES",
		"CALCULATION-FORMULA",
		"CALCULATION-LANGUAGE"
	};

	/// <summary>
	/// Since Autosar 3 defines the DESTINATION-TYPE elements as an enum and Autosar 4 as an string, values from Autosar 3 may not be valid Autosar 4 values.
	/// So here we have a mapping between the two when the two mismatch.
	/// (These are all AUTOSAR 3.x destination types that are not identical to AUTOSAR 4's capitalized names, even when ignoring case and '_'/'-'.)
	/// </summary>
	private readonly Dictionary<string, string> destinationTypeTranslations = new Dictionary<string, string>
	{
		{
			"arpackage",
			"AR-PACKAGE"
		},
		{
			"rteevent",
			"RTE-EVENT"
		},
		{
			"componenttype",
			"SW-COMPONENT-TYPE"
		},
		{
			"runnableentity",
			"RUNNABLE-ENTITY"
		},
		{
			"runnable",
			"RUNNABLE-ENTITY"
		},
		{
			"interrunnablevariable",
			"VARIABLE-DATA-PROTOTYPE"
		},
		{
			"bswschedulableentity",
			"BSW-SCHEDULABLE-ENTITY"
		},
		{
			"modedeclaration",
			"MODE-DECLARATION"
		},
		{
			"isignaltoipdumapping",
			"I-SIGNAL-TO-I-PDU-MAPPING"
		},
		{
			"pdutoframemapping",
			"PDU-TO-FRAME-MAPPING"
		},
		{
			"swcimplementation",
			"SWC-IMPLEMENTATION"
		},
		{
			"servicecomponentprototype",
			"SW-COMPONENT-PROTOTYPE"
		},
		{
			"exclusivearea",
			"EXCLUSIVE-AREA"
		},
		{
			"senderreceiverinterface",
			"SENDER-RECEIVER-INTERFACE"
		},
		{
			"datasendpoint",
			"VARIABLE-ACCESS"
		},
		{
			"datareceivepoint",
			"VARIABLE-ACCESS"
		},
		{
			"datareadaccess",
			"VARIABLE-ACCESS"
		},
		{
			"datawriteaccess",
			"VARIABLE-ACCESS"
		},
		{
			"readvariable",
			"VARIABLE-ACCESS"
		},
		{
			"writevariable",
			"VARIABLE-ACCESS"
		},
		{
			"componentprototype",
			"SW-COMPONENT-PROTOTYPE"
		},
		{
			"memory-section",
			"MEMORY-SECTION"
		},
		{
			"dataelementprototype",
			"VARIABLE-DATA-PROTOTYPE"
		},
		{
			"sw-addr-method",
			"SW-ADDR-METHOD"
		},
		{
			"servercallpoint",
			"SERVER-CALL-POINT"
		},
		{
			"argumentprototype",
			"ARGUMENT-DATA-PROTOTYPE"
		},
		{
			"nvrammapping",
			"NV-BLOCK-DATA-MAPPING"
		},
		{
			"softwarecomposition",
			"ROOT-SW-COMPOSITION-PROTOTYPE"
		}
	};

	/// <summary>
	/// The path as supplied; FileTools.BuildFilePath resolves it against Project.
	/// </summary>
	private string DefinitionFile { get; }

	private string DefinitionRef { get; }

	private IProject Project { get; }

	/// <summary>
	/// Set by CanConvert and read by ExecuteConversion.
	/// </summary>
	public string ResolvedDefinitionFile { get; set; }

	private string ConvertedFile { get; set; }

	public Autosar3ModuleDefinitionConverter(string definitionFile, string definitionRef, IProject project)
	{
		DefinitionFile = definitionFile;
		DefinitionRef = definitionRef;
		Project = project;
	}

	public bool CanConvert()
	{
		// The stream is used only to recognise the schema, and only schema 3.0 is accepted.
		ResolvedDefinitionFile = FileTools.BuildFilePath(DefinitionFile, Project);
		using FileStream stream = new FileStream(ResolvedDefinitionFile, FileMode.Open, FileAccess.Read, FileShare.Read);
		ArSchemas recognizedSchema = AutosarSchemaProvider.RecognizeSchema(stream);
		if (recognizedSchema == ArSchemas.ArSchemas30)
		{
			return true;
		}
		return false;
	}

	public string Convert()
	{
		// CreateDirectory does nothing if the folder already exists.
		Directory.CreateDirectory(ServiceProvider.TryGetService<IEnvironmentManager>().ApplicationLocalTempPath);
		ConvertedFile = Path.Combine(ServiceProvider.TryGetService<IEnvironmentManager>().ApplicationLocalTempPath, "ConvertedAr3ModuleDefinition.arxml");
		ExecuteConversion();
		ValidateResult();
		return ConvertedFile;
	}

	private void ValidateResult()
	{
		List<RawMessage> messages = new List<RawMessage>();
		using FileStream fileStream = new FileStream(ConvertedFile, FileMode.Open, FileAccess.Read, FileShare.None);
		ArSchemas targetSchema = ArSchemas.ArSchemas40;
		XmlSchemaSet schemaDefinition = AutosarSchemaProvider.GetSchemaDefinition(targetSchema);
		// Messages are collected without being sent, and they are submitted only when validation
		// fails, just before the exception.
		if (!SchemaValidation.TryValidateSchemaInternal(fileStream, targetSchema, schemaDefinition, multipleMessages: true, submitMessages: false, messages))
		{
			foreach (RawMessage message in messages)
			{
				message.Submit();
			}
			throw new AutosarSerializerException("Failed to convert the module definition " + DefinitionRef + " in " + DefinitionFile + " to AUTOSAR 4.");
		}
	}

	private void ExecuteConversion()
	{
		XDocument doc = XDocument.Load(ResolvedDefinitionFile);
		RemoveAllButModuleDefinition(doc);
		ConvertDefinition(doc);
		doc.Save(ConvertedFile);
	}

	private void RemoveAllButModuleDefinition(XDocument doc)
	{
		XElement root = doc.Root;
		XmlNamespaceManager namespaceManager = new XmlNamespaceManager(new NameTable());
		namespaceManager.AddNamespace("AR", root.Name.NamespaceName);
		// AUTOSAR elements live in a default namespace, so XPath needs the AR prefix bound to the
		// root's namespace to match them. Only the first MODULE-DEF whose computed path equals
		// DefinitionRef is kept, and if none matches the conversion stops with an exception.
		XElement moduleDefinition = root.XPathSelectElements("//AR:MODULE-DEF", namespaceManager).FirstOrDefault((XElement e) => e.GetAutosarPath() == DefinitionRef);
		if (moduleDefinition == null)
		{
			throw new AutosarSerializerException("Could not find module definition " + DefinitionRef + " in " + DefinitionFile + ".");
		}
		// The module's parent is its ELEMENTS container; every sibling definition in it is
		// removed.
		XElement elementsContainer = moduleDefinition.Parent;
		foreach (XElement sibling in elementsContainer.Elements().ToList())
		{
			if (sibling != moduleDefinition)
			{
				sibling.Remove();
			}
		}
		// The package that owns the container loses all nested packages, so only the path from the
		// top to this package remains.
		XElement modulePackage = elementsContainer.Parent;
		RemoveAll(modulePackage, namespaceManager, "SUB-PACKAGES");
		// In each ancestor package every ELEMENTS list is dropped, and every subpackage is dropped
		// unless it is the module's package or another ancestor.
		List<XElement> ancestorPackages = modulePackage.AncestorsNamed("AR-PACKAGE");
		foreach (XElement ancestorPackage in ancestorPackages)
		{
			ancestorPackage.ElementsNamed("ELEMENTS").Remove();
			foreach (XElement subPackages in ancestorPackage.ElementsNamed("SUB-PACKAGES"))
			{
				foreach (XElement subPackage in subPackages.Elements().ToList())
				{
					// A subpackage survives only if it lies on the path to the module or is the
					// module's own package, whose SUB-PACKAGES were already cleared.
					if (subPackage != modulePackage && !ancestorPackages.Contains(subPackage))
					{
						subPackage.Remove();
					}
				}
			}
		}
		// The last ancestor is taken as the top-level package. With no ancestors, the module's own
		// package is the top level, and every other top-level package is removed.
		XElement topLevelPackage = ancestorPackages.LastOrDefault() ?? modulePackage;
		foreach (XElement package in root.ElementNamed("TOP-LEVEL-PACKAGES").Elements().ToList())
		{
			if (package != topLevelPackage)
			{
				package.Remove();
			}
		}
		// Comments go too, and then every element named in elementNameDeletions is removed
		// anywhere below the root.
		doc.DescendantNodes().OfType<XComment>().Remove();
		foreach (string elementName in elementNameDeletions)
		{
			RemoveAll(root, namespaceManager, elementName);
		}
	}

	private static void RemoveAll(XElement root, XmlNamespaceManager namespaceManager, string elementName)
	{
		// ToList takes a snapshot because removing elements during XPath enumeration would disturb
		// it.
		foreach (XElement element in root.XPathSelectElements(".//AR:" + elementName, namespaceManager).ToList())
		{
			element.Remove();
		}
	}

	private void ConvertDefinition(XDocument doc)
	{
		// Every element, the descendants first and then the root, is moved into the 4.0 namespace.
		// The default namespace declaration and xsi:schemaLocation are then set so the saved file
		// points at the 4.0 schema.
		XNamespace autosar4Namespace = "http://autosar.org/schema/r4.0";
		foreach (XElement element in doc.Root.Descendants())
		{
			element.Name = autosar4Namespace + element.Name.LocalName;
		}
		doc.Root.Name = autosar4Namespace + doc.Root.Name.LocalName;
		doc.Root.SetAttributeValue("xmlns", autosar4Namespace);
		XNamespace xsiNamespace = "http://www.w3.org/2001/XMLSchema-instance";
		doc.Root.SetAttributeValue(xsiNamespace + "schemaLocation", "http://autosar.org/schema/r4.0 AUTOSAR_4-3-0.xsd");
		// Renames keep the new namespace and change only the local name. For example,
		// DERIVED-INTEGER-PARAM-DEF and INTEGER-PARAM-DEF both become ECUC-INTEGER-PARAM-DEF.
		foreach (XElement element in doc.Root.Descendants())
		{
			if (elementNameTranslations.TryGetValue(element.Name.LocalName, out var translatedName))
			{
				element.Name = element.Name.Namespace + translatedName;
			}
		}
		foreach (XElement element in doc.Root.Descendants())
		{
			XAttribute destAttribute = element.AttributeNamed("DEST");
			// DEST attributes name element types, so they are translated with the same table as
			// the element names.
			if (destAttribute != null && elementNameTranslations.TryGetValue(destAttribute.Value, out var translatedDest))
			{
				destAttribute.Value = translatedDest;
			}
		}
		// A fresh prefix binding is made because the root namespace changed above.
		XmlNamespaceManager namespaceManager = new XmlNamespaceManager(new NameTable());
		namespaceManager.AddNamespace("AR", doc.Root.Name.NamespaceName);
		foreach (XElement destinationType in doc.Root.XPathSelectElements("//AR:DESTINATION-TYPE", namespaceManager))
		{
			// Lookup keys are lowercase, so "RunnableEntity" matches "runnableentity" and becomes
			// "RUNNABLE-ENTITY". A value with no entry is left unchanged and only logged.
			if (destinationTypeTranslations.TryGetValue(destinationType.Value.ToLowerInvariant(), out var translatedType))
			{
				destinationType.Value = translatedType;
				continue;
			}
			AutosarSerializerMessages.OnlyLogMessage("Could not convert DESTINATION-TYPE '" + destinationType.Value + "' (" + DefinitionFile + ", " + DefinitionRef + ").").Submit();
		}
		foreach (XElement destinationContext in doc.Root.XPathSelectElements("//AR:DESTINATION-CONTEXT", namespaceManager))
		{
			// DESTINATION-CONTEXT holds space-separated entries, and repeated spaces produce no
			// empty entries.
			string[] contextEntries = destinationContext.Value.Split(new char[1]
			{
				' '
			}, StringSplitOptions.RemoveEmptyEntries);
			List<string> translatedEntries = new List<string>(contextEntries.Length);
			foreach (string entry in contextEntries)
			{
				// An entry ending in '*' misses the first lookup, then matches after trimming, and
				// gets the '*' back: "RunnableEntity*" becomes "RUNNABLE-ENTITY*". An entry that
				// still has no match is kept unchanged and logged.
				if (destinationTypeTranslations.TryGetValue(entry.ToLowerInvariant(), out var translatedEntry))
				{
					translatedEntries.Add(translatedEntry);
				}
				else if (destinationTypeTranslations.TryGetValue(entry.ToLowerInvariant().TrimEnd('*'), out translatedEntry))
				{
					translatedEntries.Add(translatedEntry + "*");
				}
				else
				{
					translatedEntries.Add(entry);
					AutosarSerializerMessages.OnlyLogMessage("Could not convert DESTINATION-CONTEXT '" + entry + "' (" + DefinitionFile + ", " + DefinitionRef + ").").Submit();
				}
			}
			// Entries are rejoined with single spaces, so the original spacing is not kept.
			destinationContext.Value = string.Join(" ", translatedEntries);
		}
		foreach (XElement upperMultiplicity in doc.Root.XPathSelectElements("//AR:UPPER-MULTIPLICITY", namespaceManager).ToList())
		{
			// Only the literal "*" changes: the element becomes UPPER-MULTIPLICITY-INFINITE with
			// the value "true". Numeric limits are left as they are.
			if (upperMultiplicity.Value == "*")
			{
				upperMultiplicity.Name = upperMultiplicity.Name.Namespace + "UPPER-MULTIPLICITY-INFINITE";
				upperMultiplicity.Value = "true";
			}
		}
		foreach (XElement functionNameDef in doc.Root.XPathSelectElements("//AR:ECUC-FUNCTION-NAME-DEF", namespaceManager).ToList())
		{
			// A DEFAULT-VALUE is moved into a new VARIANTS/CONDITIONAL pair appended at the end of
			// the definition. Removing it first means the element itself moves rather than being
			// copied, and definitions without a default get no wrapper.
			XElement defaultValue = functionNameDef.ElementNamed("DEFAULT-VALUE");
			if (defaultValue != null)
			{
				XElement variants = new XElement(defaultValue.Name.Namespace + "ECUC-FUNCTION-NAME-DEF-VARIANTS");
				functionNameDef.Add(variants);
				XElement conditional = new XElement(defaultValue.Name.Namespace + "ECUC-FUNCTION-NAME-DEF-CONDITIONAL");
				variants.Add(conditional);
				defaultValue.Remove();
				conditional.Add(defaultValue);
			}
		}
		foreach (XElement linkerSymbolDef in doc.Root.XPathSelectElements("//AR:ECUC-LINKER-SYMBOL-DEF", namespaceManager).ToList())
		{
			// Same wrapping for linker symbol definitions, using their own VARIANTS and
			// CONDITIONAL element names.
			XElement defaultValue = linkerSymbolDef.ElementNamed("DEFAULT-VALUE");
			if (defaultValue != null)
			{
				XElement variants = new XElement(defaultValue.Name.Namespace + "ECUC-LINKER-SYMBOL-DEF-VARIANTS");
				linkerSymbolDef.Add(variants);
				XElement conditional = new XElement(defaultValue.Name.Namespace + "ECUC-LINKER-SYMBOL-DEF-CONDITIONAL");
				variants.Add(conditional);
				defaultValue.Remove();
				conditional.Add(defaultValue);
			}
		}
		foreach (XElement stringParamDef in doc.Root.XPathSelectElements("//AR:ECUC-STRING-PARAM-DEF", namespaceManager).ToList())
		{
			// Same wrapping for string parameter definitions.
			XElement defaultValue = stringParamDef.ElementNamed("DEFAULT-VALUE");
			if (defaultValue != null)
			{
				XElement variants = new XElement(defaultValue.Name.Namespace + "ECUC-STRING-PARAM-DEF-VARIANTS");
				stringParamDef.Add(variants);
				XElement conditional = new XElement(defaultValue.Name.Namespace + "ECUC-STRING-PARAM-DEF-CONDITIONAL");
				variants.Add(conditional);
				defaultValue.Remove();
				conditional.Add(defaultValue);
			}
		}
		// L-2 paragraphs that carry no L attribute get L="FOR-ALL", and paragraphs that already
		// have one are not touched.
		foreach (XElement paragraph in doc.Root.XPathSelectElements("//AR:L-2[not(@L)]", namespaceManager).ToList())
		{
			paragraph.Add(new XAttribute("L", "FOR-ALL"));
		}
	}
}
