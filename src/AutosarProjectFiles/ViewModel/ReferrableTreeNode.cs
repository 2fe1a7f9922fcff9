using System.Diagnostics.CodeAnalysis;

using torneTec.SystemDesk.Components.AutosarSerializer.Common;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.GuiFoundation.Controls.TreeListControl;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.ViewModel
{
   using DomainModel.EntityFoundation.Core;
   /// <summary>
   /// Base class for ReferrableReader tree nodes
   /// </summary>
   [SuppressMessage("ReSharper", "InconsistentNaming")]
   internal abstract class ReferrableTreeNode<T> : global::torneTec.SystemDesk.GuiFoundation.Controls.TreeListControl.ReferrableTreeNode<T> where T : class, IReferrable
   {
      #region [CONSTRUCTORS]

      /// <summary>
      /// Initializes a new instance of the <see cref="ReferrableTreeNode{T}" /> class.
      /// </summary>
      /// <param name="viewModel">The view model.</param>
      /// <param name="entity">The entity.</param>
      protected ReferrableTreeNode(global::torneTec.SystemDesk.GuiFoundation.Controls.TreeListControl.ViewModel viewModel, T entity)
         : base(viewModel, entity)
      {
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="ReferrableTreeNode{T}" /> class. 
      /// </summary>
      /// <param name="owner">The owner.</param>
      /// <param name="entity">The entity.</param>
      protected ReferrableTreeNode(TreeNode owner, T entity)
         : base(owner, entity)
      { }

      #endregion
      #region [PROPERTIES] 

      /// <summary>
      /// Gets or sets the display name.
      /// </summary>
      /// <value>The name of the display.</value>
      public override string DisplayName
      {
         get
         {
            // A node whose entity is gone shows a fixed placeholder instead of throwing on the
            // cast below.
            if (IsDisposed || Entity == null)
               return "I am disposed!";
            // The type suffix is left off while editing, so the editor starts with the bare name
            // and never writes the suffix back into it. The cast assumes every entity here also
            // implements IBaseElement.
            if (!IsEditing && ArViewModel.ShowTypeInfo)
               return base.DisplayName + " (" + ((IBaseElement)Entity).ElementType + ")";
            else
               return base.DisplayName;
         }
         // The setter does not strip a type suffix. It stores the value as given, so it must
         // receive the bare name.
         set
         {
            base.DisplayName = value;
         }
      }

      #endregion
   }
}
