/*
 * Lets the user view and change the AUTOSAR schema version of several project files at once. The
 * constructor takes a snapshot of the files and shows a schema name only when all of them share
 * one version; otherwise it shows the DifferentSchemaVersions sentinel. The view offers the names
 * from SchemaVersionItems as choices for SchemaVersion. BeforeOpeningDialog sizes the window and
 * sets its owner before it is shown. On OK, a chosen schema is parsed back and written to every
 * file, unless the sentinel is still selected.
 */
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.Components.BarKeeper;
using torneTec.SystemDesk.GuiFoundation.Mvvm;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using System.Collections.Generic;
using System.Linq;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Dialogs.MultiProperty
{
    internal class MultiPropertyViewModel : BaseViewModel<MultiPropertyView>
    {
        /// <summary>
        /// Sentinel meaning the files do not share one schema version; while SchemaVersion holds
        /// it, OK leaves every file unchanged.
        /// </summary>
        private const string DifferentSchemaVersions = "";
        private string schemaVersion;
        private IAutosarSerializer autosarSerializer;
        private IAutosarProjectFile[] autosarProjectFiles;

        public MultiPropertyViewModel(IEnumerable<IAutosarProjectFile> autosarProjectFiles)
        {
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 110;
            this.ContextId = 210;
            this.autosarSerializer = AutosarSerializerComponentAccess.AutosarSerializer;
            // Copied into an array so the sequence is enumerated once, and the same files are
            // counted here and updated on OK.
            this.autosarProjectFiles = autosarProjectFiles.ToArray();
            if (this.autosarProjectFiles.Length > 0)
            {
                // Example: versions {A, A, B} give two distinct entries, so the sentinel is shown;
                // {A, A} give one entry, and its name is shown.
                var versions = this.autosarProjectFiles.Select(mf => mf.SchemaVersion.Value).Distinct().ToArray();
                if (versions.Length == 1)
                    SchemaVersion = this.autosarSerializer.GetSchemaName(versions[0]);
                else
                    SchemaVersion = DifferentSchemaVersions;
            }
            else
            {
                SchemaVersion = DifferentSchemaVersions;
            }
        }

        public string SchemaVersion
        {
            get { return schemaVersion; }
            set
            {
                schemaVersion = value;
                OnPropertyChanged(nameof(SchemaVersion));
            }
        }

        /// <summary>
        /// Evaluated anew on each read, yielding the names of schemas that are both exportable and
        /// importable, in export-list order.
        /// </summary>
        public IEnumerable<string> SchemaVersionItems => GetSupportedSchemas();

        private IEnumerable<string> GetSupportedSchemas()
        {
            foreach (var schema in this.autosarSerializer.GetSupportedExportSchemas())
            {
                if (this.autosarSerializer.GetSupportedImportSchemas().Contains(schema))
                    yield return this.autosarSerializer.GetSchemaName(schema);
            }
        }

        public System.Windows.Window DialogOwner { get; set; }

        public override void BeforeOpeningDialog()
        {
            this.Dialog.MinWidth = 680;
            this.Dialog.MinHeight = 160;
            this.Dialog.Width = this.Dialog.MinWidth;
            this.Dialog.Height = this.Dialog.MinHeight;
            if (DialogOwner != null)
                this.Dialog.Owner = DialogOwner;
            base.BeforeOpeningDialog();
        }

        public override string DialogTitle => "AUTOSAR Project Files";
        public override System.Windows.Media.ImageSource Icon => AutosarSerializerImages.AutosarProjectFile.Source;

        protected override void OnOkButtonClicked()
        {
            if (SchemaVersion != DifferentSchemaVersions)
            {
                var schema = this.autosarSerializer.ParseSchemaString(SchemaVersion);
                foreach (var autosarProjectFile in this.autosarProjectFiles)
                {
                    autosarProjectFile.SchemaVersion.Set(schema);
                }
            }
            base.OnOkButtonClicked();
        }
    }
}
