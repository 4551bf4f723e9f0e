/*
 * Appends error records to ErrorLog.xml: the constructor builds the row from its seven text
 * values, and Insert loads the file, stamps the row, appends it and saves the whole file back.
 */
using System;
using System.Xml.Linq;

namespace WebiDEAL.Models
{
    /// <summary>
    /// A row of ErrorLog.xml, stamped with the time of Insert.
    /// </summary>
    public class ClsErrorLog
    {
        private XElement ObjRow;

        public ClsErrorLog(string Module, string FormId, string UserId, string Activity, string Details, string ErrorMessage, string StackTrace)
        {
            // Every argument must be non-null, because the XAttribute constructor throws on a null
            // value.
            ObjRow = new XElement("Row", new XAttribute("Module", Module), new XAttribute("FormId", FormId), new XAttribute("UserId", UserId),
                new XAttribute("Activity", Activity), new XAttribute("Details", Details), new XAttribute("ErrorMessage", ErrorMessage), new XAttribute("StackTrace", StackTrace));
        }

        public void Insert()
        {
            XDocument XDoc = ClsXmlDataBase.FunPubLoad("ErrorLog.xml");
            // The stamp is the local time of the write, not of construction.
            ObjRow.SetAttributeValue("DTC", DateTime.Now);
            XDoc.Root.Add(ObjRow);
            ClsXmlDataBase.FunPubSave(XDoc, "ErrorLog.xml");
        }
    }
}
