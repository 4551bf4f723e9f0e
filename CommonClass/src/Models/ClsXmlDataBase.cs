using System.Configuration;
using System.Xml.Linq;

namespace WebiDEAL.Models
{
    /// <summary>
    /// The files of the XML database, under RepositoryPath + XmlDataBasePath, each a Document of
    /// Row elements. FileName may start with a return id folder, e.g. "1009\XML_Query.xml".
    /// </summary>
    internal static class ClsXmlDataBase
    {
        public static XDocument FunPubLoad(string FileName)
        {
            return XDocument.Load(ConfigurationManager.AppSettings["RepositoryPath"] + ConfigurationManager.AppSettings["XmlDataBasePath"] + FileName);
        }

        public static void FunPubSave(XDocument XDoc, string FileName)
        {
            XDoc.Save(ConfigurationManager.AppSettings["RepositoryPath"] + ConfigurationManager.AppSettings["XmlDataBasePath"] + FileName);
        }
    }
}
