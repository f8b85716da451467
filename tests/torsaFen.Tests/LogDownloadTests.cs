using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using torsaFen.SeldaTra;

namespace torsaFen.Tests
{
    [TestClass]
    public class LogDownloadTests
    {
        [TestMethod]
        public void ListsAndDownloadsTheVehiclesLogsIntoULogs()
        {
            string logs = Path.Combine(Path.GetTempPath(), "vehicle-logs-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(logs);
            // One log with one capture and one with three, so the decoded capture count tells the
            // two apart.
            GeoTaggerTests.WriteLog(Path.Combine(logs, "2026-01-01_10-00-00.ulg"), w => GeoTaggerTests.Capture(w, 1, 51.05, 10.32, 300, 0));
            GeoTaggerTests.WriteLog(Path.Combine(logs, "2026-01-01_11-00-00.ulg"), w =>
            {
                for (uint seq = 1; seq <= 3; seq++)
                    GeoTaggerTests.Capture(w, seq, 51.05, 10.32 + seq * 0.001, 300, 0);
            });
            string ulogs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "torsaFen", "ULogs");
            Directory.CreateDirectory(ulogs);
            string[] before = Directory.GetFiles(ulogs);
            // The ULogs folder may already hold files; only files new since the test began count,
            // sorted by name.
            Func<string[]> downloaded = () => Directory.GetFiles(ulogs).Except(before).OrderBy(f => f).ToArray();
            try
            {
                using (var sim = new VehicleSimRunner("--logs", logs))
                    MainWindow.Run(main =>
                    {
                        MainWindow.Connect(main, sim);
                        Form form = MainWindow.Open(main, "Tools", "Download log files", "LogDownload");
                        var table = MainWindow.Find<DataGridView>(form, "LogsDataTable");

                        MainWindow.Find<Button>(form, "BTN_Refresh").PerformClick();
                        Assert.AreEqual(2, table.Rows.Count, "the vehicle's two logs");
                        table.ClearSelection();
                        // The second row is the three-capture log, so its file must start "log_2_"
                        // and decode to 3 captures.
                        table.Rows[1].Selected = true;
                        MainWindow.Find<Button>(form, "BTN_Download").PerformClick();
                        Assert.AreEqual(1, downloaded().Length);
                        StringAssert.StartsWith(Path.GetFileName(downloaded()[0]), "log_2_");
                        var decoded = new uLogGeoTagger();
                        decoded.FileOpen(downloaded()[0]);
                        Assert.AreEqual(3, decoded.captures.Count, "the downloaded log decodes");

                        MainWindow.Find<Button>(form, "BTN_DownloadAll").PerformClick();
                        // Both sides are joined in name order and compared byte for byte. Every
                        // new file counts, so downloading all must overwrite the earlier single
                        // download rather than add a second copy.
                        CollectionAssert.AreEqual(Directory.GetFiles(logs).OrderBy(f => f).Select(File.ReadAllBytes).SelectMany(b => b).ToArray(),
                            downloaded().Select(File.ReadAllBytes).SelectMany(b => b).ToArray(), "both logs, byte for byte");
                        form.Close();
                    });
            }
            finally
            {
                // Deletes only the files this test downloaded, leaving the user's earlier ULogs in
                // place.
                foreach (string file in downloaded())
                    File.Delete(file);
                Directory.Delete(logs, true);
            }
        }
    }
}
