/*
 * Fetches each master list from a REST service, writes it to a text file and bulk-loads that file
 * into its MySQL table. Every Get…Masters method takes the same path. It calls
 * RestAPICalls.RBIRestCall with RestAPIBaseURL plus an endpoint and blocks on the result, then
 * rejects empty or "no data" replies. It splits records on "||" and fields on "~", writes
 * Code;Name lines or bare ratings to a fixed file under RepositoryPath, and passes that file to
 * DataLayer.UploadMasters. GetWebServiceInstance separately prepares a versionChecker client with
 * protocol, proxy and certificate settings. AddRemoveNodes refreshes one section of the master XML
 * file.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using RBIXMLMasters.RBIWeb;

namespace RBIXMLMasters
{
    /// <summary>
    /// This class is used to work with master data.
    /// Here we can manage masters details like addition/deletion or manipulation with the help of files and method related to Rest API call.
    /// </summary>
    public class MasterDetails
    {
        #region Constructor

        /// <summary>
        /// These values equal the AddRemoveXMLElements.MasterNodes numbers, so they can be passed
        /// as MstType.
        /// </summary>
        public int mPAN { get; set; }
        public int mGroup { get; set; }
        public int mLeadBank { get; set; }
        public int mExternalRating { get; set; }

        public MasterDetails()
        {
            #region Intializing the masters states

            mPAN = 1;
            mGroup = 2;
            mLeadBank = 3;
            mExternalRating = 4;

            #endregion
        }
        #endregion

        #region Methods

        #region Security Certificate

        /// <summary>
        /// Used to set the security protocol and certificate validation for the web service.
        /// Also we can pass proxy credentials here.
        /// </summary>
        /// <returns></returns>
        public static versionChecker GetWebServiceInstance()
        {
            versionChecker ws = new versionChecker();
            // A SecurityCertificate value of "1" picks TLS and "2" picks SSL3; any other value
            // leaves the protocol setting unchanged, and a missing key throws on ToString.
            string strCertificates = ConfigurationManager.AppSettings["SecurityCertificate"].ToString();
            if (strCertificates == "1") //TLS
            {
                // ServicePointManager settings apply to every later connection in the process, not
                // only to this client.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls;
            }
            else if (strCertificates == "2") //SSL3
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }
            // GetProxySettings returns null when Proxy.xml cannot be read, and then no proxy is
            // set.
            ProxySettings ps = ProxySettings.GetProxySettings();
            if (ps != null)
            {
                if (ps.UseProxy == true)
                {
                    // The proxy address is server:port, so server "px" and port 8080 give
                    // "px:8080"; true bypasses the proxy for local addresses.
                    WebProxy wp = new WebProxy(ps.server + ":" + ps.port.ToString(), true);
                    // The domain is passed with the credentials only when it is not empty.
                    if (ps.Domain != null && ps.Domain != "")
                        wp.Credentials = new NetworkCredential(ps.Username, ps.Password, ps.Domain);
                    else
                        wp.Credentials = new NetworkCredential(ps.Username, ps.Password);

                    ws.Proxy = wp;
                }
            }
            // The callback is process-wide, is set only for an https URL, and accepts a
            // certificate only when no SSL policy errors are reported.
            if (ws.Url.Contains("https:"))
            {
                ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
            }

            return ws;
        }
        #endregion

        #region Masters' Methods

        /// <summary>
        /// Get PAN masters with the help of Rest API call and append records in a notepad file.
        /// Use semicolon seperator and save information in separate lines.
        /// Masters need to replaced everytime with new and latest elements.
        /// On success of posting file, delete the same and create another with fresh records.
        /// Use method UploadMasters to upload the same file in masters database table.
        /// </summary>
        public void GetPANMasters()
        {
            try
            {
                // Result blocks until the call finishes; RBIRestCall returns null after a failed
                // request, and the next lines handle that case.
                var restCall = RestAPICalls.RBIRestCall(ConfigurationManager.AppSettings["RestAPIBaseURL"].ToString() + "NA?input=CRILC").Result;

                string responseBody = string.Empty;
                // A null or non-success response leaves the body empty, and the check below turns
                // that into an exception.
                if (restCall != null && restCall.IsSuccessStatusCode)
                {
                    responseBody = restCall.Content.ReadAsStringAsync().Result;
                }

                // ToUpper makes the "no data" match case-insensitive.
                if (responseBody.ToUpper().Contains("NO DATA FOUND") || string.IsNullOrEmpty(responseBody))
                {
                    throw new Exception("Error: No Data Found");
                }

                #region Way 2 : This will split entire string as per our requirement and return all the records
                // Empty fields are dropped when splitting on "~", so the indexes count only
                // non-empty fields; "x~y~P1~N1||x~y~P2~N2" gives (P1, N1) and (P2, N2). A record
                // with fewer than four non-empty fields throws, and the catch below handles it.
                List<CommonAttributes> panRecords = responseBody.Split(new string[] { "||" },
                    StringSplitOptions.RemoveEmptyEntries)
                    .Select(x => x.Split(new char[] { '~' }, StringSplitOptions.RemoveEmptyEntries))
                    .Select(a => new CommonAttributes()
                    {
                        Code = a[2].Trim(),
                        Name = a[3].Trim(),
                    }).ToList();
                #endregion

                //Save records as a text file
                string strPath = ConfigurationManager.AppSettings["RepositoryPath"] + "\\PANMaster.txt";
                // Lines are joined without a trailing newline, so the two records above become
                // "P1;N1" and "P2;N2" on separate lines.
                string concatRecords = string.Join(Environment.NewLine, panRecords.Select(d => d.Code + ";" + d.Name).ToArray());

                //Delete previously present file on before creating any file once again.
                if (File.Exists(strPath))
                {
                    // The old file is deleted before writing, so a run that yields no records
                    // leaves no stale file behind.
                    File.Delete(strPath);
                }
                // The text is empty only when no records were parsed, and then the panmaster table
                // is left unchanged.
                if (concatRecords.Length > 0)
                {
                    File.WriteAllText(strPath, concatRecords);

                    //Upload masters in database in panmaster table
                    DataLayer dl = new DataLayer();
                    // UploadMasters empties panmaster before loading this file.
                    dl.UploadMasters(strPath, "panmaster");
                }

            }
            catch (Exception ex)
            {
                ClsLogger objLogger = new ClsLogger();
                objLogger.fnLogErrorInDB(ex.Message.ToString(), "MasterDetails - GetPANMasters", ex);
                // Failures from DataLayer are logged there and logged again here before the
                // rethrow.
                throw;
            }
        }

        /// <summary>
        /// Get Group masters with the help of Rest API call and append records in a notepad file.
        /// Use semicolon seperator and save information in separate lines.
        /// Masters need to replaced everytime with new and latest elements.
        /// On success of posting file, delete the same and create another with fresh records.
        /// Use method UploadMasters to upload the same file in masters database table.
        /// </summary>
        public void GetGroupMasters()
        {
            try
            {
                // Uses the getNewGroupWithDate endpoint, and the reply is parsed, saved and
                // uploaded in the same way as the PAN master.
                var restCall = RestAPICalls.RBIRestCall(ConfigurationManager.AppSettings["RestAPIBaseURL"].ToString() + "getNewGroupWithDate?input=CRILC").Result;

                string responseBody = string.Empty;
                if (restCall != null && restCall.IsSuccessStatusCode)
                {
                    responseBody = restCall.Content.ReadAsStringAsync().Result;
                }

                if (responseBody.ToUpper().Contains("NO DATA FOUND") || string.IsNullOrEmpty(responseBody))
                {
                    throw new Exception("Error: No Data Found");
                }

                #region Way 2 : This will split entire string as per our requirement and return all the records
                // Group records take their first two non-empty fields, so "G1~Group A~extra" gives
                // Code G1 and Name Group A; any later fields are ignored.
                List<CommonAttributes> groupRecords = responseBody.Split(new string[] { "||" },
                    StringSplitOptions.RemoveEmptyEntries)
                    .Select(x => x.Split(new char[] { '~' }, StringSplitOptions.RemoveEmptyEntries))
                    .Select(a => new CommonAttributes()
                    {
                        Code = a[0].Trim(),
                        Name = a[1].Trim(),
                    }).ToList();
                #endregion

                //Save records as a text file
                string strPath = ConfigurationManager.AppSettings["RepositoryPath"] + "\\GroupMaster.txt";
                string concatRecords = string.Join(Environment.NewLine, groupRecords.Select(d => d.Code + ";" + d.Name).ToArray());

                //Delete previously present file on before creating any file once again.
                if (File.Exists(strPath))
                {
                    File.Delete(strPath);
                }
                // An empty result leaves groupmaster unchanged.
                if (concatRecords.Length > 0)
                {
                    File.WriteAllText(strPath, concatRecords);

                    //Upload masters bulk data in database in groupmaster table
                    DataLayer dl = new DataLayer();
                    dl.UploadMasters(strPath, "groupmaster");
                }
            }
            catch (Exception ex)
            {
                ClsLogger objLogger = new ClsLogger();
                objLogger.fnLogErrorInDB(ex.Message.ToString(), "MasterDetails - GetGroupMasters", ex);
                throw;
            }
        }

        /// <summary>
        /// Get LeadBank masters with the help of Rest API call and append records in a notepad file.
        /// Use semicolon seperator and save information in separate lines.
        /// Masters need to replaced everytime with new and latest elements.
        /// On success of posting file, delete the same and create another with fresh records.
        /// Use method UploadMasters to upload the same file in masters database table.
        /// </summary>
        public void GetLeadBankMasters()
        {
            try
            {
                // Uses the getLeadBankDetails endpoint, and its records keep the code in the first
                // field and the name in the second.
                var restCall = RestAPICalls.RBIRestCall(ConfigurationManager.AppSettings["RestAPIBaseURL"].ToString() + "getLeadBankDetails?input=CRILC").Result;

                string responseBody = string.Empty;
                if (restCall != null && restCall.IsSuccessStatusCode)
                {
                    responseBody = restCall.Content.ReadAsStringAsync().Result;
                }

                if (responseBody.ToUpper().Contains("NO DATA FOUND") || string.IsNullOrEmpty(responseBody))
                {
                    throw new Exception("Error: No Data Found");
                }

                #region Way 2 : This will split entire string as per our requirement and return all the records
                // "B1~Bank One" gives Code B1 and Name Bank One; records with fewer than two
                // non-empty fields throw and are logged below.
                List<CommonAttributes> leadBankRecords = responseBody.Split(new string[] { "||" },
                    StringSplitOptions.RemoveEmptyEntries)
                    .Select(x => x.Split(new char[] { '~' }, StringSplitOptions.RemoveEmptyEntries))
                    .Select(a => new CommonAttributes()
                    {
                        Code = a[0].Trim(),
                        Name = a[1].Trim(),
                    }).ToList();
                #endregion

                //Save records as a text file
                string strPath = ConfigurationManager.AppSettings["RepositoryPath"] + "\\LeadBankMaster.txt";
                string concatRecords = string.Join(Environment.NewLine, leadBankRecords.Select(d => d.Code + ";" + d.Name).ToArray());

                //Delete previously present file on before creating any file once again.
                if (File.Exists(strPath))
                {
                    File.Delete(strPath);
                }
                // An empty result leaves leadbankmaster unchanged.
                if (concatRecords.Length > 0)
                {
                    File.WriteAllText(strPath, concatRecords);

                    //Upload masters bulk data in database in leadbankmaster table
                    DataLayer dl = new DataLayer();
                    dl.UploadMasters(strPath, "leadbankmaster");
                }

            }
            catch (Exception ex)
            {
                ClsLogger objLogger = new ClsLogger();
                objLogger.fnLogErrorInDB(ex.Message.ToString(), "MasterDetails - GetLeadBankMasters", ex);
                throw;
            }
        }

        /// <summary>
        /// Get ExternalRatings masters with the help of Rest API call and append records in a notepad file.
        /// Save information in separate lines.
        /// Masters need to replaced everytime with new and latest elements.
        /// On success of posting file, delete the same and create another with fresh records.
        /// Use method UploadMasters to upload the same file in masters database table.
        /// </summary>
        public void GetExternalRatingMasters()
        {
            try
            {
                // Uses the getExternalMaster endpoint, whose records have no "~" fields.
                var restCall = RestAPICalls.RBIRestCall(ConfigurationManager.AppSettings["RestAPIBaseURL"].ToString() + "getExternalMaster?input=CRILC").Result;

                string responseBody = string.Empty;
                if (restCall != null && restCall.IsSuccessStatusCode)
                {
                    responseBody = restCall.Content.ReadAsStringAsync().Result;
                }

                if (responseBody.ToUpper().Contains("NO DATA FOUND") || string.IsNullOrEmpty(responseBody))
                {
                    throw new Exception("Error: No Data Found");
                }

                #region Way 2 : This will split entire string as per our requirement and return all the records
                // Each "||" record is trimmed and used whole as a rating, so "AAA || BB" gives
                // "AAA" and "BB".
                List<CommonAttributes> externalRecords = responseBody.Split(new string[] { "||" },
                    StringSplitOptions.RemoveEmptyEntries)
                    .Select(item => new CommonAttributes()
                    {
                        Rating = item.Trim(),
                    }).ToList();
                #endregion

                //Save records as a text file
                string strPath = ConfigurationManager.AppSettings["RepositoryPath"] + "\\ExternalRatingMaster.txt";
                // One rating per line with no separator, which the loader reads as a single field.
                string concatRecords = string.Join(Environment.NewLine, externalRecords.Select(d => d.Rating).ToArray());

                //Delete previously present file on before creating any file once again.
                if (File.Exists(strPath))
                {
                    File.Delete(strPath);
                }
                if (concatRecords.Length > 0)
                {
                    File.WriteAllText(strPath, concatRecords);

                    //Upload masters bulk data in database in externalratmaster table
                    DataLayer dl = new DataLayer();
                    // UploadMasters empties externalratmaster before loading this file.
                    dl.UploadMasters(strPath, "externalratmaster");
                }
            }
            catch (Exception ex)
            {
                ClsLogger objLogger = new ClsLogger();
                objLogger.fnLogErrorInDB(ex.Message.ToString(), "MasterDetails - GetExternalRatingMasters", ex);
                throw;
            }
        }

        /// <summary>
        /// Follows the same path as GetGroupMasters, using the getNewIndustryMaster endpoint,
        /// IndustryMaster.txt and the industrydetailmaster table.
        /// </summary>
        public void GetIndustryMasters()
        {
            try
            {
                var restCall = RestAPICalls.RBIRestCall(ConfigurationManager.AppSettings["RestAPIBaseURL"].ToString() + "getNewIndustryMaster?input=CRILC").Result;

                string responseBody = string.Empty;
                if (restCall != null && restCall.IsSuccessStatusCode)
                {
                    responseBody = restCall.Content.ReadAsStringAsync().Result;
                }

                if (responseBody.ToUpper().Contains("NO DATA FOUND") || string.IsNullOrEmpty(responseBody))
                {
                    throw new Exception("Error: No Data Found");
                }

                //Way 2 : This will split entire string as per our requirement and return all the records
                List<CommonAttributes> industryRecords = responseBody.Split(new string[] { "||" },
                    StringSplitOptions.RemoveEmptyEntries)
                    .Select(x => x.Split(new char[] { '~' }, StringSplitOptions.RemoveEmptyEntries))
                    .Select(a => new CommonAttributes()
                    {
                        Code = a[0].Trim(),
                        Name = a[1].Trim(),
                    }).ToList();

                //Save records as a text file
                string strPath = ConfigurationManager.AppSettings["RepositoryPath"] + "\\IndustryMaster.txt";
                string concatRecords = string.Join(Environment.NewLine, industryRecords.Select(d => d.Code + ";" + d.Name).ToArray());

                //Delete previously present file on before creating any file once again.
                if (File.Exists(strPath))
                {
                    File.Delete(strPath);
                }
                // An empty result leaves industrydetailmaster unchanged.
                if (concatRecords.Length > 0)
                {
                    File.WriteAllText(strPath, concatRecords);

                    //Upload masters bulk data in database in industrydetailmaster table
                    DataLayer dl = new DataLayer();
                    dl.UploadMasters(strPath, "industrydetailmaster");
                }
            }
            catch (Exception ex)
            {
                ClsLogger objLogger = new ClsLogger();
                objLogger.fnLogErrorInDB(ex.Message.ToString(), "MasterDetails - GetIndustryMasters", ex);
                throw;
            }
        }

        /// <summary>
        /// Call AddRemoveXMLElements methods and pass our masters' type and list of attributes to add at particular node in document.
        /// </summary>
        /// <param name="attrList"></param>
        /// <param name="MstType"></param>
        protected void AddRemoveNodes(List<CommonAttributes> attrList, int MstType)
        {
            // A new instance reads MasterXMLURL again on every call.
            AddRemoveXMLElements addRemove = new AddRemoveXMLElements();

            //Removing elements
            addRemove.RemoveElements(MstType);

            //Adding elements
            addRemove.AddElements(attrList, MstType);
        }
        #endregion
        #endregion
    }
}
