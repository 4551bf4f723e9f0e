/*
 * Reads the returns listed in Return.xml. FunPubSelectAll maps every Row to a ClsReturn with its
 * names, namespaces, href, version and schema path. FunPubSelect picks one of those by id and then
 * attaches that return's ClsPreLnkBase entries, so every FunPubSelect call reads the whole of
 * Return.xml first.
 */
using System.Collections.Generic;
using System.Linq;

namespace WebiDEAL.Models
{
    /// <summary>
    /// A return of Return.xml. FunPubSelect fills its templates; FunPubSelectAll leaves them null.
    /// </summary>
    public class ClsReturn
    {
        public int PropPubIntId { get; set; }
        public string PropPubStrName { get; set; }
        public string PropPubStrInstanceNameSpace { get; set; }
        public string PropPubStrTaxonomyNameSpace { get; set; }
        public string PropPubStrHref { get; set; }
        public string PropPubStrVersion { get; set; }
        public string PropPubStrXSDPath { get; set; }
        public List<ClsPreLnkBase> PropPubLstPreLnkBase { get; set; }

        public IEnumerable<ClsReturn> FunPubSelectAll()
        {
            return ClsXmlDataBase.FunPubLoad("Return.xml").Root.Elements("Row").Select(dr => new ClsReturn
            {
                PropPubIntId = (int)dr.Attribute("Id"),
                PropPubStrName = (string)dr.Attribute("Name"),
                PropPubStrInstanceNameSpace = (string)dr.Attribute("InstanceNameSpace"),
                PropPubStrTaxonomyNameSpace = (string)dr.Attribute("TaxonomyNameSpace"),
                PropPubStrHref = (string)dr.Attribute("Href"),
                PropPubStrVersion = (string)dr.Attribute("Version"),
                PropPubStrXSDPath = (string)dr.Attribute("XSDPath")
            }).ToList();
        }

        /// <summary>
        /// First throws InvalidOperationException for an id that Return.xml does not hold.
        /// </summary>
        public ClsReturn FunPubSelect(int ReturnId)
        {
            // With duplicate ids, the first Row in file order is taken.
            ClsReturn ObjReturn = FunPubSelectAll().First(dr => dr.PropPubIntId == ReturnId);
            // The templates are loaded only after the id has been found, so an unknown id throws
            // before ClsPreLnkBase is called.
            ObjReturn.PropPubLstPreLnkBase = new ClsPreLnkBase().FunPubSelectByReturnId(ReturnId).ToList();
            return ObjReturn;
        }
    }
}
