/*
 * Manages subdirectories of a given directory. ClearAll removes each subdirectory recursively,
 * skips any it cannot delete and leaves top-level files in place. CreateNew makes a new
 * subdirectory named after a GUID.
 */
using System;
using System.IO;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling
{
   internal static class TempDirectories
   {
      public static void ClearAll(string directory)
      {
         if (!Directory.Exists(directory))
         {
            return;
         }

         foreach (string dir in Directory.GetDirectories(directory))
         {
            try
            {
               Directory.Delete(dir, true);
            }
            // Ignore deletion failures.
            catch
            { }
         }
      }

      public static string CreateNew(string directory)
      {
         string tempDir;
         do
         {
            Guid guid = Guid.NewGuid();
            tempDir = Path.Combine(directory, guid.ToString());
         }
         while (Directory.Exists(tempDir) || File.Exists(tempDir));

         Directory.CreateDirectory(tempDir);
         return tempDir;
      }
   }
}
