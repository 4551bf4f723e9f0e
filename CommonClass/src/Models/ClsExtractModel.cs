/*
 * Loads the extraction queries of one return from that return's own folder. Every Row of
 * <ReturnId>\XML_Query.xml whose FormId equals the id becomes a model with its query text, mapped
 * fields, source provider and reporting-date column.
 */
using System.Collections.Generic;
using System.Linq;

namespace WebiDEAL.Models
{
    /// <summary>
    /// An extraction query of a return's XML_Query.xml. MappedFields holds "attribute~column"
    /// entries split by '|'; SourceProviderId names a row of Provider.xml.
    /// </summary>
    public class ClsExtractModel
    {
        public int PropPubIntReturnId { get; set; }
        public int PropPubIntTemplateId { get; set; }
        public bool PropPubBoolIsActive { get; set; }
        public string PropPubStrQueryName { get; set; }
        public string PropPubStrQuery { get; set; }
        public string PropPubStrMappedFields { get; set; }
        public string PropPubStrSourceProviderId { get; set; }
        public string PropPubStrRptDtClmnName { get; set; }

        public IEnumerable<ClsExtractModel> FunPubSelectQueryByReturnId(int ReturnId)
        {
            // The path uses a backslash, e.g. id 1011 opens "1011\XML_Query.xml", and rows in that
            // file with another FormId are skipped. The int and bool casts throw when FormId,
            // TemplateId or IsActive is missing, while a missing string attribute gives null.
            // ToList reads the file once, here, rather than on each enumeration.
            return ClsXmlDataBase.FunPubLoad(ReturnId.ToString() + "\\XML_Query.xml").Root.Elements("Row").Where(dr => (int)dr.Attribute("FormId") == ReturnId)
                .Select(dr => new ClsExtractModel
                {
                    PropPubIntReturnId = ReturnId,
                    PropPubIntTemplateId = (int)dr.Attribute("TemplateId"),
                    PropPubBoolIsActive = (bool)dr.Attribute("IsActive"),
                    PropPubStrQueryName = (string)dr.Attribute("QueryName"),
                    PropPubStrQuery = (string)dr.Attribute("Query"),
                    PropPubStrMappedFields = (string)dr.Attribute("MappedFields"),
                    PropPubStrSourceProviderId = (string)dr.Attribute("SourceProviderId"),
                    PropPubStrRptDtClmnName = (string)dr.Attribute("RptDtClmnName")
                }).ToList();
        }
    }
}
