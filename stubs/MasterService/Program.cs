// Stand-in for the regulator's REST master service (RestAPIBaseURL), which cannot be had here.
// It answers the five master calls (NA, getNewGroupWithDate, getLeadBankDetails, getExternalMaster,
// getNewIndustryMaster, each "?input=CRILC") on 127.0.0.1 from the data file <call>.txt of its data
// folder, in the service's format: records split by "||", fields by "~" (PAN records:
// serial~borrower code~PAN~name; the others code~name, or only the rating), and "No Data Found"
// where the file is empty. Arguments: [port] [data folder]; the port defaults to the setting Port,
// the folder to data beside the program. It stops when its standard input gives a line or closes.
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace MasterService
{
    class Program
    {
        static void Main(string[] args)
        {
            string strPort = args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["Port"];
            string strDataPath = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + strPort + "/");
            listener.Start();
            new Thread(() => { while (true) FunPriAnswer(listener.GetContext(), strDataPath); }) { IsBackground = true }.Start();
            Console.WriteLine("Master service listening on http://127.0.0.1:" + strPort + "/");
            Console.ReadLine();
        }

        static void FunPriAnswer(HttpListenerContext context, string strDataPath)
        {
            string strFile = Path.Combine(strDataPath, context.Request.Url.AbsolutePath.Trim('/') + ".txt");
            string strBody = File.Exists(strFile) ? File.ReadAllText(strFile).Trim() : null;
            context.Response.StatusCode = strBody == null ? 404 : 200;
            byte[] bytes = Encoding.UTF8.GetBytes(strBody == null ? "Not Found" : strBody == "" ? "No Data Found" : strBody);
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
