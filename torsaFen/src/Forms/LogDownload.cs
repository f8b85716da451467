/*
 * Lists the logs stored on the connected vehicle over MAVLink, shows them in a grid, and saves the
 * chosen ones, or all of them, into a ULogs folder under the user's Personal folder. Refresh fills
 * logList through getAPLogList inside a progress dialog and then adds one grid row per entry. The
 * download handlers read each log id back from the grid and look it up in logList, so Refresh must
 * succeed before a download can find its entries. For each file, a handler first stores its
 * details in logFileAttribute and then runs DownloadLogFile_DoWork in a new progress dialog, which
 * reads that field. Status text goes through UpdateStatusLabel, which can be called from both the
 * UI thread and the background work.
 */
using DarkUI.Controls;
using DarkUI.Forms;
using torsaFen.Forms.Dialogs;
using torsaFen.SeldaTra;
using MAVLink;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Utilities;

namespace torsaFen.Forms
{
    internal partial class LogDownload : DarkForm
    {
        /// <summary>
        /// Keyed by log id and replaced on every refresh; a grid id with no entry here makes the
        /// download handlers throw KeyNotFoundException.
        /// </summary>
        Dictionary<ushort, mavlink_log_entry_t> logList;
        /// <summary>
        /// Ends with a separator so a bare file name can be appended directly when building the
        /// download path.
        /// </summary>
        readonly string LogsFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + Path.DirectorySeparatorChar + "torsaFen" + Path.DirectorySeparatorChar + "ULogs" + Path.DirectorySeparatorChar;
        /// <summary>
        /// Holds the id, file name and expected size of the log being downloaded; the DoWork
        /// handler only receives the progress reporter, so it reads these values from here.
        /// </summary>
        Tuple<int, string, uint> logFileAttribute;

        /// <summary>
        /// Changes are marshalled with Invoke because this runs from the background download as
        /// well as the UI thread; if Invoke throws, the error is logged rather than raised.
        /// Failures are shown in red, everything else in the theme's light text colour.
        /// </summary>
        private void UpdateStatusLabel(string statusMessage, bool isFail = false)
        {
            try
            {
                Invoke((MethodInvoker) delegate
                {
                    StatusLabel.Text = "Status: ";
                    StatusLabel.Text += statusMessage;
                    StatusLabel.ForeColor = isFail ? Color.Red : DarkUI.Config.Colors.LightText;
                });
            }
            catch (Exception exception)
            {
                MainView.log.Warning("Log Download: Update status label invoke failed", exception);
            }
        }
        public LogDownload()
        {
            InitializeComponent();
            // Overrides the TopMost = true that InitializeComponent sets.
            TopMost = false;
            InitTable();
            HookEvents();

            logList = new Dictionary<ushort, mavlink_log_entry_t>();
        }

        //Initing the table
        private void InitTable()
        {
            // Column 0 holds the log id as text, which the download handlers parse back into the
            // logList key.
            LogsDataTable.ColumnCount = 3;
            LogsDataTable.Columns[0].Name = "logID";
            LogsDataTable.Columns[1].Name = "Date/Time";
            LogsDataTable.Columns[2].Name = "Size(Mb)";
            LogsDataTable.Columns[0].Width = 50;
            LogsDataTable.ReadOnly = true;
        }
        

        //Adding a row to the table
        private void AddTableRow(string log_id, string log_date, string log_size)
        {
            LogsDataTable.Rows.Add(log_id, log_date, log_size);
        }

        //Adding click events to buttons
        private void HookEvents()
        {
            // Each button calls a parameterless handler; the sender and event arguments are
            // ignored.
            BTN_Refresh.Click += (sender, e) => GetLogList();
            BTN_Download.Click += (sender, e) => DownloadSelected();
            BTN_DownloadAll.Click += (sender, e) => DownloadAll();
        }

        //Getting clean file name
        private string getFormatedFilename(ushort logId, uint logTime)
        {
            // logTime is seconds since the Unix epoch in UTC, converted to local time. For
            // example, id 5 with logTime 0 at UTC+2 gives "log_5_1970_01_01_02-00-00.ulg"; D2 pads
            // each field to two digits.
            System.DateTime Date1970 = new System.DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc);
            System.DateTime logDate = Date1970.AddSeconds(logTime).ToLocalTime();

            StringBuilder filename = new StringBuilder();
            filename.AppendFormat("log_{0}_{1}_{2:D2}_{3:D2}_{4:D2}-{5:D2}-{6:D2}.ulg", logId, logDate.Year, logDate.Month, logDate.Day, logDate.Hour, logDate.Minute, logDate.Second);

            return filename.ToString();
        }

        //Getting clean date
        private string getFormatedDate(uint logTime)
        {
            // Uses the same epoch conversion as getFormatedFilename, but produces the grid format,
            // e.g. "1970.01.01 02:00:00".
            System.DateTime Date1970 = new System.DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc);
            System.DateTime logDate = Date1970.AddSeconds(logTime).ToLocalTime();

            StringBuilder dateFormated = new StringBuilder();
            dateFormated.AppendFormat("{0}.{1:D2}.{2:D2} {3:D2}:{4:D2}:{5:D2}", logDate.Year, logDate.Month, logDate.Day, logDate.Hour, logDate.Minute, logDate.Second);

            return dateFormated.ToString();
        }


        //Clicking Refresh
        private void GetLogList()
        {
            // The grid is cleared before the connection check, so a refresh that fails or is
            // refused leaves it empty.
            LogsDataTable.Rows.Clear();
            if (!MainView.MavInterface.BaseStream.IsOpen)
            {
                UpdateStatusLabel("UAV is not connected.");
                return;
            }
            try
            {
                UpdateStatusLabel("Reading log list...");
                using (ProgressReporterDialog prd = new ProgressReporterDialog
                {
                    StartPosition = FormStartPosition.CenterScreen,
                    Text = "Reading log list...",
                    TopMost = false
                })
                {
                    new ColorTheme { Theme = MainView.isDayMode ? ColorTheme.ColorScheme.Day : ColorTheme.ColorScheme.Night }.ApplyTheme(prd.Controls);

                    // Asks for ids 0 to 65535, the whole ushort range, and replaces logList with
                    // whatever the call returns.
                    prd.DoWork += (progress_sender) => { logList = MainView.MavInterface.getAPLogList(progress_sender, 0, 65535); };
                    prd.RunBackgroundOperation();
                }

                if (logList.Count == 0)
                {
                    UpdateStatusLabel("UAV log list is empty.");
                    return;
                }
                foreach (KeyValuePair<ushort, mavlink_log_entry_t> log in logList)
                {
                    // Converts bytes to megabytes with two decimals: 3145728 bytes becomes 3145728
                    // / 1024 / 1024 = "3.00".
                    AddTableRow(log.Value.id.ToString(), getFormatedDate(log.Value.time_utc), string.Format("{0:F2}", (log.Value.size / 1024.0f / 1024.0f)));
                }
                UpdateStatusLabel("Log files total " + logList.Count.ToString());
            }
            catch (Exception exception)
            {
                // Every exception from the request or the table fill is reported to the user as a
                // timeout.
                UpdateStatusLabel("Timeout on log request. Please connect UAV using usb cable.");
                MainView.log.Warning("Log Download: Timeout on log request.", exception);
            }
        }

        //Clicking Download Selected
        private void DownloadSelected()
        {
            // Each selected row is downloaded with its own progress dialog, one after another in
            // the order the selection is enumerated.
            if (!MainView.MavInterface.BaseStream.IsOpen)
            {
                UpdateStatusLabel("UAV is not connected.");
                return;
            }
            //chect folder first
            if (!System.IO.Directory.Exists(LogsFolder))
            {
                System.IO.Directory.CreateDirectory(LogsFolder);
            }

            //Cycle through every selected row
            foreach (DataGridViewRow row in LogsDataTable.SelectedRows)
            {
                // The first cell's text is parsed back to the ushort that keys logList.
                string id_val = row.Cells[0].Value.ToString();
                if (!string.IsNullOrEmpty(id_val))
                {
                    ushort id = ushort.Parse(id_val);
                    string fileName = getFormatedFilename(logList[id].id, logList[id].time_utc);

                    UpdateStatusLabel("Downloading log file: " + fileName);

                    // Must be set before the dialog runs, because DownloadLogFile_DoWork reads the
                    // current value of this field.
                    logFileAttribute = new Tuple<int, string, uint>(logList[id].id, fileName, logList[id].size);

                    using (ProgressReporterDialog prd = new ProgressReporterDialog
                    {
                        StartPosition = FormStartPosition.CenterScreen,
                        Text = "Downloading log file: ",
                        TopMost = false
                    })
                    {
                        new ColorTheme { Theme = MainView.isDayMode ? ColorTheme.ColorScheme.Day : ColorTheme.ColorScheme.Night }.ApplyTheme(prd.Controls);

                        prd.DoWork += DownloadLogFile_DoWork;
                        prd.RunBackgroundOperation();
                    }
                }
            }
        }

        //Downloading all
        private void DownloadAll()
        {
            // Works like DownloadSelected, but walks every row in the grid rather than only the
            // selected ones.
            if (!MainView.MavInterface.BaseStream.IsOpen)
            {
                UpdateStatusLabel("UAV is not connected.");
                return;
            }
            //check folder first
            if (!System.IO.Directory.Exists(LogsFolder))
            {
                System.IO.Directory.CreateDirectory(LogsFolder);
            }

            //Cycle through every row
            foreach (DataGridViewRow row in LogsDataTable.Rows)
            {
                string id_val = row.Cells[0].Value.ToString();
                if (!string.IsNullOrEmpty(id_val))
                {
                    ushort id = ushort.Parse(id_val);
                    string fileName = getFormatedFilename(logList[id].id, logList[id].time_utc);

                    UpdateStatusLabel("Downloading log file: " + fileName);

                    logFileAttribute = new Tuple<int, string, uint>(logList[id].id, fileName, logList[id].size);

                    using (ProgressReporterDialog prd = new ProgressReporterDialog
                    {
                        StartPosition = FormStartPosition.CenterScreen,
                        Text = "Downloading log file: ",
                        TopMost = false
                    })
                    {
                        new ColorTheme { Theme = MainView.isDayMode ? ColorTheme.ColorScheme.Day : ColorTheme.ColorScheme.Night }.ApplyTheme(prd.Controls);

                        prd.DoWork += DownloadLogFile_DoWork;
                        prd.RunBackgroundOperation();
                    }
                }
            }
        }

        /// <summary>
        /// Saves one log to LogsFolder plus the stored file name, passing the expected size so
        /// GetLogFile can report progress against it.
        /// </summary>
        private void DownloadLogFile_DoWork(IProgressReporterDialog progress_sender)
        {
            try
            {
                MainView.MavInterface.GetLogFile(progress_sender, (ushort)logFileAttribute.Item1, (LogsFolder + logFileAttribute.Item2), logFileAttribute.Item3);
                UpdateStatusLabel("Finished");
            }
            catch (Exception exception)
            {
                // The type checks are separate ifs, so an exception that matches none of them
                // leaves the status message empty, and it is still shown in red.
                string log_message = "";
                if (exception is TimeoutException)
                    log_message = "Timeout on log read. Please retry.";
                if (exception is ApplicationException)
                    log_message = "Incompatible log format, or corrupted.";
                if (exception is IOException)
                    log_message = "Can't write to file. Background operation still running.";

                UpdateStatusLabel(log_message, true);
                MainView.MavInterface.LogRequestEnd();

                MainView.log.Warning("Log Download: Download log failed " + log_message + ".", exception);
            }

            // Runs after both success and failure, so on failure LogRequestEnd is reached both in
            // the catch block and here.
            MainView.MavInterface.LogRequestEnd();
        }
    }
}
