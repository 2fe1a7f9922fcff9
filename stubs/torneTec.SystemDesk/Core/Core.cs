// Stand-in for the host program's core services (torneTec.SystemDesk.Core), written from the
// component's callers: user transactions, the service registry, settings, help, file path helpers
// and the code annotations.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Core.InstallationSets;
using static torneTec.SystemDesk.Core.MessageHelper;
using torneTec.SystemDesk.Core.Services;
using torneTec.SystemDesk.Core.Special;
using torneTec.SystemDesk.Core.WorkingDirectory;

namespace torneTec.SystemDesk.Core
{
    /// <summary>Marks a value that may be null.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class CanBeNullAttribute : Attribute
    {
    }

    /// <summary>Marks a value that is never null.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class NotNullAttribute : Attribute
    {
    }

    /// <summary>
    /// A user transaction: a named unit of work on the model. Disposing it ends it; transactions
    /// nest.
    /// </summary>
    public sealed class UserTransaction : IDisposable
    {
        internal UserTransaction()
        {
        }

        /// <summary>Whether the transaction has ended.</summary>
        public bool IsEnded { get; private set; }

        public void Dispose()
        {
            if (IsEnded)
                return;
            IsEnded = true;
            UserTransactionManager.End(this);
        }
    }

    /// <summary>Creates user transactions and keeps the open ones (per thread, nested).</summary>
    public static class UserTransactionManager
    {
        [ThreadStatic]
        private static Stack<UserTransaction> openTransactions;

        private static Stack<UserTransaction> Open => openTransactions ??= new Stack<UserTransaction>();

        /// <summary>Starts a transaction; dispose the result to end it.</summary>
        public static IDisposable CreateTransaction(string name, string caption,
                                                    UserTransactionType type = UserTransactionType.Default,
                                                    bool canUndo = true, bool executeNow = false,
                                                    bool integration = false, bool commitOnDispose = true)
        {
            return Start();
        }

        /// <summary>Starts a transaction with a description of its work; dispose the result to end it.</summary>
        public static IDisposable CreateTransaction(string name, string caption, UserTransactionType type, string description,
                                                    bool canUndo = true, bool executeNow = false)
        {
            return Start();
        }

        private static UserTransaction Start()
        {
            var transaction = new UserTransaction();
            Open.Push(transaction);
            return transaction;
        }

        internal static void End(UserTransaction transaction)
        {
            // Transactions end innermost first; one ended out of order also ends those opened in it.
            if (!Open.Contains(transaction))
                return;
            while (Open.Count > 0)
            {
                var top = Open.Pop();
                if (ReferenceEquals(top, transaction))
                    break;
            }
        }
    }

    /// <summary>
    /// The host's service registry. Services are registered by their interface; the stand-in host
    /// creates its default services on first request.
    /// </summary>
    public static class ServiceProvider
    {
        private static readonly object Gate = new object();
        private static readonly Dictionary<Type, object> Services = new Dictionary<Type, object>();

        private static readonly Dictionary<Type, Func<object>> Defaults = new Dictionary<Type, Func<object>>
        {
            { typeof(IEnvironmentManager), () => new EnvironmentManager() },
            { typeof(ICommandLineManager), () => new CommandLineManager() },
            { typeof(IWorkingDirectoryManager), () => new WorkingDirectoryManager() },
            { typeof(IMessageForwarder), () => MessageForwarder.Instance },
            { typeof(IFileManagementService), () => new FileManagementService() },
            { typeof(IMessageInteractionService), () => new MessageInteractionService() },
            { typeof(IOutputWindowService), () => new OutputWindowService() },
            { typeof(IInstallationSetManager), () => new InstallationSetManager() },
        };

        /// <summary>Registers <paramref name="service"/> under <typeparamref name="T"/>, replacing an earlier one (null removes it).</summary>
        public static void Register<T>(T service)
            where T : class
        {
            lock (Gate)
            {
                if (service == null)
                    Services.Remove(typeof(T));
                else
                    Services[typeof(T)] = service;
            }
        }

        /// <summary>The service registered under <typeparamref name="T"/>, or null if there is none.</summary>
        public static T TryGetService<T>()
            where T : class
        {
            lock (Gate)
            {
                if (Services.TryGetValue(typeof(T), out var service))
                    return (T)service;
                if (Defaults.TryGetValue(typeof(T), out var create))
                {
                    service = create();
                    Services[typeof(T)] = service;
                    return (T)service;
                }
                return null;
            }
        }
    }

    /// <summary>Saves application settings.</summary>
    public static class SettingsManager
    {
        /// <summary>Saves <paramref name="settings"/>; says whether that worked (a failure is written to the trace).</summary>
        public static bool TrySave(ApplicationSettingsBase settings)
        {
            if (settings == null)
                return false;
            try
            {
                settings.Save();
                return true;
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine("Saving settings failed: " + e.Message);
                return false;
            }
        }
    }

    /// <summary>A place in the host's online help.</summary>
    public interface IHelpContext
    {
        /// <summary>Opens the help at this place.</summary>
        void Show();
    }

    /// <summary>Creates help contexts.</summary>
    public static class HelpManager
    {
        /// <summary>The help context of a module's topic.</summary>
        public static IHelpContext CreateHelpContext(int mainModuleNumber, int subModuleNumber, int topic)
        {
            return new HelpContext(mainModuleNumber, subModuleNumber, topic);
        }

        private sealed class HelpContext : IHelpContext
        {
            private readonly int mainModuleNumber;
            private readonly int subModuleNumber;
            private readonly int topic;

            public HelpContext(int mainModuleNumber, int subModuleNumber, int topic)
            {
                this.mainModuleNumber = mainModuleNumber;
                this.subModuleNumber = subModuleNumber;
                this.topic = topic;
            }

            /// <summary>There is no help viewer here: the request is written to the trace.</summary>
            public void Show()
            {
                System.Diagnostics.Trace.WriteLine($"Help requested: {mainModuleNumber}/{subModuleNumber}/{topic}");
            }
        }
    }

    /// <summary>Checks and converts file paths.</summary>
    public static class FileHelper
    {
        /// <summary>Throws if <paramref name="path"/> is empty or not a valid path.</summary>
        public static void ValidatePath(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
                throw new ArgumentException("The path is empty.", nameof(path));
            if (path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
                throw new ArgumentException($"The path '{path}' contains invalid characters.", nameof(path));
            string fileName = Path.GetFileName(path);
            if (fileName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                throw new ArgumentException($"The file name '{fileName}' contains invalid characters.", nameof(path));
            // Throws for the remaining malformed paths (PathTooLongException, NotSupportedException).
            Path.GetFullPath(path);
        }

        /// <summary>The full form of <paramref name="path"/>, after checking it.</summary>
        public static string GetFullPathAndValidate(string path)
        {
            ValidatePath(path);
            return Path.GetFullPath(path);
        }

        /// <summary><paramref name="path"/> made absolute against <paramref name="baseDirectory"/> (an absolute path stays as it is).</summary>
        public static string ConvertToAbsolutePath(string baseDirectory, string path)
        {
            if (string.IsNullOrEmpty(path) || Path.IsPathRooted(path) || string.IsNullOrEmpty(baseDirectory))
                return path;
            return Path.GetFullPath(Path.Combine(baseDirectory, path));
        }

        /// <summary><paramref name="path"/> relative to <paramref name="baseDirectory"/> (unchanged if it is on another root).</summary>
        public static string ConvertToRelativePath(string baseDirectory, string path)
        {
            if (string.IsNullOrEmpty(path) || string.IsNullOrEmpty(baseDirectory) || !Path.IsPathRooted(path))
                return path;
            string baseFull = Path.GetFullPath(baseDirectory);
            if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
                baseFull += Path.DirectorySeparatorChar;
            var baseUri = new Uri(baseFull);
            var pathUri = new Uri(Path.GetFullPath(path));
            if (!string.Equals(baseUri.Scheme, pathUri.Scheme, StringComparison.OrdinalIgnoreCase) ||
                !string.Equals(Path.GetPathRoot(baseFull), Path.GetPathRoot(pathUri.LocalPath), StringComparison.OrdinalIgnoreCase))
                return path;
            string relative = Uri.UnescapeDataString(baseUri.MakeRelativeUri(pathUri).ToString());
            return relative.Replace('/', Path.DirectorySeparatorChar);
        }
    }
}
