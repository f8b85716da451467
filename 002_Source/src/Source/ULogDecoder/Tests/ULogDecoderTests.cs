using System;
using System.IO;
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

        public override void StoreData(object data)
        {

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
            dt = new DummyTestClass();
        }

        [TestMethod, ExpectedException(typeof(ArgumentException))]
        public void OpenLog_Fail1()
        {
            dt.FileOpen("");
        }

        [TestMethod, ExpectedException(typeof(FileLoadException))]
        public void OpenLog_Fail2()
        {
            dt.FileOpen("<File not exists>");
        }

        [TestMethod, ExpectedException(typeof(ArgumentException))]
        public void OpenLog_Fail3()
        {
            dt.FileOpen(null);
        }

        [TestMethod]
        public void OpenLog_Ok()
        {
            if( File.Exists(_fileName) == true )
            {
                dt.FileOpen(_fileName);
            }
        }
    }
}
