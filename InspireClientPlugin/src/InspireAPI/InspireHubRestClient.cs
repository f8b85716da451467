/*
 * Wraps authenticated REST calls to the hub. Two SendRequest overloads build a fresh RestSharp
 * client for each call, with the bearer token from InspireHubConfig, and thin GET/POST/PUT/PATCH
 * helpers pick the verb. The public methods list the UAVStatus entities, look one up by display
 * name, patch single attributes of this UAV's status entity and fetch attributes of its command
 * entity. Entity ids come from InspireHubConfig.GetUavId, so a change made through its setters
 * applies from the next request on. Unsuccessful status codes come back as empty results, false or
 * null.
 */
using InspireClientPlugin.InspireAPI.Config;
using InspireClientPlugin.InspireAPI.Model;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace InspireClientPlugin.InspireAPI
{
    class InspireHubRestClient
    {

        private static string UAVStatusId { get { return InspireHubConfig.GetUavId("UAVStatus"); } }
        private static string UAVCommandId { get { return InspireHubConfig.GetUavId("UAVCommand"); } }

        /// <summary>
        /// Creates a new RestClient for every request against the full URL, so no connection or
        /// header state carries over between calls; only the Authorization header is added.
        /// </summary>
        private static async Task<IRestResponse> SendRequest(Method method, string endpoint)
        {
           
            var client = new RestClient(endpoint);
            client.Timeout = -1;
            var request = new RestRequest(method);
            request.AddHeader("Authorization", "Bearer " + InspireHubConfig.GetToken());
            return await client.ExecuteAsync(request);
        }

        /// <summary>
        /// Works like the body-less overload but also sets a JSON content type and attaches
        /// jsonObject as the body; the POST, PUT and PATCH helpers all come through here.
        /// </summary>
        private static async Task<IRestResponse> SendRequest(Method method, string endpoint, Object jsonObject)
        {

            var client = new RestClient(endpoint);
            client.Timeout = -1;
            var request = new RestRequest(method);
            request.AddHeader("Authorization", "Bearer " + InspireHubConfig.GetToken());
            request.AddHeader("Content-type", "application/json; charset=utf-8");
            request.AddJsonBody(jsonObject);
            return await client.ExecuteAsync(request);
        }

        private static async Task<IRestResponse> RequestGetAsync(string endpoint)
        {
            return await SendRequest(Method.GET, endpoint);
        }
        private static async Task<IRestResponse> RequestPostAsync(string endpoint, Object jsonObject)
        {
            return await SendRequest(Method.POST, endpoint, jsonObject);
        }

        private static async Task<IRestResponse> RequestPutAsync(string endpoint, Object jsonObject)
        {
            return await SendRequest(Method.PUT, endpoint, jsonObject);
        }

        private static async Task<IRestResponse> RequestPatchAsync(string endpoint, Object jsonObject)
        {
            return await SendRequest(Method.PATCH, endpoint, jsonObject);
        }


        /// <summary>
        /// Return list of uav
        /// </summary>
        public static async Task<Dictionary<string,string>> GetUavList()
        {
            var response = await RequestGetAsync(InspireHubConfig.GetEndpoint("/v2/entities?type=UAVStatus"));
            var listUAV = new Dictionary<string,string>();
            // Any status other than 200 leaves the dictionary empty, so a caller cannot tell a
            // failed request from a hub with no UAVs.
            if (response.StatusCode == HttpStatusCode.OK)
            {
                
                var uaListData = JsonConvert.DeserializeObject<UAVStatus[]>(response.Content);
                
                if (uaListData.Length != 0)
                {
                    foreach(UAVStatus uav in uaListData)
                    {
                        // Keeps the last colon-separated part of the entity id, so
                        // "urn:ngsi-ld:UAVStatus:abc-123" yields "abc-123".
                        var id = uav.id.Split(':');
                        var uavId = id[id.Length - 1];
                        // Without a display name, the label falls back to the text before the
                        // first hyphen, so "abc-123" is listed as "Drone abc".
                        var name = uav.displayName.value == null ? "Drone " + uavId.Split('-')[0] : uav.displayName.value.ToString();
                        // Display names are the keys, so when two UAVs share a name, only the
                        // first one in the response is kept.
                        if (!listUAV.ContainsKey(name))
                            listUAV.Add(name, uavId);
                    }
                    
                }
            }

            return listUAV;
        }

        /// <summary>
        /// Fetches the same UAVStatus list and returns the id suffix of the first entity whose
        /// display name equals name.
        /// </summary>
        public static async Task<string> GetUavIdByName(string name)
        {
            var response = await RequestGetAsync(InspireHubConfig.GetEndpoint("/v2/entities?type=UAVStatus"));
            var listUAV = new Dictionary<string,string>();

            if (response.StatusCode == HttpStatusCode.OK)
            {
                var uaListData = JsonConvert.DeserializeObject<UAVStatus[]>(response.Content);
                foreach(UAVStatus uav in uaListData)
                {
                    if (uav.displayName.value != null && uav.displayName.value.Equals(name))
                    {
                        var id = uav.id.Split(':');
                        if (id.Length != 0)
                        {
                            return id[id.Length - 1];
                        }

                    }
                }

            }

            // Returned when the request fails or when no display name matches.
            return string.Empty;
        }


        /// <summary>
        /// Update specific context attribute
        /// </summary>
        /// <param name="attribute">The UAVStatus attribute to be updated</param>
        /// <returns>True if success</returns>
        public static async Task<bool> UpdateStatusAsync(Object attribute)
        {
            // Sends a PATCH to this UAV's UAVStatus attrs path, with the attribute already turned
            // into JSON text. Only a 204 No Content reply counts as success, so any other reply,
            // even a 200, reports false.
            var response = await RequestPatchAsync(InspireHubConfig.GetEndpoint("/v2/entities/" + UAVStatusId + "/attrs"), JsonConvert.SerializeObject(attribute));
            return response.StatusCode == HttpStatusCode.NoContent;
        }

        public static async Task<Object> GetCommandAsync(string[] attributes)
        {
            // Attribute names are joined with commas, so {"command","dateModified"} requests
            // "?attrs=command,dateModified" on this UAV's UAVCommand entity.
            var response = await RequestGetAsync(InspireHubConfig.GetEndpoint("/v2/entities/" + UAVCommandId + "?attrs=" + string.Join(",", attributes)));
            if(response.StatusCode == HttpStatusCode.OK)
            {
                // Returns the raw JSON body text typed as Object, for the caller to parse; any
                // reply other than 200 gives null.
                return  response.Content; 
            }
            return null;
        }
    }
}
