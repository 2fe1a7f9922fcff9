namespace torneTec.SystemDesk.Components.AutosarSerializer.AsamCatalogHandling
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using torneTec.SystemDesk.Core;

    internal static class PathOperations
    {
        public static Uri MakeAbsolutePath(Uri directory, Uri file)
        {
            // The combined path is normalized to a full path and validated; an absolute file path
            // wins over the directory in Path.Combine.
            return new Uri(
                FileHelper.GetFullPathAndValidate(System.IO.Path.Combine(directory.OriginalString, file.OriginalString)),
            UriKind.RelativeOrAbsolute);
        }

        public static Uri MakeRelativePath(DirectoryInfo directory, FileInfo file)
        {
            return new Uri(PathOperations.MakeRelative(directory.FullName, file.FullName), UriKind.RelativeOrAbsolute);
        }

        public static Uri MakeRelativePath(Uri directory, Uri file)
        {
            // AbsolutePath needs absolute URIs and gives '/' separators, which are converted so
            // MakeRelative can split on the platform separator.
            string directoryString = Uri.UnescapeDataString(directory.AbsolutePath).Replace('/', Path.DirectorySeparatorChar);
            string fileString = Uri.UnescapeDataString(file.AbsolutePath).Replace('/', Path.DirectorySeparatorChar);
            return new Uri(PathOperations.MakeRelative(directoryString, fileString), UriKind.RelativeOrAbsolute);
        }

        /// <summary>
        /// Creates a relative path from one directory to a path.
        /// </summary>
        /// <param name="fromDirectory">Contains the directory that defines the start of the relative path.</param>
        /// <param name="toPath">Contains the path that defines the endpoint of the relative path.</param>
        /// <returns>
        /// The relative path from the start directory to the end path or <c>toPath</c> if the paths are not related.
        /// </returns>
        /// <exception cref="ArgumentNullException">fromDirectory or toPath is <c>null</c>.</exception>
        public static string MakeRelative(string fromDirectory, string toPath)
        {
            if (fromDirectory == null)
                throw new ArgumentNullException("fromDirectory");

            if (toPath == null)
                throw new ArgumentNullException("toPath");

            // Rooted paths on different roots, for example different drives, cannot be related and
            // are returned unchanged.
            if (Path.IsPathRooted(fromDirectory) && Path.IsPathRooted(toPath))
            {
                if (string.Compare(Path.GetPathRoot(fromDirectory), Path.GetPathRoot(toPath), StringComparison.OrdinalIgnoreCase) != 0)
                {
                    return toPath;
                }
            }

            var relativePath = new List<string>();
            string[] fromDirectories = fromDirectory.Split(Path.DirectorySeparatorChar);
            string[] toDirectories = toPath.Split(Path.DirectorySeparatorChar);

            // Segments are compared case-insensitively. Example: from "C:\a\b" to "C:\a\c\f.txt"
            // shares "C:" and "a", giving "..\c\f.txt".
            int length = Math.Min(fromDirectories.Length, toDirectories.Length);

            int lastCommonRoot = -1;
            // find common root

            for (int x = 0; x < length; x++)
            {
                if (string.Compare(fromDirectories[x], toDirectories[x], StringComparison.OrdinalIgnoreCase) != 0)
                    break;

                lastCommonRoot = x;
            }
            // No shared first segment means no relative form, so the target path is returned as
            // given.
            if (lastCommonRoot == -1)
                return toPath;

            // add relative folders in from path
            for (int x = lastCommonRoot + 1; x < fromDirectories.Length; x++)
                if (fromDirectories[x].Length > 0)
                    relativePath.Add("..");

            // add to folders to path
            for (var x = lastCommonRoot + 1; x < toDirectories.Length; x++)
                relativePath.Add(toDirectories[x]);

            // create relative path
            var relativeParts = new string[relativePath.Count];
            relativePath.CopyTo(relativeParts, 0);

            string newPath = string.Join(Path.DirectorySeparatorChar.ToString(System.Globalization.CultureInfo.InvariantCulture), relativeParts);
            return newPath;
        }
    }
}
