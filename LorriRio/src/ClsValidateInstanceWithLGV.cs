/*
 * Validates an XBRL instance for one form by running external programs and turning their CSV
 * output into a pass/fail status with an optional error zip. FunPubValidateInstance works inside
 * the form's folder, found under the RepositoryPath and InstancePath settings. It deletes four CSV
 * outputs left from earlier runs and finds the schema folder with FunPubFilePath. It then starts
 * the program named by XbrlValidatorExePathCSV once and the one named by XbrlValidatorExePathHTML
 * twice, each time waiting up to a configured timeout and killing it if it is still running.
 * FunPubErrorToHTML reads the CSVs and zips a report folder when errors are found. Both public
 * entry points call FunPriCheckFormFolder first, so a FormId that escapes the instance folder
 * throws before any file is touched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Configuration;
using System.IO.Compression;

namespace LorriRio
{
	/// <summary>
	/// Holds no fields; every path is rebuilt from the application settings on each call.
	/// </summary>
	public class ClsValidateInstanceWithLGV
    {
        /// <summary>
        /// The xsdFileName is searched for under the XBRLValidatorConf folder, and the folder that
        /// holds it becomes the -u argument; the isSchemaEnabled and IsFormulaEnabled flags are
        /// passed on to FunPubErrorToHTML.
        /// </summary>
        public ClsValidationReturnStatus FunPubValidateInstance(string instancePath, string FormId, bool isSchemaEnabled, bool IsFormulaEnabled, string xsdFileName)
        {
            try
            {
                // Runs before any delete, so a FormId such as "..\\other" throws ArgumentException
                // with nothing removed.
                FunPriCheckFormFolder(FormId);

                // Stale outputs are deleted first because FunPubErrorToHTML counts any line in
                // these files as an error, so a file left by an earlier run would fail this one.
                string ctrloutput = ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["InstancePath"] + FormId + "\\" +   "schema.csv";

                if (File.Exists(ctrloutput))
                   File.Delete(ctrloutput);

                string valoutput = ConfigurationSettings.AppSettings["RepositoryPath"] +ConfigurationSettings.AppSettings["InstancePath"] + FormId + "\\" + "XBRL.csv";
                if (File.Exists(valoutput))
                    File.Delete(valoutput);

                string calcoutput = ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["InstancePath"] + FormId + "\\" + "FORMULA.csv";
                if (File.Exists(calcoutput))
                    File.Delete(calcoutput);

                string formoutput = ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["InstancePath"] + FormId + "\\" + "FORMULAout.csv";
                if (File.Exists(formoutput))
                    File.Delete(formoutput);

                string xbrlvalidatorconf = ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["XBRLValidatorConf"];
                string xbrlSchemaloc = string.Empty;
                // If no file matches, xbrlSchemaloc stays empty and the -u argument becomes an
                // empty quoted string.
                FunPubFilePath(xbrlvalidatorconf, ref xbrlSchemaloc, xsdFileName);

                string xbrlvalidatorexeoutputpath = ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["InstancePath"] + FormId;

                // Process.Start under Mono finds no program by a path with backslashes.
                string xbrlvalidatorexelocationcsv = (ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["XbrlValidatorExePathCSV"]).Replace('\\', Path.DirectorySeparatorChar);

                string xbrlvalidatorexelocationHtml = (ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["XbrlValidatorExePathHTML"]).Replace('\\', Path.DirectorySeparatorChar);

                // The -sp value adds "formula" only when IsFormulaEnabled is set; the else branch
                // sets the same default again.
                string formulaexeargument = "XBRL";
                if (IsFormulaEnabled)
                {
                    formulaexeargument = "XBRL,formula";
                }
                else
                {
                    formulaexeargument = "XBRL";
                }

                // One Process object serves all three runs: StartInfo is changed and Start is
                // called again after each run has exited or been killed.
                System.Diagnostics.Process validatorprocess = new System.Diagnostics.Process();

                    validatorprocess.StartInfo.FileName = xbrlvalidatorexelocationcsv;
                    // Quotes inside instancePath are stripped before it is wrapped in quotes
                    // again, the schema folder gets forward slashes, and a trailing backslash is
                    // trimmed from the output folder.
                    validatorprocess.StartInfo.Arguments = "\"" + instancePath.Replace("\"", "") + "\"" + " -sp " + formulaexeargument + " -u " + "\"" + xbrlSchemaloc.Replace("\\", "/") + "\"" + " -o " + "\"" + xbrlvalidatorexeoutputpath.TrimEnd('\\') + "\"" + " -x";
                    validatorprocess.StartInfo.UseShellExecute = false;
                    validatorprocess.StartInfo.RedirectStandardOutput = false;
                    validatorprocess.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                    validatorprocess.StartInfo.CreateNoWindow = true;
                    validatorprocess.Start();

                    // Ten minutes is kept when the setting is missing or not an integer, since
                    // int.Parse throws on null or bad text and the empty catch swallows it; a
                    // setting of "3" waits 3*60*1000 = 180000 ms, and the int product stays in
                    // range only up to 35791 minutes.
                    int timeoutminutes = 10;

                    try
                    {

                        timeoutminutes = int.Parse(ConfigurationSettings.AppSettings["XValidatorTimeOutMinutes"]);

                    }
                    catch
                    {
                    }


                    // The false return on timeout is ignored; the HasExited check below decides
                    // whether to kill.
                    validatorprocess.WaitForExit(timeoutminutes * 60 * 1000);

                    try
                    {
                        // Kill can throw if the program exits between the check and the call, and
                        // the empty catch ignores that.
                        if (!validatorprocess.HasExited)
                            validatorprocess.Kill();

                    }
                    catch
                    {
                    }

                    string schemaerrorCSV = ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["InstancePath"] + FormId + "\\" + "schema.csv";
                    string xbrlErrorCSV = ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["InstancePath"]  + FormId + "\\" + "XBRL.csv";
                    string formulaErrorCSV = ConfigurationSettings.AppSettings["RepositoryPath"]  + ConfigurationSettings.AppSettings["InstancePath"] + FormId + "\\" + "FORMULA.csv";
                    string formulaoutErrorCSV = ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["InstancePath"]  + FormId + "\\" + "FORMULAout.csv";

                    // The three paths go as one comma-joined, quoted argument, in the same order
                    // as the label list "XBRL,schema,Formula" that follows.
                    string varCSVToSplitArgument = xbrlErrorCSV + "," + schemaerrorCSV + "," + formulaErrorCSV;

                    validatorprocess.StartInfo.FileName = xbrlvalidatorexelocationHtml;
                    validatorprocess.StartInfo.Arguments = " sp " + "\"" + varCSVToSplitArgument + "\"" + " " + "\"XBRL,schema,Formula\"" + " ##";
                    validatorprocess.Start();

                    try
                    {

                        // The setting is re-read before each wait, with the same ten-minute
                        // fallback.
                        timeoutminutes = int.Parse(ConfigurationSettings.AppSettings["XValidatorTimeOutMinutes"]);

                    }
                    catch
                    {
                    }

                    validatorprocess.WaitForExit(timeoutminutes * 60 * 1000);

                    try
                    {
                        if (!validatorprocess.HasExited)
                            validatorprocess.Kill();

                    }
                    catch
                    {
                    }

                    validatorprocess.StartInfo.FileName = xbrlvalidatorexelocationHtml;
                    // This "fr" run works on FORMULAout.csv; FunPubErrorToHTML keeps only the
                    // lines of that file that contain "##FALSE".
                    validatorprocess.StartInfo.Arguments = " fr " + "\"" + formulaoutErrorCSV + "\"" + " ## " + "FALSE";
                    validatorprocess.Start();


                    try
                    {

                        timeoutminutes = int.Parse(ConfigurationSettings.AppSettings["XValidatorTimeOutMinutes"]);

                    }
                    catch
                    {
                    }

                    validatorprocess.WaitForExit(timeoutminutes * 60 * 1000);

                    try
                    {
                        if (!validatorprocess.HasExited)
                            validatorprocess.Kill();

                    }
                    catch
                    {
                    }
                    // Close releases the Process object's resources after the last run and does
                    // not stop any program.
                    validatorprocess.Close();


                    // These four paths are the same ones deleted at the start, so only files
                    // written during this call are read.
                    return FunPubErrorToHTML(instancePath, xbrlErrorCSV, schemaerrorCSV, formulaErrorCSV, formulaoutErrorCSV, FormId, isSchemaEnabled, IsFormulaEnabled);


            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Resolves the instance folder and the form folder to full paths and throws unless the
        /// form path starts with the base, ignoring case; an empty base resolves to the current
        /// directory.
        /// </summary>
        private static void FunPriCheckFormFolder(string FormId)
        {
            string basePath = ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["InstancePath"];
            string baseFull = Path.GetFullPath(basePath.Length == 0 ? "." + Path.DirectorySeparatorChar : basePath);
            string formFull = Path.GetFullPath(basePath + FormId + "\\");
            if (!formFull.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("FormId resolves outside the instance folder.", "FormId");
        }

        public ClsValidationReturnStatus FunPubErrorToHTML(string instancePath, string XRBLErrorCSV, string SchemaErrorCSV, string FormulaErrorCSV, string FormulaOutErrorCSV, string FormId, bool isSchemaEnabled, bool IsFormulaEnabled)
        {
            // Checked again because this method is public and can be called without
            // FunPubValidateInstance.
            FunPriCheckFormFolder(FormId);

            ClsValidationReturnStatus retstatus = new ClsValidationReturnStatus();
            List<string> errorSchemaList = new List<string>();
            List<string> errorXBRLList = new List<string>();
            List<string> errorFormulaList = new List<string>();
            List<string> errorFormulaOutList = new List<string>();

            if (File.Exists(SchemaErrorCSV))
            {
                // Every line of the schema and XBRL files counts, including blank or header
                // lines.
                using (StreamReader streamreader_errorCSVSch = new StreamReader(File.OpenRead(SchemaErrorCSV)))
                {
                    string errorstatusschema = string.Empty;
                    while (!streamreader_errorCSVSch.EndOfStream)
                    {
                        errorstatusschema = streamreader_errorCSVSch.ReadLine();
                        errorSchemaList.Add(errorstatusschema);
                    }
                }
            }

            if (File.Exists(XRBLErrorCSV))
            {
                using (StreamReader streamreader_errorCSV = new StreamReader(File.OpenRead(XRBLErrorCSV)))
                {
                    string errorstatus = string.Empty;
                    while (!streamreader_errorCSV.EndOfStream)
                    {
                        errorstatus = streamreader_errorCSV.ReadLine();
                        errorXBRLList.Add(errorstatus);
                    }
                }
            }

            // Like the schema and XBRL files, every line of the formula file is kept, whatever its
            // content.
            if (File.Exists(FormulaErrorCSV))
            {
                using (StreamReader streamreader_Formula = new StreamReader(File.OpenRead(FormulaErrorCSV)))
                {
                    string errorstatusFormula = string.Empty;
                    while (!streamreader_Formula.EndOfStream)
                    {
                        errorstatusFormula = streamreader_Formula.ReadLine();
                        errorFormulaList.Add(errorstatusFormula);
                    }
                }
            }

            if (File.Exists(FormulaOutErrorCSV))
            {
                using (StreamReader streamreader_FormulaOut = new StreamReader(File.OpenRead(FormulaOutErrorCSV)))
                {
                    string errorstatusFormulaout = string.Empty;
                    while (!streamreader_FormulaOut.EndOfStream)
                    {
                        errorstatusFormulaout = streamreader_FormulaOut.ReadLine();
                        // Contains is an ordinal, case-sensitive match, so "##false" is not
                        // counted.
                        if (errorstatusFormulaout.Contains("##FALSE"))
                            errorFormulaOutList.Add(errorstatusFormulaout);
                    }
                }
            }


            // This branch runs first and returns on error, so the formula branch is then skipped.
            // With schema checking off, lines in the schema, XBRL and formula files are ignored
            // even if present.
            if (isSchemaEnabled == true)
            {
                if ((errorSchemaList.Count > 0 || errorXBRLList.Count > 0) || errorFormulaList.Count > 0)
                {
                    string specdirpath = ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["InstancePath"] + FormId + "\\" + "SPECIFICATION";
                    string specZippath = ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["InstancePath"] + FormId + "\\ValidationError.zip";

                    // The old zip is removed because ZipFile.CreateFromDirectory throws if the
                    // target file already exists; File.Delete does nothing when the file is
                    // absent.
                    if(Directory.Exists(Path.GetDirectoryName(specZippath)))
                    {
                        File.Delete(specZippath);
                    }
                    // Throws if the SPECIFICATION folder does not exist.
                    ZipFile.CreateFromDirectory(specdirpath, specZippath);



                    retstatus.IsHasError = true;
                    // Only the file name is returned; it lies in the form folder under the
                    // instance path.
                    retstatus.StrErrorFileName = "ValidationError.zip";
                    return retstatus;
                }
            }

            if (IsFormulaEnabled == true)
            {
                if (errorFormulaOutList.Count > 0)
                {
                    // Same steps as the schema branch, but the FORMULA folder is zipped under the
                    // same zip name.
                    string formuladirpath = ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["InstancePath"] + FormId + "\\" + "FORMULA";
                    string formulaZippath = ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["InstancePath"] + FormId + "\\ValidationError.zip";

                    if (Directory.Exists(Path.GetDirectoryName(formulaZippath)))
                    {
                        File.Delete(formulaZippath);
                    }
                    ZipFile.CreateFromDirectory(formuladirpath, formulaZippath);

                    retstatus.IsHasError = true;
                    retstatus.StrErrorFileName = "ValidationError.zip";
                    return retstatus;
                }
            }
            // Reached when neither enabled check found errors, including when both flags are
            // false.
            retstatus.IsHasError = false;
            retstatus.StrErrorFileName = "";
            return retstatus;

        }

        /// <summary>
        /// Walks sDir depth-first. In each folder it takes the first file whose name ends with a
        /// separator plus StrFileName, so "myx.xsd" does not match "x.xsd". It then recurses into
        /// subfolders, which can overwrite StrPath, so the last match found wins. The result keeps
        /// its trailing separator: "/conf/a/x.xsd" gives "/conf/a/".
        /// </summary>
        public void FunPubFilePath(string sDir, ref string StrPath, string StrFileName)
        {
                foreach (string d in Directory.GetFiles(sDir))
                {
                    if (d.EndsWith("\\" + StrFileName) || d.EndsWith("/" + StrFileName))
                    {
                        StrPath = d.Substring(0, d.Length - StrFileName.Length);
                        break;
                    }
                }

                // Subfolders are searched even after a match in this folder, which lets a deeper
                // match replace it.
                foreach (string d in Directory.GetDirectories(sDir))
                {
                    FunPubFilePath(d, ref StrPath, StrFileName);
                }
        }
    }
}
