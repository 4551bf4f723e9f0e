// Stand-in for the outside XBRL validator programs that ClsValidateInstanceWithLGV starts (settings
// XbrlValidatorExePathCSV and XbrlValidatorExePathHTML). The first call checks what can be checked
// plainly and writes one CSV line per problem (empty files for a clean instance); the "sp" and "fr"
// calls write the SPECIFICATION and FORMULA folders with a page of the lines.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Collections.Generic;
using System.Xml.Linq;

namespace XbrlValidator
{
    class Program
    {
        static void Main(string[] args)
        {
            // The caller joins paths with backslashes.
            string[] arguments = args.Select(s => s.Replace('\\', Path.DirectorySeparatorChar)).ToArray();
            if (arguments[0] == "sp")
                FunPriWritePage(arguments[1].Split(','), arguments[2].Split(','), "SPECIFICATION", "");
            else if (arguments[0] == "fr")
                FunPriWritePage(new[] { arguments[1] }, new[] { "Formula" }, "FORMULA", arguments[2] + arguments[3]);
            else
                FunPriValidate(arguments[0], arguments[Array.IndexOf(arguments, "-u") + 1], arguments[Array.IndexOf(arguments, "-o") + 1]);
        }

        // -u is the folder in which the caller found the schema named by the instance's schemaRef.
        static void FunPriValidate(string instancePath, string schemaFolder, string outputFolder)
        {
            List<string> xbrlErrors = new List<string>();
            List<string> schemaErrors = new List<string>();
            try
            {
                XDocument instance = XDocument.Load(instancePath);
                XElement schemaRef = instance.Root.Element(XName.Get("schemaRef", "http://www.xbrl.org/2003/linkbase"));
                string href = schemaRef == null ? null : (string)schemaRef.Attribute(XName.Get("href", "http://www.w3.org/1999/xlink"));
                string schemaPath = href == null ? null : Path.Combine(schemaFolder, href.Contains("://") ? href.Substring(href.LastIndexOf('/') + 1) : href);
                if (href == null)
                    schemaErrors.Add(FunPriLine(instancePath, "The instance has no schemaRef."));
                else if (!File.Exists(schemaPath))
                    schemaErrors.Add(FunPriLine(instancePath, "Schema " + href + " not found under " + schemaFolder + "."));
                else
                {
                    XElement schema = XElement.Load(schemaPath);
                    XNamespace target = (string)schema.Attribute("targetNamespace") ?? "";
                    HashSet<XName> declared = new HashSet<XName>(schema.Elements(XName.Get("element", "http://www.w3.org/2001/XMLSchema")).Select(e => target + (string)e.Attribute("name")));
                    foreach (XElement fact in instance.Root.Descendants().Where(e => e.Attribute("contextRef") != null && !declared.Contains(e.Name)))
                        xbrlErrors.Add(FunPriLine(instancePath, "Element " + fact.Name + " is not declared in schema " + href + "."));
                }
            }
            catch (Exception ex)
            {
                xbrlErrors.Add(FunPriLine(instancePath, "Cannot read as well-formed XML: " + ex.Message));
            }
            Directory.CreateDirectory(outputFolder);
            File.WriteAllLines(Path.Combine(outputFolder, "XBRL.csv"), xbrlErrors);
            File.WriteAllLines(Path.Combine(outputFolder, "schema.csv"), schemaErrors);
            File.WriteAllLines(Path.Combine(outputFolder, "FORMULA.csv"), new string[0]);
            File.WriteAllLines(Path.Combine(outputFolder, "FORMULAout.csv"), new string[0]);
        }

        static string FunPriLine(string file, string message)
        {
            return "ERROR,\"" + Path.GetFileName(file) + "\",\"" + message.Replace("\"", "\"\"") + "\"";
        }

        // Writes <folder of the first CSV>\<folderName>\<folderName>.html with each CSV's lines that
        // hold the marker, under its label.
        static void FunPriWritePage(string[] csvPaths, string[] labels, string folderName, string marker)
        {
            string folder = Path.Combine(Path.GetDirectoryName(csvPaths[0]), folderName);
            Directory.CreateDirectory(folder);
            string page = "<html><body>";
            for (int i = 0; i < csvPaths.Length; i++)
            {
                page += "<h2>" + labels[i] + "</h2><ul>";
                foreach (string line in File.Exists(csvPaths[i]) ? File.ReadAllLines(csvPaths[i]) : new string[0])
                    if (line.Contains(marker))
                        page += "<li>" + WebUtility.HtmlEncode(line) + "</li>";
                page += "</ul>";
            }
            File.WriteAllText(Path.Combine(folder, folderName + ".html"), page + "</body></html>");
        }
    }
}
