/*
 * Holds the settings for running an external program that compares two files and reports the
 * result through its exit code. It stores the program path, an argument template, the exit codes
 * that mean identical, minor differences, different or error, and how to treat any other code. It
 * also holds a parallel-instance limit and console and output flags. Instances are serialized as
 * part of the preferences and copied through Clone when a tool entry is filled from a template.
 */
namespace torneTec.SystemDesk.Components.AutosarSerializer.Preferences.Model
{
    using System;
    using System.Linq;
    using System.Runtime.Serialization;
    using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Diffs.ToolInterface;

    [DataContract(IsReference = true)]
    internal class DiffComparisonTool : IComparisonToolConfig
    {
        /// <summary>
        /// MemberwiseClone shares the array references, so each exit-code array is copied with
        /// ToArray; without this, editing the clone's arrays would also change the template it came
        /// from.
        /// </summary>
        public DiffComparisonTool Clone()
        {
            var result = (DiffComparisonTool)this.MemberwiseClone();
            result.ExitCodesIdentical = this.ExitCodesIdentical.ToArray();
            result.ExitCodesMinorDifferences = this.ExitCodesMinorDifferences.ToArray();
            result.ExitCodesDifferent = this.ExitCodesDifferent.ToArray();
            result.ExitCodesError = this.ExitCodesError.ToArray();

            return result;
        }

        [DataMember]
        public string Path { get; set; }

        [DataMember]
        public string CommandLineArguments { get; set; }

        [DataMember]
        public int[] ExitCodesIdentical { get; set; } = Array.Empty<int>();

        [DataMember]
        public int[] ExitCodesMinorDifferences { get; set; } = Array.Empty<int>();

        [DataMember]
        public int[] ExitCodesDifferent { get; set; } = Array.Empty<int>();

        [DataMember]
        public int[] ExitCodesError { get; set; } = Array.Empty<int>();

        [DataMember]
        public DiffComparisonToolExitCodeInterpretation TreatOtherExitCodesAs { get; set; }

        /// <summary>
        /// The field itself is the data member, so deserialization writes it directly and the range
        /// check in the setter does not run; a new instance starts at 1.
        /// </summary>
        [DataMember]
        private uint maximumParallelInstances = 1;

        public uint MaximumParallelInstances
        {
            get => this.maximumParallelInstances;
            set
            {
                // Accepts 1 to 100 inclusive: 0 or 101 throws, while the AUTOSAR Compare template
                // in AutoSetup sets 5.
                if (value < 1 || value > 100)
                {
                    throw new ArgumentOutOfRangeException(nameof(value));
                }

                this.maximumParallelInstances = value;
            }
        }

        [DataMember]
        public bool HideConsoleWindow { get; set; }

        [DataMember]
        public bool ShowOutput { get; set; }
    }
}
