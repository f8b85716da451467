/*
 * Unit tests for the ULog decoder. A subclass overrides StoreData to collect every object FileOpen
 * hands over, and the argument tests check which exception FileOpen throws for null, empty or
 * absent file names. A round-trip test writes a small log to a temp file in the decoder's wire
 * layout, decodes it, and checks the camera record field by field.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using ULogDecoder;

namespace UnitTests
{
    // Dummy class is needed for ULog class, becase it is a base class
    public class DummyTestClass : ULogDecoder.ULog
    {
        public DummyTestClass() : base()
        {

        }

        /// <summary>
        /// Filled in arrival order; FileOpen calls StoreData once per 'D' message, so the count
        /// equals the number of data messages read.
        /// </summary>
        public List<object> Stored = new List<object>();

        public override void StoreData(object data)
        {
            Stored.Add(data);
        }
    }

    [TestClass]
    public class ULogDecoderTests
    {
        private DummyTestClass dt;
        const string _fileName = "testLog.ulg";

        [TestInitialize]
        public void Initialize()
        {
            // A fresh instance per test keeps Stored from carrying entries between tests.
            dt = new DummyTestClass();
        }

        [TestMethod, ExpectedException(typeof(ArgumentException))]
        public void OpenLog_FailsOnEmptyName()
        {
            dt.FileOpen("");
        }

        [TestMethod, ExpectedException(typeof(FileLoadException))]
        public void OpenLog_FailsOnMissingFile()
        {
            dt.FileOpen("<File not exists>");
        }

        [TestMethod, ExpectedException(typeof(ArgumentException))]
        public void OpenLog_FailsOnNullName()
        {
            dt.FileOpen(null);
        }

        [TestMethod]
        public void OpenLog_Ok()
        {
            // Passes without asserting anything when the sample log is absent from the working
            // directory.
            if( File.Exists(_fileName) == true )
            {
                dt.FileOpen(_fileName);
            }
        }
    
        /// <summary>
        /// Each message is a 3-byte header (ushort body length, then type byte) followed by the
        /// body; the length excludes the header, matching how FileOpen uses msg_size to parse or
        /// skip the body.
        /// </summary>
        static void WriteMessage(BinaryWriter w, char type, byte[] body)
        {
            w.Write((ushort)body.Length);
            w.Write((byte)type);
            w.Write(body);
        }

        [TestMethod]
        public void OpenLog_DecodesCameraCaptureAfterNonAsciiInfo()
        {
            string file = Path.Combine(Path.GetTempPath(), "ulog_camera_capture_test.ulg");
            using (var w = new BinaryWriter(File.Create(file)))
            {
                // Together with the ulong written next, these bytes fill the 16-byte file header
                // that FileOpen reads first.
                w.Write(new byte[] { (byte)'U', (byte)'L', (byte)'o', (byte)'g', 0x01, 0x12, 0x35, 0x01 });
                w.Write((ulong)1000);
                WriteMessage(w, 'F', Encoding.ASCII.GetBytes("camera_capture:uint64_t timestamp;uint64_t timestamp_utc;double lat;double lon;uint32_t seq;float alt;float ground_distance;float[4] q;int8_t result;uint8_t[3] _padding0;"));
                var info = new MemoryStream();
                byte[] key = Encoding.ASCII.GetBytes("char[8] sys_name");
                info.WriteByte((byte)key.Length);
                info.Write(key, 0, key.Length);
                // FileOpen reads the value as msg_size minus key length minus 1 bytes, here 8, so
                // these non-ASCII bytes are consumed whole and the next message header stays
                // aligned.
                info.Write(new byte[] { 0xC3, 0xA9, 0xE2, 0x82, 0xAC, 0x80, 0xFF, 0x41 }, 0, 8);
                WriteMessage(w, 'I', info.ToArray());
                var add = new MemoryStream();
                // multi_id 0, then msg_id 7; FileOpen binds a name to an id only when multi_id is
                // 0, and the 'D' message below must carry the same id.
                add.WriteByte(0);
                add.Write(BitConverter.GetBytes((ushort)7), 0, 2);
                byte[] name = Encoding.ASCII.GetBytes("camera_capture");
                add.Write(name, 0, name.Length);
                WriteMessage(w, 'A', add.ToArray());
                var data = new MemoryStream();
                var d = new BinaryWriter(data);
                // The payload after the id is 8+8+8+8+4+4+4+16+1+3 = 64 bytes, the marshalled size
                // of ULog_camera_capture; FileOpen reads msg_size - 2 = 64 bytes.
                d.Write((ushort)7);
                d.Write((ulong)5000000); d.Write((ulong)1700000000000000);
                d.Write(47.3977); d.Write(8.5456);
                d.Write((uint)12); d.Write(488.5f); d.Write(120.25f);
                d.Write(1f); d.Write(0f); d.Write(0f); d.Write(0f);
                d.Write((byte)1); d.Write(new byte[3]);
                WriteMessage(w, 'D', data.ToArray());
            }

            dt.FileOpen(file);

            // The 'F', 'I' and 'A' messages store nothing, so only the single 'D' message appears.
            Assert.AreEqual(1, dt.Stored.Count);
            var capture = (ULog_camera_capture)dt.Stored[0];
            Assert.AreEqual(47.3977, capture.lat);
            Assert.AreEqual(8.5456, capture.lon);
            Assert.AreEqual(12u, capture.seq);
            Assert.AreEqual(488.5f, capture.alt);
            Assert.AreEqual((ulong)1700000000000000, capture.timestamp_utc);
        }
    }
}
