/*
 * Doubles each underscore so that a WPF label shows it literally instead of treating it as an
 * access-key marker.
 */
namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles;

internal static class StringExtension
{
    public static string EscapeForWpfLabel(this string value)
    {
        return value.Replace("_", "__");
    }
}
