/*
 * Posts a JSON username and password, read from application settings, to the configured token URL
 * and returns the raw reply. The four methods make the same round trip through different HTTP
 * clients and share only the two fields set when an instance is built.
 */
using Newtonsoft.Json;
using RestSharp;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
namespace RoutingServiceElbetix
{
    /// <summary>
    /// POSTs the configured credentials as JSON to the token service, each member with another client.
    /// </summary>
    public class CallerJSON
    {
        public void GetPOSTResponse(ref string response, string url, string json)
        {
            using (HttpClient client = new HttpClient())
            {
                // Only an empty url or json falls back to the configured default, and null is
                // passed through as is. EnsureSuccessStatusCode throws on a non-2xx status before
                // the assignment, so on failure response keeps whatever the caller passed in.
                response = client.PostAsync(url == "" ? _tokenUrl : url,
                    new StringContent(json == "" ? _credentials : json, Encoding.UTF8, "application/json")).GetAwaiter().GetResult()
                    .EnsureSuccessStatusCode().Content.ReadAsStringAsync().Result;
            }
        }

        public string GetResponseByFactory()
        {
            WebRequest request = WebRequest.Create(_tokenUrl);
            request.Method = "POST";
            request.ContentType = "application/json";
            // Disposing the writer closes the request stream, which must happen before GetResponse
            // sends the request.
            using (StreamWriter writer = new StreamWriter(request.GetRequestStream()))
            {
                writer.Write(_credentials);
            }
            using (StreamReader reader = new StreamReader(request.GetResponse().GetResponseStream()))
            {
                return reader.ReadToEnd();
            }
        }

        public string GetResponseByWebClient()
        {
            using (WebClient client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                return client.UploadString(_tokenUrl, _credentials);
            }
        }

        public IRestResponse GetResponseRESTSharp()
        {
            RestRequest request = new RestRequest(Method.POST);
            request.AddParameter("application/json", _credentials, ParameterType.RequestBody);
            // Unlike the other methods, Execute reports HTTP and transport failures in the
            // returned response instead of throwing.
            return new RestClient(_tokenUrl).Execute(request);
        }

        private string _tokenUrl = ConfigurationManager.AppSettings["TokenUrl"];
        /// <summary>
        /// Built once per instance, e.g. {"username":"u","password":"p"}, and a missing setting
        /// serializes as null.
        /// </summary>
        private string _credentials = JsonConvert.SerializeObject(new
        {
            username = ConfigurationManager.AppSettings["UserName"],
            password = ConfigurationManager.AppSettings["Password"]
        });
    }
}
