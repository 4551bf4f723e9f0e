using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;

namespace WebiDEAL.Models
{
    /// <summary>
    /// The rows of a template in the return's Staging.xml, whose PreLnkBaseId attribute holds the
    /// template id. Parameter rows carry Code and Value; data rows one attribute per mapped column.
    /// </summary>
    public class ClsStaging
    {
        public string PropPubStrCode { get; set; }
        public string PropPubStrValue { get; set; }

        private IEnumerable<XElement> FunPriSelectRows(int ReturnId, int PreLnkBaseId)
        {
            return ClsXmlDataBase.FunPubLoad(ReturnId.ToString() + "\\Staging.xml").Root.Elements("Row").Where(dr => (string)dr.Attribute("PreLnkBaseId") == PreLnkBaseId.ToString());
        }

        public IEnumerable<ClsStaging> FunPubSelectByPreLnkBaseId(int ReturnId, int PreLnkBaseId)
        {
            return FunPriSelectRows(ReturnId, PreLnkBaseId).Select(dr => new ClsStaging { PropPubStrCode = (string)dr.Attribute("Code"), PropPubStrValue = (string)dr.Attribute("Value") }).ToList();
        }

        /// <summary>
        /// One column per attribute, in the order they first appear, without PreLnkBaseId; a row
        /// that lacks an attribute leaves its cell empty.
        /// </summary>
        public DataTable FunPubSelectStagClmnByPreLnkBaseId(int ReturnId, int PreLnkBaseId)
        {
            DataTable DtStaging = new DataTable();
            List<XElement> LstRows = FunPriSelectRows(ReturnId, PreLnkBaseId).ToList();
            foreach (XAttribute Attr in LstRows.SelectMany(dr => dr.Attributes()).Where(a => a.Name.LocalName != "PreLnkBaseId"))
            {
                if (!DtStaging.Columns.Contains(Attr.Name.LocalName))
                    DtStaging.Columns.Add(Attr.Name.LocalName);
            }
            foreach (XElement dr in LstRows)
            {
                DataRow DrStaging = DtStaging.NewRow();
                foreach (XAttribute Attr in dr.Attributes().Where(a => a.Name.LocalName != "PreLnkBaseId"))
                    DrStaging[Attr.Name.LocalName] = Attr.Value;
                DtStaging.Rows.Add(DrStaging);
            }
            return DtStaging;
        }
    }
}
