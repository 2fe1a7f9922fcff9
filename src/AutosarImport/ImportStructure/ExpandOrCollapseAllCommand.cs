/*
 * Command that sets the expanded state of one tree node and all of its descendants to a single
 * value fixed at construction, so one class serves both expand-all and collapse-all. The walk runs
 * inside a user transaction while a wait cursor is shown.
 */
using System;
using System.Windows.Input;
using torneTec.SystemDesk.Components.AutosarSerializer.Internal;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.GuiFoundation;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarImport.ImportStructure
{
    internal class ExpandOrCollapseAllCommand : ICommand
    {
        readonly IImportNode node;
        readonly bool expand;

        public ExpandOrCollapseAllCommand(IImportNode node, bool expand)
        {
            this.node = node;
            this.expand = expand;
        }

        #region Implementation of ICommand

        public void Execute(object parameter)
        {
            // Temporarily show wait cursor for all windows first, until model is up to date. 
            WaitCursorMonitor monitor = new WaitCursorMonitor(WaitMode.AppIdle);

            // the performance is much higher, when the actions are wrapped into a UserTransaction.
            using (var transaction = UserTransactionManager.CreateTransaction("ExpandOrCollapseAll(AutosarSerializer)",
                (this.expand ? Properties.Resources.ExpandingTransaction : Properties.Resources.CollapsingTransaction), UserTransactionType.Cad, true, false))
            {
                // The whole depth-first walk happens inside the transaction scope, so all
                // expanded-state changes are grouped under one named user action.
                ExecuteRecursively(node);
            }
        }

        /// <summary>
        /// Depth-first: sets the flag on the node before visiting its ViewChildren; leaves such as
        /// ImportElement yield no children, which ends the recursion.
        /// </summary>
        void ExecuteRecursively(IImportNode importNode)
        {
            importNode.ViewIsExpanded = expand;
            foreach (IImportNode child in importNode.ViewChildren)
            {
                ExecuteRecursively(child);
            }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Add and remove ignore their handlers, so the command never signals a change, which fits
        /// CanExecute always returning true.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        #endregion
    }
}
