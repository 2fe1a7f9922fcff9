// Run-time stand-in for WPF's WindowsBase under Mono. Mono's own WindowsBase (in its global
// assembly cache) lacks the dispatcher calls the component makes (Dispatcher.Invoke(Action),
// Invoke(Action, DispatcherPriority)); the example host and the tests load this one first, so that
// the references to WindowsBase bind to it. It holds a dispatcher that runs invoked work on the
// calling thread: each thread has its own dispatcher and no message loop, so work invoked on the
// current dispatcher runs at once.
namespace System.Windows.Threading
{
    public enum DispatcherPriority
    {
        ApplicationIdle = 2,
        Input = 5,
        Loaded = 6,
    }

    public sealed class Dispatcher
    {
        [ThreadStatic]
        private static Dispatcher current;

        public static Dispatcher CurrentDispatcher => current ?? (current = new Dispatcher());

        /// <summary>The dispatcher of the calling thread; that of another thread is not known here.</summary>
        public static Dispatcher FromThread(System.Threading.Thread thread) => thread == System.Threading.Thread.CurrentThread ? CurrentDispatcher : null;

        public void Invoke(Action callback) => callback();

        public void Invoke(Action callback, DispatcherPriority priority) => callback();
    }

    /// <summary>Work posted to a dispatcher: here, as with the base context, it runs on a pool thread.</summary>
    public sealed class DispatcherSynchronizationContext : System.Threading.SynchronizationContext
    {
        public DispatcherSynchronizationContext(Dispatcher dispatcher, DispatcherPriority priority)
        {
        }
    }
}
