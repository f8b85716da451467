/*
 * Reads camera presets from an XML file under the running directory. It can list camera names, or
 * look up a named camera's focal length, sensor width and sensor height. Both methods stream
 * through an XmlTextReader with no XmlResolver. A missing file or any exception yields an empty
 * array or a NaN triple, and exceptions are logged.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml;
using Utilities;
using System.IO;
using System.Globalization;

namespace torsaFen.SeldaTra
{
    public static class CameraPreset
    {
        /// <summary>
        /// Backslash-separated relative path; each use swaps the backslashes for the platform
        /// separator.
        /// </summary>
        const string presetsFileName = @"xml_definitions\CameraPresets.xml";
        //Returns array of available camera presets
        public static string[] getCameraPresets(string filename = presetsFileName)
        {
            // The running directory and the file name are concatenated with no separator added
            // between them.
            var path = Settings.GetRunningDirectory() + filename.Replace('\\', Path.DirectorySeparatorChar);

            if (!File.Exists(path))
            {
                return new string[] { };
            }

            //Collect a list of available names
            var nameList = new List<string>();

            try
            {
                using (XmlReader reader = new XmlTextReader(path) { XmlResolver = null })
                {
                    // After the first element named Camera, the inner loop reads to the end of the
                    // file. It collects the text of every element named name from there on, not
                    // just inside that one Camera element.
                    while (reader.Read())
                    {
                        reader.MoveToElement();
                        if (reader.Name == "Camera")
                        {
                            while (reader.Read())
                            {
                                if (reader.Name == "name")
                                {
                                    // ReadString returns the element's text and leaves the reader
                                    // on its end tag, so the next Read moves past it.
                                    string name_read = reader.ReadString();
                                    nameList.Add(name_read);
                                }
                            }
                        }
                    }
                }

                return nameList.ToArray();
            }
            catch (Exception ex)
            {
                MainView.log.Error("CameraPreset: Failed to read xml camera presets data.", ex);
            }

            return new string[] { };
        }

        //Returns the focal length, and the sensor width and height as a Tuple<float, float, float> if there's a matching camera by the name
        //Returns float (NaN, NaN, NaN) if not 
        public static Tuple<float, float, float> getPresetByName(string cameraName, string filename = presetsFileName)
        {
            var path = Settings.GetRunningDirectory() + filename.Replace('\\', Path.DirectorySeparatorChar);

            if (!File.Exists(path))
            {
                return new Tuple<float, float, float>(float.NaN, float.NaN, float.NaN);
            }

            try
            {
                using (XmlReader reader = new XmlTextReader(path) { XmlResolver = null })
                {
                    while (reader.Read())
                    {
                        reader.MoveToElement();
                        if (reader.Name == "Camera")
                        {
                            while (reader.Read())
                            {
                                if (reader.Name == "name")
                                {
                                    string name_read = reader.ReadString();
                                    // After a name match, reads forward, parsing flen, senw and
                                    // senh with en-US culture so a '.' decimal point works under
                                    // any system locale. Returns at the next node named Camera,
                                    // which is this element's end tag or the next camera's start.
                                    // A malformed number throws and is caught below, giving NaN.
                                    if (name_read == cameraName)
                                    {
                                        // Read camera properties only if camera name is found
                                        float t_FOcLength = float.NaN;
                                        float t_SenWidth  = float.NaN;
                                        float t_SenHeight = float.NaN;

                                        while (reader.Read())
                                        {
                                            switch (reader.Name)
                                            {
                                                case "flen":    t_FOcLength = float.Parse(reader.ReadString(),  new CultureInfo("en-US"));  break;
                                                case "senw":   t_SenWidth   = float.Parse(reader.ReadString(),  new CultureInfo("en-US"));  break;
                                                case "senh":  t_SenHeight  = float.Parse(reader.ReadString(),  new CultureInfo("en-US"));  break;
                                                // Any value not present before this point stays NaN
                                                // in the returned tuple.
                                                case "Camera": return new Tuple<float,float, float>(t_FOcLength, t_SenWidth, t_SenHeight);
                                            }
                                        }
                                        // Reached when the file ends before another Camera node,
                                        // which discards any values already read.
                                        return new Tuple<float, float, float>(float.NaN, float.NaN, float.NaN);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MainView.log.Error("CameraPreset: preset not found.", ex);
            }

            // Also reached when no camera has a matching name.
            return new Tuple<float, float, float>(float.NaN, float.NaN, float.NaN);
        }
    }
}
