using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace AutosarSerializer.Tests
{
    /// <summary>
    /// Tests that change the settings or the services of the stand-in host run one after another.
    /// Some of the component's paths save the user settings; the user settings files are put back
    /// as they were (or removed) when the tests are done.
    /// </summary>
    [CollectionDefinition(Name)]
    public class HostState : ICollectionFixture<HostState.SettingsFiles>
    {
        public const string Name = "Host state";

        public sealed class SettingsFiles : IDisposable
        {
            private readonly string root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            private readonly Dictionary<string, byte[]> before;

            public SettingsFiles()
            {
                before = Find().ToDictionary(path => path, File.ReadAllBytes);
            }

            private IEnumerable<string> Find() =>
                Directory.Exists(root) ? Directory.GetFiles(root, "user.config", SearchOption.AllDirectories) : new string[0];

            public void Dispose()
            {
                foreach (var path in Find().Where(path => !before.ContainsKey(path)))
                {
                    File.Delete(path);
                }

                foreach (var saved in before)
                {
                    File.WriteAllBytes(saved.Key, saved.Value);
                }
            }
        }
    }
}
