/*
 * Plain data holders with public settable properties and no logic: a context with an ID and three
 * lists of dimension/domain entries, a reference carrying a value with its element, dates, unit,
 * decimals, footnote and dimension lists, and the dimension/domain entry itself.
 */
using System;
using System.Collections.Generic;

namespace LorriRio
{
    public class ClsContext
    {
        public String PropPubStrContextID { get; set; }
        public List<ClsDimDom> PropPubLstDimDom { get; set; }
        public List<ClsDimDom> PropPubLstTypedDimDom { get; set; }
        public List<ClsDimDom> PropPubLstDynDimDom { get; set; }
    }
    public class ClsContextRef
    {
        public String PropPubStrPrimaryElement { get; set; }
        /// <summary>
        /// The hash code is kept as a 16-bit unsigned value, and nothing in these classes computes
        /// it or checks it against the element string.
        /// </summary>
        public UInt16 PropPubIntPrimaryElementHashCode { get; set; }
        public List<ClsDimDom> PropPubLstDimDom { get; set; }
        public String PropPubStrValue { get; set; }
        public String PropPubStrFromDate { get; set; }
        public String PropPubStrToDate { get; set; }
        public String PropPubStrContextRef { get; set; }
        public String PropPubUnit { get; set; }
        public String PropPubDecimals { get; set; }
        public List<ClsDimDom> PropPubLstTypedDimDom { get; set; }
        public String PropPubStrFootNoteId { get; set; }
        public String PropPubStrFootNoteValue { get; set; }
    }
    public class ClsDimDom
    {
        public String PropPubStrDimension { get; set; }
        public UInt16 PropPubIntDimensionHashCode { get; set; }
        public String PropPubStrDomain { get; set; }
        public String PropPubStrDomainMember { get; set; }
    }
}
