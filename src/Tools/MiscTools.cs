/*
 * Helpers for the AUTOSAR model that convert hyphenated names to camel case and look up packages
 * or packageable elements by a slash-separated path. The path holds either split keys or short
 * names and is walked from the root's top-level packages down through sub-packages. Split-key
 * lookups can instead be answered from static dictionaries. UseExistingElementSplitKeyPathCache
 * switches these on for the lifetime of the returned scope, and they are filled lazily per root on
 * first query. Further helpers gather the active project's duplicate child names into one
 * displayed message tree and make a submitted message the current context for a using block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using static torneTec.SystemDesk.Core.MessageHelper;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Tools
{
    /// <summary>
    /// This class contains various other useful method like creating camel case names etc.
    /// </summary>
    internal static class MiscTools
    {
        /// <summary>
        /// Gets the camel case name corresponding to the specified name.
        /// </summary>
        public static string GetCamelCaseName(this string name)
        {
            // http://www.autosar.org/download/R4-1/AUTOSAR_SWS_LexicalStructure.pdf
            name = name.ToLowerInvariant();
            // The whole name is lowered first, so only the first character and the character after
            // a single hyphen come out uppercase. An empty name makes name[0] throw.
            StringBuilder sb = new StringBuilder();
            sb.Append(char.ToUpperInvariant(name[0]));
            for (int i = 1; i < name.Length; i++)
            {
                if (name[i] == '-')
                {
                    // Steps past the hyphen to the next character. A hyphen at the very end ends
                    // the result without being copied.
                    i++;
                    if (i == name.Length)
                    {
                        return sb.ToString();
                    }

                    // A doubled hyphen is dropped entirely and the following character stays
                    // lowercase. For example, "ab-cd--ef" becomes "AbCdef".
                    if (name[i] != '-' /* "this sequence is atomic" */)
                    {
                        sb.Append(char.ToUpperInvariant(name[i]));
                    }
                }
                else
                {
                    sb.Append(name[i]);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Invoke <see cref="TryGetExistingElementBySplitKeyPath"/> multiple times, using a cached structure for faster elements access.
        /// </summary>
        public static IDisposable UseExistingElementSplitKeyPathCache()
        {
            // Each call returns a scope. Only the scope that switched the cache on clears it, so
            // nested scopes keep the outer cache alive until the outermost one is disposed.
            return new ExistingElementSplitKeyPathCache();
        }

        /// <summary>
        /// Its state is static and shared by all scopes. While UseCache is set,
        /// TryGetExistingElementBySplitKeyPath answers from two dictionaries per AUTOSAR root, one
        /// for packages and one for packageable elements, both keyed by SplitKeyPathName.
        /// </summary>
        private class ExistingElementSplitKeyPathCache : IDisposable
        {
            public static bool UseCache { get; private set; }

            /// <summary>
            /// Filled per root on its first Get and not refreshed while the cache stays active, so
            /// later model changes under that root are not seen until the cache is switched off.
            /// </summary>
            static Dictionary<IAutosar, Dictionary<string, IARPackage>> packageDictionaries;
            static Dictionary<IAutosar, Dictionary<string, IPackageableElement>> elementDictionaries;

            /// <summary>
            /// True only for the scope that activated the cache.
            /// </summary>
            bool deactivateOnDispose;
            public ExistingElementSplitKeyPathCache()
            {
                // An enclosing scope already owns the dictionaries, so this scope leaves them
                // untouched and will not clear them.
                if (UseCache)
                {
                    deactivateOnDispose = false;
                }
                else
                {
                    UseCache = true;
                    packageDictionaries = new Dictionary<IAutosar, Dictionary<string, IARPackage>>();
                    elementDictionaries = new Dictionary<IAutosar, Dictionary<string, IPackageableElement>>();

                    deactivateOnDispose = true;
                }
            }

            private static void AddAutosarRoot(IAutosar autosarRoot)
            {
                var packageDictionary = new Dictionary<string, IARPackage>();
                var elementDictionary = new Dictionary<string, IPackageableElement>();

                packageDictionaries.Add(autosarRoot, packageDictionary);
                elementDictionaries.Add(autosarRoot, elementDictionary);

                // Only top-level packages are handed over here, and AddPackage recurses into the
                // rest.
                foreach (IARPackage package in autosarRoot.ArPackages)
                {
                    AddPackage(package, packageDictionary, elementDictionary);
                }
            }

            private static void AddPackage(IARPackage package, Dictionary<string, IARPackage> packageDictionary, Dictionary<string, IPackageableElement> elementDictionary)
            {
                string splitKeyPath = package.SplitKeyPathName;
                // On a duplicate key the first package met in depth-first order is kept and later
                // ones are ignored.
                if (!packageDictionary.ContainsKey(splitKeyPath))
                {
                    packageDictionary.Add(splitKeyPath, package);
                }

                foreach (IPackageableElement element in package.Elements)
                {
                    string elementSplitKeyPath = element.SplitKeyPathName;
                    // Elements follow the same first-wins rule in their own dictionary, so a
                    // package and an element can share a key.
                    if (!elementDictionary.ContainsKey(elementSplitKeyPath))
                    {
                        elementDictionary.Add(elementSplitKeyPath, element);
                    }
                }

                // More package to check
                foreach (IARPackage subPackage in package.ArPackages)
                {
                    // Sub-packages are visited after the package's own elements, so an element in
                    // a parent is registered before any deeper element with the same key.
                    AddPackage(subPackage, packageDictionary, elementDictionary);
                }
            }

            public static object Get(IAutosar autosarRoot, string splitKeyPath)
            {
                Dictionary<string, IPackageableElement> elementDictionary;
                Dictionary<string, IARPackage> packageDictionary;
                // An unknown root is indexed and the call repeats. The second pass finds the root,
                // so the recursion is one level deep.
                if (packageDictionaries.TryGetValue(autosarRoot, out packageDictionary))
                {
                    elementDictionary = elementDictionaries[autosarRoot];
                }
                else
                {
                    AddAutosarRoot(autosarRoot);
                    return Get(autosarRoot, splitKeyPath);
                }

                IARPackage result;
                // Packages are checked before elements, so when both share a key the package is
                // returned.
                if (packageDictionary.TryGetValue(splitKeyPath, out result))
                {
                    return result;
                }

                IPackageableElement element;
                if (elementDictionary.TryGetValue(splitKeyPath, out element))
                {
                    return element;
                }

                // Null marks a miss, which the caller turns into false.
                return null;
            }

            public void Dispose()
            {
                // A non-owning scope leaves the cache running for its enclosing scope.
                if (deactivateOnDispose)
                {
                    UseCache = false;
                    packageDictionaries = null;
                    elementDictionaries = null;
                }
            }
        }

        /// <summary>
        /// Tries to get an element identified by a SplitKeyPath from an Autosar root.
        /// </summary>
        public static bool TryGetExistingElementBySplitKeyPath(string splitKeyPath, out object existing, IAutosar autosarRoot)
        {
            if (splitKeyPath == null)
            {
                throw new ArgumentNullException("splitKeyPath");
            }

            if (autosarRoot == null)
            {
                throw new ArgumentNullException("autosarRoot");
            }

            // The root path and a trailing slash are rejected because the last segment must name
            // the target.
            if (splitKeyPath == "/")
            {
                throw new ArgumentException(@"Argument splitKeyPath must not be '/'.", "splitKeyPath");
            }

            if (splitKeyPath.EndsWith("/"))
            {
                throw new ArgumentException("Argument splitKeyPath must not end with '/'", "splitKeyPath");
            }

            // While a cache scope is active, the whole string is looked up as a key, without the
            // segment walk below.
            if (ExistingElementSplitKeyPathCache.UseCache)
            {
                existing = ExistingElementSplitKeyPathCache.Get(autosarRoot, splitKeyPath);
                return existing != null;
            }

            // Empty segments are removed, so "/P/E" and "P/E" walk the same way. For "/P1/P2/E",
            // parts becomes [P1, P2] and lastPart is E.
            List<string> parts = splitKeyPath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries).ToList();

            string lastPart = parts[parts.Count - 1];
            parts.RemoveAt(parts.Count - 1);

            // A single segment can only name a top-level package, because elements are not
            // searched at root level.
            if (parts.Count == 0)
            {
                foreach (IARPackage arPackage in autosarRoot.ArPackages)
                {
                    if (arPackage.SplitKey() == lastPart)
                    {
                        existing = arPackage;
                        return true;
                    }
                }
            }
            else
            {
                IARPackage package = null;

                // The first segment is matched against top-level packages. The first match is
                // taken and its segment consumed.
                foreach (IARPackage arPackage in autosarRoot.ArPackages)
                {
                    if (arPackage.SplitKey() == parts.ElementAt(0))
                    {
                        package = arPackage;
                        parts.RemoveAt(0);
                        break;
                    }
                }

                if (package == null)
                {
                    existing = null;
                    return false;
                }

                // Each remaining segment must name a sub-package of the current package; in the
                // example, P2 is sought inside P1. A segment with no match ends the search with
                // false.
                while (parts.Count > 0)
                {
                    bool breakLoop = false;
                    foreach (IARPackage arPackage in package.ArPackages)
                    {
                        if (arPackage.SplitKey() == parts.ElementAt(0))
                        {
                            package = arPackage;
                            parts.RemoveAt(0);
                            breakLoop = true;
                            break;
                        }
                    }

                    if (breakLoop == false)
                    {
                        existing = null;
                        return false;
                    }
                }
                // The last segment is tried against sub-packages before elements, so a package
                // wins over an element with the same split key.
                foreach (IARPackage arPackage in package.ArPackages)
                {
                    if (arPackage.SplitKey() == lastPart)
                    {
                        existing = arPackage;
                        return true;
                    }
                }

                foreach (IPackageableElement element in package.Elements)
                {
                    if (element.SplitKey() == lastPart)
                    {
                        existing = element;
                        return true;
                    }
                }
            }

            existing = null;
            return false;
        }

        /// <summary>
        /// Tries to get an element identified by a short-name path (which is something like /CommonModels/Common_Frame_Triggering_0001) from an Autosar root.
        /// </summary>
        public static bool TryGetExistingElementByPath(string autosarPath, out object existing, IAutosar autosarRoot)
        {
            // Same validation, splitting and package walk as TryGetExistingElementBySplitKeyPath,
            // but segments are compared with ShortName values and the split-key cache is not used.
            if (autosarPath == null)
            {
                throw new ArgumentNullException("autosarPath");
            }

            if (autosarRoot == null)
            {
                throw new ArgumentNullException("autosarRoot");
            }

            if (autosarPath == "/")
            {
                throw new ArgumentException(@"Argument autosarPath must not be '/'.", "autosarPath");
            }

            if (autosarPath.EndsWith("/"))
            {
                throw new ArgumentException("Argument autosarPath must not end with '/'", "autosarPath");
            }

            List<string> parts = autosarPath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries).ToList();

            string lastPart = parts[parts.Count - 1];
            parts.RemoveAt(parts.Count - 1);

            if (parts.Count == 0)
            {
                foreach (IARPackage arPackage in autosarRoot.ArPackages)
                {
                    if (arPackage.ShortName.Value == lastPart)
                    {
                        existing = arPackage;
                        return true;
                    }
                }
            }
            else
            {
                IARPackage package = null;

                foreach (IARPackage arPackage in autosarRoot.ArPackages)
                {
                    if (arPackage.ShortName.Value == parts.ElementAt(0))
                    {
                        package = arPackage;
                        parts.RemoveAt(0);
                        break;
                    }
                }

                if (package == null)
                {
                    existing = null;
                    return false;
                }

                while (parts.Count > 0)
                {
                    bool breakLoop = false;
                    foreach (IARPackage arPackage in package.ArPackages)
                    {
                        if (arPackage.ShortName.Value == parts.ElementAt(0))
                        {
                            package = arPackage;
                            parts.RemoveAt(0);
                            breakLoop = true;
                            break;
                        }
                    }

                    if (breakLoop == false)
                    {
                        existing = null;
                        return false;
                    }
                }
                // For the last short name, sub-packages are again tried before elements.
                foreach (IARPackage arPackage in package.ArPackages)
                {
                    if (arPackage.ShortName.Value == lastPart)
                    {
                        existing = arPackage;
                        return true;
                    }
                }

                foreach (IPackageableElement element in package.Elements)
                {
                    if (element.ShortName.Value == lastPart)
                    {
                        existing = element;
                        return true;
                    }
                }
            }

            existing = null;
            return false;
        }

        /// <summary>
        /// Displays the duplicate element paths of the active project, if any are found.
        /// </summary>
        internal static void DisplayDuplicatePaths(bool autosarProjectFileMessage)
        {
            // The check runs inside a user transaction that shows the progress text. Leaving the
            // using block, including through the early return, disposes it.
            using (Core.UserTransactionManager.CreateTransaction(
                "DisplayDuplicatePaths(AutosarSerializer)",
                Properties.Resources.ProgressDialogTextCheckingDuplicateNames,
                Core.Enumerations.UserTransactionType.None,
                true,
                false))
            {
                var project = ProjectManagerComponentAccess.ProjectManager.ActiveProject;

                // Keys are ids of parent objects, and values list the child names that occur more
                // than once below each parent.
                IDictionary<Guid, System.Collections.Generic.IList<string>> duplicateChildNames = project.CheckForDuplicateChildName();
                if (!duplicateChildNames.Any())
                {
                    // Nothing is submitted or displayed when no duplicates are found.
                    return;
                }

                Core.RawMessage rm;
                // The flag only chooses which top-level message text groups the entries.
                if (autosarProjectFileMessage)
                {
                    rm = AutosarSerializerMessages.DuplicateElementPathsAutosarProjectFileMessage();
                }
                else
                {
                    rm = AutosarSerializerMessages.DuplicateElementPathsNormalMessage();
                }

                foreach (var row in duplicateChildNames)
                {
                    var element = project.GetObject(row.Key);

                    string parent = string.Empty;
                    // Identifiable parents contribute their AUTOSAR path, and any other parent is
                    // shown as the root "/".
                    if (element is IIdentifiable)
                    {
                        parent = ((IIdentifiable)element).AUTOSARPathName;
                    }
                    else
                    {
                        parent = "/";
                    }

                    foreach (var duplicateChildname in row.Value)
                    {
                        string child = duplicateChildname;
                        // The child gets a leading slash only under an identifiable parent, giving
                        // for example parent "/Pkg" and child "/X". Under any other parent the
                        // child stays "X" next to parent "/".
                        if (element is IIdentifiable)
                        {
                            child = "/" + child;
                        }

                        var rmChild = AutosarSerializerMessages.DuplicatePathInfoMessage(element, parent, child);
                        rm.AddChild(rmChild);
                    }
                }

                // All duplicates travel as children of one message, which is submitted once and
                // then displayed.
                rm.Submit().Display(true);
            }
        }

        /// <summary>
        /// Use this Extension method to wrap an (<see cref="IDisposable"/>) code fragment in torneTec messages.
        /// </summary>
        public static IDisposable UseAsContext(this SubmittedMessageAdapter message)
        {
            // Meant for a using block: the message becomes the context on creation and stops being
            // the context on dispose.
            return new MessageContextMonitor(message);
        }

        /// <summary>
        /// Class for use in using clauses.
        /// </summary>
        private class MessageContextMonitor : IDisposable
        {
            private SubmittedMessageAdapter message;

            public MessageContextMonitor(SubmittedMessageAdapter message)
            {
                this.message = message;
                // The context is set in the constructor so it covers the whole using body.
                message.SetAsContext();
            }

            public void Dispose()
            {
                // The context is removed before the reference is dropped, so the same message that
                // was set is the one removed.
                this.message.RemoveContext();
                this.message = null;
            }
        }
    }
}
