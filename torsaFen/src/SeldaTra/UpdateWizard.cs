/*
 * Checks a web location for a newer build of the application and installs it. CheckForUpdate reads
 * a version line from version.txt under updateURL, compares it with the running product version
 * and records the installer file name. doUpdate then shows a themed progress dialog whose
 * background work tests the temp folder for write access, downloads that installer into it and
 * launches it. updateURL must be set before either call, and doUpdate relies on the file name that
 * CheckForUpdate stored. Failures during the update are shown in a message box and exposed through
 * updateFailed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using torsaFen.Forms.Dialogs;
using Utilities;

namespace torsaFen.SeldaTra
{
    public sealed class UpdateWizard : IDisposable
    {
        /// <summary>
        /// Has the update run failed.
        /// </summary>
        private bool _updateFailed=  false;
        /// <summary>
        /// Only doUpdate_DoWork sets this, on a write or download failure, and nothing in this
        /// class resets it.
        /// </summary>
        public bool updateFailed
        {
            get { return _updateFailed; }
        }

        private string _updateURL = "";
        /// <summary>
        /// It is used as a prefix by plain string concatenation, so it needs its trailing
        /// separator; for example, a base ending in '/' gives .../version.txt.
        /// </summary>
        public string updateURL
        {
            get { return _updateURL; }
            set { if(value != _updateURL) { _updateURL = value; } }
        }

        /// <summary>
        /// Holds the installer file name derived from the latest version, for example
        /// "1.2.3.5.exe". It stays empty until CheckForUpdate has read the server version.
        /// </summary>
        private string _updateFile = "";

        public bool CheckForUpdate()
        {
            // check if we have an autorefresh URL setup 
            if(_updateURL == "")
            {
                throw new ArgumentException("URL is not set.");
            }

            // verion of this applcation
            string[] versionParts = System.Windows.Forms.Application.ProductVersion.Split('.');
            // ProductVersion must have at least four dot-separated integer parts, otherwise the
            // indexing or Int32.Parse throws. Any fifth part is ignored.
            Version versionThis = new Version(Int32.Parse(versionParts[0]),Int32.Parse(versionParts[1]),Int32.Parse(versionParts[2]),Int32.Parse(versionParts[3]));
                                            
            Version versionLatest = new Version();

            //
            // actual version check
            //
            WebRequest wr = WebRequest.Create(_updateURL + "version.txt");
            // Five-second timeout. A failed request surfaces as an exception from GetResponse, not
            // as a false return.
            wr.Timeout = 5 * 1000;
            wr.Method = "GET";

            // setup return state
            bool updateAvailable = false;

            using(WebResponse wres = wr.GetResponse())
            {
                using(StreamReader sr = new StreamReader(wres.GetResponseStream()))
                {
                    versionLatest = new Version(sr.ReadLine());

                    // is new update available 
                    if(versionThis < versionLatest)
                    {
                        updateAvailable = true;
                    }

                    // This is set whether or not an update exists, because cleanUpdate below uses
                    // the same name to remove a leftover installer.
                    _updateFile = versionLatest.ToString() + ".exe";
                }
                
            }

            // clean update file
            if(!updateAvailable)
            {
                cleanUpdate();
            }

            return updateAvailable;
        }

        /// <summary>
        /// Precondition: CheckForUpdate has already run, so the installer file name is known. The
        /// dialog is themed with the current day or night mode before the work starts.
        /// </summary>
        public void doUpdate()
        {
            // check if we have an autorefresh URL setup 
            if(_updateURL == "")
            {
                throw new ArgumentException("URL is not set.");
            }

            using(ProgressReporterDialog pr = new ProgressReporterDialog())
            {
                pr.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                pr.Text = "Updating software. Please wait...";
                pr.TopMost = false;

                // apply selected theme to progress dlg
                ColorTheme ct = new ColorTheme();
                // Setting Theme runs SwitchColors, which has to happen before ApplyTheme so that
                // the instance colors are filled in.
                ct.Theme=MainView.isDayMode ? ColorTheme.ColorScheme.Day : ColorTheme.ColorScheme.Night;
                ct.ApplyTheme(pr.Controls);

                pr.DoWork += new DoWorkEventHandler(doUpdate_DoWork);
                pr.RunBackgroundOperation();
            }
        }
        /// <summary>
        /// Each failure path shows an error and sets the failed flag. The installer only starts
        /// after both the write test and the download succeed.
        /// </summary>
        private void doUpdate_DoWork(IProgressReporterDialog progress_sender)
        {
            progress_sender.UpdateStatus("Checking installation folder...");

            // check if user can write to the temp folder 
            var hasWrite = doWriteTest();

            if(hasWrite)
            {
                progress_sender.UpdateStatus("Downloading update...");

                var ok  = downloadUpdate();

                if(!ok)
                {
                    DarkUI.Forms.DarkMessageBox.ShowError("An error occurred while downloading update. No update found.", "Update wizard.",DarkUI.Forms.DarkDialogButton.OkCancel);
                    _updateFailed = true;
                    return;
                }

                progress_sender.UpdateStatus("Starting update installer...");

                // launch installer 
                runUpdate();
                
            }
            else
            {
                DarkUI.Forms.DarkMessageBox.ShowError("Installation folder is write protected. Abort.", "Update wizard.",DarkUI.Forms.DarkDialogButton.OkCancel);
                _updateFailed = true;
            }
        }

        /// <summary>
        /// Probes the temp folder, where the installer is saved, by writing and then deleting a
        /// small file. Only a failed write makes the result false; a failed delete is just logged
        /// as a warning.
        /// </summary>
        private static bool doWriteTest()
        {
            var success = true;

            try
            {
                File.WriteAllText(Path.GetTempPath() + Path.DirectorySeparatorChar + "writetest.txt", "this is a test");
            }
            catch
            {
                success = false;
                torsaFen.MainView.log.Error("Update wizard: folder is readonly.");
            }
            finally
            {
                try
                {
                    File.Delete(Path.GetTempPath() + Path.DirectorySeparatorChar + "writetest.txt");
                }
                catch
                {
                    torsaFen.MainView.log.Warning("Update wizard: folder is readonly.");
                }
            }

            return success;
        }

        /// <summary>
        /// Downloads updateURL plus the installer name into the temp folder. Any exception,
        /// including one from a malformed URI, is logged and turned into false.
        /// </summary>
        private bool downloadUpdate()
        {
            string url = _updateURL + _updateFile;
            try
            {
                using(System.Net.WebClient wc = new System.Net.WebClient())
                {
                    Uri uri = new Uri(url);
                    wc.DownloadFile(uri, Path.GetTempPath() + Path.DirectorySeparatorChar + _updateFile);
                }
                
                return true;
            }
            catch
            {
                torsaFen.MainView.log.Warning("Unable to download application update.");
                return false;
            }
        }

        /// <summary>
        /// Runs the downloaded installer with the quoted path of the running executable as its
        /// single argument. Disposing the Process object afterwards does not stop the installer
        /// that was started.
        /// </summary>
        private void runUpdate()
        {
            using(Process p = new Process())
            {
                var tempPath = Path.GetTempPath();
                p.StartInfo.FileName = tempPath + Path.DirectorySeparatorChar + _updateFile;
                p.StartInfo.Arguments= "\"" + System.Windows.Forms.Application.ExecutablePath + "\"";
                p.Start();
            }
        }

        /// <summary>
        /// Deletes a previously downloaded installer with the current name, if one exists in the
        /// temp folder.
        /// </summary>
        private void cleanUpdate()
        {
            // remove update file 
            var fileName = Path.GetTempPath() + Path.DirectorySeparatorChar + _updateFile;
            if(File.Exists(fileName))
            {
                File.Delete(fileName);
            }
        }

        public void Dispose()
        {
        }
    }
}
