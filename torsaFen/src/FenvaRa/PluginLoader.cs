using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace FenvaRa
{
    public static class PluginLoader
    {
        // Creates every public IPlugin type found in the dlls of the folder beside the program; null when the folder is missing.
        public static ICollection<IPlugin> LoadPlugins(string folder)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder);
            if (!Directory.Exists(path))
                return null;
            List<IPlugin> plugins = new List<IPlugin>();
            // Ordinal sorting keeps the load order the same on every run.
            foreach (string file in Directory.GetFiles(path, "*.dll").OrderBy(f => f, StringComparer.Ordinal))
            {
                Type[] types;
                // A dll that fails to load or list its types is logged and skipped; the other
                // files still load.
                try { types = Assembly.LoadFrom(file).GetExportedTypes(); }
                catch (Exception ex) { torsaFen.MainView.log.Warning("PluginLoader: skipped " + file, ex); continue; }
                foreach (Type type in types)
                {
                    // Activator.CreateInstance needs a public parameterless constructor on each
                    // plugin type.
                    if (type.IsClass && !type.IsAbstract && typeof(IPlugin).IsAssignableFrom(type))
                        plugins.Add((IPlugin)Activator.CreateInstance(type));
                }
            }
            return plugins;
        }
    }
}
