/*
 * Exposes a WCF REST service whose GET operations each fetch a token response through a different
 * call on one CallerJSON helper and return it as a string. Every operation follows the same path:
 * call the helper, log a one-line summary that records only the response length, and on any
 * exception log its message and rethrow it. Per-call instancing gives each request its own Router
 * and therefore its own CallerJSON.
 */
using MqUtilsNET;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
namespace RoutingServiceElbetix
{
    [ServiceContract]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class Router
    {
        [OperationContract]
        [WebGet(UriTemplate = "GetToken")]
        public string GetToken()
        {
            string responseAsString = "";
            try
            {
                // The helper fills responseAsString through the ref parameter; if it throws first,
                // the empty starting value is never returned.
                _callerJson.GetPOSTResponse(ref responseAsString, String.Empty, String.Empty);
                MqEventLog.LogInformation(DescribeResponse("GetToken", responseAsString));
            }
            catch (System.Exception ex)
            {
                MqEventLog.LogInformation(ex.Message);
                // A bare throw keeps the original stack trace, so the failure still reaches the
                // WCF layer after its message is logged.
                throw;
            }
            return responseAsString;
        }

        [OperationContract]
        [WebGet(UriTemplate = "GetTokenByFactory")]
        public string GetTokenByFactory()
        {
            string responseAsString = "";
            try
            {
                responseAsString = _callerJson.GetResponseByFactory();
                MqEventLog.LogInformation(DescribeResponse("GetTokenByFactory", responseAsString));
            }
            catch (System.Exception ex)
            {
                MqEventLog.LogInformation(ex.Message);
                throw;
            }
            return responseAsString;
        }

        [OperationContract]
        [WebGet(UriTemplate = "GetTokenByWebClient")]
        public string GetTokenByWebClient()
        {
            string responseAsString = "";
            try
            {
                responseAsString = _callerJson.GetResponseByWebClient();
                MqEventLog.LogInformation(DescribeResponse("GetTokenByWebClient", responseAsString));
            }
            catch (System.Exception ex)
            {
                MqEventLog.LogInformation(ex.Message);
                throw;
            }
            return responseAsString;
        }

        [OperationContract]
        [WebGet(UriTemplate = "GetTokenByRestSharp", ResponseFormat = WebMessageFormat.Json)]
        public string GetTokenByRestSharp()
        {
            string responseAsString = "";
            try
            {
                // Only the Content text of the RestSharp response is returned, so any other part
                // of that response goes no further.
                responseAsString = _callerJson.GetResponseRESTSharp().Content;
                MqEventLog.LogInformation(DescribeResponse("GetTokenByRestSharp", responseAsString));
            }
            catch (System.Exception ex)
            {
                MqEventLog.LogInformation(ex.Message);
                throw;
            }
            return responseAsString;
        }

        private static string DescribeResponse(string operation, string response)
        {
            // A null response counts as zero characters, so the summary can still be built; a
            // 512-character body yields "GetToken : token response received (512 characters)".
            int length = response == null ? 0 : response.Length;
            return operation + " : token response received (" + length + " characters)";
        }

        /// <summary>
        /// Built with each instance, so under per-call instancing no helper state carries over
        /// between requests.
        /// </summary>
        private CallerJSON _callerJson = new CallerJSON();
    }
}
