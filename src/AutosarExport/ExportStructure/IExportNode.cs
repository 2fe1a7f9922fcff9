/*
 * Gives an export node access to the export packages it contains, held in a list.
 */
using System.Collections.Generic;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarExport.ExportStructure
{
    internal interface IExportNode
    {
        List<ExportPackage> ContainedPackages { get; }
    }
}
