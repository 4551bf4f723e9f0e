/*
 * Keeps the run records of InstanceLog.xml, loading, changing and saving the whole file on every
 * call. Insert appends this object's values as a new Row, and Select reads one back by form,
 * creation time and user. The update methods all go through FunPriUpdate, which sets Status plus
 * one named attribute on the rows matching form and DTC. FunPubDeleteRecord prunes the form's
 * other runs for a reporting day. The DTC value ties these calls together: a caller must pass the
 * exact DateTime it inserted for later calls to find the row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace WebiDEAL.Models
{
    /// <summary>
    /// A run of Generate Instance in InstanceLog.xml, identified by FormId and DTC. The updates
    /// change every matching row, and none when no row matches.
    /// </summary>
    public class ClsInstanceLog
    {
        public int FormId { get; set; }
        public DateTime ReportingDate { get; set; }
        public DateTime DTC { get; set; }
        public string UserId { get; set; }
        public bool PropPubBoolIsExtract { get; set; }
        public bool PropPubBoolIsInstance { get; set; }
        public int Status { get; set; }
        public string Comment { get; set; }

        public void Insert()
        {
            XDocument XDoc = ClsXmlDataBase.FunPubLoad("InstanceLog.xml");
            // Comment is the only value guarded against null; a null UserId throws in the
            // XAttribute constructor. DateTime values are written in the XML round-trip format,
            // which the (DateTime) casts in the other methods read back.
            XDoc.Root.Add(new XElement("Row", new XAttribute("FormId", FormId), new XAttribute("ReportingDate", ReportingDate), new XAttribute("DTC", DTC),
                new XAttribute("UserId", UserId), new XAttribute("IsExtract", PropPubBoolIsExtract), new XAttribute("IsInstance", PropPubBoolIsInstance),
                new XAttribute("Status", Status), new XAttribute("Comment", Comment ?? string.Empty)));
            ClsXmlDataBase.FunPubSave(XDoc, "InstanceLog.xml");
        }

        /// <summary>
        /// First throws InvalidOperationException when the run is not in the log.
        /// </summary>
        public ClsInstanceLog Select(int ParamFormId, DateTime ParamDTC, string ParamUserId)
        {
            // The DTC match is exact to the tick, so a DTC that lost precision, e.g. trimmed to
            // whole seconds, finds no row.
            XElement dr = ClsXmlDataBase.FunPubLoad("InstanceLog.xml").Root.Elements("Row")
                .First(d => (int)d.Attribute("FormId") == ParamFormId && (DateTime)d.Attribute("DTC") == ParamDTC && (string)d.Attribute("UserId") == ParamUserId);
            // FormId, DTC and UserId are taken from the arguments, which equal the row's values by
            // the match above; a missing Comment gives null.
            return new ClsInstanceLog
            {
                FormId = ParamFormId,
                ReportingDate = (DateTime)dr.Attribute("ReportingDate"),
                DTC = ParamDTC,
                UserId = ParamUserId,
                PropPubBoolIsExtract = (bool)dr.Attribute("IsExtract"),
                PropPubBoolIsInstance = (bool)dr.Attribute("IsInstance"),
                Status = (int)dr.Attribute("Status"),
                Comment = (string)dr.Attribute("Comment")
            };
        }

        /// <summary>
        /// A null comment removes the stored one.
        /// </summary>
        public void FunPubUpdateStatus(int ParamStatus, int ParamFormId, DateTime ParamDTC, string ParamComment)
        {
            // Status is set on the same rows; when no row matches nothing changes, but the file is
            // still rewritten.
            FunPriUpdate(ParamStatus, ParamFormId, ParamDTC, "Comment", ParamComment);
        }

        public void FunPubUpdateErrorFile(string ErrorFileName, int ParamFormId, DateTime ParamDTC, int ParamStatus)
        {
            // Insert does not write ErrorFile, so the first call of this method creates the
            // attribute; the same holds for InstanceFile and RenderedExcel below.
            FunPriUpdate(ParamStatus, ParamFormId, ParamDTC, "ErrorFile", ErrorFileName);
        }

        public void FunPubUpdateInstanceFile(string InstanceFileName, int ParamFormId, DateTime ParamDTC, int ParamStatus)
        {
            FunPriUpdate(ParamStatus, ParamFormId, ParamDTC, "InstanceFile", InstanceFileName);
        }

        public void FunPubUpdateRenderedExcel(string RenderedExcel, int ParamFormId, DateTime ParamDTC, int ParamStatus)
        {
            FunPriUpdate(ParamStatus, ParamFormId, ParamDTC, "RenderedExcel", RenderedExcel);
        }

        /// <summary>
        /// Removes the other runs of the form for the same reporting day; the run of ParamDTC stays.
        /// </summary>
        public void FunPubDeleteRecord(string ParamFormId, DateTime ParamReportingDate, DateTime ParamDTC)
        {
            XDocument XDoc = ClsXmlDataBase.FunPubLoad("InstanceLog.xml");
            // FormId is compared here as text, unlike the int match elsewhere, so "1011" matches
            // but "01011" does not. ReportingDate is compared by calendar day only, so a row
            // stamped in the afternoon of the same day is removed unless its DTC equals ParamDTC.
            // The Remove extension collects all matches before detaching them.
            XDoc.Root.Elements("Row").Where(d => (string)d.Attribute("FormId") == ParamFormId && ((DateTime)d.Attribute("ReportingDate")).Date == ParamReportingDate.Date
                && (DateTime)d.Attribute("DTC") != ParamDTC).Remove();
            ClsXmlDataBase.FunPubSave(XDoc, "InstanceLog.xml");
        }

        private void FunPriUpdate(int ParamStatus, int ParamFormId, DateTime ParamDTC, string AttributeName, string AttributeValue)
        {
            XDocument XDoc = ClsXmlDataBase.FunPubLoad("InstanceLog.xml");
            // Status is written before the named attribute; a null AttributeValue makes
            // SetAttributeValue remove that attribute instead of setting it.
            foreach (XElement dr in XDoc.Root.Elements("Row").Where(d => (int)d.Attribute("FormId") == ParamFormId && (DateTime)d.Attribute("DTC") == ParamDTC))
            {
                dr.SetAttributeValue("Status", ParamStatus);
                dr.SetAttributeValue(AttributeName, AttributeValue);
            }
            // The file is saved even when no row matched.
            ClsXmlDataBase.FunPubSave(XDoc, "InstanceLog.xml");
        }
    }
}
