// Stand-in for the host program's AUTOSAR top-level structure (written from the component's callers).
using System.Collections.Generic;
using System.Xml.Linq;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.AdminData;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure
{
    /// <summary>An AUTOSAR root: the top-level packages and the AUTOSAR project files that hold them.</summary>
    public interface IAutosar : ISplitCarrier
    {
        /// <summary>Whether this is the project's main AUTOSAR root (not an ECU configuration or a temporary root).</summary>
        bool IsAUTOSAR { get; }

        /// <summary>The top-level packages.</summary>
        EntityList<IARPackage> ArPackages { get; }

        /// <summary>The AUTOSAR project files of the root.</summary>
        EntityList<IAutosarProjectFile> AutosarProjectFiles { get; }

        /// <summary>The root's default project file (holds whatever no other file holds; not written).</summary>
        EntityProperty<IAutosarProjectFile> DefaultAutosarProjectFile { get; }

        /// <summary>The project file imported elements are assigned to (null: the active one).</summary>
        EntityProperty<IAutosarProjectFile> PreferredAutosarProjectFileRef { get; }

        /// <summary>Opens a dialog (sandbox) on the root's project.</summary>
        IDialogContainer OpenDialog();

        /// <summary>Forgets which elements the last XML read touched.</summary>
        void ClearTouchedByXmlRead();

        /// <summary>
        /// Imports the content of an AUTOSAR document into the root. Every element of the document has an index
        /// (depth first, counted from <paramref name="index"/>); only the selected indexes are imported (null: all).
        /// </summary>
        void ImportFromXml(XElement autosarElement, ref uint index, HashSet<uint> selectedIndexes, List<IARObject> addedElements, List<IARObject> updatedElements, out uint replacedElementCount);

        /// <summary>Reads the root's AUTOSAR project files: the content of each file replaces what the file held.</summary>
        ReadAutosarProjectFilesResult ReadAutosarProjectFiles(ref uint index, ReadAutosarProjectFilesInput input);
    }
}
