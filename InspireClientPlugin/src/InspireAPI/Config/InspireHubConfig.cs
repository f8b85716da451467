/*
 * Holds the hub connection settings in static fields shared by the whole process: a UAV
 * identifier, a base endpoint, a bearer token and a WebSocket address. The setters replace a value
 * for every later caller. The getters build the strings that the REST and WebSocket clients use.
 */
namespace InspireClientPlugin.InspireAPI.Config
{
    /// <summary>
    /// Static class for configure UAV token and ID
    /// </summary>
    sealed class InspireHubConfig
    {
        private static string UAV_ID = "<UAV_ID>";
        private static string BASE_ENDPOINT = "https://cb.hub.example";
        private static string BEARER_TOKEN = "<BEARER_TOKEN>";
        private static string WSS_URI = "wss://cb-wsproxy.hub.example?type=drones&componentId=<COMPONENT_ID>";
        public static void SetUavId(string value)
        {
            UAV_ID = value;
        }
        public static void SetEndpoint(string value)
        {
            BASE_ENDPOINT = value;
        }

        public static void SetWssUri(string value)
        {
            WSS_URI = value;
        }

        public static void SetToken(string value)
        {
            BEARER_TOKEN = value;
        }

        /// <summary>
        /// Prefixes the stored identifier with a URN and the given context, so context "UAVStatus"
        /// with identifier "abc" gives "urn:ngsi-ld:UAVStatus:abc".
        /// </summary>
        public static string GetUavId(string context)
        {
            return "urn:ngsi-ld:" + context + ":" + UAV_ID;
        }

        /// <summary>
        /// This is plain concatenation with no separator added, so path must begin with a slash, as
        /// in "/v2/entities?type=UAVStatus".
        /// </summary>
        public static string GetEndpoint(string path = "")
        {
            return BASE_ENDPOINT + path;
        }
        public static string GetToken()
        {
            return BEARER_TOKEN;
        }
        public static string GetWebSocketUri()
        {
            return WSS_URI;
        }
    }
}
