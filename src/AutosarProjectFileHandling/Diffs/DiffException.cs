/*
 * An exception that carries a RawMessage, whose text is also the exception message. It is reported
 * either directly or through an error context, and it is also displayed only while ShowModal is
 * true.
 */
using System;
using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Diffs;

internal class DiffException : Exception
{
    public RawMessage RawMessage { get; }

    /// <summary>
    /// Defaults to true; set it to false to submit the message without displaying it.
    /// </summary>
    public bool ShowModal { get; set; } = true;

    public DiffException(RawMessage rawMessage) : base(rawMessage.GetMessageText())
    {
        RawMessage = rawMessage;
    }

    public DiffException(RawMessage rawMessage, Exception innerException) :
        base(rawMessage.GetMessageText(), innerException)
    {
        RawMessage = rawMessage;
    }

    public void SubmitOrDisplayMessage()
    {
        var adapter = RawMessage.Submit();
        if (ShowModal)
        {
            adapter.Display();
        }
    }

    public void SubmitOrDisplayMessage(AutosarSerializerPart.ErrorContext errorContext)
    {
        var adapter = errorContext.SubmitErrorMessage(RawMessage);
        if (ShowModal)
        {
            adapter.Display();
        }
    }
}
