/*
 * Root of the diff-tool preferences. It owns the list of tool entries and six slots that assign an
 * entry to comparison or viewing for ARXML, catalog and diagram files. Slot setters accept only
 * entries whose matching role flag is set. An entry clears itself from slots when a role is
 * switched off, and deletion clears both roles before removing the entry. The whole object graph
 * is stored as one data-contract string in the application settings; IsReference keeps an entry
 * that appears in the list, in slots and as a Parent as one object across a round trip.
 */
namespace torneTec.SystemDesk.Components.AutosarSerializer.Preferences.Model
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using torneTec.SystemDesk.Components.AutosarSerializer.Preferences.ToolSupport;
    using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
    using torneTec.SystemDesk.Core;
    using torneTec.SystemDesk.Core.Helper;

    [DataContract(IsReference = true)]
    internal class DiffToolPreferences
    {
        #region All diff tools

        /// <summary>
        /// Kept private and exposed read-only so that entries are added through AddNewDiffTool,
        /// which sets their Parent and a unique name.
        /// </summary>
        [DataMember]
        private List<DiffTool> InternalDiffTools { get; set; } = new List<DiffTool>();

        public IReadOnlyList<DiffTool> DiffTools => this.InternalDiffTools;

        public DiffTool AddNewDiffTool()
        {
            // If "New Tool" and "New Tool (2)" already exist, this yields "New Tool (3)".
            string name = this.MakeNameUnique("New Tool");

            DiffTool result = new DiffTool(this, name);
            this.InternalDiffTools.Add(result);
            return result;
        }

        /// <summary>
        /// Appends a counter starting at 2 until the name is free. For preferred "X" with "X" and
        /// "X (2)" taken, the loop tries "X (2)", then returns "X (3)". The check uses exact string
        /// equality against existing entry names only.
        /// </summary>
        public string MakeNameUnique(string preferredName)
        {
            string name = preferredName;
            int i = 2;
            while (this.DiffTools.Select(o => o.Name).Contains(name))
            {
                name = $"{preferredName} ({i++})";
            }

            return name;
        }

        /// <summary>
        /// Slots are cleared before removal so that no slot keeps referring to an entry that is no
        /// longer in the list.
        /// </summary>
        public void DeleteDiffTool(DiffTool diffTool)
        {
            this.RemoveComparisonToolUsage(diffTool);
            this.RemoveViewerToolUsage(diffTool);
            this.InternalDiffTools.Remove(diffTool);
        }

        #endregion

        #region Application Usage

        /// <summary>
        /// Slot fields are serialized directly, so deserialization does not run the role checks in
        /// the setters.
        /// </summary>
        [DataMember]
        private DiffTool? arxmlComparisonTool;

        /// <summary>
        /// Throws if the entry does not have the comparison role; null is always accepted and
        /// clears the slot.
        /// </summary>
        public DiffTool? ArxmlComparisonTool
        {
            get => this.arxmlComparisonTool; 
            set
            {
                CheckCanBeUsedAsComparisonTool(value);
                this.arxmlComparisonTool = value;
            }
        }

        [DataMember]
        private DiffTool? catalogComparisonTool;

        public DiffTool? CatalogComparisonTool
        {
            get => this.catalogComparisonTool; 
            set
            {
                CheckCanBeUsedAsComparisonTool(value);
                this.catalogComparisonTool = value;
            }
        }

        [DataMember]
        private DiffTool? diagramComparisonTool;

        public DiffTool? DiagramComparisonTool
        {
            get => this.diagramComparisonTool; 
            set
            {
                CheckCanBeUsedAsComparisonTool(value);
                this.diagramComparisonTool = value;
            }
        }

        /// <summary>
        /// The viewer slots follow the same pattern but require the viewer role instead.
        /// </summary>
        [DataMember]
        private DiffTool? arxmlViewerTool;

        public DiffTool? ArxmlViewerTool
        {
            get => this.arxmlViewerTool; 
            set
            {
                CheckCanBeUsedAsViewerTool(value);
                this.arxmlViewerTool = value;
            }
        }

        [DataMember]
        private DiffTool? catalogViewerTool;

        public DiffTool? CatalogViewerTool
        {
            get => this.catalogViewerTool; 
            set
            {
                CheckCanBeUsedAsViewerTool(value);
                this.catalogViewerTool = value;
            }
        }

        [DataMember]
        private DiffTool? diagramViewerTool;

        public DiffTool? DiagramViewerTool
        {
            get => this.diagramViewerTool;
            set
            {
                CheckCanBeUsedAsViewerTool(value);
                this.diagramViewerTool = value;
            }
        }

        #endregion

        /// <summary>
        /// Uses reference equality, so only slots holding this exact instance are cleared. One
        /// entry may occupy several slots, and each slot is checked in turn.
        /// </summary>
        public void RemoveViewerToolUsage(DiffTool viewerTool)
        {
            if (ReferenceEquals(this.ArxmlViewerTool, viewerTool))
            {
                this.ArxmlViewerTool = null;
            }
            if (ReferenceEquals(this.CatalogViewerTool, viewerTool))
            {
                this.CatalogViewerTool = null;
            }
            if (ReferenceEquals(this.DiagramViewerTool, viewerTool))
            {
                this.DiagramViewerTool = null;
            }
        }

        /// <summary>
        /// Mirrors RemoveViewerToolUsage for the three comparison slots.
        /// </summary>
        public void RemoveComparisonToolUsage(DiffTool comparisonTool)
        {
            if (ReferenceEquals(this.ArxmlComparisonTool, comparisonTool))
            {
                this.ArxmlComparisonTool = null;
            }
            if (ReferenceEquals(this.CatalogComparisonTool, comparisonTool))
            {
                this.CatalogComparisonTool = null;
            }
            if (ReferenceEquals(this.DiagramComparisonTool, comparisonTool))
            {
                this.DiagramComparisonTool = null;
            }
        }

        #region Settings

        /// <summary>
        /// Assigns the serialized graph to the setting value; ReadFromSettings follows its own call
        /// with SettingsManager.TrySave to persist it.
        /// </summary>
        public void WriteToSettings()
        {
            Settings.Default.DiffToolPreferences = DataContractSerializerHelper.Serialize(this);
        }

        /// <summary>
        /// When deserialization yields null, builds fresh preferences and lets AutoSetup.Initialize
        /// add any AUTOSAR Compare installation it finds. It then writes and saves the result so
        /// the next read finds it.
        /// </summary>
        public static DiffToolPreferences ReadFromSettings()
        {
            var result = DataContractSerializerHelper.Deserialize<DiffToolPreferences>(Settings.Default.DiffToolPreferences);
            if (result == null)
            {
                result = new DiffToolPreferences();
                AutoSetup.Initialize(result);
                result.WriteToSettings();
                SettingsManager.TrySave(Settings.Default);
            }

            return result;
        }

        #endregion

        /// <summary>
        /// Null passes so that slots can be cleared; the error message includes the tool's name.
        /// </summary>
        private static void CheckCanBeUsedAsComparisonTool(DiffTool? value)
        {
            if (value != null && !value.IsComparisonToolSelected)
            {
                throw new Exception(string.Format(Resources.ExceptionXCannotBeUsedAsComparisonTool, value.Name));
            }
        }

        private static void CheckCanBeUsedAsViewerTool(DiffTool? value)
        {
            if (value != null && !value.IsViewerToolSelected)
            {
                throw new Exception(string.Format(Resources.ExceptionXCannotBeUsedAsDifferenceViewer, value.Name));
            }
        }
    }
}
