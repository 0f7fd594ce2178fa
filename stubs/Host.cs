// Stand-in for IIS: hosts Router in WCF's own WebServiceHost until the process is ended.
using System;
using System.ServiceModel.Web;
using System.Threading;
namespace RoutingServiceElbetix
{
    public static class Host
    {
        public static void Main(string[] args)
        {
            WebServiceHost host = new WebServiceHost(typeof(Router), new Uri(args.Length > 0 ? args[0] : "http://localhost:8080/"));
            host.Open();
            Console.WriteLine(host.BaseAddresses[0]);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
