using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace torsaFen.MissionStorage
{
    public static class Helpers
    {
        /// <summary>
        /// Commands a mission item can be switched to, read from xml_definitions/mavcmd.xml in the current directory
        /// (the program's folder): MAVLink.MAV_CMD member name → menu text. Empty when the file is missing.
        /// </summary>
        public static Dictionary<string, string> readCMDXML()
        {
            var commands = new Dictionary<string, string>();
            string file = Path.Combine("xml_definitions", "mavcmd.xml");
            if (!File.Exists(file))
            {
                return commands;
            }
            // A malformed file throws out of the Mission constructor. Every command element needs
            // a name attribute, and for a repeated name the last text wins.
            foreach (XElement command in XDocument.Load(file).Root.Elements("command"))
            {
                commands[(string)command.Attribute("name")] = command.Value.Trim();
            }
            return commands;
        }
    }
}
