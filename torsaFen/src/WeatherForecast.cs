using System;
using System.Globalization;
using System.IO;
using System.Net;
using Newtonsoft.Json.Linq;
using Utilities;

namespace torsaFen
{
    // Current weather at a point from an OpenWeatherMap-style service.
    // Its address and key come from Settings ("WeatherURL", "WeatherKey"); the default is the public service.
    public class WeatherForecast
    {
        public string CloudsType { get; private set; } = "";
        public float Temperature { get; private set; }      // °C
        public float WindSpeed { get; private set; }        // m/s
        public double WindDirection { get; private set; }   // degrees, where the wind comes from

        public bool GetForecast(double lat, double lng)
        {
            string url = Settings.Instance["WeatherURL"] ?? "https://api.openweathermap.org/data/2.5/weather";
            string key = Settings.Instance["WeatherKey"] ?? "";
            try
            {
                // Invariant culture keeps a dot as the decimal separator in lat and lon whatever
                // the user's locale; the key is escaped for the query.
                WebRequest request = WebRequest.Create(string.Format(CultureInfo.InvariantCulture,
                    "{0}?lat={1}&lon={2}&units=metric&appid={3}", url, lat, lng, Uri.EscapeDataString(key)));
                // Milliseconds; a timeout throws from GetResponse into the catch, which returns
                // false.
                request.Timeout = 5000;
                JObject answer;
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    answer = JObject.Parse(reader.ReadToEnd());
                // A missing field throws into the catch below.
                CloudsType = (string)answer["weather"][0]["description"];
                Temperature = (float)answer["main"]["temp"];
                WindSpeed = (float)answer["wind"]["speed"];
                // Without a "deg" field the direction falls back to 0.
                WindDirection = (double?)answer["wind"]["deg"] ?? 0;
                return true;
            }
            catch (Exception ex)
            {
                MainView.log.Warning("WeatherForecast: request failed.", ex);
                return false;
            }
        }
    }
}
