/*
 * Runs the external XbrlValidator.exe against an instance file and turns its Error.xml report into
 * a pass/fail result. The validator runs hidden with a configurable time limit and is killed if it
 * runs past it. The report is then read from the form's instance folder, and on failure it is
 * copied beside the instance under an XBRLError name.
 */
using System;
using System.Diagnostics;
using System.Configuration;
using System.Windows.Forms;
using System.Xml.Linq;

namespace LorriRio
{
    class ClsValidateInstance
    {

       
        /// <summary>
        /// Function to return the validation result to rendering form
        /// </summary>
        /// <param name="instancePath"></param>
        /// <param name="FormId"></param>
        /// <returns></returns>
        public bool FunPubValidateInstance(string instancePath, int FormId)
        {
            try
            {

                string exepath = Application.StartupPath + "\\XbrlValidator.exe";
                string confpath = ConfigurationSettings.AppSettings["RepositoryPath"] + "conf\\";
                string switches = "";
                // Convert.ToBoolean reads a missing setting as false, so schema checking stays on
                // unless the setting says "true".
                if (Convert.ToBoolean(ConfigurationSettings.AppSettings["isSchemaDisable"]))
                    switches = "-xbrl -rbi -schemaDisable -taxpath";
                else
                    switches = "-xbrl -rbi -taxpath";
                Process proc = new Process();
                // The instance path is quoted so a path with spaces stays one argument; the conf
                // folder follows -taxpath as its value.
                proc.StartInfo = new ProcessStartInfo(exepath, "\"" + instancePath + "\"" + " " + switches + " " + confpath);
                proc.StartInfo.UseShellExecute = false;
                proc.StartInfo.RedirectStandardOutput = false;
                proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                proc.StartInfo.CreateNoWindow = true;
                proc.Start();

                // Defaults to 10 minutes when the setting is missing or not an integer. Minutes
                // are converted to milliseconds, e.g. 10 gives 600000.
                int XValidatorTimeOut = 10;
                try
                {
                    XValidatorTimeOut = int.Parse(ConfigurationSettings.AppSettings["XValidatorTimeOutMinutes"]);
                }
                catch
                { }
                proc.WaitForExit((XValidatorTimeOut*60 )*1000);
                try
                {
                    // The kill can race with the process exiting on its own, so its errors are
                    // ignored.
                    if (!proc.HasExited)
                        proc.Kill();
                }
                catch
                { }
                proc.Close();
                string errorfilepath = ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["InstancePath"] + FormId.ToString() + "\\Error.xml";
                string destErrorFilename = ConfigurationSettings.AppSettings["RepositoryPath"] + ConfigurationSettings.AppSettings["InstancePath"] + FormId.ToString() + "\\" + System.IO.Path.GetFileName(instancePath).Replace("Instance", "XBRLError");

                // Read only after the process has ended; a missing Error.xml throws, and that
                // exception is passed on to the caller.
                XDocument Doc = XDocument.Load(errorfilepath);
                // Warnings fail validation just as errors do; only a report with both counts at
                // zero passes.
                if (int.Parse(Doc.Root.Element("ErrorCount").Value) == 0 && int.Parse(Doc.Root.Element("WarningCount").Value) == 0)
                {
                    return true;
                }
                else
                {
                    // E.g. "F_Instance.xml" yields "F_XBRLError.xml", overwriting any copy left by
                    // an earlier run.
                    System.IO.File.Copy(errorfilepath, destErrorFilename, true);
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


    }


    public class ClsValidationReturnStatus
    {
        public Boolean IsHasError { get; set; }
        public String StrErrorFileName { get; set; }
    }
    
}
