using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace torsaFen.Tests
{
    [TestClass]
    public class OnlineWeatherTests
    {
        [TestMethod]
        public void OnlineCheckPingsTheSetHostsAndWeatherComesFromTheService()
        {
            int port = InspireTests.FreePort();
            string server = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../WeatherServer/WeatherServer.exe"));
            using (var weather = Process.Start(new ProcessStartInfo("mono", "\"" + server + "\" --port " + port) { UseShellExecute = false, RedirectStandardOutput = true }))
            using (new TestSettings().Set("InternetCheckHosts", "127.0.0.1, localhost").Set("WeatherURL", "http://127.0.0.1:" + port + "/data/2.5/weather"))
            {
                try
                {
                    // Reading the first output line waits until the server is up and listening;
                    // without it the requests below could reach the port before it is open.
                    StringAssert.StartsWith(weather.StandardOutput.ReadLine(), "Weather stand-in on");
                    // GetUninitializedObject skips MainView's constructor, so the private network
                    // check runs without building a window.
                    var main = (MainView)FormatterServices.GetUninitializedObject(typeof(MainView));
                    Assert.IsTrue((bool)typeof(MainView).GetMethod("GetIsNetworkAvailable", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, null), "online");

                    var forecast = new WeatherForecast();
                    Assert.IsTrue(forecast.GetForecast(47.39, 8.54));
                    Assert.AreEqual("scattered clouds", forecast.CloudsType);
                    Assert.AreEqual(21.4f, forecast.Temperature);
                    Assert.AreEqual(4.5f, forecast.WindSpeed);
                    Assert.AreEqual(225, forecast.WindDirection);
                }
                finally { weather.Kill(); }
            }
        }
    }
}
