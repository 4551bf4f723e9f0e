using System.Collections.Generic;
using System.Linq;

namespace WebiDEAL.Models
{
    /// <summary>
    /// A template of a return, from PreLnkBase.xml; its id is the PreLnkBaseId of the staging rows.
    /// </summary>
    public class ClsPreLnkBase
    {
        public int PropPubIntId { get; set; }
        public bool PropPubBoolIsClmnMap { get; set; }

        public IEnumerable<ClsPreLnkBase> FunPubSelectByReturnId(int ReturnId)
        {
            return ClsXmlDataBase.FunPubLoad("PreLnkBase.xml").Root.Elements("Row").Where(dr => (int)dr.Attribute("ReturnId") == ReturnId)
                .Select(dr => new ClsPreLnkBase { PropPubIntId = (int)dr.Attribute("Id"), PropPubBoolIsClmnMap = (bool)dr.Attribute("IsClmnMap") }).ToList();
        }

        public ClsPreLnkBase FunPubSelect(int ReturnId, int TemplateId)
        {
            return FunPubSelectByReturnId(ReturnId).First(dr => dr.PropPubIntId == TemplateId);
        }
    }
}
