/*
 * Keeps one master XML file in step with a master list. RemoveElements clears every Row under the
 * section named by a master-type number. AddElements appends fresh Row elements to that section.
 * Both methods turn the number into a section name through MasterNodes, load the file at the
 * MasterXMLURL path, change it in memory and save it back to the same path. Callers run
 * RemoveElements before AddElements, so the section ends up holding only the newest list.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Xml.Linq;

namespace RBIXMLMasters
{
    public class AddRemoveXMLElements
    {
        #region Private Members

        /// <summary>
        /// Each call reloads these fields, so only xmlURL carries over from one call to the next.
        /// </summary>
        XDocument xDoc = null;
        XElement xEle = null;
        string xmlURL = string.Empty;
        string subNode = string.Empty;

        #endregion

        public AddRemoveXMLElements()
        {
            // Read once per instance; if the MasterXMLURL setting is missing, this line throws,
            // because ToString is called on null.
            xmlURL = ConfigurationManager.AppSettings["MasterXMLURL"].ToString().Trim();
        }

        #region Enum

        /// <summary>
        /// The numbers are the MstType values callers pass, and each name must match the section
        /// element's name in the XML file exactly.
        /// </summary>
        public enum MasterNodes
        {
            PanMaster = 1,
            GroupMaster = 2,
            LeadBankMaster = 3,
            ExternalRating = 4
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Delete all elements under mentioned sub node.
        /// </summary>
        /// <param name="MstType">Int</param>
        public void RemoveElements(int MstType)
        {
            try
            {
                if (!string.IsNullOrEmpty(xmlURL))
                {
                    // For example, MstType 2 gives "GroupMaster", which is then used as the
                    // element name.
                    subNode = Enum.GetName(typeof(MasterNodes), MstType);

                    xDoc = XDocument.Load(xmlURL);

                    // ToList takes a snapshot first, so removing elements does not change the
                    // sequence being enumerated; Row elements at any depth under every matching
                    // section are removed.
                    xDoc.Descendants(subNode).Descendants("Row").ToList().ForEach(e => e.Remove());

                    xDoc.Save(xmlURL);
                }
                else
                    Console.WriteLine("Master xml file is not available.");
                
            }
            catch (Exception Ex)
            {
                Console.WriteLine("Error in RemoveElements : " + Ex.ToString());
                // The error is echoed to the console and then rethrown unchanged, so the caller
                // still sees the original exception.
                throw;
            }
        }

        /// <summary>
        /// Add elements at mentioned place.
        /// </summary>
        /// <param name="attrList">List of type CommonAttributes</param>
        /// <param name="MstType">Int</param>
        public void AddElements(List<CommonAttributes> attrList, int MstType)
        {
            // An empty path makes this method do nothing and print no message.
            if (!string.IsNullOrEmpty(xmlURL))
            {
                subNode = Enum.GetName(typeof(MasterNodes), MstType);
                xDoc = XDocument.Load(xmlURL);
                // Only a direct child of the root is looked up here, unlike RemoveElements, which
                // searches all descendants.
                xEle = xDoc.Root.Element(subNode);

                // Each master writes its own attribute layout on Row; for example, PanMaster gives
                // Row PanNo="P1" Name="N1", and LeadBankMaster puts the name attribute before
                // Code.
                switch (MstType)
                {
                    case (int)MasterNodes.PanMaster:
                        xEle.Add(attrList.Select(pan => new XElement("Row", new XAttribute("PanNo", pan.Code), new XAttribute("Name", pan.Name))));
                        xDoc.Save(xmlURL);
                        break;
                    case (int)MasterNodes.GroupMaster:
                        xEle.Add(attrList.Select(grp => new XElement("Row", new XAttribute("Code", grp.Code), new XAttribute("Name", grp.Name))));
                        xDoc.Save(xmlURL);
                        break;
                    case (int)MasterNodes.LeadBankMaster:
                        xEle.Add(attrList.Select(bank => new XElement("Row", new XAttribute("leadBankName", bank.Name), new XAttribute("Code", bank.Code))));
                        xDoc.Save(xmlURL);
                        break;
                    case (int)MasterNodes.ExternalRating:
                        // External ratings carry no code or name, so only Rating is written.
                        xEle.Add(attrList.Select(rate => new XElement("Row", new XAttribute("Rating", rate.Rating))));
                        xDoc.Save(xmlURL);
                        break;
                    // Numbers outside MasterNodes leave the file unsaved.
                    default:
                        Console.WriteLine("Not valid master selection.");
                        break;
                }
            }
        }
        
        #endregion
    }
}
