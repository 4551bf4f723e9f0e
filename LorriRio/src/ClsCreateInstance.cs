using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Security;
using System.Xml.Linq;

namespace LorriRio
{
    /// <summary>
    /// Builds the XBRL instance of a return from its Staging.xml. Mapping.xml, in the same folder
    /// of the XML database, names the element of each staging value: a row with a Code maps a
    /// return-level row (templates 1 and 2) to its fact; a row with an Attribute maps a data row's
    /// attribute to a fact, or with Kind "Typed" to a typed dimension member (Member is the
    /// domain element); Kind "Explicit" adds a fixed explicit member (Member) to every data row of
    /// the template. Kind "Monetary" makes the fact numeric.
    /// </summary>
    class ClsCreateInstance
    {
        public DateTime PropPubDTAsOfDate { get; set; }
        public string PropPubStrBankCode { get; set; }
        public string PropPubStrBankName { get; set; }
        public string PropPubStrInstanceNameSpace { get; set; }
        public int PropPubIntReturnId { get; set; }
        public string PropPubStrSchemaRef { get; set; }
        public string PropPubStrTaxonomyNameSpace { get; set; }
        public string PropPubStrVersion { get; set; }

        /// <summary>
        /// Returns the instance as lines that are written back to back. Return-level facts share
        /// the context "asof_&lt;yyyy-MM-dd&gt;"; each data row gets a context of its own,
        /// "asof_&lt;yyyy-MM-dd&gt;_&lt;template id&gt;R&lt;row number&gt;", whose segment holds
        /// the row's dimension members. Empty values give no fact.
        /// </summary>
        public List<string> FunPubCreateInstanceDoc()
        {
            string StrFolder = ConfigurationManager.AppSettings["RepositoryPath"] + ConfigurationManager.AppSettings["XmlDataBasePath"] + "\\" + PropPubIntReturnId.ToString() + "\\";
            XDocument xStaging = XDocument.Load(StrFolder + "Staging.xml");
            List<XElement> LstMapping = XDocument.Load(StrFolder + "Mapping.xml").Root.Elements("Row").ToList();
            string StrAsOf = "asof_" + PropPubDTAsOfDate.ToString("yyyy-MM-dd");

            List<string> LstContexts = new List<string> { FunPriContext(StrAsOf, "") };
            List<string> LstFacts = new List<string>();
            Dictionary<string, int> DicRowNo = new Dictionary<string, int>();

            foreach (XElement xRow in xStaging.Root.Elements("Row"))
            {
                string StrTemplateId = (string)xRow.Attribute("PreLnkBaseId");
                List<XElement> LstRowMap = LstMapping.Where(m => (string)m.Attribute("PreLnkBaseId") == StrTemplateId).ToList();
                if (LstRowMap.Any(m => m.Attribute("Code") != null))
                {
                    XElement xMap = LstRowMap.FirstOrDefault(m => (string)m.Attribute("Code") == (string)xRow.Attribute("Code"));
                    if (xMap != null)
                        FunPriAddFact(LstFacts, xMap, (string)xRow.Attribute("Value"), StrAsOf);
                    continue;
                }
                if (LstRowMap.Count == 0)
                    continue;

                DicRowNo[StrTemplateId] = (DicRowNo.ContainsKey(StrTemplateId) ? DicRowNo[StrTemplateId] : 0) + 1;
                string StrContextId = StrAsOf + "_" + StrTemplateId + "R" + DicRowNo[StrTemplateId];
                string StrSegment = "";
                foreach (XElement xMap in LstRowMap)
                {
                    string StrKind = (string)xMap.Attribute("Kind");
                    if (StrKind == "Explicit")
                        StrSegment += "<xbrldi:explicitMember dimension=\"ns:" + xMap.Attribute("Element").Value + "\">ns:" + xMap.Attribute("Member").Value + "</xbrldi:explicitMember>";
                    else if (StrKind == "Typed")
                        StrSegment += "<xbrldi:typedMember dimension=\"ns:" + xMap.Attribute("Element").Value + "\"><ns:" + xMap.Attribute("Member").Value + ">" +
                            SecurityElement.Escape((string)xRow.Attribute(xMap.Attribute("Attribute").Value) ?? "") + "</ns:" + xMap.Attribute("Member").Value + "></xbrldi:typedMember>";
                    else
                        FunPriAddFact(LstFacts, xMap, (string)xRow.Attribute(xMap.Attribute("Attribute").Value), StrContextId);
                }
                LstContexts.Add(FunPriContext(StrContextId, StrSegment));
            }

            List<string> LstInstance = new List<string>();
            LstInstance.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            LstInstance.Add("<xbrli:xbrl xmlns:xbrli=\"http://www.xbrl.org/2003/instance\" xmlns:link=\"http://www.xbrl.org/2003/linkbase\" xmlns:xlink=\"http://www.w3.org/1999/xlink\" " +
                "xmlns:xbrldi=\"http://xbrl.org/2006/xbrldi\" xmlns:iso4217=\"http://www.xbrl.org/2003/iso4217\" xmlns:ns=\"" + PropPubStrTaxonomyNameSpace + "\">");
            LstInstance.Add("<link:schemaRef xlink:type=\"simple\" xlink:href=\"" + PropPubStrSchemaRef + "\"/>");
            LstInstance.AddRange(LstContexts);
            LstInstance.Add("<xbrli:unit id=\"INR\"><xbrli:measure>iso4217:INR</xbrli:measure></xbrli:unit>");
            LstInstance.AddRange(LstFacts);
            LstInstance.Add("</xbrli:xbrl>");
            return LstInstance;
        }

        string FunPriContext(string StrContextId, string StrSegment)
        {
            return "<xbrli:context id=\"" + StrContextId + "\"><xbrli:entity><xbrli:identifier scheme=\"" + PropPubStrInstanceNameSpace + "\">" + SecurityElement.Escape(PropPubStrBankCode) + "</xbrli:identifier>" +
                (StrSegment == "" ? "" : "<xbrli:segment>" + StrSegment + "</xbrli:segment>") +
                "</xbrli:entity><xbrli:period><xbrli:instant>" + PropPubDTAsOfDate.ToString("yyyy-MM-dd") + "</xbrli:instant></xbrli:period></xbrli:context>";
        }

        void FunPriAddFact(List<string> LstFacts, XElement xMap, string StrValue, string StrContextId)
        {
            if (string.IsNullOrEmpty(StrValue))
                return;
            string StrKind = (string)xMap.Attribute("Kind");
            string StrUnit = StrKind == "Monetary" ? " unitRef=\"INR\" decimals=\"2\"" : "";
            string StrElement = xMap.Attribute("Element").Value;
            LstFacts.Add("<ns:" + StrElement + " contextRef=\"" + StrContextId + "\"" + StrUnit + ">" + SecurityElement.Escape(StrValue) + "</ns:" + StrElement + ">");
        }
    }
}
