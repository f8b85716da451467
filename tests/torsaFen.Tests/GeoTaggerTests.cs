using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using torsaFen.Forms;

namespace torsaFen.Tests
{
    [TestClass]
    public class GeoTaggerTests
    {
        /// <summary>
        /// A ULog message is a 2-byte payload length, a 1-byte type, then the payload. The body
        /// goes to its own stream first so its length is known, and it must fit in a ushort.
        /// </summary>
        static void Message(BinaryWriter w, char type, Action<BinaryWriter> body)
        {
            var b = new MemoryStream();
            body(new BinaryWriter(b));
            w.Write((ushort)b.Length);
            w.Write((byte)type);
            w.Write(b.ToArray());
        }

        /// <summary>
        /// Writes one camera_capture data message (id 1) and one vehicle_attitude message (id 2).
        /// Timestamps are seq million ticks, the attitude one tick later: seq 2 gives 2000000 and
        /// 2000001.
        /// </summary>
        internal static void Capture(BinaryWriter w, uint seq, double lat, double lon, float alt, float rollRad)
        {
            Message(w, 'D', d =>
            {
                d.Write((ushort)1); d.Write((ulong)seq * 1000000); d.Write(0UL);
                d.Write(lat); d.Write(lon); d.Write(seq); d.Write(alt); d.Write(50f);
                d.Write(1f); d.Write(0f); d.Write(0f); d.Write(0f); d.Write(new byte[4]);
            });
            Message(w, 'D', d =>   // vehicle_attitude: q for a roll about x
            {
                d.Write((ushort)2); d.Write((ulong)seq * 1000000 + 1);
                // A roll r about x is the quaternion (cos r/2, sin r/2, 0, 0). For r = 0.1 rad the
                // roll is 5.73 degrees, which the XMP check looks for as "+5.7".
                d.Write((float)Math.Cos(rollRad / 2)); d.Write((float)Math.Sin(rollRad / 2)); d.Write(0f); d.Write(0f);
                d.Write(new byte[16 + 8]);
            });
        }

        // A ULog with the camera_capture and vehicle_attitude subscriptions the decoder needs, and the data captures writes.
        internal static void WriteLog(string file, Action<BinaryWriter> captures)
        {
            using (var w = new BinaryWriter(File.Create(file)))
            {
                w.Write(Encoding.ASCII.GetBytes("ULog\x01\x12\x35\x01")); w.Write(0UL);
                // The ids 1 and 2 given here must match the ids Capture writes. The name is not
                // length-prefixed; the message length bounds it.
                Message(w, 'A', a => { a.Write((byte)0); a.Write((ushort)1); a.Write(Encoding.ASCII.GetBytes("camera_capture")); });
                Message(w, 'A', a => { a.Write((byte)0); a.Write((ushort)2); a.Write(Encoding.ASCII.GetBytes("vehicle_attitude")); });
                captures(w);
            }
        }

        /// <summary>
        /// Sums EXIF RATIONALs, each a uint32 numerator and a uint32 denominator, 8 bytes per
        /// value. Weights {1, 1/60, 1/3600} combine degrees, minutes and seconds into decimal
        /// degrees.
        /// </summary>
        static double Rationals(PropertyItem p, double[] weights)
        {
            double value = 0;
            for (int i = 0; i < weights.Length; i++)
                value += weights[i] * BitConverter.ToUInt32(p.Value, 8 * i) / BitConverter.ToUInt32(p.Value, 8 * i + 4);
            return value;
        }

        [TestMethod]
        public void TagsPhotosWithoutExifInTheirOwnFolder()
        {
            // A fresh folder per run, so no earlier photo or report can satisfy the checks.
            string dir = Path.Combine(Path.GetTempPath(), "geotag-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string log = Path.Combine(dir, "flight.ulg");
            WriteLog(log, w =>
            {
                Capture(w, 1, 47.3977, -8.5456, 488.5f, 0.1f);
                // Negative latitude and altitude exercise the S reference and the below-sea-level
                // altitude reference; the first capture's negative longitude exercises W.
                Capture(w, 2, -33.25, 151.125, -12.25f, 0f);
            });
            foreach (string name in new[] { "IMG_1.jpg", "IMG_2.jpg" })
                using (var photo = new Bitmap(40, 30))
                    photo.Save(Path.Combine(dir, name), ImageFormat.Jpeg);   // no EXIF items at all

            using (var tagger = new GeoTagger())
            {
                tagger.Show();
                tagger.LogFileName = log;
                tagger.ImagesSourcePath = dir;
                // The tagged photos overwrite the originals, which is why the checks below open
                // the same names.
                tagger.ImagesTargetPath = dir;   // output into the source folder
                ((Button)tagger.Controls["BTN_StartTagging"]).PerformClick();
                DateTime end = DateTime.Now.AddSeconds(30);
                // Tagging reports its status through the UI, so messages are pumped until
                // "Finished." or 30 seconds; the assert then shows the last status.
                while (tagger.Controls["LB_StatusString"].Text != "Finished." && DateTime.Now < end)
                    Application.DoEvents();
                Assert.AreEqual("Finished.", tagger.Controls["LB_StatusString"].Text);
            }

            using (var image = Image.FromFile(Path.Combine(dir, "IMG_1.jpg")))
            {
                // GPS property ids: 1 latitude ref, 2 latitude, 3 longitude ref, 4 longitude, 5
                // altitude ref, 6 altitude.
                Assert.AreEqual("N", Encoding.ASCII.GetString(image.GetPropertyItem(1).Value, 0, 1));
                Assert.AreEqual(47.3977, Rationals(image.GetPropertyItem(2), new[] { 1, 1 / 60.0, 1 / 3600.0 }), 1e-6);
                Assert.AreEqual("W", Encoding.ASCII.GetString(image.GetPropertyItem(3).Value, 0, 1));
                Assert.AreEqual(8.5456, Rationals(image.GetPropertyItem(4), new[] { 1, 1 / 60.0, 1 / 3600.0 }), 1e-6);
                Assert.AreEqual(0, image.GetPropertyItem(5).Value[0]);
                Assert.AreEqual(488.5, Rationals(image.GetPropertyItem(6), new[] { 1.0 }), 1e-9);
            }
            using (var image = Image.FromFile(Path.Combine(dir, "IMG_2.jpg")))
            {
                Assert.AreEqual("S", Encoding.ASCII.GetString(image.GetPropertyItem(1).Value, 0, 1));
                Assert.AreEqual(1, image.GetPropertyItem(5).Value[0], "below sea level");
                Assert.AreEqual(12.25, Rationals(image.GetPropertyItem(6), new[] { 1.0 }), 1e-9);
            }
            StringAssert.Contains(Encoding.UTF8.GetString(File.ReadAllBytes(Path.Combine(dir, "IMG_1.jpg"))), "<drone-dji:FlightRollDegree>+5.7");
            string[] report = File.ReadAllLines(Path.Combine(dir, "taggedReport.csv"));
            // A header line plus one line per photo.
            Assert.AreEqual(3, report.Length);
            // Each line is path;lat;lon;alt; separated by semicolons.
            StringAssert.StartsWith(report[2], Path.Combine(dir, "IMG_2.jpg") + ";-33.25;151.125;-12.25;");
            Directory.Delete(dir, true);
        }

        [TestMethod]
        public void TaggingAnUnreadablePhotoSaysSoAndFreesTheToolAndClosingItMeanwhileEndsIt()
        {
            string dir = Path.Combine(Path.GetTempPath(), "geotag-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string log = Path.Combine(dir, "flight.ulg");
            WriteLog(log, w => Capture(w, 1, 47.3977, -8.5456, 488.5f, 0f));
            // A text file under a .jpg name, so loading the image fails.
            File.WriteAllText(Path.Combine(dir, "IMG_1.jpg"), "not a picture");
            using (var tagger = new GeoTagger())
            {
                tagger.Show();
                tagger.LogFileName = log;
                tagger.ImagesSourcePath = dir;
                tagger.ImagesTargetPath = Path.Combine(dir, "tagged");
                var start = (Button)tagger.Controls["BTN_StartTagging"];
                start.PerformClick();
                MainWindow.WaitFor(() => tagger.Controls["LB_StatusString"].Text.StartsWith("Tagging failed"), 30, "the failure shown");
                Assert.IsTrue(start.Enabled, "the tool freed");
                start.PerformClick();
                // Tagging is restarted and the tool is closed while it runs; the pause gives the
                // running job time to meet the closed form before the folder is deleted.
                tagger.Close();   // while tagging
                MainWindow.Pause(2);
            }
            Directory.Delete(dir, true);
        }
    }
}
