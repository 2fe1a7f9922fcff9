using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using torneTec.SystemDesk.Components.AutosarSerializer.AsamCatalogHandling;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarExport.ExportStructure;
using torneTec.SystemDesk.Components.AutosarSerializer.Internal;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.Components.AutosarSerializer.Settings;
using torneTec.SystemDesk.Components.AutosarSerializer.Tools;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Core.Services;
using torneTec.SystemDesk.Core.Special;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Implementation;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.Diagram;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarExport;

#region REGION_AUTOSAR_TOOL_EXPORT

#region AUTOSAR_TOOL_EXPORT

internal static class AutosarExporter
  {
    #region EXPORT_METHODS

    /// <summary>
    /// Exports the AUTOSAR data according to the specified <see cref="T:torneTec.SystemDesk.Components.AutosarSerializer.Settings.ExportSettings" />.
    /// </summary>
    /// <param name="settings">settings for export</param>
    /// <param name="errContext">The error context.</param>
    /// <returns>True, if the export was successful,
    /// otherwise false.</returns>
    public static bool Export(
      ExportSettings settings,
      AutosarSerializerPart.ErrorContext errContext)
    {
      
      // In batch mode the dialog is never shown and the settings are used as given, even when
      // ShowExportDialog is set.
      if (settings.ShowExportDialog &&
          !ServiceProvider.TryGetService<ICommandLineManager>().BatchMode)
      {

        var vm = new ExportViewModel {
          ExportTargetFile               = settings.FilePath,
          ExportReferencedElements       = settings.ExportReferencedElements,
          ExportReferencedElementsFromProjectRootAutosar = settings.ExportReferencedElementsFromProjectRootAutosar,
          ExportReferencedElementsFromProjectRootAutosarSupported = settings.AutosarRoot is IEcuConfiguration,
          SearchReferencedImplementations = settings.ExportImplementations,
          ExportDiagrams                 = settings.ExportDiagrams,
          ExportAutosarEngineeringObjects = settings.ExportCatalog,
          SchemaVersion                  = AutosarSchemaProvider.SchemaVersionToString(settings.SchemaVersion),
          DialogOwner                    = BarKeeperComponentAccess.BarKeeper.ApplicationWindow.ApplicationMainWindow
        };
        
        // Display Dialog
        if (DialogManagerComponentAccess.DialogManager.ShowDialog(vm) != true)
        {
          errContext.SubmitErrorMessage(
            AutosarSerializerMessages.ExportCanceledByUserMessage());
          return false;
        }

        settings.FilePath             = vm.ExportTargetFile;
        // An undecided (null) checkbox state from the dialog is treated as off.
        settings.ExportReferencedElements = vm.ExportReferencedElements ?? false;
        settings.ExportReferencedElementsFromProjectRootAutosar = vm.ExportReferencedElementsFromProjectRootAutosar ?? false;
        settings.ExportImplementations= vm.SearchReferencedImplementations ?? false;
        settings.ExportDiagrams       = vm.ExportDiagrams ?? false;
        settings.ExportCatalog        = vm.ExportAutosarEngineeringObjects ?? false;
        settings.SchemaVersion        = AutosarSchemaProvider.StringToSchemaVersion(vm.SchemaVersion);

        // Add autosar extention to filename (if necessary)
        settings.FilePath = settings.FilePath.Trim( '"' );
        // Only append the extension when the name has no known XML ending and is not a bare
        // directory ("C:\Temp\") or drive ("C:"), so "out" becomes "out.arxml" while "out.xml" is
        // kept as typed.
        if (!settings.FilePath.EndsWith(".arxml", StringComparison.OrdinalIgnoreCase) &&
            !settings.FilePath.EndsWith(".xml", StringComparison.OrdinalIgnoreCase) &&
            !settings.FilePath.EndsWith("\\") &&
            !settings.FilePath.EndsWith(":"))
        {
          settings.FilePath += ".arxml"; 
        }
      }
      
      // Build new generic file path depending on the project path
      var resolvedArxmlPath = FileTools.BuildFilePath(settings.FilePath, settings.Project);

      // Display overwrite warning message
      if (settings.ShowOverwriteWarning &&
          !ServiceProvider.TryGetService<ICommandLineManager>().BatchMode &&
          !ServiceProvider.TryGetService<IFileManagementService>().CheckOverwriteFile(resolvedArxmlPath,
            DialogResultCode.YesNo))
      {
        errContext.SubmitErrorMessage(
          AutosarSerializerMessages.ExportCanceledByUserMessage());
        return false;
      }

      if (!settings.SilentMode)
      {
        AutosarSerializerMessages.ExportingMessage(settings.FilePath).Submit();
      }


      // Initialize Transaction
      //The transaction mode depends on if the tools export settings is set to read only
      UserTransactionType transactionType = settings.ReadOnlyMode
        ? UserTransactionType.ReadOnly
        : UserTransactionType.ReadWrite;

      // Create root element (internal data type)
      using (var ignored = UserTransactionManager.CreateTransaction("Export(AutosarSerializer)", Resources.ExportTransaction,
               transactionType, !settings.SilentMode, false))
      {
        var root = CreateExportStructure(settings);

        // Referenced elements are added before the element lists are taken, so the lists and later
        // diagram and catalog exports include them.
        if (settings.ExportReferencedElements)
          ExportReferencedElements(root, settings);

        // The full element and package lists are stored on the settings so callers can see what
        // this export contained.
        settings.AllExportedElements = root.GetAllElements();
        settings.AllExportedPackages = root.GetAllPackages().ToList();

        // Create directory for export file
        FileTools.CreateDirectoryForFilePath(resolvedArxmlPath);

        // Open configured xml writer
        using (var writer = XmlTools.GetDefaultXmlWriter(resolvedArxmlPath)) {
          // The dialog container is opened with CommitDialog set to false, so changes made inside
          // it, such as the diagram file attributes, are not committed when it closes.
          using (IDialogContainer dialogContainer = root.Autosar.GetProject().OpenDialog()) {
            dialogContainer.CommitDialog = false;
            // Diagrams are exported before the XML is written, so the file name attributes they
            // add to the components are part of the written ARXML.
            if (settings.ExportDiagrams) {
              ExportDiagrams(root, resolvedArxmlPath);
            }

            // Write autosar element
            XmlTools.WriteAutosarStartElement(writer);

            // Write root element (starts recursive export)
            var ecucValueCollectionExported = false;

            root.WriteToXml(writer, out ecucValueCollectionExported);
            // End autosar element
            writer.WriteEndElement();

            // This flag is set only once writing has finished; an exception during writing leaves
            // it unchanged.
            settings.EcucValueCollectionExported = ecucValueCollectionExported;
          }
        }

        // The writer always produces the default schema version; when another version was chosen,
        // the file is converted in place afterwards, and a failed conversion ends the export with
        // false but leaves the written file behind.
        if (
          AutosarCapability.GetDefaultSchemaVersion() != settings.SchemaVersion &&
          !AutosarSchemaConverter.ConvertFile(resolvedArxmlPath, resolvedArxmlPath, AutosarCapability.GetDefaultSchemaVersion(), settings.SchemaVersion, errContext, settings.SilentMode))
          return false;

        // The catalog is written after schema conversion, so it only appears when conversion
        // succeeded or was not needed.
        if (settings.ExportCatalog) {
          ExportCatalog(root, resolvedArxmlPath, settings.SilentMode);
        }

        if (!settings.SilentMode) {
         AutosarSerializerMessages.ExportFinishedSuccessfullyMessage(root.GetAllElements().Count,
           root.GetAllPackages().Count(), resolvedArxmlPath).Submit();
       }
      }

      return true;
    }

    private static ExportRoot CreateExportStructure(ExportSettings settings) {
      var root = new ExportRoot(settings.AutosarRoot, settings.ReadOnlyMode);

      foreach (var package in settings.Packages)
        root.AddOrGetFullPackage(package);
      foreach (var el in settings.Elements)
        root.AddElement(el);
      return root;
    }

    public static void ExportDiagrams(ExportRoot root, string filePath) {
      ExportDiagrams(root.GetAllElements().OfType<ICompositionSwComponentType>(), filePath, false);
    }
    
    /// <summary>
    /// Exports all diagrams for the specified composition SwComponentTypes.
    /// </summary>
    /// <param name="compositionSwComponentTypes">Composition SwComponentTypes for which the diagrams should be exported.</param>
    /// <param name="filePath">Path of the ARXML file; the diagram files are generated in its directory.</param>
    /// <param name="suppressDuplicateFilenameWarning">Suppress any warnings of duplicate diagram names</param>
    public static void ExportDiagrams(IEnumerable<ICompositionSwComponentType> compositionSwComponentTypes, string filePath, bool suppressDuplicateFilenameWarning) {
      var exporter = new DiagramExporter(filePath) {
        SuppressDuplicateFilenameWarning = suppressDuplicateFilenameWarning,
      };

      // Export each composition SwComponentType's diagrams and give them custom attributes with the
      // name of the exported file.  
      foreach (ICompositionSwComponentType compositionSwComponentType in compositionSwComponentTypes) {
        exporter.ExportDiagrams(compositionSwComponentType);
      }
    }

    /// <summary>
    /// Exports catalog for the specified root element, the catalog is a .ctlg file, which holds 
    /// references to all Implementations of the export.
    /// </summary>
    /// <param name="root">ExportRoot, represents all the data which should be exported.</param>
    /// <param name="resolvedArxmlPath">
    /// The path to the exported .arxml file. The catalog file's path 
    /// is corresponding to this path (e.g. arxml path is 'C:\Temp\export.arxml', catalog path
    /// would become 'C:\Temp\export.arxml.ctlg').
    /// </param>
    /// <param name="silentMode">true, if nothing should be logged.</param>
    public static void ExportCatalog(ExportRoot root, string resolvedArxmlPath, bool silentMode)
    {
      // The relatively exported implementation paths in the catalog should specify
      // the catalog file's relative path. A null argument specifies the file's parent directory.
      ExportCatalog(root.GetAllElements().OfType<IImplementation>().ToList(), resolvedArxmlPath, silentMode, null);
    }

    /// <summary>
    /// Exports the <c>ctlg</c> file for the specified implementations.
    /// </summary>
    /// <param name="implementationList">The implementations that should be in the catalog file.</param>
    /// <param name="resolvedArxmlPath">
    /// The path to the exported <c>arxml</c> file. The catalog file's path 
    /// is corresponding to this path (e.g. arxml path is <c>C:\Temp\export.arxml</c>,
    /// catalog path become <c>C:\Temp\export.arxml.ctlg</c>).
    /// </param>
    /// <param name="silentMode"><c>true</c> if nothing should be logged.</param>
    /// <param name="relativeDirectorySource">
    /// The relative path used when exporting the implementations to the specified catalog file.
    /// The argument path should be absolute path.
    /// </param>
    public static void ExportCatalog(List<IImplementation> implementationList, string resolvedArxmlPath, bool silentMode, string relativeDirectorySource) {
      // Example: "C:\Temp\export.arxml" gives the catalog "C:\Temp\export.arxml.ctlg".
      var catalogPath = resolvedArxmlPath + ".ctlg";
      FileHelper.ValidatePath(catalogPath);

      var catalogFileInfo = new FileInfo(catalogPath);
      ExportCatalog(implementationList, catalogFileInfo, silentMode, relativeDirectorySource);
    }

    /// <summary>
    /// Exports the <c>ctlg</c> file for the specified implementations.
    /// </summary>
    /// <param name="implementationList">The implementations that should be in the catalog file.</param>
    /// <param name="catalogFileInfo">The file info of the catalog file.</param>
    /// <param name="silentMode"><c>true</c> if nothing should be logged.</param>
    /// <param name="relativeDirectorySource">
    /// The relative path used when exporting the implementations to the specified catalog file.
    /// The argument path should be absolute path.<br />
    /// If the argument is <c>null</c>, it should result in the specified catalog's parent directory.
    /// </param>
    public static void ExportCatalog(List<IImplementation> implementationList, FileInfo catalogFileInfo, bool silentMode, string? relativeDirectorySource) {
      // With no source directory given, implementation paths are made relative to the catalog's
      // own folder.
      if (relativeDirectorySource == null) {
        relativeDirectorySource = catalogFileInfo.DirectoryName;
      }

      AutosarEngineeringExporter engExporter = new AutosarEngineeringExporter(implementationList);
      engExporter.ExportEngineeringObjects(catalogFileInfo, relativeDirectorySource, out bool exportSucceeded);
      // The non-short-circuit '&' evaluates both operands, but with two plain bools the result
      // equals '&&': the success message appears only when not silent and the catalog export
      // reported success.
      if (!silentMode & exportSucceeded) {
        AutosarSerializerMessages.CatalogExportSuccessfullMessage(catalogFileInfo.FullName).Submit();
      }
    }

    /// <summary>
    /// Exports the referenced elements of the exported elements to the root element.
    /// </summary>
    /// <param name="root">The root to which to add the referenced elements.</param>
    /// <param name="settings">The settings of the current export.</param>
    private static void ExportReferencedElements(ExportRoot root, ExportSettings settings)
    {
      var refSearcher = new ReferenceSearcher(root.GetAllElements(), settings.ExportImplementations, true);

      // Each element the searcher reports is added to the root, so referenced elements end up in
      // the export.
      foreach (var element in refSearcher.GetReferencedElements())
        root.AddElement(element);
    }

    #endregion
  }

#endregion

#region DIAGRAM_EXPORT

  /// <summary>
  /// Takes care of exporting diagrams for AUTOSAR SW-Cs. 
  /// </summary>
  /// <remarks>
  /// Diagram file names are either the plain diagram name (if simple names are configured) or
  /// composed of the ARXML file name, the diagram name and a hash of the
  /// compositionSwComponentType.AUTOSARPathName and the diagram name.
  /// The file extension <c>.diagram</c> is added automatically.
  /// <para>
  /// Diagram Export Custom Attributes
  /// (e.g. torneTec:compositionDiagramFileName:Diagram1):
  /// Set by this exporter on the CompositionSwComponentType, holds the file name of the exported diagram.
  /// </para>
  /// </remarks>
  internal class DiagramExporter {
    /// <summary>
    /// The name for attributes of composition diagrams for composition software components that are set when exporting diagrams. The name is <c>torneTec:compositionDiagramFileName</c>.
    /// </summary>
    public const string AttributeNameCompositionDiagram = "torneTec:compositionDiagramFileName";

    /// <summary>
    /// The name for attributes of service connection diagrams for composition software components that are set when exporting diagrams. The name is <c>torneTec:serviceConnectionDiagramFileName</c>.
    /// </summary>
    /// <remarks>
    /// Note that <see cref="AttributeNameServiceConnectionDiagram"/> is not a suffix of <see cref="AttributeNameCompositionDiagram"/> and vice versa.
    /// </remarks>
    public const string AttributeNameServiceConnectionDiagram = "torneTec:serviceConnectionDiagramFileName";

    /// <summary>
    /// The directory in which the diagram files are exported.
    /// </summary>
    private readonly string directory;

    /// <summary>
    /// A prefix of the diagram file names. The prefix defines a context and is inferred from the ARXML file.
    /// </summary>
    private readonly string filePrefix;

    /// <summary>
    /// The diagram manager.
    /// </summary>
    private readonly IDiagramManager diagramManager;

    /// <summary>
    /// The file name of all diagram files that are used by current exporter.
    /// </summary>
    private readonly ISet<string> usedFileNames;

    /// <summary>
    /// The file names that have already been warned about.
    /// </summary>
    private readonly ISet<string> warnedFileNames;

    /// <summary>
    /// Gets or sets whether to suppress any warnings of duplicate diagram names.
    /// </summary>
    public bool SuppressDuplicateFilenameWarning { get; set; }

    public DiagramExporter(string arxmlFilePath) {
      this.directory = Path.GetDirectoryName(arxmlFilePath);
      this.filePrefix = Path.GetFileNameWithoutExtension(arxmlFilePath);
      this.diagramManager = DiagramManagerComponentAccess.DiagramManager;
      this.usedFileNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
      this.warnedFileNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Takes a given string and returns a hash digest of it as string of hex characters.
    /// </summary>
    private static string GetMd5(string str) {
#pragma warning disable SYSLIB0021 // We explicitly use MD5 for hashing, not due to any security considerations
      // The digest is the 16-byte MD5 as 32 uppercase hex digits with dashes removed;
      // Encoding.Default makes the bytes, and thus the hash, depend on the runtime's default
      // encoding.
      return BitConverter.ToString(MD5.Create().ComputeHash(Encoding.Default.GetBytes(str))).Replace("-", string.Empty);
#pragma warning restore SYSLIB0021
    }

    public static void RemoveCustomStringAttributes(
      ICompositionSwComponentType compositionSwComponentType) {
      // Remove "torneTec:compositionDiagramFileName" attributes
      var customAttributes = new List<CustomStringAttribute>();
      foreach (CustomStringAttribute att in
               compositionSwComponentType.CustomStringAttributes) {
        // StartsWith matches the per-diagram names "prefix:DiagramName" that ExportDiagrams
        // builds; the two prefixes are not prefixes of each other, so each test picks only its own
        // kind.
        if (att.Name.StartsWith(AttributeNameCompositionDiagram)
            || att.Name.StartsWith(AttributeNameServiceConnectionDiagram)) {
          customAttributes.Add(att);
        }
      }

      // Removal runs in a second loop because the collection cannot be changed while it is
      // enumerated.
      foreach (CustomStringAttribute att in customAttributes) {
        compositionSwComponentType.CustomStringAttributes.Remove(att);
      }
    }

    /// <summary>
    /// Removes diagram attributes of given elements.
    /// </summary>
    public static void RemoveCustomStringAttributes(
      IEnumerable<ICompositionSwComponentType> compositionSwComponentTypes) {
      foreach (var compositionSwComponentType in compositionSwComponentTypes) {
        RemoveCustomStringAttributes(compositionSwComponentType);
      }
    }

    public void ExportDiagrams(
      ICompositionSwComponentType compositionSwComponentType) {
      // Export composition diagrams
      foreach (var diag in compositionSwComponentType.CompositionDiagrams) {
        var diagramName = EncodeDiagramName(diag.Name.Value);
        // The diagram name is encoded as an XML name token, so each diagram gets its own attribute
        // name, e.g. "torneTec:compositionDiagramFileName:Diagram1".
        ExportSingleDiagram(compositionSwComponentType, diag, AttributeNameCompositionDiagram + ":" + diagramName);
      }

      foreach (var diag in compositionSwComponentType.ServiceConnectionDiagrams) {
        var diagramName = EncodeDiagramName(diag.Name.Value);
        ExportSingleDiagram(compositionSwComponentType, diag, AttributeNameServiceConnectionDiagram + ":" + diagramName);
      }
    }

    private static string EncodeDiagramName(string diagramName) {
      return XmlConvert.EncodeNmToken(diagramName);
    }

    /// <summary>
    /// Exports a single diagram to the specified file path.
    /// Also creates a custom attribute of the given type with the exported name.
    /// </summary>
    /// <param name="compositionSwComponentType">The software component that is associated with the diagram.</param>
    /// <param name="diagram">The diagram to export.</param>
    /// <param name="customAttributeName">The name of the custom attribute.</param>
    private void ExportSingleDiagram(ICompositionSwComponentType compositionSwComponentType, IGraphicalCompositionDiagram diagram, string customAttributeName) {
      FileInfo fileInfo = GetDiagramFileInfo(compositionSwComponentType, diagram);

      var fileName = fileInfo.Name;
      // Names are compared case-insensitively, so "Main.diagram" and "main.diagram" collide. Only
      // the first diagram with a name is written; later ones are skipped with a warning unless
      // warnings are suppressed, and then they are written again under the same name.
      if (!usedFileNames.Add(fileName) && !SuppressDuplicateFilenameWarning) {
        // The duplicate-name warning is shown once per file name, while the "not exported" message
        // is submitted for every skipped diagram.
        if (warnedFileNames.Add(fileName)) {
          AutosarSerializerMessages.DuplicateDiagramNameWarningMessage(diagram.Name.Value).Submit().Display();
        }

        AutosarSerializerMessages.DiagramWasNotExportedWarningMessage(diagram).Submit();
        return;
      }

      if (diagramManager.ExportDiagram(diagram, fileInfo.FullName, false)) {
        // remove formally existing export attribute, which are obsolete due to changed diagram name
        var attributes = compositionSwComponentType.CustomStringAttributes.ToList();
        // A copy of the list is iterated because matching attributes are removed from the live
        // collection inside the loop.
        foreach (var item in attributes) {
          if (item.Name == customAttributeName) {
            compositionSwComponentType.CustomStringAttributes.Remove(item);
          }
        }

        // The attribute value is only the file name without directory, so it stays valid as long
        // as the diagram sits next to the ARXML file.
        compositionSwComponentType.CustomStringAttributes.Add(new CustomStringAttribute(customAttributeName, fileName));
      } else {
        AutosarSerializerMessages.DiagramExportWarningMessage(Path.Combine(directory, fileName)).Submit();
      }
    }

    public FileInfo GetDiagramFileInfo(ICompositionSwComponentType compositionSwComponentType, IGraphicalCompositionDiagram diagram) {
      // Compose file name depending on setting
      string diagramName = diagram.Name.Value;
      string file;

      // With simple names the file is only "<diagram>.diagram", so same-named diagrams of
      // different components collide and are caught by the duplicate check.
      if (Properties.Settings.Default.UseSimpleNamesForDiagramFiles) {
        file = diagramName + ".diagram";
      }
      else {
        // The path name may start with a "/" (root element), which is then trapped 
        // when combining path. To ensure a valid filename without stripping the slash,
        // use a generated MD5 hash of the path name and the diagram name.
        var hash = GetMd5(compositionSwComponentType.AUTOSARPathName + "/" + diagram.Name.Value);

        // Example: for "export.arxml" and diagram "Main" the file becomes "export+Main(<32 hex
        // digits>).diagram"; the hash keeps same-named diagrams of different components apart.
        file = filePrefix + "+" + diagramName + "(" + hash + ").diagram";
      }

      // Build file path (relative) within Xml File System - directory
      var filePath = Path.Combine(directory, file);
      // The path is validated before a FileInfo is made so invalid names are reported here rather
      // than when the file is written.
      FileHelper.ValidatePath(filePath);
      return new FileInfo(filePath);
    }

    public IEnumerable<FileInfo> GetDiagramFileInfos(ICompositionSwComponentType compositionSwComponentType) {
      foreach (var diag in compositionSwComponentType.CompositionDiagrams) {
        // diagram export
        FileInfo fileInfo = GetDiagramFileInfo(compositionSwComponentType, diag);
        yield return fileInfo;
      }

      foreach (var diag in compositionSwComponentType.ServiceConnectionDiagrams) {
        // diagram export
        FileInfo fileInfo = GetDiagramFileInfo(compositionSwComponentType, diag);
        yield return fileInfo;
      }
    }
  }

#endregion

#region DIALOG_VIEW

  /// <summary>
  /// The export view.
  /// </summary>
  /// <threadsafety instance="false" static="false"/>
  internal partial class ExportView : BaseView
  {
#region CONSTRUCTOR

    /// <summary>
    /// Initializes a new instance of the
    /// <see cref="T:torneTec.SystemDesk.Components.AutosarSerializer.AutosarExport.ExportView"/>
    /// class.
    /// </summary>
    public ExportView()
    {
      this.InitializeComponent();
    }

#endregion
  }

#endregion

#endregion
