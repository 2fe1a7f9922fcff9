/*
 * A named tool entry owned by a DiffToolPreferences, holding one comparison configuration and one
 * viewer configuration. Two flags say whether each role is enabled. Renaming is checked against
 * reserved names and the parent's other entries. Switching a role off first removes this entry
 * from every slot in the parent that uses it for that role, so no slot is left holding a tool
 * without that role.
 */
namespace torneTec.SystemDesk.Components.AutosarSerializer.Preferences.Model
{
    using System;
    using System.Linq;
    using System.Runtime.Serialization;
    using torneTec.SystemDesk.Components.AutosarSerializer.Properties;

    [DataContract(IsReference = true)]
    internal class DiffTool
    {
        [DataMember]
        public DiffToolPreferences Parent { get; private set; }

        [DataMember]
        private string name;

        public string Name
        {
            get => this.name;
            set
            {
                this.CheckCanSetName(value);
                this.name = value;
            }
        }

        [DataMember]
        private bool isComparisonToolSelected;

        public bool IsComparisonToolSelected
        {
            get => this.isComparisonToolSelected;
            set
            {
                // Only switching off touches the parent; setting true just records the flag.
                // Clearing the slots assigns null, which the parent's role checks always accept.
                if (!value)
                {
                    this.Parent.RemoveComparisonToolUsage(this);
                }

                this.isComparisonToolSelected = value;
            }
        }

        [DataMember]
        public DiffComparisonTool ComparisonTool { get; private set; }

        /// <summary>
        /// Stores a clone rather than the template, so later changes such as setting Path do not
        /// reach the shared template.
        /// </summary>
        public void SetComparisonToolFromTemplate(DiffComparisonTool template)
        {
            this.ComparisonTool = template.Clone();
        }

        [DataMember]
        private bool isViewerToolSelected;

        public bool IsViewerToolSelected
        {
            get => this.isViewerToolSelected;
            set
            {
                if (!value)
                {
                    this.Parent.RemoveViewerToolUsage(this);
                }

                this.isViewerToolSelected = value;
            }
        }

        [DataMember]
        public DiffViewerTool ViewerTool { get; private set; }

        public void SetViewerToolFromTemplate(DiffViewerTool template)
        {
            this.ViewerTool = template.Clone();
        }

        /// <summary>
        /// The name is written to the field, bypassing CheckCanSetName, so the caller must pass a
        /// valid unique name, as AddNewDiffTool does. Both roles start unselected with empty
        /// configurations.
        /// </summary>
        public DiffTool(DiffToolPreferences parent, string name)
        {
            this.Parent = parent;
            this.name = name;
            this.ComparisonTool = new DiffComparisonTool();
            this.ViewerTool = new DiffViewerTool();
        }

        /// <summary>
        /// Throws for null or whitespace, for either reserved resource name, and for a name used by
        /// any other entry in the parent. Because the entry excludes itself, setting its current
        /// name again passes.
        /// </summary>
        private void CheckCanSetName(string? value)
        {
            if (string.IsNullOrWhiteSpace(value)
                || value == PreferencesResources.ToolName_BinaryComparison
                || value == PreferencesResources.ToolName_None
                || this.Parent.DiffTools.Where(o => o != this).Select(o => o.Name).Contains(value))
            {
                throw new Exception(Resources.ExceptionEnterUniqueNameForToolConfiguration);
            }
        }
    }
}
