// Stand-in for the host program's GUI foundation (validation errors), written from the component's callers.
using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.GuiFoundation.Helper.ValidationErrors
{
    /// <summary>
    /// A validation error of a property.
    /// </summary>
    public class ValidationError
    {
        public ValidationError(string message, Severity severity)
        {
            Message = message;
        }

        public string Message { get; }
    }
}
