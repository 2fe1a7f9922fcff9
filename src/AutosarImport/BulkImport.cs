/*
 * Tracks nested import sessions on a static stack so that every component implementing
 * IImportAdmin gets ImportStarted when the outermost Begin runs and ImportEnded when the matching
 * outermost End runs. Each Begin pushes whether notifying was allowed, meaning no dialog was open
 * in the active project. End pops that flag and requires the same answer again, so calls must be
 * paired and the dialog state must not change between them.
 */
using System;
using System.Collections.Generic;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarImport;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.ComponentFoundation;
using static torneTec.SystemDesk.Components.ProjectManagerComponentAccess;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarImport
{
    internal static class BulkImport
    {
        /// <summary>
        /// One entry per open Begin, pushed even when notification was skipped, so Count is the
        /// nesting depth.
        /// </summary>
        static Stack<bool> Imports { get; } = new Stack<bool>();

        public static void Begin()
        {
            var canPerformCall = CanPerformCall();
            if (canPerformCall)
            {
                // Checked before the push, so only the outermost Begin notifies components.
                if (Imports.Count == 0)
                {
                    ApplicationStateManager.GetInstance().DoForAllComponents((IImportAdmin comp) => comp.ImportStarted());
                }
            }
            Imports.Push(canPerformCall);
        }

        public static void End()
        {
            if (Imports.Count == 0)
            {
                throw new InvalidOperationException("There is no import running currently.");
            }
            var doPerformCall = Imports.Pop();
            // A dialog opened or closed between Begin and End makes the flags disagree, and this
            // throws after the entry was already popped.
            if (doPerformCall != CanPerformCall())
            {
                throw new InvalidOperationException(@"The method indicating whether to call ImportStarted/Ended returned a different value, indicating improper use.");
            }
            if (doPerformCall)
            {
                // Checked after the pop, so only the End that closes the outermost Begin sends
                // ImportEnded.
                if (Imports.Count == 0)
                {
                    ApplicationStateManager.GetInstance().DoForAllComponents((IImportAdmin comp) => comp.ImportEnded());
                }
            }
        }

        static bool CanPerformCall() => !ProjectManager.ActiveProject.IsDialogOpen();
    }
}
