namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal
{
    using static torneTec.SystemDesk.Core.MessageHelper;

    /// <summary>
    /// Provides for <see cref="SubmittedMessageAdapter"/> convenience methods for certain use cases.
    /// </summary>
    public static class SubmittedMessageAdapterExtension
    {
        /// <summary>
        /// Invokes 'Display' on the specified adapter when the adapter is not null.
        /// </summary>
        /// <param name="adapter">Adapter instance which can be null.</param>
        /// <param name="dummy">A dummy parameter to make it extension parameterless method.</param>
        public static void Display(this SubmittedMessageAdapter adapter, bool dummy)
        {
            // The dummy bool gives this overload a different signature from the instance Display
            // method, so it can be called as errMsg.Display(true) on a possibly null adapter.
            if (adapter == null)
            {
                return;
            }

            adapter.Display();
        }
    }
}
