// Stand-in for the OpenWeatherMap current-weather service (GET <prefix>/data/2.5/weather?lat=..&lon=..&units=metric&appid=..):
// answers on 127.0.0.1 with the weather from its App.config, in the service's JSON layout, for any point asked.
using System;
using System.Configuration;
using System.Globalization;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace WeatherServer
{
    /// <summary>
    /// Gives every request, on any path and with any method, the same reply built from App.config,
    /// and never checks appid, where the real service refuses a missing or bad key with 401.
    /// </summary>
    static class Program
    {
        static string Setting(string key) { return ConfigurationManager.AppSettings[key]; }

        static double Number(string key) { return double.Parse(Setting(key), CultureInfo.InvariantCulture); }

        static void Main(string[] args)
        {
            string port = args.Length == 2 && args[0] == "--port" ? args[1] : Setting("Port");
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("Weather stand-in on http://127.0.0.1:" + port + "/data/2.5/weather");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                JObject answer = new JObject(
                    new JProperty("weather", new JArray(new JObject(new JProperty("description", Setting("Description"))))),
                    new JProperty("main", new JObject(new JProperty("temp", Number("Temperature")))),
                    new JProperty("wind", new JObject(new JProperty("speed", Number("WindSpeed")), new JProperty("deg", Number("WindDirection")))));
                byte[] body = Encoding.UTF8.GetBytes(answer.ToString());
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }
    }
}
