/*
 * Fills an Excel template workbook with staged form data, saves it as a rendered copy, then shuts
 * down the Excel instance it started. Renderer loads the page records for a form id and opens that
 * form's RenderingTemp.xlsx. For each page record it switches on the record's id to pick a
 * worksheet, then writes values fetched from ClsStaging, either into fixed single cells by field
 * code or as one block of rows per table. Several page ids write to the same worksheet but to
 * different cells, so a later page adds to a sheet without overwriting an earlier one. The finally
 * block always closes the workbook without saving again, kills the Excel process found through the
 * application window, and releases the COM references, so a failure mid-render does not leave
 * Excel running.
 */
using System;
using System.Collections.Generic;
using WebiDEAL.Models;
using System.Configuration;
using Excel = Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Data;
using System.Windows.Forms;

namespace LorriRio
{
    /// <summary>
    /// Holds no state between calls; each Renderer call creates and tears down its own Excel
    /// application, so two renders never share a workbook.
    /// </summary>
    class ClsGALVOVELRendering
    {

        /// <summary>
        /// Win32 call that maps a window handle to the id of the process owning it; ExcelKiller
        /// uses it to find which Excel process belongs to this renderer's application object.
        /// </summary>
        [DllImport("user32.dll")]

        static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);


        /// <summary>
        /// Returns the bare output file name that the workbook was saved under, derived from
        /// OutFileName. Any exception is rethrown after the finally block has shut Excel down, so a
        /// caller gets either a saved file name or an exception.
        /// </summary>
        public String Renderer(int intFormId, string OutFileName)
        {
            // Each record's PropPubIntId selects one rendering section below, and ids without a
            // case are ignored. The loop walks this sequence in order, so that is the order in
            // which sheets are written.
            IEnumerable<ClsPreLnkBase> selectedForm = new ClsPreLnkBase().FunPubSelectByReturnId(intFormId);

            // Declared outside the try so finally can clean up whatever was created before a
            // failure; a null value means that step was never reached.
            Excel.ApplicationClass eObj = null;
            Excel.Workbook workbookObj = null;

            try
            {

                eObj = new Microsoft.Office.Interop.Excel.ApplicationClass();
                // The template is opened writable from RepositoryPath + BaseRenderer + form id,
                // e.g. form 42 reads "...42\RenderingTemp.xlsx"; output goes to another folder
                // through SaveAs, and the workbook is never saved back to this path.
                workbookObj = eObj.Workbooks.Open(ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["BaseRenderer"] + intFormId + "\\RenderingTemp.xlsx",
                                0, false, 5, "", "", true, Excel.XlPlatform.xlWindows, "\t", false, false, 0, true, null, null);

                Excel.Range Rng;
                foreach (ClsPreLnkBase objpge in selectedForm)
                {
                    // Reset for each page record; every case assigns the sheet it writes to.
                    Excel.Worksheet sheetObj = null;
                    switch (objpge.PropPubIntId)
                    {
                        case 1:
                            #region General Information Details

                            // Sheet names must match the template exactly; a missing name makes
                            // the indexer throw, which ends the whole render.
                            sheetObj = (Excel.Worksheet)workbookObj.Sheets["General Information"];
                            sheetObj.Activate();

                            // Each staging row carries a field code and a value; the switch places
                            // known codes in column B, rows 4 to 15, and unknown codes are skipped
                            // silently.
                            IEnumerable<ClsStaging> FormDetails = new ClsStaging().FunPubSelectByPreLnkBaseId(intFormId, objpge.PropPubIntId);

                            foreach (ClsStaging obj in FormDetails)
                            {
                                switch (obj.PropPubStrCode)
                                {
                                    // Codes are not in cell order: "5013" goes to B4 while "5001"
                                    // goes to B6. If a code appears twice, the later row's value
                                    // is the one left in the cell.
                                    case "5013":
                                        Rng = sheetObj.get_Range("B4", "B4");
                                        Rng.Value2 = obj.PropPubStrValue;
                                        break;
                                    case "5012":
                                        Rng = sheetObj.get_Range("B5", "B5");
                                        Rng.Value2 = obj.PropPubStrValue;
                                        break;
                                    case "5001":
                                        Rng = sheetObj.get_Range("B6", "B6");
                                        Rng.Value2 = obj.PropPubStrValue;
                                        break;
                                    case "5002":
                                        Rng = sheetObj.get_Range("B7", "B7");
                                        Rng.Value2 = obj.PropPubStrValue;
                                        break;
                                    case "5004":
                                        Rng = sheetObj.get_Range("B8", "B8");
                                        Rng.Value2 = obj.PropPubStrValue;
                                        break;
                                    case "5014":
                                        Rng = sheetObj.get_Range("B9", "B9");
                                        Rng.Value2 = obj.PropPubStrValue;
                                        break;
                                    case "5008":
                                        Rng = sheetObj.get_Range("B10", "B10");
                                        Rng.Value2 = obj.PropPubStrValue;
                                        break;
                                    case "5016":
                                        Rng = sheetObj.get_Range("B11", "B11");
                                        Rng.Value2 = obj.PropPubStrValue;
                                        break;
                                    case "5015":
                                        Rng = sheetObj.get_Range("B12", "B12");
                                        Rng.Value2 = obj.PropPubStrValue;
                                        break;
                                    case "5006":
                                        Rng = sheetObj.get_Range("B13", "B13");
                                        Rng.Value2 = obj.PropPubStrValue;
                                        break;
                                    case "5007":
                                        Rng = sheetObj.get_Range("B14", "B14");
                                        Rng.Value2 = obj.PropPubStrValue;
                                        break;
                                    case "5011":
                                        Rng = sheetObj.get_Range("B15", "B15");
                                        Rng.Value2 = obj.PropPubStrValue;
                                        break;
                                }

                            }
                            break;
                            #endregion
                        case 2:
                            #region Authorised Signatory Details

                            sheetObj = (Excel.Worksheet)workbookObj.Sheets["Authorised Signatory"];
                            sheetObj.Activate();
                            // Same code-to-cell scheme as the general sheet; here codes 6001 to
                            // 6005 fill B4 to B8 in order.
                            IEnumerable<ClsStaging> AuthorizedSignatoryDetails = new ClsStaging().FunPubSelectByPreLnkBaseId(intFormId, objpge.PropPubIntId);
                            foreach (ClsStaging obj in AuthorizedSignatoryDetails)
                            {
                                switch (obj.PropPubStrCode)
                                {
                                    case "6001":
                                        Rng = sheetObj.get_Range("B4", "B4");
                                        Rng.Value2 = obj.PropPubStrValue;
                                        break;
                                    case "6002":
                                        {
                                            Rng = sheetObj.get_Range("B5", "B5");
                                            Rng.Value2 = obj.PropPubStrValue;
                                            break;
                                        }
                                    case "6003":
                                        {
                                            Rng = sheetObj.get_Range("B6", "B6");
                                            Rng.Value2 = obj.PropPubStrValue;
                                            break;
                                        }
                                    case "6004":
                                        {
                                            Rng = sheetObj.get_Range("B7", "B7");
                                            Rng.Value2 = obj.PropPubStrValue;
                                            break;
                                        }
                                    case "6005":
                                        {
                                            Rng = sheetObj.get_Range("B8", "B8");
                                            Rng.Value2 = obj.PropPubStrValue;
                                            break;
                                        }

                                }

                            }

                            break;
                            #endregion
                        case 3:
                            #region Sec-2 WriteOff

                            sheetObj = (Excel.Worksheet)workbookObj.Sheets["Sec-2 WriteOff"];
                            sheetObj.Activate();
                            // Tabular section: the DataTable of staged columns is turned into a
                            // 2-D string array and written with one Value2 assignment, which costs
                            // one COM call instead of one per cell.
                            DataTable Section2 = new ClsStaging().FunPubSelectStagClmnByPreLnkBaseId(intFormId, objpge.PropPubIntId);

                            int Sec2RowCount = Section2.Rows.Count;
                            // Ten columns map to A..J: column 0 is a 1-based serial number and
                            // columns 1 to 9 take the first nine table columns. Extra table
                            // columns are dropped, and fewer than nine make the row indexer throw.
                            string[,] Section2Values = new string[Sec2RowCount, 10];
                            int i = 0;

                            // With zero rows nothing is written, which also avoids building an
                            // inverted range such as "A12:J11".
                            if (Sec2RowCount > 0)
                            {
                                foreach (DataRow Section2roow in Section2.Rows)
                                {
                                    Section2Values[i, 0] = (i + 1).ToString();
                                    Section2Values[i, 1] = Section2roow[0].ToString();

                                    Section2Values[i, 2] = Section2roow[1].ToString();

                                    Section2Values[i, 3] = Section2roow[2].ToString();

                                    Section2Values[i, 4] = Section2roow[3].ToString();

                                    Section2Values[i, 5] = Section2roow[4].ToString();

                                    Section2Values[i, 6] = Section2roow[5].ToString();

                                    Section2Values[i, 7] = Section2roow[6].ToString();

                                    Section2Values[i, 8] = Section2roow[7].ToString();
                                    Section2Values[i, 9] = Section2roow[8].ToString();

                                    ++i;
                                }
                                // The block starts at row 12, so n rows end at row n + 11; e.g. 3
                                // rows fill A12:J14, which matches the 3x10 array exactly.
                                Rng = sheetObj.get_Range("A12", "J" + (Sec2RowCount + 11));
                                Rng.Value2 = Section2Values;
                            }


                            break;
                            #endregion
                        case 4:
                            #region Sec-3_CurrAcc

                            sheetObj = (Excel.Worksheet)workbookObj.Sheets["Sec-3_CurrAcc"];
                            sheetObj.Activate();
                            DataTable Section3 = new ClsStaging().FunPubSelectStagClmnByPreLnkBaseId(intFormId, objpge.PropPubIntId);

                            int Sec3RowCount = Section3.Rows.Count;
                            // Six columns A..F: the serial number plus the first five table
                            // columns.
                            string[,] Section3Values = new string[Sec3RowCount, 6];
                            int j = 0;

                            if (Sec3RowCount > 0)
                            {
                                foreach (DataRow Section3roow in Section3.Rows)
                                {
                                    Section3Values[j, 0] = (j + 1).ToString();
                                    Section3Values[j, 1] = Section3roow[0].ToString();

                                    Section3Values[j, 2] = Section3roow[1].ToString();

                                    Section3Values[j, 3] = Section3roow[2].ToString();

                                    Section3Values[j, 4] = Section3roow[3].ToString();

                                    Section3Values[j, 5] = Section3roow[4].ToString();

                                    ++j;
                                }
                                // The block starts at row 29; e.g. 2 rows fill A29:F30.
                                Rng = sheetObj.get_Range("A29", "F" + (Sec3RowCount + 28));
                                Rng.Value2 = Section3Values;
                            }

                            break;
                            #endregion
                        case 5:
                            #region Sec-1 Exp_LargeBorr

                            sheetObj = (Excel.Worksheet)workbookObj.Sheets["Sec-1 Exp_LargeBorr"];
                            sheetObj.Activate();
                            DataTable Section1 = new ClsStaging().FunPubSelectStagClmnByPreLnkBaseId(intFormId, objpge.PropPubIntId);

                            int Sec1RowCount = Section1.Rows.Count;
                            // 66 columns span A..BN: column 0 holds the serial number and columns
                            // 1 to 65 take table columns in order.
                            string[,] Section1Values = new string[Sec1RowCount, 66];
                            int k = 0;

                            if (Sec1RowCount > 0)
                            {
                                foreach (DataRow Section1roow in Section1.Rows)
                                {
                                    Section1Values[k, 0] = (k + 1).ToString();
                                    // record is the target array column; it starts at 1 because
                                    // column 0 holds the serial number.
                                    int record = 1;
                                    foreach (var cell in Section1roow.ItemArray)
                                    {
                                        // Values for these two target columns are stored scaled by
                                        // 100, e.g. a staged "0.125" becomes "12.500". An empty
                                        // value leaves the cell null instead of reaching
                                        // Convert.ToDecimal, while non-numeric text throws and
                                        // aborts the render.
                                        if ((record == 54 || record == 58))
                                        {
                                            if (!String.IsNullOrEmpty(cell.ToString()))
                                            {
                                                Section1Values[k, record] = (Convert.ToDecimal(cell.ToString()) * 100).ToString();
                                            }
                                        }
                                        else
                                        {
                                            Section1Values[k, record] = cell.ToString();
                                        }
                                        // Stops after column 65, so a table with more columns
                                        // cannot index past the 66-wide array.
                                        if (record == 65)
                                        {
                                            break;
                                        }
                                        ++record;
                                    }
                                    ++k;
                                }
                                // Rows start at 22; e.g. 4 rows fill A22:BN25.
                                Rng = sheetObj.get_Range("A22", "BN" + (Sec1RowCount + 21));
                                Rng.Value2 = Section1Values;
                            }
                            break;
                            #endregion
                        case 6:
                            #region Sec-4 NonCo-op Borr

                            sheetObj = (Excel.Worksheet)workbookObj.Sheets["Sec-4 NonCo-op Borr"];
                            sheetObj.Activate();
                            DataTable Sec4 = new ClsStaging().FunPubSelectStagClmnByPreLnkBaseId(intFormId, objpge.PropPubIntId);
                            // Page id 11 is read as a companion table for this section; rows of
                            // the two tables are joined on their first column.
                            DataTable Sec4Common = new ClsStaging().FunPubSelectStagClmnByPreLnkBaseId(intFormId, 11);

                            // The output height comes from the companion table, so the block has
                            // as many rows as that table whatever the main table holds.
                            int Sec4RowCount = Sec4Common.Rows.Count;
                            string[,] Sec4Values = new string[Sec4RowCount, 8];
                            int l = 0;

                            if (Sec4RowCount > 0)
                            {
                                // For each main row, only the first matching companion row carries
                                // main columns 2 to 4; later matches repeat columns 0 and 1 but
                                // leave C..E empty.
                                bool isFirstRecord = false;
                                foreach (DataRow Sec4Roow in Sec4.Rows)
                                {
                                    isFirstRecord = true;
                                    // The nested scan pairs every main row with every companion
                                    // row that has the same key. For example, a main row keyed "A"
                                    // with two companion rows keyed "A" yields two output rows;
                                    // both carry companion columns 2 to 4 in F..H, and only the
                                    // first also carries main columns 2 to 4.
                                    foreach (DataRow Sec4commonRoow1 in Sec4Common.Rows)
                                    {
                                        if (Sec4Roow[0].ToString() == Sec4commonRoow1[0].ToString())
                                        {
                                            Sec4Values[l, 0] = Sec4Roow[0].ToString();
                                            Sec4Values[l, 1] = Sec4Roow[1].ToString();
                                            if (isFirstRecord)
                                            {
                                                Sec4Values[l, 2] = Sec4Roow[2].ToString();
                                                Sec4Values[l, 3] = Sec4Roow[3].ToString();
                                                Sec4Values[l, 4] = Sec4Roow[4].ToString();
                                                isFirstRecord = false;
                                            }
                                            Sec4Values[l, 5] = Sec4commonRoow1[2].ToString();
                                            Sec4Values[l, 6] = Sec4commonRoow1[3].ToString();
                                            Sec4Values[l, 7] = Sec4commonRoow1[4].ToString();
                                            ++l;
                                        }
                                    }
                                }
                                // Written from row 7; e.g. 3 companion rows fill A7:H9. Array rows
                                // that no match filled stay null and write empty cells.
                                Rng = sheetObj.get_Range("A7", "H" + (Sec4RowCount + 6));
                                Rng.Value2 = Sec4Values;
                            }

                            break;
                            #endregion
                        case 7:
                            #region Tot_ WriteOff

                            // Writes a single total into I10 of the sheet that case 3 fills from
                            // row 12, so the two sections never overlap.
                            sheetObj = (Excel.Worksheet)workbookObj.Sheets["Sec-2 WriteOff"];
                            sheetObj.Activate();
                            DataTable tbl7 = new ClsStaging().FunPubSelectStagClmnByPreLnkBaseId(intFormId, objpge.PropPubIntId);
                            int total7 = tbl7.Rows.Count;
                            if (total7 > 0)
                            {
                                Rng = sheetObj.get_Range("I10", "I10");
                                // Only the first column of the first row is used; any further rows
                                // are ignored.
                                Rng.Value2 = tbl7.Rows[0].ItemArray[0].ToString();
                            }
                            break;
                            #endregion
                        case 8:
                            #region TotalAmounts Sec-3_CurrAcc

                            sheetObj = (Excel.Worksheet)workbookObj.Sheets["Sec-3_CurrAcc"];
                            sheetObj.Activate();
                            DataTable tbl8 = new ClsStaging().FunPubSelectStagClmnByPreLnkBaseId(intFormId, objpge.PropPubIntId);
                            int total8 = tbl8.Rows.Count;
                            if (total8 > 0)
                            {
                                // Writes a single total into F27, just above the table that case 4
                                // writes from row 29.
                                Rng = sheetObj.get_Range("F27", "F27");
                                Rng.Value2 = tbl8.Rows[0].ItemArray[0].ToString();
                            }

                            break;
                            #endregion
                        case 9:
                            #region Tot_ Sec-1 Exp_LargeBorr

                            sheetObj = (Excel.Worksheet)workbookObj.Sheets["Sec-1 Exp_LargeBorr"];
                            sheetObj.Activate();
                            DataTable tbl9 = new ClsStaging().FunPubSelectStagClmnByPreLnkBaseId(intFormId, objpge.PropPubIntId);

                            int total9 = tbl9.Rows.Count;
                            // 40 columns span AA..BN. Unlike case 5 there is no serial column, so
                            // record starts at 0 and table column c maps to array column c.
                            string[,] Section9Values = new string[total9, 40];
                            int f = 0;
                            if (total9 > 0)
                            {
                                foreach (DataRow Section9roow in tbl9.Rows)
                                {
                                    int record = 0;
                                    foreach (var cell9 in Section9roow.ItemArray)
                                    {
                                        // Same scaling by 100 as in case 5 for these two columns;
                                        // empty values stay null.
                                        if ((record == 28 || record == 32))
                                        {
                                            if (!String.IsNullOrEmpty(cell9.ToString()))
                                            {
                                                Section9Values[f, record] = (Convert.ToDecimal(cell9.ToString()) * 100).ToString();
                                            }
                                        }
                                        else
                                        {
                                            Section9Values[f, record] = cell9.ToString();
                                        }
                                        // Stops after array column 39, the last of the 40.
                                        if (record == 39)
                                        {
                                            break;
                                        }
                                        ++record;
                                    }
                                    ++f;
                                }
                                // The block starts at AA20; e.g. 1 row fills AA20:BN20.
                                Rng = sheetObj.get_Range("AA20", "BN" + (total9 + 19));
                                Rng.Value2 = Section9Values;
                            }
                            break;
                            #endregion
                        case 10:
                            #region Write_OffAmount Adv AND Adv_SanctionedAmount

                            sheetObj = (Excel.Worksheet)workbookObj.Sheets["Sec-1 Exp_LargeBorr"];
                            sheetObj.Activate();
                            DataTable tbl10 = new ClsStaging().FunPubSelectStagClmnByPreLnkBaseId(intFormId, objpge.PropPubIntId);
                            int total10 = tbl10.Rows.Count;
                            if (total10 > 0)
                            {
                                // Two values from the first row go to G10 and G11. ItemArray
                                // entries are assigned as they are, so they keep their database
                                // types instead of being turned into strings like the other
                                // sections.
                                Rng = sheetObj.get_Range("G10", "G10");
                                Rng.Value2 = tbl10.Rows[0].ItemArray[0];
                                Rng = sheetObj.get_Range("G11", "G11");
                                Rng.Value2 = tbl10.Rows[0].ItemArray[1];
                            }
                            break;
                            #endregion
                    }
                }

                // The output name comes from the instance file name, e.g. "X_Instance.xml" becomes
                // "X_Render.xlsx"; a name without that text is used unchanged.
                string strOutFile = OutFileName.Replace("Instance.xml", "Render.xlsx");
                // Saved into the RepositoryPath + InstancePath + form id folder, which must
                // already exist. Arguments passed as Missing fall back to Excel's defaults.
                workbookObj.SaveAs(ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["InstancePath"] + intFormId + "\\" + strOutFile, System.Reflection.Missing.Value,
                            System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, Excel.XlSaveAsAccessMode.xlNoChange, System.Reflection.Missing.Value,
                            false, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);

                // Only the file name is returned, not the full path it was saved to.
                return strOutFile;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Close(false) discards unsaved changes. After a successful SaveAs the output file
                // is already on disk, and after a failure the template file is left unwritten.
                if (workbookObj != null)
                {
                    workbookObj.Close(false, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                    Marshal.ReleaseComObject(workbookObj);
                    workbookObj = null;
                }
                if (eObj != null)
                {
                    // The kill must run before ReleaseComObject, because ExcelKiller reads the
                    // window handle through the live application object.
                    ExcelKiller(eObj);
                }

                if (eObj != null)
                {
                    Marshal.ReleaseComObject(eObj);
                    eObj = null;
                }
                // Forces collection of the remaining runtime callable wrappers, such as the Range
                // and Worksheet objects that are never released explicitly, so their COM
                // references are dropped.
                GC.Collect();
            }
        }

        /// <summary>
        /// Ends the Excel process behind this application object. The main window handle is mapped
        /// to its process id, and only the Excel process with that id is killed, so other Excel
        /// instances keep running.
        /// </summary>
        private void ExcelKiller(Excel.ApplicationClass eobj)
        {
            // Hwnd comes back as an int and is cast to IntPtr for the Win32 call.
            int lngHwnd = eobj.Application.Hwnd;

            uint id;
            GetWindowThreadProcessId((System.IntPtr)lngHwnd, out id);
            // GetProcessesByName matches process names without the ".exe" extension.
            Process[] procArr = Process.GetProcessesByName("Excel");
            foreach (Process proc in procArr)
                if (proc.Id == id)
                    proc.Kill();
        }

    }
}
