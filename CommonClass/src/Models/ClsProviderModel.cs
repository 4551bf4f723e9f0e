using System;
using System.Linq;
using System.Xml.Linq;
using CommonClass;

namespace WebiDEAL.Models
{
    /// <summary>
    /// A data provider of Provider.xml: its DatabaseType (a CommonClass.DatabaseType name) and
    /// connection string.
    /// </summary>
    public class ClsProviderModel
    {
        public DatabaseType PropPubEnDatabaseType { get; set; }
        public string PropPubStrConnectionString { get; set; }

        /// <summary>
        /// First throws InvalidOperationException for an id that Provider.xml does not hold.
        /// </summary>
        public ClsProviderModel FunPubSelectProviders(string ProviderId)
        {
            XElement dr = ClsXmlDataBase.FunPubLoad("Provider.xml").Root.Elements("Row").First(d => (string)d.Attribute("Id") == ProviderId);
            return new ClsProviderModel
            {
                PropPubEnDatabaseType = (DatabaseType)Enum.Parse(typeof(DatabaseType), (string)dr.Attribute("DatabaseType")),
                PropPubStrConnectionString = (string)dr.Attribute("ConnectionString")
            };
        }

        /// <summary>
        /// Writes this connection string to the provider's row.
        /// </summary>
        public void FunPubUpdateProvider(int ProviderId)
        {
            XDocument XDoc = ClsXmlDataBase.FunPubLoad("Provider.xml");
            foreach (XElement dr in XDoc.Root.Elements("Row").Where(d => (int)d.Attribute("Id") == ProviderId))
            {
                dr.SetAttributeValue("ConnectionString", PropPubStrConnectionString);
            }
            ClsXmlDataBase.FunPubSave(XDoc, "Provider.xml");
        }
    }
}
