/*
 * Reads and writes proxy settings stored as attributes of a ProxySettings element under the root
 * of Proxy.xml in RepositoryPath. GetWebServiceInstance calls GetProxySettings to decide whether
 * the client goes through a proxy, and SaveProxy rewrites the whole file from one instance. The
 * constructor's defaults mean no proxy.
 */
using System;
using System.Configuration;
using System.Security;
using System.Xml.Linq;

namespace RBIXMLMasters
{
    /// <summary>
    /// This class is used to get and save proxy credentials in a xml document.
    /// Get proxy settings with the help the properties of class like server, port, username, password, domain and UseProxy.
    /// </summary>
    class ProxySettings
    {
        public string server { get; set; }
        public int port { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public bool UseProxy { get; set; }
        public string Domain { get; set; }

        public ProxySettings()
        {
            this.server = "";
            this.port = 0;
            this.Username = "";
            this.Password = "";
            this.Domain = "";
            this.UseProxy = false;
        }

        /// <summary>
        /// As a static initializer, this path is built once, when the class is first used.
        /// </summary>
        public static string ProxyPath = ConfigurationManager.AppSettings["RepositoryPath"] + "\\Proxy.xml";

        /// <summary>
        /// Any failure, such as a missing file, element or attribute, or an unparsable port or
        /// flag, returns null instead of throwing, and callers treat null as no proxy.
        /// </summary>
        public static ProxySettings GetProxySettings()
        {
            try
            {
                XDocument Xd = XDocument.Load(ProxyPath);
                XElement proxyEle = Xd.Root.Element("ProxySettings");
                ProxySettings retPS = new ProxySettings();
                retPS.server = proxyEle.Attribute("Server").Value;
                // The port text is converted to a number, so "8080" becomes 8080.
                retPS.port = Convert.ToInt32(proxyEle.Attribute("Port").Value);
                retPS.Username = proxyEle.Attribute("Username").Value;
                retPS.Password = proxyEle.Attribute("Password").Value;
                retPS.Domain = proxyEle.Attribute("Domain").Value;
                // The attribute name is lower-case, and Convert.ToBoolean accepts the
                // "True"/"False" text that SaveProxy writes.
                retPS.UseProxy = Convert.ToBoolean(proxyEle.Attribute("useproxy").Value);
                return retPS;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static void SaveProxy(ProxySettings setproxy)
        {
            string xmlDoc = "<Proxy>";
            // SecurityElement.Escape turns &, <, >, " and ' into entities, so values containing
            // quotes keep the single-quoted attributes well formed; the port and flag come from
            // int and bool, so they are not escaped.
            xmlDoc = xmlDoc + "<ProxySettings Server='" + SecurityElement.Escape(setproxy.server) + "' Port='" + setproxy.port.ToString() + "' Username='" + SecurityElement.Escape(setproxy.Username) + "' Password='" + SecurityElement.Escape(setproxy.Password) + "' Domain='" + SecurityElement.Escape(setproxy.Domain) + "' useproxy='" + setproxy.UseProxy.ToString() + "'/>";
            xmlDoc = xmlDoc + "</Proxy>";
            XDocument Xdoc = XDocument.Parse(xmlDoc);
            // Saving overwrites the whole file, so it holds exactly one ProxySettings element.
            Xdoc.Save(ProxyPath);
        }
    }
}
