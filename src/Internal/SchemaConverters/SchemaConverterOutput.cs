using System;
using System.Collections.Generic;
using System.Linq;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal.SchemaConverters
{
    /// <summary>
    /// Schema converter output
    /// </summary>
    internal class SchemaConverterOutput 
    {
        /// <summary>
        /// All registered messages
        /// </summary>
        public IEnumerable<Core.RawMessage> AllMessages
        {
            get
            {
                // Entries registered with a null message are skipped here, but they still count
                // for the PerformedBreakingChanges and PerformedNonBreakingChanges flags.
                return messageList.Select(t => t.Item2).Where(msg => msg != null);
            }
        }
        /// <summary>
        /// All non breaking change messages
        /// </summary>
        public IEnumerable<Core.RawMessage> NonBreakingChangeMessages
        {
            get
            {
                return messageList.Where(t => t.Item1 == ChangeType.NonBreaking && t.Item2 != null).Select(t => t.Item2);
            }
        }
        /// <summary>
        /// All breaking change messages
        /// </summary>
        public IEnumerable<Core.RawMessage> BreakingChangeMessages
        {
            get
            {
                return messageList.Where(t => t.Item1 == ChangeType.Breaking && t.Item2 != null).Select(t => t.Item2);
            }
        }

        /// <summary>
        /// Tells if any non breaking changes were performed
        /// </summary>
        public bool PerformedNonBreakingChanges
        {
            get
            {
                // A change registered with a null message still sets this flag, so it can be true
                // while NonBreakingChangeMessages is empty.
                return messageList.Any(t => t.Item1 == ChangeType.NonBreaking);
            }
        }

        /// <summary>
        /// Tells if any breaking changes were performed
        /// </summary>
        public bool PerformedBreakingChanges
        {
            get
            {
                // A change registered with a null message still sets this flag, so it can be true
                // while BreakingChangeMessages is empty.
                return messageList.Any(t => t.Item1 == ChangeType.Breaking);
            }
        }

        /// <summary>
        /// List of all the messages
        /// </summary>
        private readonly List<Tuple<ChangeType, Core.RawMessage>> messageList;

        /// <summary>
        /// Constructor
        /// </summary>
        public SchemaConverterOutput()
        {
            this.messageList = new List<Tuple<ChangeType, Core.RawMessage>>();
        }

        /// <summary>
        /// Register a change
        /// </summary>
        /// <param name="changeType">change type</param>
        /// <param name="message">message</param>
        public void RegisterChange(ChangeType changeType, Core.RawMessage message)
        {
            // A null message is accepted and stored so the change itself is still recorded; the
            // message views filter it out.
            this.messageList.Add(new Tuple<ChangeType, Core.RawMessage>(changeType, message));
        }

        /// <summary>
        /// Merge output objects
        /// </summary>
        /// <param name="outputs">output objects to merge</param>
        /// <returns>merged output</returns>
        public static SchemaConverterOutput Merge(IEnumerable<SchemaConverterOutput> outputs)
        {
            var returnOutput = new SchemaConverterOutput();

            // Null outputs are skipped, and the merged entries keep input order, so merging an
            // output holding two entries with one holding one gives three.
            foreach (var output in outputs.Where(o => o != null))
            {
                returnOutput.messageList.AddRange(output.messageList);
            }
            return returnOutput;
        }

        /// <summary>
        /// Merge output objects
        /// </summary>
        /// <param name="outputs">output objects to merge</param>
        /// <returns>merged output</returns>
        public static SchemaConverterOutput Merge(params SchemaConverterOutput[] outputs)
        {
            // A null array reaches AsEnumerable and the Where call in the other overload, which
            // throws.
            return Merge(outputs.AsEnumerable());
        }
    }
}
