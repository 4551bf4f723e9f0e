using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace WebiDEAL.Models
{
    /// <summary>
    /// A user of User.xml. The password is kept as the file holds it; QuestionId 0 means no hint
    /// question yet.
    /// </summary>
    public class ClsUserModel
    {
        public string PropPubStrLoginId { get; set; }
        public string PropPubStrPassword { get; set; }
        public int PropPubIntQuestionId { get; set; }
        public string PropPubStrAnswer { get; set; }

        public IEnumerable<ClsUserModel> FunPubEnLiSelectUser()
        {
            return ClsXmlDataBase.FunPubLoad("User.xml").Root.Elements("Row").Select(dr => new ClsUserModel
            {
                PropPubStrLoginId = (string)dr.Attribute("LoginId"),
                PropPubStrPassword = (string)dr.Attribute("Password"),
                PropPubIntQuestionId = (int)dr.Attribute("QuestionId"),
                PropPubStrAnswer = (string)dr.Attribute("Answer")
            }).ToList();
        }

        /// <summary>
        /// Saves the hint question id and answer of the user with this login id.
        /// </summary>
        public void FunPubUpdate()
        {
            XDocument XDoc = ClsXmlDataBase.FunPubLoad("User.xml");
            foreach (XElement dr in XDoc.Root.Elements("Row").Where(d => (string)d.Attribute("LoginId") == PropPubStrLoginId))
            {
                dr.SetAttributeValue("QuestionId", PropPubIntQuestionId);
                dr.SetAttributeValue("Answer", PropPubStrAnswer);
            }
            ClsXmlDataBase.FunPubSave(XDoc, "User.xml");
        }
    }
}
