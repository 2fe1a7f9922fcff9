/*
 * Converts AUTOSAR XML files between schema versions and removes elements that the schema no
 * longer defines. ConvertFile copies the file when the versions match; otherwise it asks
 * GetConversionAction for a delegate and runs it on the source and target paths. That delegate
 * wraps either a direct registered converter or a chain of single-step converters that walks the
 * version progression up or down. Outside silent mode, a progress message is set as the message
 * context and removed in the finally block. The return value is the schema validation result for
 * the written file, or false after a failure.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using torneTec.SystemDesk.Components.AutosarSerializer.Tools;
using torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters;
using System.Linq;
using System.Collections.Generic;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Core;
using static torneTec.SystemDesk.Core.MessageHelper;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal
{
    /// <summary>
    /// Provides the schema converter functionality.
    /// </summary>
    internal static class AutosarSchemaConverter
    {
        /// <summary>
        /// This overload discards the converter output, submits messages only when not silent, and
        /// keeps validation enabled.
        /// </summary>
        public static bool ConvertFile(string sourceFile, string targetFile, ArSchemas fromVersion, ArSchemas toVersion, AutosarSerializerPart.ErrorContext errContext, bool silentMode = false)
        {
            SchemaConverterOutput converterOutput;
            return ConvertFile(sourceFile, targetFile, fromVersion, toVersion, errContext, out converterOutput, silentMode, !silentMode);
        }

        /// <summary>
        /// Returns the target schema validation result when a converter exists (true when
        /// validation is not enabled); on a caught exception or no converter, converterOutput is
        /// null and the result is false.
        /// </summary>
        public static bool ConvertFile(string sourceFile, string targetFile, ArSchemas fromVersion, ArSchemas toVersion, AutosarSerializerPart.ErrorContext errContext, out SchemaConverterOutput converterOutput, bool silentMode = false, bool submitMessages = false, bool enableValidation = true)
        {
            // Equal versions need no conversion, and the method returns true with an empty output
            // and no validation.
            if (fromVersion == toVersion)
            {
                if (sourceFile != targetFile)
                {
                    File.Copy(sourceFile, targetFile, true);
                    FileHelper.ValidatePath(targetFile);
                    // File.Copy keeps the source file's attributes, so a read-only flag copied
                    // from the source is cleared on the target.
                    new FileInfo(targetFile).IsReadOnly = false;
                }
                converterOutput = new SchemaConverterOutput();
                return true;
            }

            if ((!silentMode) && (fromVersion != toVersion))
            {
                // The converting message becomes the context for messages submitted later in this
                // call, until the finally block removes it.
                SubmittedMessageAdapter message = AutosarSerializerMessages.ConvertingAutosarMessage(sourceFile, AutosarSchemaProvider.SchemaVersionToString(fromVersion), AutosarSchemaProvider.SchemaVersionToString(toVersion)).Submit();
                if( message != null )
                    message.SetAsContext();
            }

            try
            {
                // A null action means there is no direct converter and no complete step-by-step
                // chain.
                Func<string, string, SchemaConverterOutput> action = GetConversionAction(fromVersion, toVersion);

                if (action != null)
                {
                    converterOutput = action(sourceFile, targetFile);
                    // Conversion messages go out only when the call is not silent and the caller
                    // asked for them.
                    if (!silentMode && submitMessages)
                    {
                        if (converterOutput.PerformedNonBreakingChanges)
                        {
                            AutosarSerializerMessages.ConvertedDataToEquivalentRepresentationMessage().Submit();
                        }
                        foreach (RawMessage m in converterOutput.BreakingChangeMessages)
                        {
                            m.Submit();
                        }
                    }
                    // Validation, where enabled, runs against the target version even if only
                    // non-breaking changes were made; its result decides the return value.
                    return !enableValidation || SchemaValidation.TryValidateSchema(targetFile, toVersion, false);
                }
                else
                {
                    // When no converter exists, the error goes to errContext and the method falls
                    // through to return false.
                    errContext.SubmitErrorMessage(AutosarSerializerMessages.NoConverterFoundMessage(AutosarSchemaProvider.SchemaVersionToString(fromVersion), AutosarSchemaProvider.SchemaVersionToString(toVersion)));
                }
            }
            catch (Exception e)
            {
                // The exception is always logged. It is shown to the user only outside silent
                // mode, and it is rethrown in silent mode or under unit tests, so those callers
                // get the exception instead of false.
                AutosarSerializerMessages.OnlyLogMessage(e.ToString()).Submit();
                if (!silentMode)
                    errContext.SubmitErrorMessage(AutosarSerializerMessages.SchemaConverterErrorMessage(e.Message)).Display(true);
                if (silentMode || AutosarSerializerComponent.UnitTest)
                    throw;
            }
            finally
            {
                if (!silentMode)
                    ServiceProvider.TryGetService<IMessageForwarder>().RemoveContext();
            }
            
            // This point is reached after a missing converter or a swallowed exception.
            converterOutput = null;
            return false;
        }

        /// <summary>
        /// Gets a function that converts from one schema version to another or null, if conversion is not supported.
        /// </summary>
        /// <param name="fromVersion">Source version.</param>
        /// <param name="toVersion">Target version.</param>
        /// <returns>Function that executes the conversion, or null, if conversion is not supported.</returns>
        private static Func<string, string, SchemaConverterOutput> GetConversionAction(ArSchemas fromVersion, ArSchemas toVersion)
        {
            //use Converter class to see what to do
            Converters.Converter directConverter = Converters.Get(fromVersion, toVersion);
            // A direct converter is always preferred, even when a step-by-step chain would also
            // exist.
            if (directConverter != null)
            {
                return (sourceFile, targetFile) =>
                {
                    AbstractAutosar4SchemaConverter converter = directConverter.GetInstance(new SchemaConverterInput(sourceFile, targetFile));
                    return converter.Convert();
                };
            }

            // As a quick precheck, a chain is tried only if at least one converter starts at the
            // source version and one ends at the target version.
            IEnumerable<Converters.Converter> searchFrom = Converters.GetFrom(fromVersion);
            IEnumerable<Converters.Converter> searchTo = Converters.GetTo(toVersion);
            if(searchFrom.Any() && searchTo.Any())
            {
                // Comparing the two progression indices decides whether the walk increments or
                // decrements the version.
                bool searchUp = Converters.GetSchemaVersionProgressionIndex(fromVersion) < Converters.GetSchemaVersionProgressionIndex(toVersion);

                List<Converters.Converter> converterSequence = new List<Converters.Converter>();
                // For example, with a progression A, B, C, D and a request from A to D, the loop
                // collects A→B, B→C and C→D. A single missing step makes the whole lookup return
                // null.
                for (ArSchemas iterSchema = fromVersion; iterSchema != toVersion; iterSchema = searchUp ? Converters.IncrementSchemaVersion(iterSchema) : Converters.DecrementSchemaVersion(iterSchema))
                {
                    Converters.Converter iterConv = Converters.Get(iterSchema, searchUp ? Converters.IncrementSchemaVersion(iterSchema) : Converters.DecrementSchemaVersion(iterSchema));
                    if (iterConv == null)
                        //didn't find a converter
                        return null;

                    converterSequence.Add(iterConv);
                }

                // A one-step chain would be the direct lookup that already failed, so only chains
                // of two or more steps produce a delegate, and anything else falls through to
                // null.
                if(converterSequence.Count > 1)
                {
                    //do conversion in several steps
                    return (sourceFile, targetFile) =>
                    {
                        // The source is parsed once, and each step gets an input built around the
                        // same XDocument, so the steps work in sequence on one in-memory tree. The
                        // target file is written only after all steps have run.
                        XDocument loadedXml = XDocument.Load(sourceFile);
                        List<SchemaConverterOutput> converterOutput = new List<SchemaConverterOutput>(converterSequence.Count);
                        foreach (Converters.Converter iterConv in converterSequence)
                        {
                            SchemaConverterInput iterInput = new SchemaConverterInput(loadedXml);
                            AbstractAutosar4SchemaConverter converter = iterConv.GetInstance(iterInput);
                            converterOutput.Add(converter.Convert());
                        }

                        //write result in the end
                        using (XmlTextWriter writer = XmlTools.GetDefaultXmlWriter(targetFile))
                            loadedXml.Save(writer);

                        // The per-step outputs are merged into one result, which the caller uses
                        // to decide which messages to submit.
                        return SchemaConverterOutput.Merge(converterOutput);
                    };
                }
            }

            return null;
        }

        /// <summary>
        /// Runs a dedicated converter that writes straight to targetFile. It returns true on
        /// success; on an exception it logs and displays the error and returns false. It sets no
        /// message context and performs no validation.
        /// </summary>
        public static bool ConvertAutosar403420To403421(string sourceFile, string targetFile, AutosarSerializerPart.ErrorContext errContext)
        {
            try
            {
                SchemaConverter403_420To403_421 converter = new SchemaConverter403_420To403_421(sourceFile);
                converter.Convert(targetFile);
                return true;
            }
            catch (Exception e)
            {
                AutosarSerializerMessages.OnlyLogMessage(e.ToString()).Submit();
                errContext.SubmitErrorMessage(AutosarSerializerMessages.SchemaConverterErrorMessage(e.Message)).Display(true);                
            }
            return false;
        }

        /// <summary>
        /// Both the title message and message submission follow !silentMode in this overload.
        /// </summary>
        public static bool CleanRemovedElements(string sourceFile, string targetFile, string displayFile, AutosarSerializerPart.ErrorContext errContext, bool silentMode = false)
        {
            SchemaConverterOutput converterOutput;
            return CleanRemovedElements(sourceFile, targetFile, displayFile, errContext, out converterOutput, !silentMode, !silentMode);
        }

        public static bool CleanRemovedElements(string sourceFile, string targetFile, string displayFile, AutosarSerializerPart.ErrorContext errContext, out SchemaConverterOutput converterOutput, bool showTitleMessage = false, bool submitMessages = false)
        {
            try
            {
                AbstractAutosar4SchemaConverter converter = new ArFileCleaner00052(new SchemaConverterInput(sourceFile, targetFile));
                // The schema set for removed elements is loaded before the cleaner runs and is
                // used afterwards for validation.
                XmlSchemaSet schema = AutosarSchemaProvider.GetRemovedSchemaDefinition();

                if (showTitleMessage)
                    AutosarSerializerMessages.FileCleaningMessage(displayFile).Submit().SetAsContext();
                converterOutput = converter.Convert();
                if (submitMessages)
                {
                    foreach (RawMessage m in converterOutput.BreakingChangeMessages)
                    {
                        m.Submit();
                    }
                }

                // The cleaned target file is validated against the default schema version together
                // with the removed-element schema set, and that result is returned. Unlike
                // ConvertFile, exceptions here are never rethrown.
                using (FileStream fs = new FileStream(targetFile, FileMode.Open, FileAccess.Read))
                {
                    return SchemaValidation.TryValidateSchemaInternal(fs, AutosarCapability.GetDefaultSchemaVersion(), schema, false);
                }
            }
            catch (Exception e)
            {
                AutosarSerializerMessages.OnlyLogMessage(e.ToString()).Submit();
                errContext.SubmitErrorMessage(AutosarSerializerMessages.SchemaConverterErrorMessage(e.Message)).Display(true);
            }
            finally
            {
                if (showTitleMessage)
                    ServiceProvider.TryGetService<IMessageForwarder>().RemoveContext();
            }

            // This point is reached only after a caught exception, so the output is null and the
            // result is false.
            converterOutput = null;
            return false;
        }
    }
}
