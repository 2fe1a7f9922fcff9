/*
 * Path and argument template for launching an external program that displays the differences
 * between two files. Clone's shallow copy is enough here because both members are strings.
 */
namespace torneTec.SystemDesk.Components.AutosarSerializer.Preferences.Model
{
    using System.Runtime.Serialization;
    using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Diffs.ToolInterface;

    [DataContract(IsReference = true)]
    internal class DiffViewerTool : IDifferenceViewerConfig
    {
        public DiffViewerTool Clone()
        {
            return (DiffViewerTool)this.MemberwiseClone();
        }

        [DataMember]
        public string Path { get; set; }

        [DataMember]
        public string CommandLineArguments { get; set; }
    }
}
