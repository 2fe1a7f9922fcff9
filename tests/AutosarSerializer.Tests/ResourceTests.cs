/*
 * Checks the resource designer classes by reflection, and the preference automation name lists.
 * The first test reads every static property of Resources and PreferencesResources. It requires a
 * non-null value and, for strings, non-blank text whose highest format placeholder matches the
 * argument count in FormatArgs. It then formats that text once to catch malformed braces. The
 * second test requires the names in each preference list to be non-empty and distinct.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;
using torneTec.SystemDesk.Components.AutosarSerializer.Preferences.Automation;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using Xunit;

namespace AutosarSerializer.Tests
{
    /// <summary>
    /// The texts behind the designer classes, and the preference automation names made from them.
    /// </summary>
    public class ResourceTests
    {
        /// <summary>
        /// Keys whose texts hold format placeholders, with the number of arguments they take (every call site
        /// that formats one passes at least that many).
        /// </summary>
        private static readonly Dictionary<string, int> FormatArgs = new Dictionary<string, int>
        {
            { "PreferencesResources.Exception_SchemaVersionNotSupported", 1 },
            { "Resources.ColumnHeader_HiddenCount", 1 },
            { "Resources.ComparisonResult_Different", 1 },
            { "Resources.ComparisonResult_Error", 2 },
            { "Resources.ComparisonResult_Identical2", 1 },
            { "Resources.ComparisonResult_MinorDifferences", 1 },
            { "Resources.ComparisonResult_Missing", 1 },
            { "Resources.DialogTitle_ManagerAutosarProjectFileAssignments", 1 },
            { "Resources.DialogTitle_SelectAutosarForPath", 1 },
            { "Resources.DialogTitle_SelectExecutable", 1 },
            { "Resources.DiffTitle_SystemDeskRepresentation", 1 },
            { "Resources.DiffTitleSuffix_AfterConversionTo", 1 },
            { "Resources.ErrorMessageAutosarProjectFileDoesNotExist", 1 },
            { "Resources.ErrorMessageAutosarProjectFilePathInListNotUnique", 1 },
            { "Resources.ErrorMessageCouldNotRemoveReadOnlyFlag", 2 },
            { "Resources.ErrorMessageFailedToCheckAutosarProjectFileReason", 2 },
            { "Resources.ErrorMessageOnlyExecutablesNamedXAreSupported", 1 },
            { "Resources.ErrorMessageUnexpectedError", 1 },
            { "Resources.ExceptionCouldNotResolvePath", 2 },
            { "Resources.ExceptionCouldNotStartCompareTool", 1 },
            { "Resources.ExceptionCouldNotWriteAutosarProjectFileToShowDiff", 1 },
            { "Resources.ExceptionElementWithPathIsNotOfType", 2 },
            { "Resources.ExceptionErrorsDuringCheckForDifferences", 1 },
            { "Resources.ExceptionExportListContainsInvalidElement", 1 },
            { "Resources.ExceptionFailedToCloseFileStream", 2 },
            { "Resources.ExceptionFileDoesNotExist", 1 },
            { "Resources.ExceptionNoElementFoundWithPath", 2 },
            { "Resources.ExceptionSchemaVersionNotSupportedForExport", 1 },
            { "Resources.ExceptionWrongAutosarRoot", 1 },
            { "Resources.ExceptionXCannotBeUsedAsComparisonTool", 1 },
            { "Resources.ExceptionXCannotBeUsedAsDifferenceViewer", 1 },
            { "Resources.ImportViewPreferredAutosarProjectFileInfoText", 2 },
            { "Resources.MenuItem_LocateElementInAutosarProjectFile", 1 },
            { "Resources.MessageAutoAssignAlreadyHadDefinition", 1 },
            { "Resources.MessageAutoAssignAssignedDefinition", 1 },
            { "Resources.MessageAutoAssignCouldNotAssign", 1 },
            { "Resources.MessageBAUDRATEValueCannotBeEvenlyDividedRoundingUp", 2 },
            { "Resources.MessageChangesInAutosarProjectFileRoot", 1 },
            { "Resources.MessageCouldNotConvertReferenceWithReason", 2 },
            { "Resources.MessageModified0AttributeValueOn1ElementFrom2To3ToMatchNewPattern", 4 },
            { "Resources.MessageModified0ElementValueOn1ElementFrom2To3ToMatchNewPattern", 4 },
            { "Resources.MessagePendingActionAddAutosarProjectFile", 1 },
            { "Resources.MessagePendingActionAddEcuConfiguration", 1 },
            { "Resources.MessagePendingActionRemoveAutosarProjectFile", 1 },
            { "Resources.MessagePendingActionRemoveEcuConfiguration", 1 },
            { "Resources.MessageReadAutosarProjectFileDifferentSchemaVersion", 2 },
            { "Resources.MessageReadAutosarProjectFileEcuConfigCreatedByDifferentSdVersion", 1 },
            { "Resources.MessageRemoved0AttributeFrom1Element", 2 },
            { "Resources.MessageRemoved0AttributeFrom1ElementValue2DoesNotMatchPattern3", 4 },
            { "Resources.MessageRemoved0ElementFrom1Element", 2 },
            { "Resources.MessageRemoved0ElementFrom1ElementItCannotHaveMoreThan2ChildElementsNamed3", 4 },
            { "Resources.MessageRemoved0ElementFrom1ElementNegativeValue2NotAllowed", 3 },
            { "Resources.MessageRemoved0ElementFrom1ElementShortNameValue2DoesNotMatchPattern3", 4 },
            { "Resources.MessageRemoved0ElementFrom1ElementValue2DoesNotMatchPattern3", 4 },
            { "Resources.MessageRemoved0ElementFrom1ElementValue2DoesNotMatchThePattern3", 4 },
            { "Resources.MessageRemoved0ElementFrom1ElementValue2IsNotDouble", 3 },
            { "Resources.MessageRemoved0ElementFrom1ElementValue2IsNotNmToken", 3 },
            { "Resources.MessageRemoved0ElementFrom1ElementValue2IsNotPositiveInteger", 3 },
            { "Resources.MessageRemoved0ElementFrom1ElementValue2IsNotSupported", 3 },
            { "Resources.MessageRemoved0ElementFrom1ElementValueOfDESTAttribute2IsNotSupported", 3 },
            { "Resources.MessageRemovedSPEEDElementFromXElementValueIsNegative", 2 },
            { "Resources.MessageWriteAutosarProjectFileDifferentSchemaVersion", 1 },
            { "Resources.MessageWriteAutosarProjectFileDuplicateDiagramFilePathInOtherFile", 2 },
            { "Resources.MessageWriteAutosarProjectFileDuplicateDiagramFilePathInSameFile", 1 },
            { "Resources.ProgressDialogTextPreparingAutosarProjectFilesOf", 1 },
            { "Resources.ProgressDialogTextReadingAutosarProjectFilesOf", 1 },
            { "Resources.ProgressText_AddingFile", 1 },
            { "Resources.Removed0ElementFrom1ElementValue2IsLonger_OrDoesNotMatchThePattern3", 4 },
            { "Resources.ToolTip_CurrentlyX", 1 },
            { "Resources.ToolTip_LastUsedAutosarProjectFileListPath", 2 },
            { "Resources.TraceMessageStartingImport", 2 },
            { "Resources.TreeNode_AddNewEcuConfig", 3 },
        };

        /// <summary>
        /// A key that is absent from FormatArgs counts as taking no arguments, so any placeholder
        /// in its text fails the test. Adding a placeholder to a text therefore needs an entry in
        /// FormatArgs as well.
        /// </summary>
        [Fact]
        public void EveryKeyResolvesAndHasPlaceholdersForExactlyTheArgumentsItTakes()
        {
            // Matches {0}, {1,-5} or {2:N2} and captures the index. The lookbehind skips an
            // escaped brace, so in "{{0}}" neither brace starts a match.
            var placeholder = new Regex(@"(?<!\{)\{(\d+)(,-?\d+)?(:[^}]*)?\}");
            foreach (var type in new[] { typeof(Resources), typeof(PreferencesResources) })
            {
                // Non-public statics are included, and the ResourceManager and Culture members are
                // left out because they are not texts.
                var properties = type.GetProperties(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(p => p.PropertyType != typeof(ResourceManager) && p.PropertyType != typeof(CultureInfo));
                foreach (var property in properties)
                {
                    // The key is the class name plus the property name, such as
                    // Resources.ToolTip_CurrentlyX, which is the form FormatArgs uses.
                    var key = type.Name + "." + property.Name;
                    var value = property.GetValue(null);
                    // A null value fails with the key as the assertion message.
                    Assert.True(value != null, key);
                    // Non-string resources only have to be non-null; the text checks below apply
                    // to strings alone.
                    if (!(value is string text))
                    {
                        continue;
                    }

                    // Whitespace-only text fails as well as empty text.
                    Assert.True(text.Trim().Length > 0, key);
                    // TryGetValue leaves count at 0 for an unlisted key, so highest must then be
                    // -1.
                    FormatArgs.TryGetValue(key, out var count);
                    // DefaultIfEmpty makes a text with no placeholders yield -1 instead of Max
                    // throwing on an empty sequence. Only the highest index is compared: for
                    // ComparisonResult_Error, a count of 2 requires the highest to be {1}, and a
                    // text using only {1} would also pass this check.
                    var highest = placeholder.Matches(text).Cast<Match>()
                        .Select(m => int.Parse(m.Groups[1].Value)).DefaultIfEmpty(-1).Max();
                    Assert.True(highest == count - 1, key + ": highest placeholder {" + highest + "}, callers pass " + count);
                    // Texts that take no arguments are not formatted, so their literal braces are
                    // never checked here.
                    if (count > 0)
                    {
                        // Formatting with count null arguments throws FormatException on malformed
                        // braces, such as a lone "{", which the regex cannot see. Null arguments
                        // format as empty text, so their values do not matter.
                        string.Format(text, new object[count]);
                    }
                }
            }
        }

        [Fact]
        public void PreferenceAutomationNamesAreUniqueAndNonEmpty()
        {
            // The two name lists are checked separately, so the same name appearing in both lists
            // is not a failure.
            foreach (var names in new[] { new PreferenceAutomation().Preferences, new ToolCollection().Preferences })
            {
                // IsNullOrEmpty lets a whitespace-only name pass.
                Assert.All(names, name => Assert.False(string.IsNullOrEmpty(name)));
                // Grouping by name and keeping the groups larger than one leaves exactly the
                // duplicated names, which Assert.Empty lists in its failure message.
                Assert.Empty(names.GroupBy(name => name).Where(g => g.Count() > 1).Select(g => g.Key));
            }
        }
    }
}
