/*
 * Validates an AUTOSAR XML file against a schema by reading it to the end through a validating
 * XmlReader. The public TryValidateSchema overloads return a result that converts implicitly to
 * bool. For the Autosar4030 schema, a failed pass is retried with the Autosar403420 schema, and
 * the result records when only that second schema passed. Errors either go to the message system
 * or collect in a caller-supplied list, with at most 100 reported per pass plus one notice that
 * there were more. The stream is rewound after each pass so it can be read again.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Special;
using torneTec.SystemDesk.DomainModel.EntityFoundation;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Tools
{
    internal static class SchemaValidation
    {
        /// <summary>
        /// IsAutosar403420 is true only when the Autosar4030 pass failed and the retry with
        /// Autosar403420 passed.
        /// </summary>
        public struct SchemaValidationResult
        {
            public bool IsValid;
            public bool IsAutosar403420;

            public SchemaValidationResult(bool isValid)
            {
                this.IsValid = isValid;
                this.IsAutosar403420 = false;
            }

            public SchemaValidationResult(bool isValid, bool isAutosar403420)
            {
                this.IsValid = isValid;
                this.IsAutosar403420 = isAutosar403420;
            }

            /// <summary>
            /// Lets callers test the result directly in a condition, ignoring the schema flag.
            /// </summary>
            public static implicit operator bool(SchemaValidationResult result)
            {
                return result.IsValid;
            }
        }

        /// <summary>
        /// Opens the file read-only with shared read access and disposes the stream when validation
        /// returns.
        /// </summary>
        public static SchemaValidationResult TryValidateSchema(string filePath, ArSchemas schema, bool multipleMessages = true)
        {
            using FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
            return TryValidateSchema(fileStream, schema, multipleMessages);
        }

        public static SchemaValidationResult TryValidateSchema(FileStream fileStream, ArSchemas schema, bool multipleMessages = true)
        {
            if (schema == ArSchemas.Autosar4030)
            {
                // With multiple messages, one message is submitted and set as context around both
                // passes; the finally block removes it even if validation throws.
                Core.MessageHelper.SubmittedMessageAdapter? context = multipleMessages ? AutosarSerializerMessages.ExtendedSchemaSupport403Message().Submit().SetAsContext() : null;

                try
                {
                    bool isAutosar403420 = false;
                    bool num = TryValidateSchemaInternal(fileStream, schema, AutosarSchemaProvider.GetSchemaDefinition(schema), multipleMessages);

                    if (!num)
                    {
                        // The second pass can read the same stream because
                        // TryValidateSchemaInternal seeks back to the start in its finally block.
                        AutosarSerializerMessages.TryingAgainWithDifferentDocVersionMessage().Submit();
                        num = TryValidateSchemaInternal(fileStream, ArSchemas.Autosar403420, AutosarSchemaProvider.GetSchemaDefinition(ArSchemas.Autosar403420), multipleMessages);

                        if (num)
                            isAutosar403420 = true;
                    }

                    return new SchemaValidationResult(num, isAutosar403420);
                }
                finally
                {
                    context?.RemoveContext();
                }
            }

            return new SchemaValidationResult(TryValidateSchemaInternal(fileStream, schema, AutosarSchemaProvider.GetSchemaDefinition(schema), multipleMessages), false);
        }

        /// <summary>
        /// Submits messages directly rather than collecting them in the list.
        /// </summary>
        internal static bool TryValidateSchemaInternal(FileStream fileStream, ArSchemas schema, XmlSchemaSet schemaSet, bool multipleMessages)
        {
            List<RawMessage> msg = new List<RawMessage>();
            return TryValidateSchemaInternal(fileStream, schema, schemaSet, multipleMessages, true, msg);
        }

        internal static bool TryValidateSchemaInternal(FileStream fileStream, ArSchemas schema, XmlSchemaSet schemaSet,
            bool multipleMessages, bool submitMessages, List<RawMessage> messages)
        {
            XmlReaderSettings settings = new()
            {
                IgnoreComments = true,
                IgnoreWhitespace = false,
                ValidationType = ValidationType.Schema,
            };
            settings.Schemas.Add(schemaSet);

            int errorCount = 0;

            // Only with multipleMessages are errors routed to the handler and counted; without a
            // handler, XmlReader throws XmlSchemaValidationException on the first error, which the
            // catch below turns into one message.
            if (multipleMessages)
            {
                settings.ValidationEventHandler += (sender, args) =>
                {
                    HandleValidationException(sender!, args, ref errorCount, fileStream, submitMessages, messages);
                };

                if (submitMessages)
                {
                    // Sets a per-file context message; the finally block removes context under the
                    // same two conditions.
                    AutosarSerializerMessages.SchemaValidationMessage(fileStream.Name, AutosarSchemaProvider.SchemaVersionToString(schema)).Submit()?.SetAsContext();
                }
            }

            try
            {
                // CloseInput defaults to false, so disposing the reader leaves the stream open for
                // the rewind below.
                using var reader = XmlReader.Create(fileStream, settings);

                // The empty loop only drives the reader through the whole document so every node
                // is validated.
                do
                {
                } while (reader.Read());
            }
            catch (XmlSchemaValidationException validationException)
            {
                // Reports the error position from the exception's line and column, then fails the
                // pass.
                SubmitOrAddValidationMessage(
                    AutosarSerializerMessages.XmlSchemaExceptionMessage(FileTools.GetFilePosition(fileStream.Name, validationException.LineNumber, validationException.LinePosition),
                        FileTools.ConvertUri(fileStream.Name), validationException.Message), submitMessages, messages);

                return false;
            }
            catch (XmlException xmlException)
            {
                // Malformed XML, as opposed to a schema error, also ends the pass with one
                // message.
                SubmitOrAddValidationMessage(
                    AutosarSerializerMessages.XmlSchemaExceptionMessage(FileTools.GetFilePosition(fileStream.Name, xmlException.LineNumber, xmlException.LinePosition),
                        FileTools.ConvertUri(fileStream.Name), xmlException.Message), submitMessages, messages);

                return false;
            }
            finally
            {
                if (multipleMessages & submitMessages)
                {
                    ServiceProvider.TryGetService<Core.MessageHelper.IMessageForwarder>()!.RemoveContext();
                }

                // Rewinds on success and on failure so a retry or the caller can read the stream
                // from its beginning.
                fileStream.Seek(0, SeekOrigin.Begin);
            }

            // With a handler attached, errors do not throw, so the count decides the result: zero
            // errors means valid.
            return errorCount == 0;
        }

        private static void HandleValidationException(object sender, ValidationEventArgs args, ref int errorCount, FileStream fileStream, bool submitMessages, List<RawMessage> messages)
        {
            errorCount++;

            // Errors 1 to 100 are reported one by one, the 101st adds a single too-many-errors
            // message, and later ones are only counted; 150 errors give 101 messages and a failed
            // pass.
            if (errorCount <= 100)
            {
                SubmitOrAddValidationMessage(
                    AutosarSerializerMessages.XmlSchemaExceptionMessage(
                        FileTools.GetFilePosition(fileStream.Name, args.Exception.LineNumber,
                            args.Exception.LinePosition), FileTools.ConvertUri(fileStream.Name),
                        args.Exception.Message), submitMessages, messages);
            }
            else if (errorCount == 101)
            {
                SubmitOrAddValidationMessage(AutosarSerializerMessages.SchemaValidationTooManyErrorsMessage(),
                    submitMessages, messages);
            }
        }

        /// <summary>
        /// submitMessages true sends the message at once; false appends it to the caller's list.
        /// </summary>
        private static void SubmitOrAddValidationMessage(RawMessage message, bool submitMessages, List<RawMessage> messages)
        {
            if (submitMessages)
            {
                message.Submit();
            }
            else
            {
                messages.Add(message);
            }
        }
    }
}
