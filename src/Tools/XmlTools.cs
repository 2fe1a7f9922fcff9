/*
 * Helpers for the serializer's XML handling: mapping between AUTOSAR element names and domain
 * interface types, creating the writer and the root AUTOSAR element, checking text against XML
 * value types, and reading identifying data from ECU configuration files. The ECU configuration
 * check looks for an SDG with GID SD_CUSTOM_PROPERTIES under the root's ADMIN-DATA, or else under
 * the first ECUC-VALUE-COLLECTION, and reads the name, system reference, ECU reference and creator
 * version from its children. Its overloads chain from file name to stream to XDocument, and the
 * outermost one turns any exception into false with null outputs.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.XPath;
using torneTec.SystemDesk.Components.AutosarSerializer.Internal;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Special;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Tools
{
  /// <summary>
  ///   Tools for Reading and Writing xml files.
  /// </summary>
  internal static class XmlTools
  {
    /// <summary>
    /// Built once, when the class is first used; lookups from XML name go through it, while the
    /// reverse direction asks AUTOSARMapper.Dest directly.
    /// </summary>
    static readonly Dictionary<string, Type> ElementTypeMapping = AUTOSARMapper.GetARNameToInterfaceMapping();

    /// <summary>
    ///   Writes the start element of a  xml document.
    /// </summary>
    public static void WriteAutosarStartElement(XmlTextWriter result)
    {
      result.WriteStartDocument();

      // In unit tests the version comment is left out, keeping the output independent of the
      // release version.
      if (!AutosarSerializerComponent.UnitTest)
      {
        result.WriteComment("Created with SystemDesk " +
                            ServiceProvider.TryGetService<IEnvironmentManager>()!.LongReleaseVersion);
      }

      // Writes only the opening AUTOSAR element with its namespace and schema location attributes;
      // the caller must close it and end the document.
      result.WriteStartElement("AUTOSAR");
      result.WriteAttributeString("xmlns", "xsi", "http://www.w3.org/2000/xmlns/",
        "http://www.w3.org/2001/XMLSchema-instance");
      result.WriteAttributeString("xmlns", "http://autosar.org/schema/r4.0");
      result.WriteAttributeString("xsi", "schemaLocation", "http://www.w3.org/2001/XMLSchema-instance",
        "http://autosar.org/schema/r4.0 AUTOSAR_00052.xsd");
    }

    public static Type XmlTypeStringToType(string xmlType)
    {
      if (ElementTypeMapping.TryGetValue(xmlType, out var type))
      {
        return type;
      }

      // An unknown name throws instead of returning null, so every accepted name yields a type.
      throw new Exception("XmlTools.XmlTypeStringToType: Unknown XML type string.");
    }

    public static string TypeToXmlTypeString(Type type)
    {
      return AUTOSARMapper.Dest(type);
    }

    public static void WriteTypeSpecificStartElement(XmlWriter writer, IPackageableElement singleElement)
    {
      // Uses the element's runtime type, so the element name matches its concrete class.
      var element_name = TypeToXmlTypeString(singleElement.GetType());

      writer.WriteStartElement(element_name);
    }

    public static XElement GetDefaultXmlReader(Stream stream)
    {
      var result = XElement.Load(stream);

      return result;
    }

    public static XmlTextWriter GetDefaultXmlWriter(string filePath)
    {
      // UTF8Encoding(false) writes no byte-order mark.
      var writer = new XmlTextWriter(filePath, new UTF8Encoding(false))
      {
        Formatting = Formatting.Indented
      };

      // Outside unit tests, indentation is two spaces; in tests the writer keeps its default
      // indent settings.
      if (!AutosarSerializerComponent.UnitTest)
      {
        writer.IndentChar = ' ';
        writer.Indentation = 2;
      }

      return writer;
    }

    public static bool IsXmlDouble(string? text, out double v)
    {
      // The out value stays 0 for null, unparsable or out-of-range text; XmlConvert also accepts
      // XML forms such as INF and -INF.
      v = 0;

      if (text == null)
      {
        return false;
      }

      try
      {
        v = XmlConvert.ToDouble(text);
        return true;
      }
      catch (FormatException)
      {
        return false;
      }
      catch (OverflowException)
      {
        return false;
      }
    }

    public static bool IsNmToken(string? text)
    {
      if (text == null)
      {
        return false;
      }

      try
      {
        XmlConvert.VerifyNMTOKEN(text);
        return true;
      }
      catch (XmlException)
      {
        return false;
      }
    }

    public static bool IsEcuConfigurationFile(string fileName, IProject project)
    {
      return IsEcuConfigurationFile(fileName, project, out _, out _, out _, out _);
    }

    public static bool IsEcuConfigurationFile(string fileName, IProject project,
      out string? name, out string? system, out string? ecu, out string? creatorVersion)
    {
      try
      {
        // Resolves the name against the project before reading; any failure, such as a missing or
        // unparsable file, returns false with all outputs null.
        fileName = FileTools.BuildFilePath(fileName, project);
        GetEcuConfigurationFileInformation(fileName, out var result, out name, out system, out ecu, out creatorVersion);
        return result;
      }
      catch
      {
        var nullstring = (string?) null;

        creatorVersion = null;
        name = system = ecu = nullstring;

        return false;
      }
    }

    public static void GetEcuConfigurationFileInformation(string fileName, out bool isEcuConfigurationFile,
      out string? name, out string? system, out string? ecu, out string? creatorVersion)
    {
      using var fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
      GetEcuConfigurationFileInformation(fileStream, out isEcuConfigurationFile, out name, out system, out ecu, out creatorVersion);
    }

    public static void GetEcuConfigurationFileInformation(FileStream fileStream, out bool isEcuConfigurationFile, out string? name, out string? system,
      out string? ecu, out string? creatorVersion)
    {
      // Position is restored in finally, even when loading fails, so the caller's stream position
      // is unchanged.
      var oldPos = fileStream.Position;

      try
      {
        GetEcuConfigurationFileInformation(XDocument.Load(fileStream), out isEcuConfigurationFile, out name, out system, out ecu, out creatorVersion);
      }
      finally
      {
        fileStream.Position = oldPos;
      }
    }

    public static void GetEcuConfigurationFileInformation(XDocument doc, out bool isEcuConfigurationFile,
      out string? name, out string? system, out string? ecu, out string? creatorVersion)
    {
      isEcuConfigurationFile = false;

      var nullstring = (string?) null;

      creatorVersion = null;
      name = system = ecu = nullstring;

      var adminData = doc.Root
        ?.ElementNamed("ADMIN-DATA");

      var sdgs = adminData
        ?.ElementNamed("SDGS");

      var sdg = sdgs?.ElementsNamed("SDG")
        .FirstOrDefault(e => e.AttributeNamed("GID")?.Value == "SD_CUSTOM_PROPERTIES");

      // If the root holds no matching SDG, the fallback searches the whole document with XPath for
      // the first ECUC-VALUE-COLLECTION in the r4.0 namespace and takes that element's SDG.
      if (sdg == null)
      {
        var nsResolver = new XmlNamespaceManager(new NameTable());
        nsResolver.AddNamespace("AR", "http://autosar.org/schema/r4.0");

        sdg = doc.XPathSelectElements("//AR:ECUC-VALUE-COLLECTION", nsResolver)
          .FirstOrDefault()
          ?.ElementNamed("ADMIN-DATA")
          ?.ElementNamed("SDGS")
          ?.ElementsNamed("SDG")
          .FirstOrDefault(e => e.AttributeNamed("GID")?.Value == "SD_CUSTOM_PROPERTIES");
      }

      // Finding the SDG alone marks the file as an ECU configuration; each value below stays null
      // when its child is absent.
      if (sdg != null)
      {
        isEcuConfigurationFile = true;

        // Name and creator version come from trimmed SD children; system and ECU come from the
        // first SDX-REF inside an SDG child with the matching GID, untrimmed.
        name = sdg.Elements()
          .Where(e => (e.Name.LocalName == "SD") && e.Attributes()
            .Any(a => a.Name.LocalName == "GID" &&
                      a.Value ==
                      EcuConfigurationStatic.Name.PropertyName))
          .Select(e => e.Value.Trim())
          .FirstOrDefault();

        system = sdg.Elements()
          .Where(e => (e.Name.LocalName == "SDG") && e.Attributes()
            .Any(a => a.Name.LocalName == "GID" &&
                      a.Value ==
                      EcuConfigurationStatic.SourceSystemRef.PropertyName))
          .SelectMany(e => e.Elements()
            .Where(el => el.Name.LocalName == "SDX-REF"))
          .Select(el => el.Value)
          .FirstOrDefault();

        ecu = sdg.Elements()
          .Where(e => (e.Name.LocalName == "SDG") && e.Attributes()
            .Any(a => a.Name.LocalName == "GID" &&
                      a.Value ==
                      EcuConfigurationStatic.EcuInstanceRef.PropertyName))
          .SelectMany(e => e.Elements()
            .Where(el => el.Name.LocalName == "SDX-REF")
            .Select(el => el.Value))
          .FirstOrDefault();

        creatorVersion = sdg.Elements()
          .Where(e => (e.Name.LocalName == "SD") && e.Attributes()
            .Any(a => a.Name.LocalName == "GID" &&
                      a.Value == "SD_CUSTOM_PROPERTIES_VERSION"))
          .Select(sdg => sdg.Value.Trim())
          .FirstOrDefault();
      }
    }
  }
}
