/*
 * Runs the master download end to end against MasterService.exe, started as a child process on the
 * port of RestAPIBaseURL. It fetches the five masters, then prints each MySQL table's row count
 * and whether each text file was written. It shows the web service proxy's URL and the
 * process-wide security protocol. Last, it rebuilds the PanMaster rows of the master XML file from
 * PANMaster.txt and prints their count. The finally block closes the server's standard input and
 * waits for the server to exit.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using MySql.Data.MySqlClient;
using RBIXMLMasters.RBIWeb;

namespace RBIXMLMasters.Example
{
    /// <summary>
    /// The short example of RBIXMLMasters: starts the stand-in master service, fetches the five masters into
    /// their text files and tables, makes the web service proxy and replaces the PanMaster rows of the master XML file.
    /// </summary>
    class Program
    {
        static void Main()
        {
            string strRepositoryPath = ConfigurationManager.AppSettings["RepositoryPath"];
            string strXmlPath = ConfigurationManager.AppSettings["MasterXMLURL"];
            // The port number is the only argument; e.g. a base URL on port 5000 passes "5000".
            // Standard input is redirected so that the finally block can close it.
            Process server = Process.Start(new ProcessStartInfo(AppDomain.CurrentDomain.BaseDirectory + "MasterService.exe", new Uri(ConfigurationManager.AppSettings["RestAPIBaseURL"]).Port.ToString()) { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
            // ReadLine blocks until the server prints its first line, so no request is made before
            // then.
            Console.WriteLine(server.StandardOutput.ReadLine());
            try
            {
                MasterDetails objMasters = new MasterDetails();
                objMasters.GetPANMasters();
                objMasters.GetGroupMasters();
                objMasters.GetLeadBankMasters();
                objMasters.GetExternalRatingMasters();
                objMasters.GetIndustryMasters();

                using (MySqlConnection cn = new MySqlConnection(ConfigurationManager.AppSettings["MySqlConnStr"]))
                {
                    cn.Open();
                    // ExecuteScalar returns the COUNT value, printed as e.g. "panmaster: 42 rows".
                    foreach (string strTable in new[] { "panmaster", "groupmaster", "leadbankmaster", "externalratmaster", "industrydetailmaster" })
                        Console.WriteLine(strTable + ": " + new MySqlCommand("SELECT COUNT(*) FROM " + strTable, cn).ExecuteScalar() + " rows");
                }
                foreach (string strName in new[] { "PAN", "Group", "LeadBank", "ExternalRating", "Industry" })
                    Console.WriteLine(strName + "Master.txt: " + (File.Exists(Path.Combine(strRepositoryPath, strName + "Master.txt")) ? "written" : "missing"));

                versionChecker objService = MasterDetails.GetWebServiceInstance();
                Console.WriteLine("Web service: " + objService.Url + ", protocol " + ServicePointManager.SecurityProtocol);

                // Each line is split on ';' into code and name; a line without ';' throws
                // IndexOutOfRangeException at a[1], and any fields after the second are ignored.
                List<CommonAttributes> lstPans = File.ReadAllLines(Path.Combine(strRepositoryPath, "PANMaster.txt")).Select(l => l.Split(';')).Select(a => new CommonAttributes { Code = a[0], Name = a[1] }).ToList();
                AddRemoveXMLElements objXml = new AddRemoveXMLElements();
                // Both calls take the node as an int, hence the cast of the enum value.
                objXml.RemoveElements((int)AddRemoveXMLElements.MasterNodes.PanMaster);
                objXml.AddElements(lstPans, (int)AddRemoveXMLElements.MasterNodes.PanMaster);
                // The file is loaded again here, so the count shows what is on disk after the two
                // calls above.
                Console.WriteLine("PanMaster rows in " + strXmlPath + ": " + XDocument.Load(strXmlPath).Root.Element("PanMaster").Elements("Row").Count());
            }
            finally
            {
                // This runs also when a step above threw; WaitForExit blocks until the server
                // process has ended.
                server.StandardInput.Close();
                server.WaitForExit();
            }
        }
    }
}
