/*
 * Checks a return's staging rows against XML rule files kept in a per-form folder under the
 * configured repository path, and writes each problem found as a numbered Row in an XML error
 * file. FnValidateStagging loads the staging, auto-populate and master documents once. For every
 * staging row it applies fixed checks and then calls the auto-populate, master,
 * reference-calculation and ratio helpers in that order. After the loop it runs two whole-document
 * total checks. The documents, the error document and the error counter are passed by ref, so
 * every helper appends to one error document and keeps one running number. The error file is saved
 * again after each added Row, so it always holds every error found so far.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using System.IO;
using System.Configuration;

namespace LorriRio
{
    /// <summary>
    /// Holds no fields, so each call works only on the documents it loads or is given; the ref
    /// parameters carry all shared state between the helpers.
    /// </summary>
    class ClsValidateStaging
    {
        /// <summary>
        /// Maps PreLnkBaseId numbers to sheet names for the Sheet attribute of error rows, through
        /// Enum.GetName. For example, PreLnkBaseId 8 gives "SectionD" and 14 gives
        /// "SectionBGroupWise". The values are sparse: 10, 11 and 13 have no name, and Enum.GetName
        /// returns null for a number that is not defined.
        /// </summary>
        private enum SheetDetail
        { SectionA = 3, SectionB = 4, SectionCForeignBranch = 5, SectionCIndianBranch = 6, SectionCGlobalBranch = 7, SectionD = 8, SectionCForeignBranchTotal = 9, SectionATotal = 12, SectionBGroupWise = 14, SectionBGroupWiseGrpTotal = 15, SectionDTotal = 16, SectionCIndianBranchTotalFinal = 17, SectionCGlobalBranchTotalFinal = 18 };
        /// <summary>
        /// Returns the staging rows of one PreLnkBaseId for a return, or null when that return has
        /// no Staging.xml, so callers must test for null before enumerating. The result is a
        /// deferred query. The id filter runs only when the caller enumerates it, and it fails at
        /// that point on any Row that lacks a PreLnkBaseId attribute.
        /// </summary>
        public IEnumerable<XElement> FunPubSelectByPreLnkBaseIdForValidate(int ParamIntReturnId, int ParamIntPreLnkBaseId)
        {
            // The path is built by plain concatenation of the two settings and the id, so the
            // separators inside the settings decide the folder layout.
            if (File.Exists(ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["XmlDataBasePath"] + ParamIntReturnId.ToString() + "\\Staging.xml"))
            {
                XDocument xmldocument = XDocument.Load(ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["XmlDataBasePath"] + ParamIntReturnId.ToString() + "\\Staging.xml");
                // This compares text, not numbers. An attribute written as "08" would not match id
                // 8.
                return xmldocument.Descendants("Row").Where(dr => dr.Attribute("PreLnkBaseId").Value == ParamIntPreLnkBaseId.ToString());
            }
            else
            {

                return null;
            }
        }
        /// <summary>
        /// Returns true when no error was recorded and either no warning was raised or the user
        /// chose to continue. Any error makes it return false, however many warnings there are. The
        /// error file named by the path and file name arguments is overwritten by the first error
        /// found. If the run finds no errors, the file is never written.
        /// </summary>
        public bool FnValidateStagging(int FormId, DateTime DTC, string ErrorFileName, string ErrorFilePath, string ReportingDate)
        {
            // Shows the busy cursor during the file-heavy run. It is reset to the default just
            // before the method returns normally.
            Cursor.Current = Cursors.WaitCursor;
            string ReturnType = Enum.GetName(typeof(SheetDetail), SheetDetail.SectionA);
            bool bValid = true;
            int ErrCount = 0;
            int WrnCount = 0;
            // The folder and the file name are joined with a backslash. The folder argument should
            // therefore not already end with one.
            string ErrorFile = ErrorFilePath + "\\" + ErrorFileName;
            try
            {
                // Each error becomes a Row child of this Document root. Nothing is written to disk
                // until the first error is added.
                XDocument xmlRecordError = new XDocument(new XDeclaration("1.0", "utf-8", "yes"), new XElement("Document"));
                // All three files must exist in the form's folder. If one is missing,
                // XDocument.Load throws, and the catch passes the exception on to the caller.
                XDocument xSt = XDocument.Load(ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["XmlDataBasePath"] + FormId.ToString() + "\\Staging.xml");
                XDocument ObjXDocAutoPop = XDocument.Load(ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["XmlDataBasePath"] + FormId.ToString() + "\\AutoPopulated.xml");
                XDocument ObjXDocFilMaster = XDocument.Load(ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["XmlDataBasePath"] + FormId.ToString() + "\\MasterFile.xml");

                // The helpers may set attribute values on this row and save the staging document
                // during the loop. Only attribute values change, not the element structure, so
                // enumerating the rows keeps working.
                foreach (XElement xStag in xSt.Descendants("Row"))
                {
                    // Rows with PreLnkBaseId 8 (SectionD) apply one fixed rule. When
                    // SPECIALMENTIONACCOUNTSSMA holds the exact SMA-0 text, INCASESMAOUNDERSMA
                    // must be filled; for any other value it must be blank. Both attributes must
                    // exist on these rows.
                    if (xStag.Attribute("PreLnkBaseId").Value == "8")
                    {
                        // This is an exact, case-sensitive comparison with the whole option text.
                        // A value that differs only by spacing or case falls into the "must be
                        // blank" branch.
                        if (xStag.Attribute("SPECIALMENTIONACCOUNTSSMA").Value == "SMA-0[Principal or interest payment not overdue for more than 30 days but account showing signs of incipient stress]")
                        {
                            if (xStag.Attribute("INCASESMAOUNDERSMA").Value == "")
                            {
                                ErrCount = ErrCount + 1;
                                xmlRecordError.Root.Add(new XElement("Row",
                                    new XAttribute("ErrorNo", ErrCount.ToString()),
                                    new XAttribute("ColumnName", "INCASESMAOUNDERSMA"),
                                    new XAttribute("ReportedValue", xStag.Attribute("INCASESMAOUNDERSMA").Value),
                                    new XAttribute("Description", "Column INCASESMAOUNDERSMA Should be Mandatory."
                                    + "When SPECIALMENTIONACCOUNTSSMA = SMA-0"
                                    + "[Principal or interest payment not overdue for more than 30 days but account showing signs of incipient stress]"),
                                    new XAttribute("Sheet", Enum.GetName(typeof(SheetDetail), SheetDetail.SectionD)))
                                               );
                                // Rewrites the whole error file with every Row collected so far. A
                                // later failure therefore still leaves the earlier errors on disk.
                                xmlRecordError.Save(ErrorFile);
                            }
                        }
                        else
                        {
                            if (xStag.Attribute("INCASESMAOUNDERSMA").Value != "")
                            {
                                ErrCount = ErrCount + 1;
                                xmlRecordError.Root.Add(new XElement("Row",
                                    new XAttribute("ErrorNo", ErrCount.ToString()),
                                    new XAttribute("ColumnName", "INCASESMAOUNDERSMA"),
                                    new XAttribute("ReportedValue", xStag.Attribute("INCASESMAOUNDERSMA").Value),
                                    new XAttribute("Description", "Column INCASESMAOUNDERSMA Should be disabled."
                                    + "When SPECIALMENTIONACCOUNTSSMA not equals SMA-0"
                                    + "[Principal or interest payment not overdue for more than 30 days but account showing signs of incipient stress]"),
                                    new XAttribute("Sheet", Enum.GetName(typeof(SheetDetail), SheetDetail.SectionD)))
                                               );
                                xmlRecordError.Save(ErrorFile);
                            }
                        }
                    }

                        // This test is separate from the id-8 block above, so id-8 rows also fall
                        // through to the helper calls in the else branch. Only the row with
                        // PreLnkBaseId 13 and Code 1000 skips the helpers. The Code attribute is
                        // read only after the id test passes, because of the short-circuit &&.
                        if (xStag.Attribute("PreLnkBaseId").Value == "13" && xStag.Attribute("Code").Value == "1000")
                        {
                            decimal d1000 = 0;
                            // A blank value leaves d1000 at 0, so both a blank and a zero are
                            // reported. A negative value such as -250 passes. Convert.ToDecimal
                            // parses with the current culture and throws on non-numeric text.
                            if (xStag.Attribute("Value").Value != "")
                                 d1000 = Convert.ToDecimal(xStag.Attribute("Value").Value);
                            
                            if (d1000 == 0)
                            {
                                ErrCount = ErrCount + 1;
                                xmlRecordError.Root.Add(new XElement("Row",
                                    new XAttribute("ErrorNo", ErrCount.ToString()),
                                    new XAttribute("ColumnName", "Regulatory Capital (Tier-I and Tier-II Capital) of previous March"),
                                    new XAttribute("ReportedValue", d1000.ToString()),
                                    new XAttribute("Description", "Regulatory Capital (Tier-I and Tier-II Capital) of previous March can be negative but not zero And is mandatory"),
                                    new XAttribute("Sheet", Enum.GetName(typeof(SheetDetail), SheetDetail.SectionA)))
                               );
                                xmlRecordError.Save(ErrorFile);
                            }
                        }
                       else
                        {

                            // The four helpers below run in a fixed order for each row.
                            // Auto-population first writes master values into this row, so the
                            // master, reference-calculation and ratio checks then see the replaced
                            // values rather than the uploaded ones.
                            int iPID = Convert.ToInt32(xStag.Attribute("PreLnkBaseId").Value);
                            //Fn Auto Populated Value
                            FnAutopopulateStagging(xStag, ObjXDocAutoPop, ref xSt, ref ObjXDocFilMaster, ref xmlRecordError, ref ErrCount, ErrorFile, FormId);
                            //Fn Validate Field Ref with Master
                            FnValidateFromMaster(xStag, ObjXDocAutoPop, ref xSt, ref ObjXDocFilMaster, ref xmlRecordError, ref ErrCount, ErrorFile, FormId);
                            //Fn Validate Calculation based on Field Reference
                            FnValidateCalculationReference(xStag, ObjXDocAutoPop, ref xSt, ref ObjXDocFilMaster, ref xmlRecordError, ref ErrCount, ErrorFile, FormId, ref WrnCount);
                            //Fn Validate Calculation Xml
                            FnValidateCalculation(xStag, ObjXDocAutoPop, ref xSt, ref ObjXDocFilMaster, ref xmlRecordError, ref ErrCount, ErrorFile, FormId);

                        }
                }

                // Runs once after the row loop, on the staging document as changed by
                // auto-population. It compares section totals with the sums of their breakup rows.
                FnValidateSummationFields( ObjXDocAutoPop, ref xSt, ref ObjXDocFilMaster, ref xmlRecordError, ref ErrCount, ErrorFile, FormId);

                // Runs last and compares each SectionBGroupWise row with the sum of the matching
                // SectionB rows.
                FnValidateCalculationSectionBGrp( ObjXDocAutoPop, ref xSt, ref ObjXDocFilMaster, ref xmlRecordError, ref ErrCount, ErrorFile, FormId);

                // Errors decide first. The user is asked about warnings only when there are no
                // errors at all.
                if (ErrCount > 0)
                {
                    bValid = false;
                }
                else
                {
                    if (WrnCount > 0)
                    {
                        // This is a modal Yes/No prompt, so the call blocks until the user
                        // answers. Choosing No turns a warning-only run into a failed validation.
                        DialogResult Drr = MessageBox.Show("There Are Some Warnings Do You want to continue", "Warning", MessageBoxButtons.YesNo);
                        if (Drr == DialogResult.No)
                        {
                            bValid = false;
                        }

                    }

                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing file, a missing attribute or an unparsable
                // number, goes to the caller. Errors already saved stay in the error file.
                throw ex;
            }

            Cursor.Current = Cursors.Default;
            return bValid;
        }

        /// <summary>
        /// Checks one staging row's capital-funds ratio. TEASPEROFCAPITALFUNDS or TEASPEROFCAPFUNDS
        /// must equal the row's exposure divided by the sum of the Code 1000 and Code 1001 values,
        /// when both are rounded to 4 decimal places. The Code values are read from the whole
        /// staging document on every call, one call per row.
        /// </summary>
        public void FnValidateCalculation(XElement xStag, XDocument ObjXDocAutoPop, ref XDocument ObjXDocStaggingPop, ref XDocument ObjXDocFilMaster, ref XDocument xmlRecordError, ref int iErrCount, string ErrorFile, int FormId)
        {

            bool bRecordEligible = true;
            try
            {
                decimal dTotalCount = 0;
                decimal dTotalBankingCount = 0;
                IEnumerable<XElement> xRec = ObjXDocStaggingPop.Descendants("Row");
                // The row's id is used only to name the sheet in any error it produces.
                int iStagPID = Convert.ToInt32(xStag.Attribute("PreLnkBaseId").Value);

                // Expects rows with Code 1000 and Code 1001 in the staging document, and a Code
                // attribute on every row. A blank Code 1000 or 1001 value counts as 0.
                if (xRec.Where(dr => dr.Attribute("Code").Value == "1000").Attributes("Value").FirstOrDefault().Value != "")
                {
                    dTotalCount = Convert.ToDecimal(xRec.Where(dr => dr.Attribute("Code").Value == "1000").Attributes("Value").FirstOrDefault().Value);
                }
                if (xRec.Where(dr => dr.Attribute("Code").Value == "1001").Attributes("Value").FirstOrDefault().Value != "")
                {
                    dTotalBankingCount = Convert.ToDecimal(xRec.Where(dr => dr.Attribute("Code").Value == "1001").Attributes("Value").FirstOrDefault().Value);
                }
                // The row's attributes are searched by name for either spelling of the ratio
                // column. A row that has both is checked once for each. A blank ratio value is
                // skipped entirely.
                foreach (XAttribute xAttr in xStag.Attributes())
                {
                    if (xAttr.Name.ToString() == "TEASPEROFCAPITALFUNDS" || xAttr.Name.ToString() == "TEASPEROFCAPFUNDS")
                    {
                        if (xAttr.Value != "")
                        {
                            decimal TEASPEROFCAPFUNDS = Convert.ToDecimal(xAttr.Value);
                            // When the denominator is zero, any non-zero ratio is an error whose
                            // required value is 0, and a zero ratio passes. The division below is
                            // only reached when the denominator is non-zero.
                            if (dTotalCount + dTotalBankingCount == 0 && TEASPEROFCAPFUNDS != 0)
                            {
                                iErrCount = iErrCount + 1;
                                xmlRecordError.Root.Add(new XElement("Row",
                                    new XAttribute("ErrorNo", iErrCount.ToString()),
                                    new XAttribute("ColumnName", "TEASPEROFCAPITALFUNDS"),
                                    new XAttribute("ReportedValue", xAttr.Value),
                                    new XAttribute("Description", "Value Doesnot match with the calculation required value:- 0"),
                                    new XAttribute("Sheet", Enum.GetName(typeof(SheetDetail), iStagPID)))
                                         );
                                xmlRecordError.Save(ErrorFile);
                            }


                            if (dTotalCount + dTotalBankingCount != 0)
                            {
                                decimal dTotalExposure = 0;
                                // Searches the row's XML text. TOTALEXPOSURE takes precedence over
                                // TOTEXP, and a row with neither, or with a blank value, gives
                                // an exposure of 0.
                                if (xStag.ToString().Contains("TOTALEXPOSURE"))
                                    dTotalExposure = xStag.Attributes("TOTALEXPOSURE").FirstOrDefault().Value != "" ? Convert.ToDecimal(xStag.Attributes("TOTALEXPOSURE").FirstOrDefault().Value) : 0;
                                else if (xStag.ToString().Contains("TOTEXP"))
                                    dTotalExposure = xStag.Attributes("TOTEXP").FirstOrDefault().Value != "" ? Convert.ToDecimal(xStag.Attributes("TOTEXP").FirstOrDefault().Value) : 0;

                                // Worked example: Code 1000 is 600, Code 1001 is 400 and the
                                // exposure is 250, so the required ratio is 250 / 1000 = 0.25. A
                                // reported 0.25 passes and a reported 0.2501 fails.
                                decimal dCalculatedValue = dTotalExposure / (dTotalCount + dTotalBankingCount);
                                // Both sides are rounded to 4 places with Math.Round's default
                                // to-even midpoint rule, so 0.12345 and 0.12344 both become 0.1234
                                // and count as equal.
                                if (Math.Round(dCalculatedValue, 4) != Math.Round(TEASPEROFCAPFUNDS, 4))
                                {
                                    iErrCount = iErrCount + 1;
                                    xmlRecordError.Root.Add(new XElement("Row",
                                            new XAttribute("ErrorNo", iErrCount.ToString()),
                                            new XAttribute("ColumnName", "TEASPEROFCAPITALFUNDS"),
                                            new XAttribute("ReportedValue", xAttr.Value),
                                            new XAttribute("Description", "Value Doesnot match with the calculation required value:- " + Math.Round(dCalculatedValue, 4)),
                                            new XAttribute("Sheet", Enum.GetName(typeof(SheetDetail), iStagPID)))
                                                 );
                                    xmlRecordError.Save(ErrorFile);
                                }

                            }

                        }


                    }
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// For each type "1" rule in CalculationValidate.xml, compares the total row of the
        /// RefPlinkBased section with the sum of the same column over the rows of the PlinkBased
        /// section. The Columns attribute lists the columns to compare. It is called once, after
        /// every row has been auto-populated.
        /// </summary>
        public void FnValidateSummationFields(XDocument ObjXDocAutoPop, ref XDocument ObjXDocStaggingPop, ref XDocument ObjXDocFilMaster, ref XDocument xmlRecordError, ref int iErrCount, string ErrorFile, int FormId)
        {
            try
            {
                // The rule file must exist in the form's folder. Every Row in it needs PlinkBased,
                // RefPlinkBased, Columns and type attributes, because they are read before the
                // type test.
                XDocument xmlCal = XDocument.Load(ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["XmlDataBasePath"] + FormId.ToString() + "\\CalculationValidate.xml");
                IEnumerable<XElement> xCalVal = xmlCal.Descendants("Row");

                IEnumerable<XElement> xRec = ObjXDocStaggingPop.Descendants("Row");

                foreach (XElement xCalRow in xCalVal)
                {
                    string sPLinkBased = "";
                    string sRefPlinkBased = "";
                    string[] sTokenCol = { "" };
                    decimal dTotalCount = 0;
                    decimal dTotalbrkUpCount = 0;
                    string sRefTYpe = "";
                    sPLinkBased = xCalRow.Attribute("PlinkBased").Value;
                    sRefPlinkBased = xCalRow.Attribute("RefPlinkBased").Value;
                    // Columns holds names joined by '&'. For example, "A&B" gives two columns, and
                    // each is checked on its own.
                    sTokenCol = xCalRow.Attribute("Columns").Value.Split('&');
                    sRefTYpe = xCalRow.Attribute("type").Value;
                    if (sRefTYpe == "1")
                    {
                        foreach (string sT in sTokenCol)
                        {
                            string strForColTotal = sT;
                            // The total column and the summed column can differ in name. Totals
                            // read from the *_AMTOUTSTNONFUNDED column are compared with sums of
                            // the shorter column name on the PlinkBased rows. Every other column
                            // uses the same name on both sides.
                            if (sT == "FOREIGNEXCHANGECONTRACTS_AMTOUTSTNONFUNDED")
                            {
                                strForColTotal = "FOREIGNEXCHANGECONTRACTS";
                            }
                            else if (sT == "INTERESTRATEDERIVATIVES_AMTOUTSTNONFUNDED")
                            {
                                strForColTotal = "INTERESTRATEDERIVATIVES";
                            }
                            // A column is checked only when some row of the reference section has
                            // a non-blank value for it. If the total is blank everywhere, no error
                            // is raised even when the breakup rows add up to a non-zero amount.
                            // Rows of that section must carry the column attribute.
                            if (xRec.Where(dr => dr.Attribute("PreLnkBaseId").Value == sRefPlinkBased && dr.Attribute(sT).Value != "").Count() > 0)
                            {

                                // Only the first matching reference row supplies the total. Any
                                // later reference rows with a value for the column are ignored.
                                dTotalCount = Convert.ToDecimal(xRec.Where(dr => dr.Attribute("PreLnkBaseId").Value == sRefPlinkBased && dr.Attribute(sT).Value != "").Attributes(sT).FirstOrDefault().Value);
                                // Blank breakup values are left out of the sum. The explicit
                                // decimal conversion of an XAttribute parses with XML number
                                // rules, not the current culture. Example: a total of 100 against
                                // breakups of 40, 35 and a blank gives 75, which raises an error.
                                dTotalbrkUpCount = xRec.Where(x => x.Attribute("PreLnkBaseId").Value == sPLinkBased && x.Attribute(strForColTotal).Value != "").Sum(x => (decimal)x.Attribute(strForColTotal));
                                if (dTotalCount != dTotalbrkUpCount)
                                {
                                    iErrCount = iErrCount + 1;
                                    xmlRecordError.Root.Add(new XElement("Row",
                                            new XAttribute("ErrorNo", iErrCount.ToString()),
                                            new XAttribute("ColumnName", sT),
                                            new XAttribute("ReportedValue", dTotalCount),
                                            new XAttribute("Description", "Total value and column total doesnot match:-" + sT),
                                            new XAttribute("Sheet", Enum.GetName(typeof(SheetDetail), Convert.ToInt32(sPLinkBased)))
                                                 ));
                                    xmlRecordError.Save(ErrorFile);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Applies the CalculationValidate.xml rules whose PlinkBased equals this row's id to the
        /// single staging row, one branch per type code. Types 2 to 6 record errors. Types 8 and 9
        /// record warnings, which raise iWrnCount and leave iErrCount unchanged. Rules with any
        /// other type code are ignored here. Warnings go to the same error file as errors.
        /// </summary>
        public void FnValidateCalculationReference(XElement xStag, XDocument ObjXDocAutoPop, ref XDocument ObjXDocStaggingPop, ref XDocument ObjXDocFilMaster, ref XDocument xmlRecordError, ref int iErrCount, string ErrorFile, int FormId, ref int iWrnCount)
        {
            try
            {
                int iPid = Convert.ToInt32(xStag.Attribute("PreLnkBaseId").Value);
                // The rule file is loaded again on every call, which means once per staging row
                // that reaches the helpers.
                XDocument xmlCal = XDocument.Load(ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["XmlDataBasePath"] + FormId.ToString() + "\\CalculationValidate.xml");
                IEnumerable<XElement> xCalVal = xmlCal.Descendants("Row").Where(q => q.Attribute("PlinkBased").Value == iPid.ToString());
                IEnumerable<XElement> xRec = ObjXDocStaggingPop.Descendants("Row");
                foreach (XElement xCalRow in xCalVal)
                {
                    string sPLinkBased = "";
                    string[] sTokenCol = { "" };
                    string sTokenType = "";
                    decimal dSum = 0;
                    decimal dvalue = 0;
                    string CmpCol = "";
                    // Each selected rule row needs Columns, type and CompareColumn attributes.
                    // Depending on the type, CompareColumn holds a column name, a number, or two
                    // names joined by '&'.
                    sPLinkBased = xCalRow.Attribute("PlinkBased").Value;
                    sTokenCol = xCalRow.Attribute("Columns").Value.Split('&');
                    sTokenType = xCalRow.Attribute("type").Value;
                    CmpCol = xCalRow.Attribute("CompareColumn").Value;
                    // Type 2: the listed columns, with blanks counted as 0, must add up to the
                    // CompareColumn value, which also counts as 0 when blank. Example: Columns
                    // "A&B&C" holds 10, blank and 5, so the sum is 15, and a CompareColumn of 15
                    // passes.
                    if (sTokenType == "2")
                    {
                        string strErrorCol = "";
                        foreach (string scollname in sTokenCol)
                        {
                            // Builds the list of column names for the message, so "A&B" produces
                            // "|A|B".
                            strErrorCol = strErrorCol + "|" + scollname;
                            if (xStag.Attribute(scollname).Value != "")
                                dSum = dSum + Convert.ToDecimal(xStag.Attribute(scollname).Value);
                        }
                        if (xStag.Attribute(CmpCol).Value != "")
                            dvalue = Convert.ToDecimal(xStag.Attribute(CmpCol).Value);
                        if (dSum != dvalue)
                        {
                            iErrCount = iErrCount + 1;
                            xmlRecordError.Root.Add(new XElement("Row",
                                new XAttribute("ErrorNo", iErrCount.ToString()),
                                new XAttribute("ColumnName", CmpCol),
                                new XAttribute("ReportedValue", xStag.Attribute(CmpCol).Value),
                                new XAttribute("Description", "Values doesnot match with the calculation Sumation of. " + strErrorCol),
                                new XAttribute("Sheet", Enum.GetName(typeof(SheetDetail), iPid)))
                            );
                            xmlRecordError.Save(ErrorFile);

                        }

                    }
                    else if (sTokenType == "3")
                    {
                        if (xStag.Attribute(sTokenCol[0]).Value != "" && xStag.Attribute(sTokenCol[1]).Value != "")
                        {
                            dSum = Convert.ToDecimal(xStag.Attribute(sTokenCol[0]).Value);
                            dvalue = Convert.ToDecimal(xStag.Attribute(sTokenCol[1]).Value);
                            if (dSum > Convert.ToDecimal(CmpCol) && dvalue <= Convert.ToDecimal(CmpCol))
                            {
                                iErrCount = iErrCount + 1;
                                xmlRecordError.Root.Add(new XElement("Row",
                                    new XAttribute("ErrorNo", iErrCount.ToString()),
                                    new XAttribute("ColumnName", sTokenCol[1]),
                                    new XAttribute("ReportedValue", xStag.Attribute(sTokenCol[1]).Value),
                                    new XAttribute("Description", "if Value of " + sTokenCol[0] + " Is greater then 0 Then Value of " + sTokenCol[1] + " should be greater than 0"),
                                    new XAttribute("Sheet", Enum.GetName(typeof(SheetDetail), iPid)))
                                   );
                                xmlRecordError.Save(ErrorFile);
                            }

                        }
                    }
                    else if (sTokenType == "4")
                    {
                        // Type 4: CompareColumn names a column whose value must not fall below the
                        // smaller of the two listed columns. Only the two listed columns are
                        // tested for blank, so the compared column must hold a number. Example: 30
                        // and 50 with a compared value of 20 fail, and 30 passes.
                        if (xStag.Attribute(sTokenCol[0]).Value != "" && xStag.Attribute(sTokenCol[1]).Value != "")
                        {
                            dSum = Convert.ToDecimal(xStag.Attribute(sTokenCol[0]).Value);
                            dvalue = Convert.ToDecimal(xStag.Attribute(sTokenCol[1]).Value);
                            decimal dCurValue = Convert.ToDecimal(xStag.Attribute(CmpCol).Value);
                            if (dCurValue < Math.Min(dSum, dvalue))
                            {
                                iErrCount = iErrCount + 1;
                                xmlRecordError.Root.Add(new XElement("Row",
                                    new XAttribute("ErrorNo", iErrCount.ToString()),
                                    new XAttribute("ColumnName", CmpCol),
                                    new XAttribute("ReportedValue", xStag.Attribute(CmpCol).Value),
                                    new XAttribute("Description", "Value of " + CmpCol + " Should be greater then " + "  Min( " + sTokenCol[0] + " and " + sTokenCol[1] + ")"),
                                    new XAttribute("Sheet", Enum.GetName(typeof(SheetDetail), iPid)))
                                     );
                                xmlRecordError.Save(ErrorFile);
                            }

                        }
                    }
                    else if (sTokenType == "5")
                    {
                        // Type 5: CompareColumn is a numeric minimum for the first listed column,
                        // and a value equal to the minimum passes. For example, with a minimum of
                        // 1, a value of 0.5 fails. A blank column is skipped.
                        if (xStag.Attribute(sTokenCol[0]).Value != "")
                        {
                            dSum = Convert.ToDecimal(xStag.Attribute(sTokenCol[0]).Value);
                            if (dSum < Convert.ToDecimal(CmpCol))
                            {
                                iErrCount = iErrCount + 1;
                                xmlRecordError.Root.Add(new XElement("Row",
                                    new XAttribute("ErrorNo", iErrCount.ToString()),
                                    new XAttribute("ColumnName", sTokenCol[0]),
                                    new XAttribute("ReportedValue", dSum),
                                    new XAttribute("Description", "Value of " + sTokenCol[0] + " Should be greater then " + CmpCol + " ."),
                                    new XAttribute("Sheet", Enum.GetName(typeof(SheetDetail), iPid)))
                                     );
                                xmlRecordError.Save(ErrorFile);
                            }
                        }
                    }
                    else if (sTokenType == "6")
                    {
                        // Type 6: the first listed column must not exceed the CompareColumn value,
                        // and equal values pass. The Row's ColumnName is the compared column,
                        // while its ReportedValue is the first column's value.
                        if (xStag.Attribute(sTokenCol[0]).Value != "" && xStag.Attribute(CmpCol).Value != "")
                        {
                            dSum = Convert.ToDecimal(xStag.Attribute(sTokenCol[0]).Value);
                            dvalue = Convert.ToDecimal(xStag.Attribute(CmpCol).Value);
                            if (dSum > dvalue)
                            {
                                iErrCount = iErrCount + 1;
                                xmlRecordError.Root.Add(new XElement("Row",
                                    new XAttribute("ErrorNo", iErrCount.ToString()),
                                    new XAttribute("ColumnName", CmpCol),
                                    new XAttribute("ReportedValue", dSum),
                                    new XAttribute("Description", "Value of " + sTokenCol[0] + " Should be equal to or less then " + CmpCol + " ."),
                                    new XAttribute("Sheet", Enum.GetName(typeof(SheetDetail), iPid)))
                                     );
                                xmlRecordError.Save(ErrorFile);
                            }
                        }
                    }
                    else if (sTokenType == "8")
                    {
                        // Type 8 is a warning, not an error. It fires when the first column is
                        // more than twice the compared column: with 100 in the compared column,
                        // 201 warns and 200 does not. Both values must be non-blank.
                        if (xStag.Attribute(sTokenCol[0]).Value != "" && xStag.Attribute(CmpCol).Value != "")
                        {
                            dSum = Convert.ToDecimal(xStag.Attribute(sTokenCol[0]).Value);
                            dvalue = Convert.ToDecimal(xStag.Attribute(CmpCol).Value);
                            if (dSum > 2 * dvalue)
                            {
                                iWrnCount = iWrnCount + 1;
                                // Warning rows reuse the current error count as ErrorNo without
                                // raising it. A warning can therefore share a number with the
                                // error before it.
                                xmlRecordError.Root.Add(new XElement("Row",
                                    new XAttribute("ErrorNo", iErrCount.ToString()),
                                    new XAttribute("ColumnName", CmpCol),
                                    new XAttribute("ReportedValue", dSum),
                                    new XAttribute("Description", "Warning :-Value of " + sTokenCol[0] + "  is twice more than value of " + CmpCol + "."),
                                    new XAttribute("Sheet", Enum.GetName(typeof(SheetDetail), iPid)))
                                     );
                                xmlRecordError.Save(ErrorFile);
                            }
                        }
                    }
                    else if (sTokenType == "9")
                    {
                        // Type 9: CompareColumn holds two column names joined by '&'. The warning
                        // fires when the first listed column is more than twice the larger of the
                        // two. For example, with 50 and 80 the limit is 160, so 161 warns.
                        string[] arrCompararCol = CmpCol.Split('&');
                        decimal dCompareValue = 0;
                        if (xStag.Attribute(sTokenCol[0]).Value != "" && xStag.Attribute(arrCompararCol[0]).Value != "" && xStag.Attribute(arrCompararCol[1]).Value != "")
                        {
                            dSum = Convert.ToDecimal(xStag.Attribute(sTokenCol[0]).Value);
                            dvalue = Convert.ToDecimal(xStag.Attribute(arrCompararCol[0]).Value);
                            dCompareValue = Convert.ToDecimal(xStag.Attribute(arrCompararCol[1]).Value);
                            if (dSum > 2 * (Math.Max(dvalue, dCompareValue)))
                            {
                                iWrnCount = iWrnCount + 1;
                                xmlRecordError.Root.Add(new XElement("Row",
                                    new XAttribute("ErrorNo", iErrCount.ToString()),
                                    new XAttribute("ColumnName", CmpCol),
                                    new XAttribute("ReportedValue", dSum),
                                    new XAttribute("Description", "Warning :-Value of " + sTokenCol[0] + "  is twice more than value of Max of " + arrCompararCol[0] + "|" + arrCompararCol[1] + "."),
                                    new XAttribute("Sheet", Enum.GetName(typeof(SheetDetail), iPid)))
                                     );
                                xmlRecordError.Save(ErrorFile);
                            }
                        }
                    }
                    
                }


            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fills staging columns from the master file. Each AutoPopulated.xml rule names a staging
        /// key column, a master section and the master column to match. When the row's key value
        /// finds a master row, the listed target columns are overwritten with that master row's
        /// values and the staging document is saved. An unmatched key is recorded as an error.
        /// </summary>
        public void FnAutopopulateStagging(XElement xStag, XDocument ObjXDocAutoPop, ref XDocument ObjXDocStaggingPop, ref XDocument ObjXDocFilMaster, ref XDocument xmlRecordError, ref int iErrCount, string ErrorFile, int FormId)
        {
            // Every rule is tried on every row; rules are not filtered by the row's PreLnkBaseId.
            // Whether a rule applies is decided by the name test below.
            IEnumerable<XElement> xAutoRow = ObjXDocAutoPop.Descendants("Row");
            try
            {
                int iStagPID = Convert.ToInt32(xStag.Attribute("PreLnkBaseId").Value);
                foreach (XElement xPopRow in xAutoRow)
                {
                    // Each rule row needs FieldRefStaging, CompareMasterField, MasterName and
                    // PopulatedField attributes.
                    string sFieldRefStaging = xPopRow.Attribute("FieldRefStaging").Value;
                    string sCompareMasterField = xPopRow.Attribute("CompareMasterField").Value.ToString();
                    string sMasterName = xPopRow.Attribute("MasterName").Value;
                    // PopulatedField holds pairs separated by '|', each written as target staging
                    // column '&' master column. For example, "X&Y|Z&W" fills X from Y and Z from
                    // W.
                    string[] sTokenCol = xPopRow.Attribute("PopulatedField").Value.Split('|');
                    foreach (string sToken in sTokenCol)
                    {
                        // Each pair must contain '&'. A token without it leaves no second element,
                        // and reading sAutoPopRow[1] then throws.
                        string[] sAutoPopRow = sToken.Split('&');
                        string sValueRef = "";
                        string sNewValue = "";
                        string sTargetCol = sAutoPopRow[0];
                        string sNewCol = sAutoPopRow[1];
                        // Tests the row's serialized XML text for both names, not whether it has
                        // those attributes. Text found inside another attribute's name or value
                        // also counts.
                        if (xStag.ToString().Contains(sTargetCol) && xStag.ToString().Contains(sFieldRefStaging))
                        {

                            sValueRef = xStag.Attributes(sFieldRefStaging).FirstOrDefault().Value.ToString();
                            // A blank key value skips the lookup, so blank keys are neither filled
                            // nor reported.
                            if (sValueRef.Trim() != "")
                            {
                                // Finds every element named after the MasterName attribute
                                // anywhere in MasterFile.xml and takes all Row elements beneath
                                // them.
                                IEnumerable<XElement> xchildMaster = ObjXDocFilMaster.Descendants(sMasterName).Descendants("Row");
                                // This is an exact, case-sensitive comparison with the key value.
                                // Every master Row searched must have the CompareMasterField
                                // attribute.
                                IEnumerable<XElement> xMasterRow = xchildMaster.Where(q => q.Attribute(sCompareMasterField).Value == sValueRef);
                                // The unmatched-key error is inside the pair loop, so a rule with
                                // three pairs records the same unmatched key three times.
                                if (xMasterRow.Count()> 0)
                                {
                                    // When several master rows match, the first one in document
                                    // order supplies the value.
                                    sNewValue = xMasterRow.First().Attribute(sNewCol).Value.ToString();
                                    // Sets the attribute on the row object inside the staging
                                    // document the caller is enumerating, so later checks in this
                                    // run read the new value.
                                    xStag.Attribute(sTargetCol).Value = sNewValue;
                                    // Writes the whole staging document to disk after each filled
                                    // value. A row that fills several columns therefore causes
                                    // several saves.
                                    ObjXDocStaggingPop.Save(ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["XmlDataBasePath"].ToString() + "\\" + FormId.ToString() + "\\Staging.xml");
                                }
                                else
                                {
                                    iErrCount = iErrCount + 1;
                                    xmlRecordError.Root.Add(new XElement("Row",
                                        new XAttribute("ErrorNo", iErrCount.ToString()),
                                        new XAttribute("ColumnName", sFieldRefStaging),
                                        new XAttribute("ReportedValue", sValueRef),
                                        new XAttribute("Description", "Values of " + sFieldRefStaging + " Doesnot match with the master."),
                                        new XAttribute("Sheet", Enum.GetName(typeof(SheetDetail), iStagPID)))
                                    );
                                    xmlRecordError.Save(ErrorFile);
                                }
                            }

                        }

                    }




                }
            }
            catch (Exception ex)
            {
                throw ex;
            }


        }


        /// <summary>
        /// Runs the master-based rules for one staging row. StaggingValidateMaster.xml decides
        /// whether the row's id has rules at all, and StaggingValidateDetail.xml supplies the rules
        /// by ValidateType: B finds duplicates, C checks codes against the master, D checks
        /// dependent fields against the master, and E, F and G check fields that depend on one, two
        /// or three reference values.
        /// </summary>
        public void FnValidateFromMaster(XElement xStag, XDocument ObjXDocAutoPop, ref XDocument ObjXDocStaggingPop, ref XDocument ObjXDocFilMaster, ref XDocument xmlRecordError, ref int iErrCount, string ErrorFile, int FormId)
        {
            try
            {
                XDocument xmlCal = XDocument.Load(ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["XmlDataBasePath"] + FormId.ToString() + "\\StaggingValidateMaster.xml");
                int iStagPID = Convert.ToInt32(xStag.Attribute("PreLnkBaseId").Value);

                // Reads only Row elements directly under a Document root, not deeper descendants.
                // If the master file lists the same id twice, the detail rules run twice and their
                // errors are recorded twice.
                IEnumerable<XElement> xCalRec = xmlCal.Element("Document").Elements("Row").Where(q => q.Attribute("PlinkBased").Value == iStagPID.ToString()).Select(xRec => xRec);
                //Load the Calculation Detail where value of PreLinkBassId from the Staggin Form.
                foreach (XElement xcalValR in xCalRec)
                {
                    int iPID = Convert.ToInt32(xcalValR.Attribute("PlinkBased").Value);
                    // The detail file is loaded again for each matching master entry, which means
                    // once or more per staging row.
                    XDocument xmlCalDet = XDocument.Load(ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["XmlDataBasePath"] + FormId.ToString() + "\\StaggingValidateDetail.xml");
                    IEnumerable<XElement> xCalDRec = xmlCalDet.Element("Document").Elements("Row").Where(xRec => xRec.Attribute("PlinkBased").Value.ToUpper() == iPID.ToString());
                    foreach (XElement xCalDR in xCalDRec)
                    {
                        // Every detail rule row needs all six attributes, because they are read
                        // before the ValidateType test. Some types read further attributes as
                        // well.
                        string sPLinkBased = xCalDR.Attribute("PlinkBased").Value;
                        string sValidateType = xCalDR.Attribute("ValidateType").Value;
                        string sFieldRefStaging = xCalDR.Attribute("FieldRefStaging").Value;
                        string sCompareMasterField = xCalDR.Attribute("CompareMasterField").Value;
                        string sDependantField = xCalDR.Attribute("DependantField").Value;
                        string sMasterName = xCalDR.Attribute("MasterName").Value;

                        // Lists the staging rows that share this id. Only the duplicate check uses
                        // them.
                        IEnumerable<XElement> xRec = ObjXDocStaggingPop.Descendants("Row").Where(dr => dr.Attribute("PreLnkBaseId").Value == iPID.ToString());

                        #region"CHECK REPEATED ENTRIES"
                        // Type B: the row's value in the FieldRefStaging column must be unique
                        // among rows of the same id. Each duplicated row reports itself, so three
                        // rows sharing a value produce three errors. Blank values are compared
                        // too, so two rows left blank count as duplicates.
                        if (sValidateType.ToUpper() == "B")
                        {

                            foreach (XAttribute xa in xStag.Attributes())
                            {
                                // The column is found by case-insensitive name. The count below
                                // looks the attribute up by the exact name given in the rule.
                                if (xa.Name.ToString().ToUpper() == sFieldRefStaging.ToUpper())
                                {
                                    //Count the  Staggin Record for Same Field Ref
                                    int iDupCount = xRec.Where(dr => dr.Attribute(sFieldRefStaging).Value == xa.Value).Count();
                                    if (iDupCount > 1)
                                    {
                                        iErrCount = iErrCount + 1;
                                        xmlRecordError.Root.Add(new XElement("Row",
                                            new XAttribute("ErrorNo", iErrCount.ToString()),
                                            new XAttribute("ColumnName", sFieldRefStaging),
                                            new XAttribute("ReportedValue", xa.Value),
                                            new XAttribute("Description", "Duplicate Entries For:-" + sFieldRefStaging),
                                            new XAttribute("Sheet", Enum.GetName(typeof(SheetDetail), iPID)))
                                     );
                                        xmlRecordError.Save(ErrorFile);
                                    }

                                }
                            }
                        }
                        #endregion
                        #region"CHECK THE CODES FROM MASTER"
                        if (sValidateType.ToUpper() == "C")
                        {
                            // Collects the CompareMasterField values from every Row under the
                            // elements named by the MasterName attribute. A staging value passes
                            // if it equals any one of them.
                            IEnumerable<XAttribute> xMasterA = ObjXDocFilMaster.Descendants(sMasterName).Descendants("Row").Attributes(sCompareMasterField);
                            foreach (XAttribute xa in xStag.Attributes())
                            {
                                if (xa.Name.ToString().ToUpper() == sFieldRefStaging.ToUpper())
                                {
                                    if (xa.Value != "")
                                    {
                                        // Literal "&#xA;" text in master values is turned into a
                                        // newline before comparing, so master entries stored in
                                        // that form still match multi-line staging values. The
                                        // comparison is case-sensitive, and blank staging values
                                        // are not checked.
                                        if (xMasterA.Where(d => d.Value.Replace("&#xA;", "\n").Equals(xa.Value)).Count() < 1)
                                        {
                                            iErrCount = iErrCount + 1;
                                            xmlRecordError.Root.Add(new XElement("Row",
                                            new XAttribute("ErrorNo", iErrCount.ToString()),
                                            new XAttribute("ColumnName", sFieldRefStaging),
                                            new XAttribute("ReportedValue", xa.Value),
                                            new XAttribute("Description", "Code doesn't match with Master"),
                                            new XAttribute("Sheet", Enum.GetName(typeof(SheetDetail), iPID)))
                                     );
                                            xmlRecordError.Save(ErrorFile);

                                        }
                                    }
                                }
                            }

                        }


                        else if (sValidateType.ToUpper() == "D")
                        {
                            //Token Master Field Name|Stagging Field Name
                            string[] arrCol = sDependantField.Split('|');
                            // Type D: DependantField holds pairs separated by '|', each written as
                            // staging column '&' master column. The master row whose
                            // CompareMasterField equals the row's FieldRefStaging value must have,
                            // in its master column, exactly the value the row holds in the paired
                            // staging column.
                            IEnumerable<XElement> xMasterA = ObjXDocFilMaster.Descendants(sMasterName).Descendants("Row");
                            foreach (string scollname in arrCol)
                            {
                                string[] arrDependantField = scollname.Split('&');
                                string sCompareFieldMaster = arrDependantField[0];
                                string sFieldMaster = arrDependantField[1];
                                string sFieldMainStaggingval = xStag.Attribute(sFieldRefStaging).Value;
                                string sFielDependantdStaggingval = xStag.Attribute(sCompareFieldMaster).Value;
                                //Find Record in Master
                                IEnumerable<XElement> xMasterRow = xMasterA.Where(q => q.Attribute(sCompareMasterField).Value == sFieldMainStaggingval);
                                // When no master row matches the key, this rule records nothing.
                                if (xMasterRow.Count() > 0)
                                {
                                    // When several master rows share the key, only the first in
                                    // document order is compared.
                                    string sFieldMasterval = xMasterRow.First().Attribute(sFieldMaster).Value.ToString();
                                    if (sFielDependantdStaggingval != sFieldMasterval)
                                    {
                                        iErrCount = iErrCount + 1;
                                        xmlRecordError.Root.Add(new XElement("Row",
                                            new XAttribute("ErrorNo", iErrCount.ToString()),
                                            new XAttribute("ColumnName", sCompareFieldMaster),
                                            new XAttribute("ReportedValue", sFielDependantdStaggingval),
                                            new XAttribute("Description", "Field Value Of " + sFieldRefStaging + " Doesnt Match with Masters Field Values of " + sFieldMaster + ""),
                                            new XAttribute("Sheet", Enum.GetName(typeof(SheetDetail), iPID)))
                                                 );
                                        xmlRecordError.Save(ErrorFile);
                                    }
                                }

                            }
                        }
                        else if (sValidateType.ToUpper() == "E")
                        {
                            // Type E: when the FieldRefStaging value equals ValueMatch exactly,
                            // every DisabledCol column must be blank and every MantadatoryCol
                            // column must be filled. Both lists are separated by '|'. A blank
                            // reference value, or one that does not match, skips both checks.
                            string sValueMatch = xCalDR.Attribute("ValueMatch").Value;
                            string sColMantadatory = xCalDR.Attribute("MantadatoryCol").Value;
                            string sColDisabled = xCalDR.Attribute("DisabledCol").Value;
                            string svaluefrmXMl = xStag.Attribute(sFieldRefStaging).Value;
                            if (svaluefrmXMl != "")
                            {
                                    string[] arrayDisabledField = sColDisabled.Split('|');
                                    string[] arrayMandatoryField;
                                    foreach (string sF in arrayDisabledField)
                                    {
                                        if (svaluefrmXMl == sValueMatch)
                                        {
                                            if (xStag.Attribute(sF).Value != "")
                                            {
                                                iErrCount = iErrCount + 1;
                                                xmlRecordError.Root.Add(new XElement("Row",
                                                            new XAttribute("ErrorNo", iErrCount.ToString()),
                                                            new XAttribute("ColumnName", sF),
                                                            new XAttribute("ReportedValue", xStag.Attribute(sF).Value),
                                                            new XAttribute("Description", "Column " + sF + " Should be disabled. When " + sFieldRefStaging + " = " + sValueMatch),
                                                            new XAttribute("Sheet", Enum.GetName(typeof(SheetDetail), iPID)))
                                                               );

                                                xmlRecordError.Save(ErrorFile);
                                            }
                                        }
                                    }

                                    // Mandatory columns are checked after disabled ones, so for
                                    // one row the disabled-column errors always come before the
                                    // mandatory-column errors.
                                    arrayMandatoryField = sColMantadatory.Split('|');
                                    foreach (string sF in arrayMandatoryField)
                                    {
                                        if (svaluefrmXMl == sValueMatch)
                                        {
                                            if (xStag.Attribute(sF).Value == "")
                                            {
                                                iErrCount = iErrCount + 1;
                                                xmlRecordError.Root.Add(new XElement("Row",
                                                            new XAttribute("ErrorNo", iErrCount.ToString()),
                                                            new XAttribute("ColumnName", sF),
                                                            new XAttribute("ReportedValue", xStag.Attribute(sF).Value),
                                                            new XAttribute("Description", "Column " + sF + " is Mandatory. When " + sFieldRefStaging + " = " + sValueMatch),
                                                            new XAttribute("Sheet", Enum.GetName(typeof(SheetDetail), iPID)))
                                                               );
                                                xmlRecordError.Save(ErrorFile);
                                            }
                                        }
                                    }
                            }


                        }

                        else if (sValidateType.ToUpper() == "F")
                        {
                            string sValueMatchFNo = "";
                            string sValueMatchSNo = "";
                            string sNoFieldStaggingfNo = "";
                            string sNoFieldStaggingsNo = "";
                            // Type F: FieldRefStaging holds two staging column names and
                            // ValueMatch holds two values, each pair joined by '|'. Both
                            // referenced columns are always mandatory. When both equal their match
                            // values, the disabled and mandatory lists apply as in type E.
                            string sColMantadatory = xCalDR.Attribute("MantadatoryCol").Value;
                            string sColDisabled = xCalDR.Attribute("DisabledCol").Value;
                            string sNoValueFieldStaggingfNo, sNoValueFieldStaggingsNo;

                            // Without a '|', both names stay empty. The attribute lookups below
                            // then have no column name to look for.
                            if (sFieldRefStaging.Contains('|') == true)
                            {
                                string[] arrFieldRefStagingNo = sFieldRefStaging.Split('|');
                                sNoFieldStaggingfNo = arrFieldRefStagingNo[0];
                                sNoFieldStaggingsNo = arrFieldRefStagingNo[1];
                            }
                            string sValueMatch = xCalDR.Attribute("ValueMatch").Value;

                            if (sValueMatch.Contains('|') == true)
                            {
                                string[] arrValueMatch = sValueMatch.Split('|');
                                sValueMatchFNo = arrValueMatch[0];
                                sValueMatchSNo = arrValueMatch[1];
                            }

                            sNoValueFieldStaggingfNo = xStag.Attribute(sNoFieldStaggingfNo).Value;
                            sNoValueFieldStaggingsNo = xStag.Attribute(sNoFieldStaggingsNo).Value;
                            // This mandatory check does not depend on the match values. A row with
                            // either reference column blank is always reported, and is reported
                            // only once, with both names and both values joined by '|'.
                            if (sNoValueFieldStaggingfNo == "" || sNoValueFieldStaggingsNo == "")
                            {
                                iErrCount = iErrCount + 1;
                                xmlRecordError.Root.Add(new XElement("Row",
                                            new XAttribute("ErrorNo", iErrCount.ToString()),
                                            new XAttribute("ColumnName", sNoFieldStaggingfNo + "|" + sNoFieldStaggingsNo),
                                            new XAttribute("ReportedValue", sNoValueFieldStaggingfNo + "|" + sNoValueFieldStaggingsNo),
                                            new XAttribute("Description", "Column " + sNoFieldStaggingfNo + "|" + sNoFieldStaggingsNo + " Are Mandatory."),
                                            new XAttribute("Sheet", Enum.GetName(typeof(SheetDetail), iPID)))
                                                   );
                                xmlRecordError.Save(ErrorFile);
                            }
                            // Because a non-blank first value is required, blank reference values
                            // never trigger the disabled or mandatory lists, even when the match
                            // value itself is blank.
                            if (sNoValueFieldStaggingfNo != "")
                            {
                                if (sNoValueFieldStaggingfNo == sValueMatchFNo && sNoValueFieldStaggingsNo == sValueMatchSNo)
                                {
                                    string[] arrayDisabledField = sColDisabled.Split('|');
                                    foreach (string sF in arrayDisabledField)
                                    {
                                        if (xStag.Attribute(sF).Value != "")
                                        {
                                            iErrCount = iErrCount + 1;
                                            xmlRecordError.Root.Add(new XElement("Row",
                                                        new XAttribute("ErrorNo", iErrCount.ToString()),
                                                        new XAttribute("ColumnName", sF),
                                                        new XAttribute("ReportedValue", xStag.Attribute(sF).Value),
                                                        new XAttribute("Description", "Column " + sF + " Should be disabled.  When " + sNoFieldStaggingfNo + "|" + sNoFieldStaggingsNo + " = " + sValueMatchFNo + "|" + sValueMatchSNo),
                                                        new XAttribute("Sheet", Enum.GetName(typeof(SheetDetail), iPID)))
                                                           );
                                            xmlRecordError.Save(ErrorFile);
                                        }
                                    }
                                }
                            }
                            // Repeats the same condition for the mandatory pass, so
                            // mandatory-column errors follow all disabled-column errors for this
                            // rule.
                            if (sNoValueFieldStaggingfNo != "")
                            {
                                if (sNoValueFieldStaggingfNo == sValueMatchFNo && sNoValueFieldStaggingsNo == sValueMatchSNo)
                                {
                                    string[] arrayMandatoryField = sColMantadatory.Split('|');
                                    foreach (string sF in arrayMandatoryField)
                                    {
                                        if (xStag.Attribute(sF).Value == "")
                                        {
                                            iErrCount = iErrCount + 1;
                                            xmlRecordError.Root.Add(new XElement("Row",
                                                        new XAttribute("ErrorNo", iErrCount.ToString()),
                                                        new XAttribute("ColumnName", sF),
                                                        new XAttribute("ReportedValue", xStag.Attribute(sF).Value),
                                                        new XAttribute("Description", "Column " + sF + " Should be Mandatory.  When " + sNoFieldStaggingfNo + "|" + sNoFieldStaggingsNo + " = " + sValueMatchFNo + "|" + sValueMatchSNo),
                                                        new XAttribute("Sheet", Enum.GetName(typeof(SheetDetail), iPID)))
                                                           );

                                            xmlRecordError.Save(ErrorFile);
                                        }
                                    }
                                }
                            }

                        }
                        #endregion
                        else if (sValidateType.ToUpper() == "G")
                        {
                            //Here Validation  Reference field value, For Mandatory and Disable Fields.
                            string sValueMatchFNo = "";
                            // Type G works like type F with three reference columns and three
                            // match values, all separated by '|'. Unlike F, it has no check that
                            // the reference columns are filled. All three names and values must be
                            // present, because indexes 0 to 2 are read after splitting.
                            string sValueMatchSNo = "";
                            string sValueMatchTNo = "";
                            string sNoFieldStaggingfNo = "";
                            string sNoFieldStaggingsNo = "";
                            string sNoFieldStaggingtNo = "";
                            string sColMantadatory = xCalDR.Attribute("MantadatoryCol").Value;
                            string sColDisabled = xCalDR.Attribute("DisabledCol").Value;
                            string sNoValueFieldStaggingfNo, sNoValueFieldStaggingsNo, sNoValueFieldStaggingtNo;

                            if (sFieldRefStaging.Contains('|') == true)
                            {
                                string[] arrFieldRefStagingNo = sFieldRefStaging.Split('|');
                                sNoFieldStaggingfNo = arrFieldRefStagingNo[0];
                                sNoFieldStaggingsNo = arrFieldRefStagingNo[1];
                                sNoFieldStaggingtNo = arrFieldRefStagingNo[2];
                            }
                            string sValueMatch = xCalDR.Attribute("ValueMatch").Value;

                            if (sValueMatch.Contains('|') == true)
                            {
                                string[] arrValueMatch = sValueMatch.Split('|');
                                sValueMatchFNo = arrValueMatch[0];
                                sValueMatchSNo = arrValueMatch[1];
                                sValueMatchTNo = arrValueMatch[2];
                            }

                            sNoValueFieldStaggingfNo = xStag.Attribute(sNoFieldStaggingfNo).Value;
                            sNoValueFieldStaggingsNo = xStag.Attribute(sNoFieldStaggingsNo).Value;
                            sNoValueFieldStaggingtNo = xStag.Attribute(sNoFieldStaggingtNo).Value;
                            // Only the first reference value must be non-blank. The other two must
                            // equal their match values exactly, and a blank value can match a
                            // blank match value.
                            if (sNoValueFieldStaggingfNo != "")
                            {
                                if (sNoValueFieldStaggingfNo == sValueMatchFNo && sNoValueFieldStaggingsNo == sValueMatchSNo && sNoValueFieldStaggingtNo == sValueMatchTNo)
                                {
                                    string[] arrayDisabledField = sColDisabled.Split('|');
                                    foreach (string sF in arrayDisabledField)
                                    {
                                        if (xStag.Attribute(sF).Value != "")
                                        {
                                            iErrCount = iErrCount + 1;
                                            xmlRecordError.Root.Add(new XElement("Row",
                                                        new XAttribute("ErrorNo", iErrCount.ToString()),
                                                        new XAttribute("ColumnName", sF),
                                                        new XAttribute("ReportedValue", xStag.Attribute(sF).Value),
                                                        new XAttribute("Description", "Column " + sF + " Should be disabled.  When " + sNoFieldStaggingfNo + "|" + sNoFieldStaggingsNo + "|" + sNoFieldStaggingtNo + " = " + sValueMatchFNo + "|" + sValueMatchSNo + "|" + sValueMatchTNo),
                                                        new XAttribute("Sheet", Enum.GetName(typeof(SheetDetail), iPID)))
                                                           );

                                            xmlRecordError.Save(ErrorFile);
                                        }
                                    }
                                }
                            }
                            if (sNoValueFieldStaggingfNo != "")
                            {
                                // This second pass checks the mandatory list under the same
                                // three-value condition, after the disabled list.
                                if (sNoValueFieldStaggingfNo == sValueMatchFNo && sNoValueFieldStaggingsNo == sValueMatchSNo && sNoValueFieldStaggingtNo == sValueMatchTNo)
                                {
                                    string[] arrayMandatoryField = sColMantadatory.Split('|');
                                    foreach (string sF in arrayMandatoryField)
                                    {
                                        if (xStag.Attribute(sF).Value == "")
                                        {
                                            iErrCount = iErrCount + 1;
                                            xmlRecordError.Root.Add(new XElement("Row",
                                                        new XAttribute("ErrorNo", iErrCount.ToString()),
                                                        new XAttribute("ColumnName", sF),
                                                        new XAttribute("ReportedValue", xStag.Attribute(sF).Value),
                                                        new XAttribute("Description", "Column " + sF + " Should be Mandatory.When " + sNoFieldStaggingfNo + "|" + sNoFieldStaggingsNo + "|" + sNoFieldStaggingtNo + " = " + sValueMatchFNo + "|" + sValueMatchSNo + "|" + sValueMatchTNo),
                                                        new XAttribute("Sheet", Enum.GetName(typeof(SheetDetail), iPID)))
                                                           );
                                            xmlRecordError.Save(ErrorFile);
                                        }
                                    }
                                }
                            }

                        }
                    }


                }

            }
            catch (Exception ex)
            {
                throw ex;

            }
        }

        /// <summary>
        /// For each type "7" rule in CalculationValidate.xml, each listed column of every
        /// SectionBGroupWise row (id 14) must equal the sum of that column over the SectionB rows
        /// (id 4) that have the same GROUPPANNO. SectionB rows whose GROUPPANNO matches no group
        /// row are not checked here.
        /// </summary>
        public void FnValidateCalculationSectionBGrp(XDocument ObjXDocAutoPop, ref XDocument ObjXDocStaggingPop, ref XDocument ObjXDocFilMaster, ref XDocument xmlRecordError, ref int iErrCount, string ErrorFile, int FormId)
        {
            try
            {
                int PLinkBased = (int)SheetDetail.SectionB;
                int PLinkBasedGrp = (int)SheetDetail.SectionBGroupWise;
                int PLinkBasedGrpTotal = (int)SheetDetail.SectionBGroupWiseGrpTotal;
                decimal dsGrpTOT = 0, dTotCalV = 0;
                // The rule file is read again here, separately from the other total checks.
                XDocument xmlRecordCalculation = XDocument.Load(ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["XmlDataBasePath"] + FormId.ToString() + "\\CalculationValidate.xml");

                IEnumerable<XElement> xmlRow = xmlRecordCalculation.Descendants("Row").Where(q => q.Attribute("type").Value == "7");

                // The literals "14" and "4" match the SectionBGroupWise and SectionB values used
                // below. Rows of both ids must carry GROUPPANNO and each listed column.
                IEnumerable<XElement> xRec = ObjXDocStaggingPop.Descendants("Row").Where(x => x.Attribute("PreLnkBaseId").Value == "14" || x.Attribute("PreLnkBaseId").Value == "4");

                foreach (XElement xrRow in xmlRow)
                {
                    // Column names are trimmed before lookup, so "A & B" works. The error Row
                    // reports the name untrimmed.
                    string[] TokenCol = xrRow.Attribute("Columns").Value.ToString().Split('&');
                    foreach (string sCol in TokenCol)
                    {
                        foreach (XElement xrRow14 in xRec.Where(q => q.Attribute("PreLnkBaseId").Value == PLinkBasedGrp.ToString()))
                        {
                            string sGrpPanNo = xrRow14.Attribute("GROUPPANNO").Value;
                            // A blank group-wise value counts as 0, as blank section 4 values are
                            // skipped below.
                            dsGrpTOT = xrRow14.Attribute(sCol.Trim()).Value != "" ? Convert.ToDecimal(xrRow14.Attribute(sCol.Trim()).Value) : 0;
                            // Blank SectionB values are left out of the sum. Example: a group row
                            // for one GROUPPANNO holds 500, and its SectionB rows hold 200, 300
                            // and a blank, giving 500, which passes. If the group row holds 450,
                            // an error is recorded.
                            dTotCalV = xRec.Where(x => x.Attribute("PreLnkBaseId").Value == PLinkBased.ToString() && x.Attribute(sCol.Trim()).Value != "" && x.Attribute("GROUPPANNO").Value == sGrpPanNo).Sum(x => (decimal)x.Attribute(sCol.Trim()));
                            // This is an exact decimal comparison with no rounding, so a
                            // difference of 0.01 is reported.
                            if (dsGrpTOT != dTotCalV)
                            {
                                iErrCount = iErrCount + 1;
                                xmlRecordError.Root.Add(new XElement("Row",
                                    new XAttribute("ErrorNo", iErrCount.ToString()),
                                    new XAttribute("ColumnName", sCol),
                                    new XAttribute("ReportedValue", dsGrpTOT),
                                    new XAttribute("Description", "Total value of :-" + sGrpPanNo + " From " + Enum.GetName(typeof(SheetDetail), PLinkBasedGrp) + " Does not match with the summation of "),
                                    new XAttribute("Sheet", Enum.GetName(typeof(SheetDetail), PLinkBasedGrp)))
                            );
                                xmlRecordError.Save(ErrorFile);

                            }
                        }
                    }

                }
            }

            catch (Exception ex)
            {
                // Any failure goes to the caller. Errors already written stay in the error file.
                throw ex;
            }
        }
    }

}
