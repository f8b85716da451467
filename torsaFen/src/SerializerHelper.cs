using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace torsaFen
{
    // Saves and restores an object (the dock layout) as indented JSON with enum names.
    public static class SerializerHelper
    {
        public static void Serialize<T>(T obj, string file)
        {
            // WriteAllText fails when the folder is missing; the full path gives a bare file name
            // the current directory.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllText(file, JsonConvert.SerializeObject(obj, Formatting.Indented, new StringEnumConverter()));
        }

        public static T Deserialize<T>(string file) where T : class
        {
            return JsonConvert.DeserializeObject<T>(File.ReadAllText(file), new StringEnumConverter());
        }
    }
}
