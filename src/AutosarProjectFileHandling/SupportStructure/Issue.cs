namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.SupportStructure
{
   /// <summary>
   /// A class that encapsulates an error or warning.
   /// </summary>
   internal class Issue
   {
      #region Properties

      /// <summary>
      /// Gets the severity of the <see cref="Issue"/>.
      /// </summary>
      public IssueSeverity Severity { get; }

      /// <summary>
      /// Gets or sets the text associated with the <see cref="Issue"/>.
      /// </summary>
      public string Text { get; set; }

      #endregion

      #region Constructor

      /// <summary>
      /// Initializes a new instance of the <see cref="Issue"/> class.
      /// </summary>
      /// <param name="severity">The severity of the <see cref="Issue"/>.</param>
      /// <param name="text">The text associated with the <see cref="Issue"/>.</param>
      public Issue(IssueSeverity severity, string text)
      {
         // Severity is fixed at construction, while Text can still be changed afterwards, for
         // instance to add detail after the issue has been created.
         Severity = severity;
         Text = text;
      }

      #endregion
   }
}
