// Stand-in for Mission Planner's Utilities.Settings: the program's key/value settings, kept in torsaFen/config.xml.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Utilities
{
    public class Settings
    {
        static Settings instance;
        readonly Dictionary<string, string> config = new Dictionary<string, string>();

        public static Settings Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Settings();
                    try { instance.Load(); } catch { }
                }
                return instance;
            }
        }

        /// <summary>The value stored under key, or null when there is none.</summary>
        public string this[string key]
        {
            get { lock (config) { string value; return config.TryGetValue(key, out value) ? value : null; } }
            set { lock (config) config[key] = value; }
        }

        public bool ContainsKey(string key) { lock (config) return config.ContainsKey(key); }

        // Values are written with ToString() in the current culture, so they are read back the same way; 0 when missing or unparsable.
        public int GetInt32(string key) { int v; int.TryParse(this[key], out v); return v; }
        public double GetDouble(string key) { double v; double.TryParse(this[key], out v); return v; }
        public float GetFloat(string key) { float v; float.TryParse(this[key], out v); return v; }

        /// <summary>Where telemetry logs go (no trailing separator).</summary>
        public string LogDir { get { return Path.Combine(GetDataDirectory(), "logs"); } }

        /// <summary>The program's folder, with a trailing separator.</summary>
        public static string GetRunningDirectory()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            return dir.EndsWith(Path.DirectorySeparatorChar.ToString()) ? dir : dir + Path.DirectorySeparatorChar;
        }

        public static string GetMapCacheDirectory() { return Path.Combine(GetDataDirectory(), "gmapcache") + Path.DirectorySeparatorChar; }

        /// <summary>The program's data folder Documents/torsaFen, created when missing.</summary>
        internal static string GetDataDirectory()
        {
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "torsaFen");
            Directory.CreateDirectory(dir);
            return dir;
        }

        static string FileName { get { return Path.Combine(GetDataDirectory(), "config.xml"); } }

        /// <summary>Reads config.xml (&lt;Config&gt;&lt;key&gt;value&lt;/key&gt;...); nothing to read on a first run.</summary>
        public void Load()
        {
            if (!File.Exists(FileName))
                return;
            var root = XDocument.Load(FileName).Root;
            lock (config)
            {
                config.Clear();
                foreach (var e in root.Elements())
                    config[XmlConvert.DecodeName(e.Name.LocalName)] = e.Value;
            }
        }

        public void Save()
        {
            XElement root;
            lock (config)
                root = new XElement("Config", config.Select(kv => new XElement(XmlConvert.EncodeLocalName(kv.Key), kv.Value ?? "")));
            root.Save(FileName);
        }
    }
}
