// Stand-in for the regulator's SOAP web reference (RBIXMLMasters.RBIWeb.versionChecker).
// The real proxy is generated from the service's WSDL, which cannot be had here; this one keeps
// only what MasterDetails.GetWebServiceInstance uses: the public constructor, Url and Proxy.
// Its Url comes from the setting VersionCheckerURL.
using System.Configuration;
using System.Web.Services.Protocols;

namespace RBIXMLMasters.RBIWeb
{
    public class versionChecker : SoapHttpClientProtocol
    {
        public versionChecker()
        {
            this.Url = ConfigurationManager.AppSettings["VersionCheckerURL"];
        }
    }
}
