using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Utilities;

namespace torsaFen.Modules
{
    // Writes the vehicle state (every CurrentState value the telemetry tiles can show) to a CSV file once a second while connected.
    public class ModuleLogger
    {
        /// <summary>
        /// The thread owns the writer and disposes it on exit. A restart replaces this reference
        /// only after the old thread has been asked to stop.
        /// </summary>
        private Thread loggerThread;
        private volatile bool loggerRun;

        public void StartBackgroundLogger(string csvPath, CurrentState cs)
        {
            // Stopping first keeps two threads from ever writing one file. The old thread gets up
            // to 2 s to leave its sleep.
            StopBackgroundLogger();
            // Only CurrentState properties marked with DisplayTextAttribute become columns. The
            // header and every row use this same array, so they stay aligned.
            PropertyInfo[] columns = typeof(CurrentState).GetProperties().Where(p => p.IsDefined(typeof(DisplayTextAttribute), false)).ToArray();
            StreamWriter writer = new StreamWriter(csvPath, false);
            writer.WriteLine("Time;" + string.Join(";", columns.Select(p => p.Name)));
            loggerRun = true;
            loggerThread = new Thread(() =>
            {
                using (writer)
                {
                    // The loop also ends by itself once the link closes, which closes the file.
                    while (loggerRun && MainView.MavInterface.BaseStream.IsOpen)
                    {
                        try
                        {
                            writer.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + ";" +
                                string.Join(";", columns.Select(p => Convert.ToString(p.GetValue(cs), CultureInfo.InvariantCulture))));
                            writer.Flush();
                        }
                        catch (Exception ex) { MainView.log.Warning("Background logger: write failed.", ex); }
                        Thread.Sleep(1000);
                    }
                }
            }) { IsBackground = true, Name = "Background Logger Thread" };
            loggerThread.Start();
        }

        public void StopBackgroundLogger()
        {
            loggerRun = false;
            loggerThread?.Join(2000);
            loggerThread = null;
        }
    }
}
