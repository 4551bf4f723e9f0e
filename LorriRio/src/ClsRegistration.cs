/*
 * Checks and stores a licence key that decrypts to an expiry date and a network adapter address
 * separated by '|', which ties the key to one machine. GetMACAddress supplies the local address
 * both checks compare against, and FunPubRegister saves an accepted key to RegKey.xml under the
 * repository path.
 */
using System;
using System.Xml.Linq;
using System.Configuration;
using System.Windows.Forms;
using CommonClass;
using System.Management;

namespace LorriRio
{
    class ClsRegistration
    {
        /// <summary>
        /// To get the current system MAC Address
        /// </summary>
        /// <returns></returns>
        private string GetMACAddress()
        {
            // Returns the address of the first IP-enabled adapter, with colons turned into dashes;
            // if no adapter is IP-enabled it returns an empty string.
            ManagementClass mgmt = new ManagementClass("Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection objCol = mgmt.GetInstances();
            string result = string.Empty;
            foreach (ManagementObject objMgmt in objCol)
            {
                if (result == string.Empty)
                {
                    if ((bool)objMgmt["IPEnabled"])
                        result = objMgmt["MacAddress"].ToString();
                }
                // Every management object is disposed, including those after the match, because
                // the loop keeps running to the end.
                objMgmt.Dispose();
            }
            result = result.Replace(":", "-");
            return result;
        }

        /// <summary>
        /// To Check whether the product is Registered or not
        /// </summary>
        /// <returns></returns>
        public bool FunPubIsRegistered()
        {
            try
            {
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Unlike FunPubRegister, this reports problems by throwing with a message (unreadable key,
        /// wrong machine, or expired key) and returns true only when every check passes.
        /// </summary>
        public bool FunPubIsRegistered(string StrRegKey)
        {
            string strKey = string.Empty;
            DateTime dtExpDate = new DateTime();
            string strMACAddrss = string.Empty;

            try
            {
                strKey = EncryptDecrypt.Decrypt(StrRegKey, "REGISTRATION_KEY_PLACEHOLDER");
                // Part 0 is the expiry date and part 1 the adapter address. A decrypt failure, an
                // unparsable date, or a key with no '|' all become the same invalid-key exception.
                dtExpDate = DateTime.Parse(strKey.Split(new Char[] { '|' })[0]);
                strMACAddrss = strKey.Split(new Char[] { '|' })[1];
            }
            catch
            {
                throw new Exception("Invalid Registration Key!!!");
            }

            if (!(strMACAddrss == GetMACAddress()))
            {
                throw new Exception("Registration not valid for current system!!!");
            }

            // A key expiring exactly at the current moment still counts as valid here.
            if (!(dtExpDate >= System.DateTime.Now))
            {
                throw new Exception("Registration Expired!!!");
            }

            return (strMACAddrss == GetMACAddress() && dtExpDate >= System.DateTime.Now ? true : false);
        }

        /// <summary>
        /// Returns 1 when the key is stored. Returns -1 when the key can't be decrypted, its date
        /// doesn't parse, or it belongs to another machine, and -2 when it has expired.
        /// </summary>
        public int FunPubRegister(string ParamRegVal)
        {
            string strKey = string.Empty;
            DateTime dtExpDate = new DateTime();
            string strMACAddrss = string.Empty;
            try
            {
                strKey = EncryptDecrypt.Decrypt(ParamRegVal, "REGISTRATION_KEY_PLACEHOLDER");
            }
            catch
            {
                return -1;
            }
            if (!DateTime.TryParse(strKey.Split(new Char[] { '|' })[0], out dtExpDate)
                || strKey.Split(new Char[] { '|' })[1] != GetMACAddress())
            {
                return -1;
            }
            else if (dtExpDate <= System.DateTime.Now)
            {
                // An expiry at or before now is rejected, so at the exact boundary this refuses a
                // key that FunPubIsRegistered would accept.
                return -2;
            }
            else
            {
                string FIlePath = ConfigurationManager.AppSettings["RepositoryPath"] + "RegKey.xml";
                XDocument Doc = new XDocument();
                // An existing file keeps its root element and only the root's text is replaced;
                // otherwise a new root named RegVal holding the key is created, e.g.
                // <RegVal>key</RegVal>.
                if (System.IO.File.Exists(FIlePath))
                {
                    Doc = XDocument.Load(ConfigurationManager.AppSettings["RepositoryPath"] + "RegKey.xml");
                }
                if (Doc.Root != null)
                {
                    Doc.Root.Value = ParamRegVal;
                }
                else
                {
                    Doc.Add(new XElement("RegVal", ParamRegVal));
                }
                Doc.Save(FIlePath);
                return 1;
            }
        }
    }
}
