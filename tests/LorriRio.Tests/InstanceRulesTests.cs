/*
 * Tests two pieces of the instance run by reflection: the date predicate FrmCreateInstance adds to
 * a query, and ClsCreateInstance, which turns staged rows and a mapping file into an XBRL
 * instance. The builder test writes its own Staging.xml and Mapping.xml under return id 9998, so
 * it depends on no shipped return data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;
using static LorriRio.Tests.Dialogs;

namespace LorriRio.Tests
{
    /// <summary>The rules the instance run rests on: the query date filter and the instance builder.</summary>
    public class InstanceRulesTests
    {
        [Fact]
        public void FunPriAddDateFilter_PutsThePredicateWhereTheQueryAllows()
        {
            FrmCreateInstance f = new FrmCreateInstance();
            // Every call uses 30-Nov-2026, which the predicate writes as dd-MMM-yyyy in quotes.
            Func<string, string, string> filter = (query, column) => (string)Call(f, "FunPriAddDateFilter", query, new DateTime(2026, 11, 30), column);
            // A blank column name leaves the query unchanged.
            Assert.Equal("SELECT a FROM t", filter("SELECT a FROM t", " "));
            // An existing WHERE condition is wrapped in brackets after the date test and joined
            // with and, so its OR cannot bypass the date.
            Assert.Equal("SELECT a FROM t WHERE RptDt='30-Nov-2026' and ( x=1 OR y=2)", filter("SELECT a FROM t WHERE x=1 OR y=2", "RptDt"));
            // With ORDER BY after WHERE, the bracket closes before ORDER BY, with no space between
            // them.
            Assert.Equal("SELECT a FROM t WHERE RptDt='30-Nov-2026' and ( x=1 OR y=2 )ORDER BY a", filter("SELECT a FROM t WHERE x=1 OR y=2 ORDER BY a", "RptDt"));
            // Without WHERE, the predicate goes in front of GROUP BY, ahead of the later ORDER BY.
            // The doubled spaces are part of the expected text.
            Assert.Equal("SELECT a FROM t  WHERE RptDt='30-Nov-2026' GROUP BY  a ORDER BY a", filter("SELECT a FROM t GROUP BY a ORDER BY a", "RptDt"));
            Assert.Equal("SELECT a FROM t  WHERE RptDt='30-Nov-2026' ORDER BY  a", filter("SELECT a FROM t ORDER BY a", "RptDt"));
            // With no clause to come before, the predicate is simply appended.
            Assert.Equal("SELECT a FROM t WHERE RptDt='30-Nov-2026'", filter("SELECT a FROM t", "RptDt"));
        }

        [Fact]
        public void CreateInstance_GivesReturnFactsOneContextPerDataRowAndSkipsEmptyValues()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory("Repository/XmlDataBase/9998");
            // Page 1 rows are single code/value facts, and the page 5 rows are table rows. Page 7
            // has no mapping, so its row must yield nothing.
            new XDocument(new XElement("Document",
                new XElement("Row", new XAttribute("Code", "5001"), new XAttribute("Value", "Bank & Co"), new XAttribute("PreLnkBaseId", 1)),
                new XElement("Row", new XAttribute("Code", "5016"), new XAttribute("Value", ""), new XAttribute("PreLnkBaseId", 1)),
                new XElement("Row", new XAttribute("PAN", "AAAPA1234A"), new XAttribute("Amount", "250.5"), new XAttribute("PreLnkBaseId", 5)),
                new XElement("Row", new XAttribute("PAN", "BBBPB1234B"), new XAttribute("Amount", ""), new XAttribute("PreLnkBaseId", 5)),
                new XElement("Row", new XAttribute("Other", "x"), new XAttribute("PreLnkBaseId", 7)))).Save("Repository/XmlDataBase/9998/Staging.xml");
            // Page 1 maps codes to elements. Page 5 makes PAN a typed dimension member, adds the
            // fixed explicit member Sec1 and maps Amount to a monetary fact.
            File.WriteAllText("Repository/XmlDataBase/9998/Mapping.xml", "<Document><Row PreLnkBaseId='1' Code='5001' Element='NameOfReportingInstitution'/><Row PreLnkBaseId='1' Code='5016' Element='DateOfAudit'/>"
                + "<Row PreLnkBaseId='5' Attribute='PAN' Element='CustomerPermanentAccountNumberAxis' Member='PANDomain' Kind='Typed'/><Row PreLnkBaseId='5' Element='SectionAxis' Member='Sec1' Kind='Explicit'/>"
                + "<Row PreLnkBaseId='5' Attribute='Amount' Element='AggregateExposure' Kind='Monetary'/></Document>");
            // The properties are set before the build: the date gives the context ids, the bank
            // code gives the entity identifier, and the schema reference and namespaces go into
            // the root.
            object builder = Activator.CreateInstance(typeof(FrmCreateInstance).Assembly.GetType("LorriRio.ClsCreateInstance"));
            foreach (var p in new Dictionary<string, object> { { "PropPubIntReturnId", 9998 }, { "PropPubDTAsOfDate", new DateTime(2026, 11, 30) }, { "PropPubStrBankCode", "417" },
                { "PropPubStrSchemaRef", "T.xsd" }, { "PropPubStrTaxonomyNameSpace", "http://t" }, { "PropPubStrInstanceNameSpace", "http://t/i" } })
                builder.GetType().GetProperty(p.Key).SetValue(builder, p.Value);
            // The builder returns the document as a list of strings. Joining and parsing them also
            // shows the text is well-formed XML, with the ampersand in Bank & Co escaped.
            XDocument instance = XDocument.Parse(string.Concat((List<string>)Call(builder, "FunPubCreateInstanceDoc")));
            XNamespace t = "http://t", x = "http://www.xbrl.org/2003/instance";

            Assert.Equal("T.xsd", (string)instance.Root.Elements().First().Attribute(XName.Get("href", "http://www.w3.org/1999/xlink")));
            // There is one base context for the date, then one per page-5 row, named after page
            // and row number: _5R1 and _5R2.
            Assert.Equal(new[] { "asof_2026-11-30", "asof_2026-11-30_5R1", "asof_2026-11-30_5R2" }, instance.Root.Elements(x + "context").Select(c => (string)c.Attribute("id")));
            Assert.Equal("417", instance.Root.Element(x + "context").Descendants(x + "identifier").Single().Value);
            Assert.Equal("Bank & Co", instance.Root.Element(t + "NameOfReportingInstitution").Value);
            // An empty value produces no fact at all.
            Assert.Null(instance.Root.Element(t + "DateOfAudit"));
            XElement secondRow = instance.Root.Elements(x + "context").Last();
            Assert.Equal("BBBPB1234B", secondRow.Descendants(t + "PANDomain").Single().Value);
            // The explicit member is written with the ns: prefix.
            Assert.Equal("ns:Sec1", secondRow.Descendants(XName.Get("explicitMember", "http://xbrl.org/2006/xbrldi")).Single().Value);
            XElement amount = instance.Root.Elements(t + "AggregateExposure").Single();
            // Only the first row's 250.5 becomes a fact, in its own context with unit INR. The
            // second row's empty amount gives no fact, though its context was still made.
            Assert.Equal(new[] { "asof_2026-11-30_5R1", "INR", "250.5" }, new[] { (string)amount.Attribute("contextRef"), (string)amount.Attribute("unitRef"), amount.Value });
        }
    }
}
