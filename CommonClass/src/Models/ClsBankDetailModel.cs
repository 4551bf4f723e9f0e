/*
 * Reads and rewrites the bank's details, held as attributes of the single Row in BankDetail.xml,
 * through ClsXmlDataBase. FunPubSelectBankDetail returns a new object and leaves the one it is
 * called on unchanged, while FunPubUpdate writes the calling object's properties back.
 */
using System.Xml.Linq;

namespace WebiDEAL.Models
{
    /// <summary>
    /// The bank's details: the one Row of BankDetail.xml.
    /// </summary>
    public class ClsBankDetailModel
    {
        public string PropPubStrBankCode { get; set; }
        public string PropPubStrBankName { get; set; }
        public string PropPubStrBankAddress { get; set; }

        public ClsBankDetailModel FunPubSelectBankDetail()
        {
            // Only the first Row is read; a missing attribute gives a null property, but a file
            // with no Row leaves dr null and the first attribute read throws.
            XElement dr = ClsXmlDataBase.FunPubLoad("BankDetail.xml").Root.Element("Row");
            return new ClsBankDetailModel
            {
                PropPubStrBankCode = (string)dr.Attribute("BankCode"),
                PropPubStrBankName = (string)dr.Attribute("BankName"),
                PropPubStrBankAddress = (string)dr.Attribute("BankAddress")
            };
        }

        public void FunPubUpdate()
        {
            XDocument XDoc = ClsXmlDataBase.FunPubLoad("BankDetail.xml");
            // ReplaceNodes drops every child of the root, so the file ends with exactly this one
            // Row; a null property makes the XAttribute constructor throw before anything is
            // saved.
            XDoc.Root.ReplaceNodes(new XElement("Row", new XAttribute("BankCode", PropPubStrBankCode), new XAttribute("BankName", PropPubStrBankName),
                new XAttribute("BankAddress", PropPubStrBankAddress)));
            ClsXmlDataBase.FunPubSave(XDoc, "BankDetail.xml");
        }
    }
}
