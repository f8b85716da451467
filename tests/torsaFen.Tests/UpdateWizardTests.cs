using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using torsaFen.SeldaTra;

namespace torsaFen.Tests
{
    [TestClass]
    public class UpdateWizardTests
    {
        [TestMethod]
        public void FindsOnlyANewerVersionInTheFeed()
        {
            string feed = Path.Combine(Path.GetTempPath(), "update-feed-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(feed);
            // A file URI with a trailing slash makes the feed a local directory, so version.txt is
            // read from disk.
            var wizard = new UpdateWizard { updateURL = new Uri(feed + "/").AbsoluteUri };
            Version running = new Version(Application.ProductVersion);

            // Only the revision goes up by one, the smallest step that must still count as newer.
            File.WriteAllText(Path.Combine(feed, "version.txt"), new Version(running.Major, running.Minor, running.Build, running.Revision + 1) + "\n");
            Assert.IsTrue(wizard.CheckForUpdate(), "a newer build");
            File.WriteAllText(Path.Combine(feed, "version.txt"), running + "\n");
            Assert.IsFalse(wizard.CheckForUpdate(), "the running version");
            Directory.Delete(feed, true);
        }
    }
}
