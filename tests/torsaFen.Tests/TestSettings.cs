using System;
using System.Collections.Generic;
using System.Reflection;
using Utilities;

namespace torsaFen.Tests
{
    // Sets program settings for one test and takes them away again, so that a main window closing later in the
    // same run does not save them into the user's config.xml.
    sealed class TestSettings : IDisposable
    {
        readonly Dictionary<string, string> before = new Dictionary<string, string>();

        public TestSettings Set(string key, string value)
        {
            // Only the first value is kept, so setting a key twice still restores what it held
            // before the test; a null kept here makes Dispose remove the key.
            if (!before.ContainsKey(key))
                before[key] = Settings.Instance[key];
            Settings.Instance[key] = value;
            return this;
        }

        public void Dispose()
        {
            // Writes the private dictionary directly, under its lock, so keys that were absent can
            // be removed, not left set.
            var config = (Dictionary<string, string>)typeof(Settings).GetField("config", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Settings.Instance);
            lock (config)
                foreach (var kv in before)
                    if (kv.Value == null)
                        config.Remove(kv.Key);
                    else
                        config[kv.Key] = kv.Value;
        }
    }
}
