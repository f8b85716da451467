/*
 * Builds a dialog that geotags a folder of JPEG images from a flight log: the user picks a log
 * file, a source folder and an output folder, and toggleButtonStartTagging enables Start once all
 * three paths are non-empty. On start, the log is reopened into the shared _logDecoder on the UI
 * thread. A thread-pool worker then pairs the sorted image files with the decoder's camera
 * captures and attitude records, writes a CSV report, and writes GPS EXIF tags plus an XMP block
 * into copies under the output folder. The worker changes the UI only through Invoke-based
 * helpers, and the buttons stay disabled between BlockUI and UnBlockUI.
 */
using torsaFen.SeldaTra;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using DarkUI.Controls;
using DarkUI.Forms;
using Microsoft.WindowsAPICodePack.Dialogs;
using ULogDecoder;

namespace torsaFen.Forms
{
    public class GeoTagger : DarkForm
    {
        /// <summary>
        /// Backing fields for the three path properties; an empty value counts as not chosen for
        /// toggleButtonStartTagging.
        /// </summary>
        String _logFilename;
        String _imagesSourcePath;
        String _imagesTargetPath;

        private System.ComponentModel.IContainer components = null;
        private DarkButton BTN_SetLogFile;
        private DarkButton BTN_SetImagesSource;
        private DarkButton BTN_SetImagesTarget;
        private DarkLabel LB_LogPath;
        private DarkLabel LB_SourcePath;
        private DarkLabel LB_TargetPath;
        private DarkButton BTN_StartTagging;
        private ProgressBar progressBar1;
        private DarkLabel LB_StatusString;
        private DarkButton BTN_Close;

        /// <summary>
        /// Shared decoder: getTagsCount clears and refills it from a log file, and the worker
        /// thread later reads its captures and sensors lists, so its contents come from the most
        /// recent getTagsCount call.
        /// </summary>
        private uLogGeoTagger _logDecoder = new uLogGeoTagger();

        /// <summary>
        /// Called from each path setter and once from the constructor, so the button follows every
        /// path change.
        /// </summary>
        private void toggleButtonStartTagging()
        {
            if (string.IsNullOrEmpty(_logFilename) || string.IsNullOrEmpty(_imagesSourcePath) || string.IsNullOrEmpty(_imagesTargetPath))
            {
                BTN_StartTagging.Enabled = false;
                return;
            }
            BTN_StartTagging.Enabled = true;
        }

        public String LogFileName
        {
            get { return _logFilename; }
            // Setters act only on a real change and then re-check the Start button; unlike
            // ImagesTargetPath, they leave the labels to the click handlers.
            set { if(_logFilename!=value) { _logFilename = value; toggleButtonStartTagging(); } }
        }

        public String ImagesSourcePath
        {
            get { return _imagesSourcePath; }
            set { if (_imagesSourcePath != value) { _imagesSourcePath = value; toggleButtonStartTagging(); } }
        }

        public String ImagesTargetPath
        {
            get { return _imagesTargetPath; }
            set { if (_imagesTargetPath != value) { _imagesTargetPath = value; LB_TargetPath.Text = _imagesTargetPath; toggleButtonStartTagging(); } }
        }

        /// <summary>
        /// Reloads _logDecoder from the given file and returns how many camera captures it holds. A
        /// failed open is shown in a message box and logged but not rethrown, so the method still
        /// returns a count from the decoder's current lists.
        /// </summary>
        private int getTagsCount(String logFilePath)
        {

            _logDecoder.Cleanup();
            try
            {
                _logDecoder.FileOpen(logFilePath);
            }
            catch (Exception ex)
            {
                DarkMessageBox.ShowError(ex.Message, "ULog file read error.", DarkDialogButton.OkCancel);
                MainView.log.Error("GeoTagger: Get tags count failed.", ex);
            }

            int prevSeq = -1;
            foreach (var cap in _logDecoder.captures)
            {
                if (prevSeq < 0)
                {
                    prevSeq = (int)cap.seq;
                }
                else
                {
                    prevSeq = (int)cap.seq;
                }
            }
            return _logDecoder.captures.Count();
        }

        /// <summary>
        /// Counts JPEG files through getFiles; an empty path shows an error and yields zero instead
        /// of throwing.
        /// </summary>
        private int getImagesCount(String imagesSourcePath)
        {
            if (string.IsNullOrEmpty(imagesSourcePath))
            {
                DarkMessageBox.ShowError("Images source path is not defined. Please check path.", "File read error.", DarkDialogButton.OkCancel);
                return 0;
            }

            return getFiles(imagesSourcePath).Count();
        }

        /// <summary>
        /// The fields are assigned directly rather than through the properties, so
        /// toggleButtonStartTagging is called at the end to put the Start button into its disabled
        /// state.
        /// </summary>
        public GeoTagger()
        {
            InitializeComponent();

            _logFilename = "";
            _imagesSourcePath = "";
            _imagesTargetPath = "";
            LB_StatusString.Text = "";

            BTN_SetLogFile.Click += new EventHandler(BTN_SetLogFile_Click);
            BTN_SetImagesSource.Click += new EventHandler(BTN_SetImagesSource_Click);
            BTN_SetImagesTarget.Click += new EventHandler(BTN_SetImagesTarget_Click);
            BTN_StartTagging.Click += BTN_StartTagging_Click;
            BTN_Close.Click += new EventHandler(BTN_Close_Click);

            // The status label and progress bar stay hidden until UpdateStatus first shows them.
            LB_StatusString.Visible = false;
            progressBar1.Visible = false;

            toggleButtonStartTagging();
        }

        /// <summary>
        /// Runs on the worker thread at the start of tagging; Invoke waits until the UI thread has
        /// disabled every button, so no dialog can change the paths or reload the decoder mid-run.
        /// </summary>
        private void BlockUI()
        {
            Invoke((MethodInvoker)(() =>
            {
                BTN_SetLogFile.Enabled = false;
                BTN_SetImagesSource.Enabled = false;
                BTN_SetImagesTarget.Enabled = false;
                BTN_StartTagging.Enabled = false;
                BTN_Close.Enabled = false;
                UpdateStatus("Checking metadata...", 0);
            }));
        }

        /// <summary>
        /// Re-enables all buttons, Start included without re-checking the paths, and shows Finished
        /// at 100 percent.
        /// </summary>
        private void UnBlockUI()
        {
            Invoke((MethodInvoker)(() =>
            {
                BTN_SetLogFile.Enabled = true;
                BTN_SetImagesSource.Enabled = true;
                BTN_SetImagesTarget.Enabled = true;
                BTN_StartTagging.Enabled = true;
                BTN_Close.Enabled = true;
                UpdateStatus("Finished.", 100);
            }));
        }

        /// <summary>
        /// Marshals onto the UI thread with Invoke, so the worker can call it and waits until the
        /// controls are updated. An empty text hides the label; a progress value outside 0 to 100,
        /// such as -1, hides the bar and resets it to 0.
        /// </summary>
        private void UpdateStatus(String statusText, int progressValue)
        {
            Invoke((MethodInvoker) (() =>
            {
                if (String.IsNullOrEmpty(statusText))
                {
                    LB_StatusString.Visible = false;
                    LB_StatusString.Text = "";
                }
                else
                {
                    LB_StatusString.Visible = true;
                    LB_StatusString.Text = statusText;
                }

                if (progressValue >= 0 && progressValue <= 100)
                {
                    progressBar1.Value = progressValue;
                    progressBar1.Visible = true;
                }
                else
                {
                    progressBar1.Value = 0;
                    progressBar1.Visible = false;
                }

            }));
        }

        /// <summary>
        /// Pairs images with log records by position. Image files are taken in sorted order, one
        /// per camera capture, and each entry also takes the next attitude record in list order
        /// rather than by timestamp. A gap in capture sequence numbers is treated as triggers
        /// absent from the log: each skipped number gets an entry with NaN coordinates and an empty
        /// attitude, consuming one image. For captures 10, 11, 14 and files f0 to f4: f0 gets 10,
        /// f1 gets 11, f2 and f3 get placeholders, f4 gets 14. Surplus images get no entry; surplus
        /// captures get an empty filename.
        /// </summary>
        private List<Tuple<String, ULog_camera_capture, ULog_vehicle_attitude_s>> CreateTaggingMap(List<String> imageFiles, List<ULog_camera_capture> logCaptures, List<ULog_vehicle_attitude_s> logAttitudes)
        {
            List<Tuple<String, ULog_camera_capture, ULog_vehicle_attitude_s>> taggingMap = new List<Tuple<String, ULog_camera_capture, ULog_vehicle_attitude_s>>();
            UpdateStatus("Creating Tagging map", 0);

            // Expected next sequence number, seeded from the first capture so the first iteration
            // sees no gap.
            uint cameraCaptureSeq = logCaptures.FirstOrDefault().seq;

            int fileIndex = 0;

            var logAttitude = logAttitudes.FirstOrDefault();

            foreach (var camCapture in logCaptures)
            {
                String filename = fileIndex < imageFiles.Count() ? imageFiles[fileIndex] : "";
                // Percentage as fileIndex over one percent of the file count, e.g. 25 of 200 files
                // gives 25/2 = 12.5, which Math.Round turns into 12.
                UpdateStatus(filename, (int)Math.Round((float)fileIndex/((float)imageFiles.Count()*0.01)));
                // Number of sequence numbers skipped since the previous capture; 0 when captures
                // are consecutive.
                int missed = (int) Math.Abs(camCapture.seq - cameraCaptureSeq);
                
                for (int i = 0; i < missed; i++)
                {
                    filename = fileIndex < imageFiles.Count() ? imageFiles[fileIndex] : "";
                    taggingMap.Add(new Tuple<String, ULog_camera_capture, ULog_vehicle_attitude_s>(filename, new ULog_camera_capture() { lat = double.NaN, lon = double.NaN, alt = float.NaN }, new ULog_vehicle_attitude_s()));                    
                    fileIndex++;
                    // The attitude cursor advances with every entry, placeholders included, so
                    // attitudes stay aligned one-to-one with images rather than with captures.
                    logAttitude = logAttitudes.ElementAtOrDefault(logAttitudes.IndexOf(logAttitude) + 1);
                }
                filename = fileIndex < imageFiles.Count() ? imageFiles[fileIndex] : "";
                taggingMap.Add(new Tuple<String, ULog_camera_capture, ULog_vehicle_attitude_s>(filename, camCapture, logAttitude));
                fileIndex++;
                cameraCaptureSeq = camCapture.seq+1;
                logAttitude = logAttitudes.ElementAtOrDefault(logAttitudes.IndexOf(logAttitude) + 1);
            }

            UpdateStatus("Map creating finished", 100);
            return taggingMap;
        }

        /// <summary>
        /// Writes taggedReport.csv into the target folder, overwriting any existing one: a header
        /// line, then one semicolon-separated row per map entry, each ending in CRLF. Angles come
        /// from the attitude quaternion. A null quaternion and placeholder coordinates appear as
        /// NaN, and numbers use the current culture's formatting. GetBytes does not emit the UTF-8
        /// preamble, so the file has no byte-order mark.
        /// </summary>
        private void DumpTaggingMap(List<Tuple<String, ULog_camera_capture, ULog_vehicle_attitude_s>> taggingMap)
        {
            UpdateStatus("Writing CSV dump", 0);
            FileStream fs = File.Create(ImagesTargetPath + Path.DirectorySeparatorChar + "taggedReport.csv");            
            string content = "Filename;Lattitude;Longitude;Altitude;Roll(deg);Pitch(deg);Yaw(deg);";
            byte[] info = new UTF8Encoding(true).GetBytes(content+"\r\n");            
            fs.Write(info, 0, info.Length);
            if (fs != null)
            {
                foreach (var row in taggingMap)
                {
                    var roll = GetRoll(row.Item3.q);
                    var pitch = GetPitch(row.Item3.q);
                    var yaw = GetYaw(row.Item3.q);

                    content = String.Format("{0};{1};{2};{3};{4};{5};{6};",
                        row.Item1, row.Item2.lat, row.Item2.lon, row.Item2.alt,
                        roll, pitch, yaw);
                    info = new UTF8Encoding(true).GetBytes(content + "\r\n");
                    fs.Write(info, 0, info.Length);
                }
                fs.Close();
            }
            UpdateStatus("Writing CSV dump finished", 100);
        }

        /// <summary>
        /// For each entry with a filename, writes a copy under the same name in the target folder
        /// with GPS EXIF tags, then adds XMP to that copy. Entries whose capture or attitude has no
        /// quaternion are counted for progress but produce no file. The EXIF step must come first
        /// because the XMP step reads the file it wrote.
        /// </summary>
        private void TagImages(List<Tuple<String, ULog_camera_capture, ULog_vehicle_attitude_s>> taggingMap)
        {
            UpdateStatus("Tagging...", 0);
            int processedCount = 0;
            foreach (var tagMap in taggingMap)
            {
                String inputfn = tagMap.Item1;
                if (!String.IsNullOrEmpty(inputfn))
                {
                    int outputStartIndex = inputfn.LastIndexOf(Path.DirectorySeparatorChar);
                    // Keeps the leading separator, e.g. C:\img\a.jpg gives \a.jpg, so plain
                    // concatenation with ImagesTargetPath forms the output path.
                    String outputfn = inputfn.Substring(outputStartIndex, inputfn.Length - outputStartIndex);

                    if (tagMap.Item2.q != null && tagMap.Item3.q != null)
                    {
                        WriteCoordinatesToImage(inputfn, ImagesTargetPath + outputfn, tagMap.Item2);
                        WriteXMPToImage(ImagesTargetPath + outputfn, ImagesTargetPath + outputfn, tagMap.Item2, tagMap.Item3);
                    }
                    // Progress counts only entries with a filename over one percent of all
                    // entries, so with placeholder rows the bar can stop short of 100 until the
                    // final status call.
                    UpdateStatus("Tagging " + inputfn, (int)Math.Round(((float)++processedCount / ((float)taggingMap.Count() * 0.01))));
                }
            }
            UpdateStatus("Tagging finished.", 100);
        }

        /// <summary>
        /// Runs on the UI thread. It reloads the decoder from the current log, counts images
        /// (showing an error if the source path is empty) and creates the target folder before
        /// queuing the work, so the worker only reads data that is already loaded. An exception in
        /// the worker re-enables the UI and shows its message instead of escaping the thread pool.
        /// </summary>
        private void DoTagging()
        {
            int tagsCount = getTagsCount(LogFileName);
            int imagesCount = getImagesCount(ImagesSourcePath);

            if (!Directory.Exists(ImagesTargetPath))
            {
                Directory.CreateDirectory(ImagesTargetPath);
            }

            ThreadPool.QueueUserWorkItem((state) =>
            {
                try
                {
                    BlockUI();
                    var imageFiles = getFiles(ImagesSourcePath);
                    List<Tuple<String, ULog_camera_capture, ULog_vehicle_attitude_s>> taggingMap = CreateTaggingMap(imageFiles.ToList(), _logDecoder.captures, _logDecoder.sensors);
                    DumpTaggingMap(taggingMap);
                    TagImages(taggingMap);
                    UnBlockUI();
                }
                catch (Exception ex)
                {
                    if (IsDisposed) return;   // the tool was closed while tagging
                    UnBlockUI();
                    UpdateStatus("Tagging failed: " + ex.Message, 0);
                }
            });
        }

        /// <summary>
        /// Formats a number for XMP: positive values gain a leading plus, and a comma decimal
        /// separator from the current culture becomes a dot, e.g. 12,5 becomes +12.5; zero,
        /// negatives and NaN get no plus.
        /// </summary>
        private String GetFormatedValue(float value)
        {
            if (value > 0) return ("+" + value.ToString().Replace(',', '.'));
            return (value.ToString().Replace(',', '.'));
        }

        /// <summary>
        /// Same rule for double values, such as the attitude angles.
        /// </summary>
        private String GetFormatedValue(double value)
        {
            if (value > 0) return ("+" + value.ToString().Replace(',', '.'));
            return (value.ToString().Replace(',', '.'));
        }

        /// <summary>
        /// Builds an XMP block of text properties: GPS position and altitudes from the capture,
        /// fixed zero gimbal angles and reverse flags, and flight roll, yaw and pitch from the
        /// attitude quaternion. It then loads the source file, appends the block and saves to the
        /// target, returning false at the first step that fails. TagImages passes the same path as
        /// source and target, so the file is rewritten in place.
        /// </summary>
        private bool WriteXMPToImage(String sourceFilename, String targetFilename, ULog_camera_capture cameraCaptureData, ULog_vehicle_attitude_s vehicleAttitudeData)
        {
            Chilkat.Xmp xmp = new Chilkat.Xmp();

            // Create the XML..
            Chilkat.Xml xmp_root = xmp.NewXmp();

            xmp.AddSimpleStr(xmp_root, "Gps Latitude", GetFormatedValue(cameraCaptureData.lat));
            xmp.AddSimpleStr(xmp_root, "Gps Longitude", GetFormatedValue(cameraCaptureData.lon));
            xmp.AddSimpleStr(xmp_root, "Absolute Altitude", GetFormatedValue(cameraCaptureData.alt));
            xmp.AddSimpleStr(xmp_root, "Relative Altitude", GetFormatedValue(cameraCaptureData.ground_distance));
            xmp.AddSimpleStr(xmp_root, "Gimbal Roll Degree", "0.0");
            xmp.AddSimpleStr(xmp_root, "Gimbal Yaw Degree", "0.0");
            xmp.AddSimpleStr(xmp_root, "Gimbal Pitch Degree", "0.0");

            var roll = GetRoll(vehicleAttitudeData.q);
            var pitch = GetPitch(vehicleAttitudeData.q);
            var yaw = GetYaw(vehicleAttitudeData.q);

            xmp.AddSimpleStr(xmp_root, "Flight Roll Degree", GetFormatedValue(roll));
            xmp.AddSimpleStr(xmp_root, "Flight Yaw Degree", GetFormatedValue(yaw));
            xmp.AddSimpleStr(xmp_root, "Flight Pitch Degree", GetFormatedValue(pitch));
            xmp.AddSimpleStr(xmp_root, "Cam Reverse", "0");
            xmp.AddSimpleStr(xmp_root, "Gimbal Reverse", "0");

            if (!xmp.LoadAppFile(sourceFilename)) return false;

            if (!xmp.Append(xmp_root)) return false;

            if (!xmp.SaveAppFile(targetFilename)) return false;

            return true;
        }

        /// <summary>
        /// Writes GPS latitude, longitude, altitude and their reference tags into the image's EXIF
        /// and saves the result to the target path. The file is read fully into a MemoryStream, so
        /// the source is not held open. The stream is closed only after saving, because an Image
        /// from FromStream needs its stream for its lifetime.
        /// </summary>
        private void WriteCoordinatesToImage(String sourceFilename, String targetFilename, ULog_camera_capture cameraCaptureData)
        {
            double lat = cameraCaptureData.lat;
            double lon = cameraCaptureData.lon;
            // Altitude as one EXIF rational: the low 32 bits hold the absolute altitude in
            // centimetres and the high 32 bits the denominator 100, which BitConverter lays out
            // numerator first on little-endian systems. E.g. 123.456 m gives 12346/100; the sign
            // goes into the separate reference tag.
            byte[] alt = BitConverter.GetBytes((ulong)Math.Round(Math.Abs(cameraCaptureData.alt) * 100) | 100UL << 32); // rational: cm / 100
            
            Stream stream = null;
            
            try
            {
                stream = new MemoryStream(File.ReadAllBytes(sourceFilename));
                Image image = Image.FromStream(stream);
                // PropertyItem has no public constructor, so an uninitialized instance is created
                // and then refilled for each tag before every SetPropertyItem call.
                PropertyItem[] propertyItems = { (PropertyItem)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(PropertyItem)) };

                //Lon
                propertyItems[0].Id = 0x0004;
                // Type 5 is the EXIF rational type; 24 bytes hold the three 8-byte rationals for
                // degrees, minutes and seconds built by coordtobytearray.
                propertyItems[0].Type = 5;
                propertyItems[0].Len = 24;
                propertyItems[0].Value = coordtobytearray(lon);
                
                image.SetPropertyItem(propertyItems[0]);

                //Lat
                propertyItems[0].Id = 0x0002;
                propertyItems[0].Type = 5;
                propertyItems[0].Len = 24;
                propertyItems[0].Value = coordtobytearray(lat);

                image.SetPropertyItem(propertyItems[0]);
                     
                //Alt
                propertyItems[0].Id = 0x0006;
                propertyItems[0].Type = 5;
                propertyItems[0].Len = 8;
                propertyItems[0].Value = alt;
                                
                image.SetPropertyItem(propertyItems[0]);

                propertyItems[0].Id = 0x0005;
                propertyItems[0].Len = 1;
                propertyItems[0].Type = 1;
                propertyItems[0].Value = new byte[] { (byte)(cameraCaptureData.alt < 0 ? 1 : 0) };  // below sea level
                image.SetPropertyItem(propertyItems[0]);

                // Reference tags are 2-byte ASCII values, a letter plus a terminating zero. The
                // hemisphere comes from the sign, because the coordinate rationals store only
                // absolute values.
                propertyItems[0].Id = 0x0001;
                propertyItems[0].Len = 2;
                propertyItems[0].Type = 2;
                if (lat < 0)
                {
                    propertyItems[0].Value = new byte[] { 0x53, 0x00 };  // S
                }
                else
                {
                    propertyItems[0].Value = new byte[] { 0x4E, 0x00 };  //N
                }

                image.SetPropertyItem(propertyItems[0]);

                propertyItems[0].Id = 0x0003;
                propertyItems[0].Len = 2;
                propertyItems[0].Type = 2;
                if (lon < 0)
                {
                    propertyItems[0].Value = new byte[] { 0x57, 0x00 };  //W
                }
                else
                {
                    propertyItems[0].Value = new byte[] { 0x45, 0x00 };  //E
                }

                image.SetPropertyItem(propertyItems[0]);

                JpegExif.Save(image, targetFilename);
                image.Dispose();
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }
        }

        /// <summary>
        /// Splits a coordinate into degree, minute and second rationals, dropping the sign. For
        /// 47.6062: degrees are 47; 0.6062 × 60 = 36.372 gives 36 minutes; 0.372 × 60 = 22.32
        /// seconds, stored as roughly 223200000/10000000. Seconds stay below 60, so the scaled
        /// numerator fits in a uint.
        /// </summary>
        private static byte[] coordtobytearray(double coordin)
        {
            double coord = Math.Abs(coordin);
            byte[] rationals = new byte[24];

            int degrees = (int)coord;
            int minutes = (int)((coord - degrees) * 60);
            double seconds = ((((coord - degrees) * 60) - minutes) * 60);

            Array.Copy(BitConverter.GetBytes((uint)degrees), 0, rationals, 0, 4);
            Array.Copy(BitConverter.GetBytes((uint)1), 0, rationals, 4, 4);
            Array.Copy(BitConverter.GetBytes((uint)minutes), 0, rationals, 8, 4);
            Array.Copy(BitConverter.GetBytes((uint)1), 0, rationals, 12, 4);
            Array.Copy(BitConverter.GetBytes((uint)(seconds * 10000000)), 0, rationals, 16, 4);
            Array.Copy(BitConverter.GetBytes((uint)10000000), 0, rationals, 20, 4);

            return rationals;
        }

        #region EVENTS
        /// <summary>
        /// BlockUI disables this button, so the form cannot be closed through it while tagging
        /// runs.
        /// </summary>
        private void BTN_Close_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Picks a .ulg or .bin file, stores it, and loads it at once through getTagsCount so the
        /// label can show the capture count; DoTagging reloads the decoder again when tagging
        /// starts.
        /// </summary>
        private void BTN_SetLogFile_Click(object sender, EventArgs e)
        {
            using (var p = new CommonOpenFileDialog())
            {
                p.Filters.Add(new CommonFileDialogFilter("ULog File", "*.ulg;*.bin"));

                var ur = p.ShowDialog();
                if (ur != CommonFileDialogResult.Ok)
                    return;

                LogFileName = p.FileName;
                int tagsCount = getTagsCount(LogFileName);

                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("Found {0} tags in {1}", tagsCount, LogFileName);
                LB_LogPath.Text = sb.ToString();
            }
        }

        /// <summary>
        /// Sets the source folder and, when no target is set yet, defaults the target to a TAGGED
        /// subfolder, e.g. D:\flight becomes D:\flight\TAGGED. The label shows how many JPEG files
        /// getFiles found.
        /// </summary>
        private void BTN_SetImagesSource_Click(object sender, EventArgs e)
        {
            using (var p = new CommonOpenFileDialog() { IsFolderPicker = true })
            {
                p.Title = "Select folder with images";
                p.Multiselect = false;

                var ur = p.ShowDialog();
                if (ur != CommonFileDialogResult.Ok)
                    return;

                ImagesSourcePath = p.FileName;

                if (String.IsNullOrEmpty(ImagesTargetPath))
                {
                    ImagesTargetPath = ImagesSourcePath + Path.DirectorySeparatorChar + "TAGGED";
                }

                int imagesCount = getImagesCount(ImagesSourcePath);

                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("Found {0} files in {1}", imagesCount.ToString(), ImagesSourcePath);
                LB_SourcePath.Text = sb.ToString();
            }
        }

        /// <summary>
        /// Replaces the target folder; the ImagesTargetPath setter updates the label itself.
        /// </summary>
        private void BTN_SetImagesTarget_Click(object sender, EventArgs e)
        {
            using (var p = new CommonOpenFileDialog() { IsFolderPicker = true })
            {
                p.Title = "Select folder where to save tagged pictures";
                p.Multiselect = false;

                var ur = p.ShowDialog();
                if (ur != CommonFileDialogResult.Ok)
                    return;

                ImagesTargetPath = p.FileName;
            }
        }

        private void BTN_StartTagging_Click(object sender, EventArgs e)
        {
            DoTagging();
        }
        #endregion

        #region COMPUTATIONS        
        /// <summary>
        /// Converts the attitude quaternion, read as q[0] scalar followed by the vector parts, to
        /// Euler angles; multiplying by 57.3 turns radians into approximate degrees. The identity
        /// quaternion {1,0,0,0} gives 0 for all three angles. A null quaternion yields NaN, which
        /// flows into the CSV and XMP.
        /// </summary>
        private double GetRoll(float[] q)
        {
            if (q != null)
                return Math.Atan2(2 * (q[0] * q[1] + q[2] * q[3]), (1 - 2 * (q[1] * q[1] + q[2] * q[2]))) * 57.3;
            return Double.NaN;
        }
        /// <summary>
        /// Math.Asin returns NaN if the argument drifts outside -1 to 1, e.g. for an unnormalized
        /// quaternion.
        /// </summary>
        private double GetPitch(float[] q)
        {
            if (q != null)
                return (Math.Asin(2 * (q[0] * q[2] - q[3] * q[1]))) * 57.3;
            return Double.NaN;
        }
        private double GetYaw(float[] q)
        {
            if (q != null)
                return (Math.Atan2(2 * (q[0] * q[3] + q[1] * q[2]), (1 - 2 * (q[2] * q[2] + q[3] * q[3])))) * 57.3;
            return Double.NaN;
        }
        #endregion
        #region IO OPERATIONS
        /// <summary>
        /// Converts a microsecond count since the Unix epoch to local time, e.g. 1500000 becomes
        /// 1.5 seconds after the epoch.
        /// </summary>
        private System.DateTime Utc2DateTime(UInt64 timestamp_utc)
        {
            System.DateTime time = new System.DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc);
            time = time.AddSeconds(timestamp_utc * 1e-6).ToLocalTime();
            return time;
        }

        /// <summary>
        /// Reads a date-time text property from the image and turns only its first two colons into
        /// dashes, so text shaped YYYY:MM:DD hh:mm:ss parses as a date while the time keeps its
        /// colons. GetPropertyItem throws if the image lacks that property.
        /// </summary>
        private System.DateTime getImageTimestamp(String filename)
        {
            Regex r = new Regex(":");
            using (Image myImage = Image.FromFile(filename))
            {
                PropertyItem propItem = myImage.GetPropertyItem(36867);
                return DateTime.Parse(r.Replace(System.Text.Encoding.UTF8.GetString(propItem.Value), "-", 2));
            }
        }

        /// <summary>
        /// Lists files ending in .jpg, .JPG, .jpeg or .JPEG (mixed case such as .Jpg is left out)
        /// and sorts them by full path with the default string comparer. CreateTaggingMap pairs
        /// this order with the capture sequence, so renaming files changes which image gets which
        /// position.
        /// </summary>
        private IEnumerable<String> getFiles(String Path)
        {
            return Directory.GetFiles(Path, "*.*").Where(s => s.EndsWith(".jpeg") || s.EndsWith(".JPEG") || s.EndsWith(".jpg") || s.EndsWith(".JPG")).OrderBy(f => f);
        }
        #endregion

        #region DESIGNER
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and positions the controls; the constructor attaches the click handlers and
        /// clears the status label's initial 0% text.
        /// </summary>
        private void InitializeComponent()
        {
            this.BTN_SetLogFile = new DarkButton();
            this.BTN_SetImagesSource = new DarkButton();
            this.BTN_SetImagesTarget = new DarkButton();
            this.LB_LogPath = new DarkLabel();
            this.LB_SourcePath = new DarkLabel();
            this.LB_TargetPath = new DarkLabel();
            this.BTN_StartTagging = new DarkButton();
            this.progressBar1 = new ProgressBar();
            this.LB_StatusString = new DarkLabel();
            this.BTN_Close = new DarkButton();
            this.SuspendLayout();
            // 
            // BTN_SetLogFile
            // 
            this.BTN_SetLogFile.Location = new Point(16, 15);
            this.BTN_SetLogFile.Margin = new Padding(4);
            this.BTN_SetLogFile.Name = "BTN_SetLogFile";
            this.BTN_SetLogFile.Padding = new Padding(7, 6, 7, 6);
            this.BTN_SetLogFile.Size = new Size(160, 32);
            this.BTN_SetLogFile.TabIndex = 0;
            this.BTN_SetLogFile.Text = "Set logfile path";
            // 
            // BTN_SetImagesSource
            // 
            this.BTN_SetImagesSource.Location = new Point(16, 57);
            this.BTN_SetImagesSource.Margin = new Padding(4);
            this.BTN_SetImagesSource.Name = "BTN_SetImagesSource";
            this.BTN_SetImagesSource.Padding = new Padding(7, 6, 7, 6);
            this.BTN_SetImagesSource.Size = new Size(160, 32);
            this.BTN_SetImagesSource.TabIndex = 1;
            this.BTN_SetImagesSource.Text = "Set images path";
            // 
            // BTN_SetImagesTarget
            // 
            this.BTN_SetImagesTarget.Location = new Point(16, 100);
            this.BTN_SetImagesTarget.Margin = new Padding(4);
            this.BTN_SetImagesTarget.Name = "BTN_SetImagesTarget";
            this.BTN_SetImagesTarget.Padding = new Padding(7, 6, 7, 6);
            this.BTN_SetImagesTarget.Size = new Size(160, 32);
            this.BTN_SetImagesTarget.TabIndex = 2;
            this.BTN_SetImagesTarget.Text = "Set output path";
            // 
            // LB_LogPath
            // 
            this.LB_LogPath.AutoSize = true;
            this.LB_LogPath.ForeColor = Color.FromArgb(220, 220, 220);
            this.LB_LogPath.Location = new Point(184, 21);
            this.LB_LogPath.Margin = new Padding(4, 0, 4, 0);
            this.LB_LogPath.Name = "LB_LogPath";
            this.LB_LogPath.Size = new Size(130, 16);
            this.LB_LogPath.TabIndex = 3;
            this.LB_LogPath.Text = "<path is not defined>";
            // 
            // LB_SourcePath
            // 
            this.LB_SourcePath.AutoSize = true;
            this.LB_SourcePath.ForeColor = Color.FromArgb(220, 220, 220);
            this.LB_SourcePath.Location = new Point(184, 64);
            this.LB_SourcePath.Margin = new Padding(4, 0, 4, 0);
            this.LB_SourcePath.Name = "LB_SourcePath";
            this.LB_SourcePath.Size = new Size(130, 16);
            this.LB_SourcePath.TabIndex = 4;
            this.LB_SourcePath.Text = "<path is not defined>";
            // 
            // LB_TargetPath
            // 
            this.LB_TargetPath.AutoSize = true;
            this.LB_TargetPath.ForeColor = Color.FromArgb(220, 220, 220);
            this.LB_TargetPath.Location = new Point(184, 106);
            this.LB_TargetPath.Margin = new Padding(4, 0, 4, 0);
            this.LB_TargetPath.Name = "LB_TargetPath";
            this.LB_TargetPath.Size = new Size(130, 16);
            this.LB_TargetPath.TabIndex = 5;
            this.LB_TargetPath.Text = "<path is not defined>";
            // 
            // BTN_StartTagging
            // 
            this.BTN_StartTagging.Location = new Point(16, 143);
            this.BTN_StartTagging.Margin = new Padding(4);
            this.BTN_StartTagging.Name = "BTN_StartTagging";
            this.BTN_StartTagging.Padding = new Padding(7, 6, 7, 6);
            this.BTN_StartTagging.Size = new Size(160, 32);
            this.BTN_StartTagging.TabIndex = 6;
            this.BTN_StartTagging.Text = "Start tagging";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new Point(188, 161);
            this.progressBar1.Margin = new Padding(4);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(527, 10);
            this.progressBar1.TabIndex = 7;
            // 
            // LB_StatusString
            // 
            this.LB_StatusString.AutoSize = true;
            this.LB_StatusString.ForeColor = Color.FromArgb(220, 220, 220);
            this.LB_StatusString.Location = new Point(185, 143);
            this.LB_StatusString.Name = "LB_StatusString";
            this.LB_StatusString.Size = new Size(27, 16);
            this.LB_StatusString.TabIndex = 8;
            this.LB_StatusString.Text = "0%";
            // 
            // BTN_Close
            // 
            this.BTN_Close.Location = new Point(328, 198);
            this.BTN_Close.Name = "BTN_Close";
            this.BTN_Close.Padding = new Padding(5);
            this.BTN_Close.Size = new Size(75, 23);
            this.BTN_Close.TabIndex = 9;
            this.BTN_Close.Text = "Close";
            // 
            // GeoTagger
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(730, 231);
            this.Controls.Add(this.BTN_Close);
            this.Controls.Add(this.LB_StatusString);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.BTN_StartTagging);
            this.Controls.Add(this.LB_TargetPath);
            this.Controls.Add(this.LB_SourcePath);
            this.Controls.Add(this.LB_LogPath);
            this.Controls.Add(this.BTN_SetImagesTarget);
            this.Controls.Add(this.BTN_SetImagesSource);
            this.Controls.Add(this.BTN_SetLogFile);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Margin = new Padding(4);
            this.Name = "GeoTagger";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Geo tagging tool";
            this.Tag = "GeoTaggingTool";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
