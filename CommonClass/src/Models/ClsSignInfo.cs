/*
 * Lists and saves signatory records in SignInfo.xml, one Row per user id. FunPubSelectSignInfo
 * returns every Row, and a caller picks the user's record by UserId. FunPubUpdate writes the
 * calling object's details under the id it is given.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace WebiDEAL.Models
{
    /// <summary>
    /// The authorised signatory's details, one Row of SignInfo.xml per user.
    /// </summary>
    public class ClsSignInfo
    {
        public string UserId { get; set; }
        public string Name { get; set; }
        public string Designation { get; set; }
        public string MobileNo { get; set; }
        public string LandlineNo { get; set; }
        public string EmailId { get; set; }

        public IEnumerable<ClsSignInfo> FunPubSelectSignInfo()
        {
            return ClsXmlDataBase.FunPubLoad("SignInfo.xml").Root.Elements("Row").Select(dr => new ClsSignInfo
            {
                UserId = (string)dr.Attribute("UserId"),
                Name = (string)dr.Attribute("Name"),
                Designation = (string)dr.Attribute("Designation"),
                MobileNo = (string)dr.Attribute("MobileNo"),
                LandlineNo = (string)dr.Attribute("LandlineNo"),
                EmailId = (string)dr.Attribute("EmailId")
            }).ToList();
        }

        /// <summary>
        /// Replaces the user's record with these details.
        /// </summary>
        public void FunPubUpdate(string ParamUserId)
        {
            XDocument XDoc = ClsXmlDataBase.FunPubLoad("SignInfo.xml");
            // Every existing Row for the id is removed first, so duplicates collapse into one. The
            // new Row is then appended at the end, which moves the user's record to the last
            // position in the file.
            XDoc.Root.Elements("Row").Where(dr => (string)dr.Attribute("UserId") == ParamUserId).Remove();
            // ParamUserId, not the UserId property, is stored. Any null detail throws in the
            // XAttribute constructor after the removal above but before the save, so the file on
            // disk is left unchanged.
            XDoc.Root.Add(new XElement("Row", new XAttribute("UserId", ParamUserId), new XAttribute("Name", Name), new XAttribute("Designation", Designation),
                new XAttribute("MobileNo", MobileNo), new XAttribute("LandlineNo", LandlineNo), new XAttribute("EmailId", EmailId)));
            ClsXmlDataBase.FunPubSave(XDoc, "SignInfo.xml");
        }
    }
}
