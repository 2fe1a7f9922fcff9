// Stand-in for the host program's message system (torneTec.SystemDesk.Core): messages are
// created, given parameters and children, and submitted to the message forwarder, which keeps
// them in order under the context they were submitted in and writes them to the console.
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.Core.Enumerations;
using static torneTec.SystemDesk.Core.MessageHelper;

namespace torneTec.SystemDesk.Core
{
    /// <summary>Severity of a message.</summary>
    public enum Severity
    {
        Debug,
        Info,
        Warn,
        Warning = Warn,
        Error,
        Question,
    }

    /// <summary>Buttons a message dialog offers.</summary>
    public enum DialogFormat
    {
        OnlyLog,
        CloseOnly,
        ApplyAndClose,
        ApplyWithoutCancelOnly,
        ApprovalButtons,
        ApprovalButtonsExtended,
        ApprovalButtonsCancelOnly,
    }

    /// <summary>The answer of a user to a message dialog.</summary>
    [Flags]
    public enum DialogResultCode
    {
        None = 0,
        Ok = 1,
        Cancel = 2,
        Yes = 4,
        No = 8,
        YesNo = Yes | No,
        Overwrite = 16,
        NoToAll = 32,
    }

    /// <summary>
    /// A message of a component: source, module numbers, severity, dialog format, parameters and
    /// child messages.
    /// </summary>
    public class RawMessage
    {
        private readonly List<ParameterLinkItem> parameters = new List<ParameterLinkItem>();
        private readonly List<RawMessage> childMessages = new List<RawMessage>();

        public string Source { get; private set; }
        public int MainModuleNumber { get; private set; }
        public int SubModuleNumber { get; private set; }
        public int MessageCode { get; private set; }
        public Severity Severity { get; set; }
        public DialogFormat DialogFormat { get; private set; }
        public IList<ParameterLinkItem> Parameters => parameters;
        public IList<RawMessage> ChildMessages => childMessages;

        public static RawMessage CreateMessage(string source, int mainModuleNumber, int subModuleNumber, int messageCode, Severity severity, DialogFormat dialogFormat)
        {
            return new RawMessage
            {
                Source = source,
                MainModuleNumber = mainModuleNumber,
                SubModuleNumber = subModuleNumber,
                MessageCode = messageCode,
                Severity = severity,
                DialogFormat = dialogFormat,
            };
        }

        public void AddParameter(ParameterLinkItem parameter) => parameters.Add(parameter);

        public void AddParameter(LinkType linkType, object target, string text) => parameters.Add(ParameterLinkItem.Create(linkType, target, text));

        public void AddChild(RawMessage child) => childMessages.Add(child);

        /// <summary>The message's number and parameters; the texts of the catalogue are the host's.</summary>
        public string GetMessageText()
        {
            return $"{Source} {MainModuleNumber}/{SubModuleNumber}/{MessageCode}" +
                   (parameters.Count > 0 ? ": " + string.Join(" | ", parameters.Select(p => p.Text)) : string.Empty);
        }

        public SubmittedMessageAdapter Submit()
        {
            return MessageForwarder.Instance.Submit(this);
        }
    }
}

namespace torneTec.SystemDesk.Core.Enumerations
{
    /// <summary>What a message parameter links to.</summary>
    public enum LinkType
    {
        None,
        URL,
        Entity,
    }
}

namespace torneTec.SystemDesk.Core
{
    /// <summary>The host's message helpers: message parameters, the forwarder and submitted messages.</summary>
    public static class MessageHelper
    {
        /// <summary>A parameter of a message: its text and what it links to.</summary>
        public class ParameterLinkItem
        {
            public string Text { get; private set; }

            public static ParameterLinkItem Create(LinkType linkType, object target, string text = null)
            {
                return new ParameterLinkItem { Text = text ?? Convert.ToString(target) };
            }
        }

        /// <summary>Receives submitted messages and keeps the context stack.</summary>
        public interface IMessageForwarder
        {
            void RemoveContext();
        }

        /// <summary>
        /// The host's message forwarder: keeps every submitted message in order, nested under the
        /// context it was submitted in, and writes each to the console (severity, number, parameters).
        /// </summary>
        public class MessageForwarder : IMessageForwarder
        {
            public static MessageForwarder Instance { get; } = new MessageForwarder();

            private readonly Stack<SubmittedMessageAdapter> contexts = new Stack<SubmittedMessageAdapter>();

            /// <summary>Top-level submitted messages, in order.</summary>
            public List<SubmittedMessageAdapter> Messages { get; } = new List<SubmittedMessageAdapter>();

            /// <summary>Whether messages are written to the console.</summary>
            public bool WriteToConsole { get; set; } = true;

            /// <summary>Every submitted message, in order, nested ones included.</summary>
            public IEnumerable<SubmittedMessageAdapter> AllMessages => Messages.SelectMany(m => m.SelfAndDescendants());

            public SubmittedMessageAdapter Submit(RawMessage message)
            {
                var parent = contexts.Count > 0 ? contexts.Peek() : null;
                var adapter = new SubmittedMessageAdapter(message, this);
                if (parent != null) parent.Children.Add(adapter);
                else Messages.Add(adapter);
                if (WriteToConsole)
                    Console.WriteLine(new string(' ', 2 * contexts.Count) + $"[{message.Severity}] {message.GetMessageText()}");
                foreach (var child in message.ChildMessages)
                {
                    contexts.Push(adapter);
                    try { Submit(child); } finally { contexts.Pop(); }
                }
                return adapter;
            }

            internal void PushContext(SubmittedMessageAdapter adapter) => contexts.Push(adapter);

            public void RemoveContext()
            {
                if (contexts.Count > 0) contexts.Pop();
            }
        }

        /// <summary>A message after submission: its place in the context tree and its dialog.</summary>
        public class SubmittedMessageAdapter
        {
            private readonly MessageForwarder forwarder;

            internal SubmittedMessageAdapter(RawMessage message, MessageForwarder forwarder)
            {
                Message = message;
                this.forwarder = forwarder;
            }

            public RawMessage Message { get; }
            public List<SubmittedMessageAdapter> Children { get; } = new List<SubmittedMessageAdapter>();
            public string MessageText => Message.GetMessageText();
            public DialogResultCode DialogResult { get; private set; }
            public DialogResultCode DefaultButton { get; private set; }

            internal IEnumerable<SubmittedMessageAdapter> SelfAndDescendants()
            {
                yield return this;
                foreach (var child in Children.SelectMany(c => c.SelfAndDescendants()))
                    yield return child;
            }

            public SubmittedMessageAdapter SetAsContext()
            {
                forwarder.PushContext(this);
                return this;
            }

            public void RemoveContext() => forwarder.RemoveContext();

            public SubmittedMessageAdapter SetDefaultButton(DialogResultCode button)
            {
                DefaultButton = button;
                return this;
            }

            /// <summary>The message's identifier: severity and numbers, e.g. "Warning(101,100,5)".</summary>
            public string MessageIdentifier =>
                $"{(Message.Severity == Severity.Warn ? "Warning" : Message.Severity.ToString())}" +
                $"({Message.MainModuleNumber},{Message.SubModuleNumber},{Message.MessageCode})";

            /// <summary>This message and all messages submitted in its context, in order.</summary>
            public IEnumerable<SubmittedMessageAdapter> GetMessages() => SelfAndDescendants();

            /// <summary>Opens the dialog with its details shown.</summary>
            public SubmittedMessageAdapter ShowDetails()
            {
                return this;
            }

            /// <summary>
            /// No dialog can be shown here: the message answers as a user who closes it (cancel), and
            /// says so on the console; in batch mode, with no user to ask, it takes its default
            /// button, as the host does when it runs unattended. The answer is in <see cref="DialogResult"/>.
            /// </summary>
            public SubmittedMessageAdapter Display() => Display(false);

            /// <summary>As <see cref="Display()"/>; <paramref name="force"/> shows also a message meant only for the log.</summary>
            public SubmittedMessageAdapter Display(bool force)
            {
                if (Message.DialogFormat == DialogFormat.OnlyLog && !force)
                    return this;
                bool batchMode = ServiceProvider.TryGetService<Special.ICommandLineManager>()?.BatchMode ?? false;
                DialogResult = batchMode && DefaultButton != DialogResultCode.None ? DefaultButton : DialogResultCode.Cancel;
                if (forwarder.WriteToConsole)
                    Console.WriteLine($"(dialog for message {Message.MessageCode} {(batchMode ? "answered" : "closed")}: {DialogResult})");
                return this;
            }
        }
    }
}
