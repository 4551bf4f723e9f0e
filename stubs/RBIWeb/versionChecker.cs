// Stand-in for the regulator's SOAP web reference (RBIXMLMasters.RBIWeb.versionChecker).
// The real proxy is generated from the service's WSDL, which cannot be had here; this one keeps
// only what MasterDetails.GetWebServiceInstance uses: the public constructor, Url and Proxy.
// Its Url comes from the setting VersionCheckerURL. Mono requires WebServiceBinding on a proxy class.
using System.Configuration;
using System.Web.Services.Protocols;

namespace RBIXMLMasters.RBIWeb
{
    [System.Web.Services.WebServiceBinding]
    public class versionChecker : SoapHttpClientProtocol
    {
        public versionChecker()
        {
            this.Url = ConfigurationManager.AppSettings["VersionCheckerURL"];
        }
    }
}
