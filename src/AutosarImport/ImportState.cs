/*
 * Holds a progress counter for an import: callers advance Index toward the fixed MaxIndex.
 */
namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarImport
{
    internal class ImportState
    {
        public bool Active { get; set; }
        public uint Index;
        public uint MaxIndex { get; private set; }

        public ImportState(uint maxIndex)
        {
            MaxIndex = maxIndex;
            Active = true;
        }

        public int GetPercentage()
        {
            // Computed in double and truncated, e.g. Index 3 of MaxIndex 12 gives 25.
            return (int)((double)Index / MaxIndex * 100);
        }
    }
}
