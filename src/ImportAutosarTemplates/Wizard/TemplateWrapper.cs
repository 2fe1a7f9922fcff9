/*
 * Pairs a template file with an import flag; Name and FullName read from the file info, so it must
 * be set before either is read.
 */
using System.IO;

namespace torneTec.SystemDesk.Components.AutosarSerializer.ImportAutosarTemplates.Wizard
{
    public class TemplateWrapper
    {
        public FileInfo TemplateFileInfo { get; set; }
        public bool ImportTemplate { get;set; }

        public string Name
        {
            get { return TemplateFileInfo.Name; }
        }

        public string FullName
        {
            get { return TemplateFileInfo.FullName; }
        }
    }
}
