/*
 * Pairs a ReadOnlyFileHandling value with the text shown for it, and ToString returns that text as
 * the label. Equality and the hash code use only Handling, so two items with different texts but
 * the same Handling are equal.
 */
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles;

internal class AutosarProjectFileReadOnlyHandlingItem
{
    public ReadOnlyFileHandling Handling { get; }

    public string DisplayText { get; }

    public AutosarProjectFileReadOnlyHandlingItem(ReadOnlyFileHandling handling, string displayText)
    {
        Handling = handling;
        DisplayText = displayText;
    }

    public override string ToString()
    {
        return DisplayText;
    }

    public override bool Equals(object obj)
    {
        if (obj is null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // The exact type test keeps an instance of a derived type from comparing equal to this
        // one.
        if (obj.GetType() != GetType())
        {
            return false;
        }

        return Equals((AutosarProjectFileReadOnlyHandlingItem)obj);
    }

    protected bool Equals(AutosarProjectFileReadOnlyHandlingItem other)
    {
        return Handling == other.Handling;
    }

    public override int GetHashCode()
    {
        // Casting the enum gives a hash that agrees with Equals, which compares only Handling.
        return (int)Handling;
    }
}
