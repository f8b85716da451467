// Stand-in for the OpenWeatherMap current-weather service (GET <prefix>/data/2.5/weather?lat=..&lon=..&units=metric&appid=..):
// answers on 127.0.0.1 with the weather from its App.config, in the service's JSON layout, for the point asked.
using System;
using System.Configuration;
using System.Globalization;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace WeatherServer
{
    static class Program
    {
        static string Setting(string key) { return ConfigurationManager.AppSettings[key]; }

        static double Number(string key) { return double.Parse(Setting(key), CultureInfo.InvariantCulture); }

        static int Main(string[] args)
        {
            string port = Setting("Port");
            for (int i = 0; i + 1 < args.Length; i++)
                if (args[i] == "--port")
                    port = args[i + 1];
            if (Array.IndexOf(args, "--help") >= 0)
            {
                Console.WriteLine("WeatherServer [--port N]: answers http://127.0.0.1:N/data/2.5/weather with the weather in WeatherServer.exe.config");
                return 0;
            }
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("Weather stand-in on http://127.0.0.1:" + port + "/data/2.5/weather");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                var query = context.Request.QueryString;
                double lat = 0, lon = 0;
                bool ok = context.Request.Url.AbsolutePath == "/data/2.5/weather"
                    && double.TryParse(query["lat"], NumberStyles.Float, CultureInfo.InvariantCulture, out lat)
                    && double.TryParse(query["lon"], NumberStyles.Float, CultureInfo.InvariantCulture, out lon);
                JObject answer = ok
                    ? new JObject(
                        new JProperty("coord", new JObject(new JProperty("lon", lon), new JProperty("lat", lat))),
                        new JProperty("weather", new JArray(new JObject(new JProperty("description", Setting("Description"))))),
                        new JProperty("main", new JObject(new JProperty("temp", Number("Temperature")))),
                        new JProperty("wind", new JObject(new JProperty("speed", Number("WindSpeed")), new JProperty("deg", Number("WindDirection")))),
                        new JProperty("cod", 200))
                    : new JObject(new JProperty("cod", "400"), new JProperty("message", "wrong path or missing lat/lon"));
                byte[] body = Encoding.UTF8.GetBytes(answer.ToString());
                context.Response.StatusCode = ok ? 200 : 400;
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
                Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " -> " + context.Response.StatusCode);
            }
        }
    }
}
