/*
 * Builds self-contained HTML report pages from XML validation result files. Each public method
 * loads one XML file, appends a whole page to a StringBuilder (a style block, a script, a sidebar
 * of links and one table per result element) and writes that text to disk in one step at the end.
 * One attribute value ties the parts of a page together: it is the argument of the onload call and
 * of each sidebar onclick, and it is the id of the matching table, so toggle_visibility can show
 * that table alone. The methods share no state; they differ in which elements and attributes they
 * read, where the file goes and whether and how tables can be exported to a spreadsheet.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Net;
using System.Configuration;
using System.Xml.Linq;
using System.Data;
using System.Windows.Forms;

namespace LorriRio
{
    /// <summary>
    /// Writes standalone HTML validation reports from XML result files. Every page carries its own
    /// styles and scripts, so it opens without other files. A sidebar link per rule shows one
    /// result table at a time, and buttons export tables to an Excel workbook in the browser.
    /// </summary>
    class ClsHtmlRender
    {
        /// <summary>
        /// Renders Report elements as error tables and Warning elements as warning tables into one
        /// page under the repository's Error File folder. Each Report and Warning needs Id, Rule
        /// and Type attributes and at least one detail child. PanErrorCount and TableCount control
        /// the single-table export button.
        /// </summary>
        public void XmlRender(string xmlpath, string Errorfilename, int Quarter,bool PanErrorCount, int TableCount)
        {

            // The whole page is built in memory and nothing reaches disk until the final write. An
            // exception raised while reading the XML therefore leaves no partial report, and any
            // earlier file at the same path stays as it was.
            StringBuilder HtmlContent = new StringBuilder();
            // Both branches below assign this, so it always holds a path by the time the writer
            // opens it.
            string HtmlGeneratePath;
            // Quarter 1 selects the Current Quarter folder; any other value, including 0 or a
            // negative one, selects Whole Year. RepositoryPath comes from the application's config
            // file. If that key is absent, the null joins as empty text and the path starts at the
            // root of the current drive. Errorfilename is appended as given, so it must carry its
            // own extension.
            if (Quarter == 1)
            {
                // Example: with RepositoryPath set to D:\Repo and Errorfilename set to
                // Errors.html, Quarter 1 gives D:\Repo\Error File\Current Quarter\Errors.html.
                HtmlGeneratePath = ConfigurationSettings.AppSettings["RepositoryPath"] + @"\Error File\Current Quarter\" + Errorfilename;
            }
            else
            {
                // With the same values, Quarter 2 gives D:\Repo\Error File\Whole Year\Errors.html.
                // Both subfolder names are fixed text, so whichever one is chosen must already
                // exist under the repository.
                HtmlGeneratePath = ConfigurationSettings.AppSettings["RepositoryPath"] + @"\Error File\Whole Year\" + Errorfilename;
            }


            // When the XML file does not exist, the method returns without writing a report and
            // without signalling it.
            if (File.Exists(xmlpath))
            {

                if (File.Exists(xmlpath))
                {
                    // Load parses the whole file into memory. A malformed file throws
                    // XmlException, which this method does not catch, so the exception reaches the
                    // caller before any output is written.
                    XDocument doc = XDocument.Load(xmlpath);
                    // Descendants is lazy, so each Count() and foreach below walks the document
                    // again. Report elements become error tables and Warning elements become
                    // warning tables, both in document order.
                    var errorList = doc.Descendants("Report");
                    // Warnings are matched by element name at any depth, just as Reports are, so
                    // where they sit in the file does not matter.
                    var warningList = doc.Descendants("Warning");
                    // The first Report's Id picks the table shown when the page loads. First()
                    // throws InvalidOperationException when the file holds no Report element, so
                    // at least one Report is required. A Report without an Id attribute makes
                    // Attribute return null, and reading .Value then throws.
                    string firstId = doc.Descendants("Report").First().Attribute("Id").Value;
                    // One counter numbers the sidebar across both lists. With three Reports and
                    // two Warnings, the error links read 1 to 3 and the warning links read 4 and
                    // 5, which is also each table's position among the page's tables.
                    int count = 1;

                    // The style block and the script that follow are written inside this head. The
                    // body tag comes later and is written only when at least one Report exists.
                    HtmlContent.AppendLine("<html><head><title>Report Home</title>");
                    // The content area's 230px left margin equals the sidebar width, so the tables
                    // sit beside the fixed-height, scrolling list of links. The gridtable rules
                    // style every result table, because each one is written with that class.
                    HtmlContent.AppendLine(@"<style>
body {
	font-family: 'Trebuchet MS', 'Lucida Grande', Verdana, Arial, sans-serif;
	margin: 0;
	padding: 0;
}
.validwrap {
	width: 100%;
	min-height: 100%;
	position: relative;
	-webkit-transition: all 200ms ease;
	-moz-transition: all 200ms ease;
	-ms-transition: all 200ms ease;
	-o-transition: all 200ms ease;
	transition: all 200ms ease;
	float: left;
}
.validwrap .vld-sidebar {
	width: 230px;
	float: left;
	z-index: 3;
	min-height: 400px;
	background: #fff;
	height: 550px;
	overflow-y: auto;
}
.validwrap .vld-content {
	min-height: 100%;
	margin-left: 230px;
	background: #fff;
	position: relative;
	zoom: 1;
	padding: 15px;
	min-height: 550px;
	border: solid 1px #d5d5d5;
}
.vld-sidebar .vld-desc {
	padding: 5px;
	font-size: 12px;
	background: #d5d5d5;
}
.vld-header {
	background: #eff8ff;
	width: 100%;
	height: 85px;
	float: left;
	border-bottom: 2px solid #2175BC;
background: #dbf7ff; /* Old browsers */
background: -moz-linear-gradient(top,  #dbf7ff 0%, #7db9e8 100%); /* FF3.6-15 */
background: -webkit-linear-gradient(top,  #dbf7ff 0%,#7db9e8 100%); /* Chrome10-25,Safari5.1-6 */
background: linear-gradient(to bottom,  #dbf7ff 0%,#7db9e8 100%); /* W3C, IE10+, FF16+, Chrome26+, Opera12+, Safari7+ */
filter: progid:DXImageTransform.Microsoft.gradient( startColorstr='#dbf7ff', endColorstr='#7db9e8',GradientType=0 ); /* IE6-9 */

}
.vld-header h2 {
	color: #2175bc;
	margin-bottom: 0;
	line-height: 30px;
	padding: 0 10px;
	margin: 10px 0;
	font-weight:bold;
}
.vld-footer {
	min-height: 100%;
	background: #d5d5d5;
	width: 100%;
}
.legends {
	width: 20%
}
ol, ul {
	margin-top: 0;
	margin-bottom: 10px;
	list-style: none;
}
ol ol, ol ul, ul ol, ul ul {
	margin-bottom: 0
}
hr {
	margin-top: 20px;
	margin-bottom: 20px;
	border: 0;
	border-top: 1px solid #eee
}
#hr {
	margin-top: 2px;
	margin-bottom: 2px;
	border: 0;
	border-top: 1px solid #eee
}
.h1, .h2, .h3, .h4, .h5, .h6, h1, h2, h3, h4, h5, h6 {
	font-family: inherit;
	font-weight: 500;
	line-height: 1.1;
	color: inherit;
	float: left;
}
.h1, .h2, .h3, h1, h2, h3 {
	margin-top: 20px;
	margin-bottom: 10px
}
img {
	border: 0;
	float: left;
	margin-right: 10px;
}
p {
	margin: 0 0 8px
}
.vld-header h2 span {
	display: inline;
	font-size: 22px;
	color: #5f5f5f;
}
/* menu*/
.menu {
	width: 100%;
	padding: o;
	font-family: 'Trebuchet MS', 'Lucida Grande', Verdana, Arial, sans-serif;
	color: #333;
}
.menu ul {
	list-style: none;
	margin: 0;
	padding: 0;
	border: none;
}
.menu li {
	margin: 0 0 2px 0;
	list-style: none;
	list-style-image: none;
}
.menu li a {
	display: block;
	padding: 5px;
	background-color: #e6e6e6;
	color: #333;
	text-decoration: none;
	width: 100%;
	font-size: 12px;
	overflow-wrap: break-word;
	line-height: 18px;
}
html>body .menu li a {
	width: auto;
}
.menu li a:hover {
	background-color: #2175bc;
	color: #fff;
}
.vld-desc a {
	background-color: #d5d5d5!important;
	color: #2175bc!important;
	padding: 3px 0!important;
}
.vld-desc p {
	margin: 0 0 2px;
	font-size: 11px;
}
.vld-desc {
	background-color: #d4d4d4;
}
/*end menu*/



iframe {
	width: 100%;
	height: 500px;
	border: none;
	padding: 0;
	margin: 0
}
.button-main {
	height: 30px;
	float: left;
	width: 100%;
	margin-bottom: 10px;
}
.button-new {
	background: #2175bc;
	border: 0 none;
	padding: 0;
	color: #fff;
	font-size: 12px;
	padding: 7px 10px;
    margin-right: 15px;
}
table.gridtable {
	font-family: verdana, arial, sans-serif;
	font-size: 11px;
	color: #333333;
	border-width: 1px;
	border-color: #666666;
	border-collapse: collapse;
	width: 100%;
}
table.gridtable th {
	border-width: 1px;
	padding: 8px;
	border-style: solid;
	border-color: #666666;
	background-color: #dedede;
}
table.gridtable td {
	border-width: 1px;
	padding: 8px;
	border-style: solid;
	border-color: #666666;
	background-color: #ffffff;
}
.table-main {
	width: 100%;
	overflow: auto;
}
</style>");


                    // The Id is placed in the script unquoted, so the browser reads it as a script
                    // expression. Id 7 becomes toggle_visibility(7), and getElementById then looks
                    // up "7". A non-numeric Id would be read as a variable name rather than as
                    // text.
                    HtmlContent.AppendLine(@"<script type='text/javascript'> window.onload = function() { toggle_visibility(" + firstId + ");};");

                    // Shows only the table whose id matches and hides every other table in the
                    // page, so exactly one result table is visible at a time. If no table has that
                    // id, every table is hidden.
                    HtmlContent.AppendLine(@"function toggle_visibility(id) {
          var e = document.getElementById(id);  
		  var elements = document.getElementsByTagName('table');
              elements = elements.length ? elements : [elements];
             for (var index = 0; index < elements.length; index++) {                   
					if(e!=	elements[index]	){		
					   elements[index].style.display = 'none';					   
					  }
					  else
                      { e.style.display = 'block';}	   
              }					  
}");

                    // tablesToExcel is built by a function that runs at once, so the templates and
                    // helpers stay private and only the returned exporter is global. The exporter
                    // turns tables into SpreadsheetML: format fills each {name} placeholder from a
                    // context object, each cell becomes a Cell element and each table becomes a
                    // Worksheet. The result is base64-encoded and downloaded through a temporary
                    // link that is clicked and then removed. encodeURIComponent followed by
                    // unescape first turns the text into UTF-8 bytes, because btoa accepts only
                    // single-byte characters.
                    HtmlContent.AppendLine(@"var tablesToExcel = (function() {
    
	var uri = 'data:application/vnd.ms-excel;base64,'
    , tmplWorkbookXML = '<?xml version=""1.0""?><?mso-application progid=""Excel.Sheet""?><Workbook xmlns=""urn:schemas-microsoft-com:office:spreadsheet"" xmlns:ss=""urn:schemas-microsoft-com:office:spreadsheet"">'
      + '<DocumentProperties xmlns=""urn:schemas-microsoft-com:office:office""><Author>Alex Sample</Author><Created>{created}</Created></DocumentProperties>'
      + '<Styles>'
      + '<Style ss:ID=""Currency""><NumberFormat ss:Format=""Currency""></NumberFormat></Style>'
      + '<Style ss:ID=""Date""><NumberFormat ss:Format=""Medium Date""></NumberFormat></Style>'
      + '</Styles>' 
      + '{worksheets}</Workbook>'
    , tmplWorksheetXML = '<Worksheet ss:Name=""{nameWS}""><Table>{rows}</Table></Worksheet>'
    , tmplCellXML = '<Cell{attributeStyleID}{attributeFormula}><Data ss:Type=""{nameType}"">{data}</Data></Cell>'
    , base64 = function(s) { return window.btoa(unescape(encodeURIComponent(s))) }
    , format = function(s, c) { return s.replace(/{(\w+)}/g, function(m, p) { return c[p]; }) }
   

   return function( wsnames, wbname, appname,tId) {
	var tables=document.getElementsByTagName('table');
      var ctx = """";
      var workbookXML = """";
      var worksheetsXML = """";
      var rowsXML = """";

    if(tId>0)
     {
          var i=tId-1;


      
        if (!tables[i].nodeType) tables[i] = document.getElementById(tables[i]);
        for (var j = 0; j < tables[i].rows.length; j++) {
          rowsXML += '<Row>'
          for (var k = 0; k < 2; k++) {
            var dataType = tables[i].rows[j].cells[k].getAttribute(""data-type"");
            var dataStyle = tables[i].rows[j].cells[k].getAttribute(""data-style"");
            var dataValue = tables[i].rows[j].cells[k].getAttribute(""data-value"");
            dataValue = (dataValue)?dataValue:tables[i].rows[j].cells[k].innerHTML;
            var dataFormula = tables[i].rows[j].cells[k].getAttribute(""data-formula"");
            dataFormula = (dataFormula)?dataFormula:(appname=='Calc' && dataType=='DateTime')?dataValue:null;
            ctx = {  attributeStyleID: (dataStyle=='Currency' || dataStyle=='Date')?' ss:StyleID=""'+dataStyle+'""':''
                   , nameType: (dataType=='Number' || dataType=='DateTime' || dataType=='Boolean' || dataType=='Error')?dataType:'String'
                   , data: (dataFormula)?'':dataValue
                   , attributeFormula: (dataFormula)?' ss:Formula=""'+dataFormula+'""':''
                  };
            rowsXML += format(tmplCellXML, ctx);
          }
          rowsXML += '</Row>'
        }
        ctx = {rows: rowsXML, nameWS: wsnames[i] || 'Error_' + (i+1)};
        worksheetsXML += format(tmplWorksheetXML, ctx);
        rowsXML = """";
      
       }

        else{
         for (var i = 0; i < tables.length; i++) {
        if (!tables[i].nodeType) tables[i] = document.getElementById(tables[i]);
        for (var j = 0; j < tables[i].rows.length; j++) {
          rowsXML += '<Row>'
          for (var k = 0; k < tables[i].rows[j].cells.length; k++) {
            var dataType = tables[i].rows[j].cells[k].getAttribute(""data-type"");
            var dataStyle = tables[i].rows[j].cells[k].getAttribute(""data-style"");
            var dataValue = tables[i].rows[j].cells[k].getAttribute(""data-value"");
            dataValue = (dataValue)?dataValue:tables[i].rows[j].cells[k].innerHTML;
            var dataFormula = tables[i].rows[j].cells[k].getAttribute(""data-formula"");
            dataFormula = (dataFormula)?dataFormula:(appname=='Calc' && dataType=='DateTime')?dataValue:null;
            ctx = {  attributeStyleID: (dataStyle=='Currency' || dataStyle=='Date')?' ss:StyleID=""'+dataStyle+'""':''
                   , nameType: (dataType=='Number' || dataType=='DateTime' || dataType=='Boolean' || dataType=='Error')?dataType:'String'
                   , data: (dataFormula)?'':dataValue
                   , attributeFormula: (dataFormula)?' ss:Formula=""'+dataFormula+'""':''
                  };
            rowsXML += format(tmplCellXML, ctx);
          }
          rowsXML += '</Row>'
        }
        ctx = {rows: rowsXML, nameWS: wsnames[i] || 'Error_' + (i+1)};
        worksheetsXML += format(tmplWorksheetXML, ctx);
        rowsXML = """";
      }
     }

      ctx = {created: (new Date()).getTime(), worksheets: worksheetsXML};
      workbookXML = format(tmplWorkbookXML, ctx);



      var link = document.createElement(""A"");
      link.href = uri + base64(workbookXML);
      link.download = wbname || 'Workbook.xls';
      link.target = '_blank';
      document.body.appendChild(link);
      link.click();
      document.body.removeChild(link);
    }
  })();

               
    
</script>");

                    // First() above has already required a Report, so this test passes whenever
                    // execution gets here, and the body, the tables and the file are then written.
                    if (errorList.Count() > 0)
                    {


                        // Opens the header, the outer wrapper and the sidebar. The sidebar and
                        // menu containers stay open for the links that follow and are closed after
                        // the last link.
                        HtmlContent.AppendLine(@"<body><div class=vld-header><h2>CRILC-SMA2 Data Analytic Solution<br/><span>VALIDATION REPORT</span></h2></div><div class=validwrap><div id=menu class=vld-sidebar><div class=menu>");
                        // This first pass over the Reports writes only sidebar links. The second
                        // pass further down writes their tables in the same order.
                        foreach (XElement item in errorList)
                        {
                            // The onclick value is unquoted, so it ends at the first space or '>'.
                            // Ids must hold neither character, or the handler is cut short. count
                            // starts at 1, so the first entry reads "1. ".
                            HtmlContent.AppendLine("<ul><li><a href=# onclick=toggle_visibility(" + item.Attribute("Id").Value + ");>" + count.ToString() + ". " + WebUtility.HtmlEncode(item.Attribute("Rule").Value) + "</a></li></ul>");
                            // The counter goes up after each link is written, so the next Report's
                            // link, or the first Warning's, carries the next number.
                            count = count + 1;

                        }

                        // Count() walks the document once more just to test for Warnings. With
                        // none, the sidebar holds only error links and the page gets no warning
                        // tables.
                        if (warningList.Count() > 0)
                        {
                            // Warning links continue the numbering where the error links stopped
                            // and call the same toggle_visibility, so a warning table is shown in
                            // the same way as an error table.
                            foreach (XElement item in warningList)
                            {
                                // Warning links share one page with the error links.
                                // getElementById returns the first element with a given id, so
                                // error and warning Ids must all differ for each link to show its
                                // own table.
                                HtmlContent.AppendLine("<ul><li background-color:blue;><a href=# onclick=toggle_visibility(" + item.Attribute("Id").Value + ");>" + count.ToString() + ". " + WebUtility.HtmlEncode(item.Attribute("Rule").Value) + "</a></li></ul>");
                                count = count + 1;

                            }
                        }
                        // Closes the menu and sidebar containers, so the content area written next
                        // sits to the right of the links.
                        HtmlContent.AppendLine("</div> </div>");
	
                        // When PanErrorCount is true, a second button exports a single table;
                        // otherwise only the full export is offered.
                        if (PanErrorCount == true)
                        {
                            // The second button passes TableCount, a one-based table position,
                            // and the script lowers it by one. For example, TableCount 5 exports
                            // tables[4], the fifth table in the page, counting all error tables
                            // first and then the warning tables. Only that table's first two
                            // columns reach the sheet. 0, passed by the first button, exports
                            // every table.
                            HtmlContent.AppendLine("<div class=vld-content><div class=table-main style=''><div class=button-main>  <button class=button-new onclick=tablesToExcel('','','',0); style=float:right;>Export To Excel</button> <button class=button-new onclick=tablesToExcel('','',''," + TableCount + "); style=float:right >Export PAN(NSDL)</button>  </div>");
                        }
                        else
                        {
                            // Without the single-table button, the full export is the only one
                            // offered. Each button passes empty strings for the sheet names and
                            // the workbook name. Indexing an empty string yields undefined, so
                            // sheets fall back to Error_1, Error_2 and so on by table position,
                            // and the download is named Workbook.xls.
                            HtmlContent.AppendLine("<div class=vld-content><div class=table-main style=''><div class=button-main>  <button class=button-new onclick=tablesToExcel('','','',0); style=float:right;>Export To Excel</button>  </div>");
                        }
                        // Tables are written in the same order as the sidebar links, and they are
                        // the page's only table elements. Sidebar entry n and the nth table
                        // therefore describe the same rule, so a TableCount of n exports the table
                        // listed as entry n.
                        foreach (XElement item in errorList)
                        {
                            // headerWritten makes the column-name row come from the first detail only.
                            // Values are later placed under those names by position, so every
                            // detail of a Report is assumed to carry the same attributes in the
                            // same order.
                            bool headerWritten = false;
                            // The heading cell spans one column fewer than the first detail's
                            // attribute count, and the Type cell fills the last column, so the
                            // heading row is as wide as the data. For example, 4 attributes give
                            // colspan 3 plus one Type cell, 4 columns in all. First() requires
                            // each Report to have at least one detail element and throws
                            // otherwise.
                            int ColNo = item.Descendants("detail").First().Attributes().Count() - 1;

                            // The table id must equal the Id used by the sidebar link and by the
                            // onload call, so that toggle_visibility can find the table.
                            HtmlContent.AppendLine("<table id=" + item.Attribute("Id").Value + " class=gridtable>");
                            // The heading row always has exactly two cells, which is what the
                            // single-table export reads, since it takes cells 0 and 1 of each row.
                            // If the first detail has one attribute, ColNo is 0; HTML treats a
                            // colspan of 0 as 1, so this heading then spans two columns.
                            HtmlContent.AppendLine("<tr><th colspan=" + ColNo + ">" + WebUtility.HtmlEncode(item.Attribute("Rule").Value) + "</th><th>" + WebUtility.HtmlEncode(item.Attribute("Type").Value) + "</th></tr>");

                            // Each detail becomes one data row. Descendants finds detail elements
                            // at any depth under this Report, in document order.
                            var rows = from r in item.Descendants("detail")
                                       select r.Attributes().ToList();
                            // Each query result is a List of one detail's attributes in document
                            // order. The list is walked twice, once for the column names and once
                            // for the values.
                            foreach (var r in rows)
                            {

                                // noCols is this detail's attribute count. tg counts header cells
                                // and j counts value cells, so that the closing </tr> follows the
                                // last cell of each row. A detail with no attributes writes
                                // neither an opening nor a closing row tag.
                                int noCols = r.Count;
                                // Both counters are reset for each detail, so the closing-tag test
                                // compares against this detail's own attribute count, not the
                                // first detail's.
                                int tg = 0;
                                int j = 0;

                                // After the first detail, this loop still walks every attribute
                                // but writes nothing, because headerWritten is already true.
                                foreach (var cc in r)
                                {
                                    if (headerWritten == false)
                                    {

                                        // The first name cell also opens the row, so a row is
                                        // opened only when the detail has at least one attribute.
                                        if (tg == 0)
                                        {
                                            // LocalName drops any XML namespace from the attribute
                                            // name. Column names are written without HTML
                                            // encoding.
                                            HtmlContent.AppendLine("<tr><th>" + cc.Name.LocalName + "</th>");
                                        }
                                        else
                                        {
                                            HtmlContent.AppendLine("<th>" + cc.Name.LocalName + "</th>");
                                        }

                                        tg = tg + 1;
                                        // Example: with three attributes, tg reaches 1, 2 and 3,
                                        // and the row closes after the third name.
                                        if (tg == noCols)
                                        {
                                            HtmlContent.AppendLine("</tr>");
                                        }
                                    }
                                }

                                // This is set after the first detail whatever it held. If that
                                // detail had no attributes, no column-name row is written for the
                                // table at all.
                                headerWritten = true;

                                // The value cells carry no data-type, data-style, data-value or
                                // data-formula attributes, so the export script types each one as
                                // String and copies its innerHTML.
                                foreach (var cc in r)
                                {
                                    // As with the names, the first value opens the row. A later
                                    // detail with more attributes than the first writes more value
                                    // cells than there are column names, and one with fewer writes
                                    // fewer.
                                    if (j == 0)
                                    {

                                        // Values are HTML-encoded, so '<' or '&' in the data show
                                        // as plain text. They stay as entities in the innerHTML
                                        // that the export script copies into the sheet.
                                        HtmlContent.AppendLine("<tr><td>" + WebUtility.HtmlEncode(cc.Value) + "</td>");
                                    }
                                    else
                                    {
                                        HtmlContent.AppendLine("<td>" + WebUtility.HtmlEncode(cc.Value) + "</td>");
                                    }
                                    j = j + 1;
                                    // j equals noCols only after the last value, for example after
                                    // the fourth of four, so each opened row is closed once.
                                    if (j == noCols)
                                    {
                                        HtmlContent.AppendLine("</tr>");
                                    }
                                }

                            }

                            // Closes this Report's table. The next Report's table follows at once,
                            // with no markup between them.
                            HtmlContent.AppendLine("</table>");
                        }
                        // Warning tables are written after all error tables. The page's table
                        // order, errors first and then warnings, is the order the single-table
                        // export index counts in.
                        if (warningList.Count() > 0)
                        {
                            // This loop follows the error-table loop above, with the same heading,
                            // column-name and value steps, but it reads Warning elements.
                            foreach (XElement item in warningList)
                            {
                                // Reset for each Warning, so every warning table gets its own
                                // column-name row, taken from its own first detail.
                                bool headerWritten = false;
                                // Each Warning also needs at least one detail element. Otherwise
                                // First() throws, and no file is written.
                                int ColNo = item.Descendants("detail").First().Attributes().Count() - 1;

                                // No rule hides a table when the page is parsed, so every table is
                                // visible until the onload call runs toggle_visibility with the
                                // first Report's Id. That call hides every table but the first
                                // Report's, warning tables included.
                                HtmlContent.AppendLine("<table id=" + item.Attribute("Id").Value + " class=gridtable>");
                                // Warning headings read the same Rule and Type attributes as error
                                // headings, and both are HTML-encoded.
                                HtmlContent.AppendLine("<tr><th colspan=" + ColNo + ">" + WebUtility.HtmlEncode(item.Attribute("Rule").Value) + "</th><th>" + WebUtility.HtmlEncode(item.Attribute("Type").Value) + "</th></tr>");

                                var rows = from r in item.Descendants("detail")
                                           select r.Attributes().ToList();
                                // Each detail under the Warning, at any depth, becomes one row,
                                // built as for a Report.
                                foreach (var r in rows)
                                {

                                    int noCols = r.Count;
                                    int tg = 0;
                                    int j = 0;

                                    foreach (var cc in r)
                                    {
                                        if (headerWritten == false)
                                        {

                                            if (tg == 0)
                                            {
                                                HtmlContent.AppendLine("<tr><th>" + cc.Name.LocalName + "</th>");
                                            }
                                            else
                                            {
                                                HtmlContent.AppendLine("<th>" + cc.Name.LocalName + "</th>");
                                            }

                                            tg = tg + 1;
                                            if (tg == noCols)
                                            {
                                                HtmlContent.AppendLine("</tr>");
                                            }
                                        }
                                    }

                                    // Set after the first detail, so the later details of this
                                    // Warning write only values.
                                    headerWritten = true;

                                    foreach (var cc in r)
                                    {
                                        if (j == 0)
                                        {

                                            HtmlContent.AppendLine("<tr><td>" + WebUtility.HtmlEncode(cc.Value) + "</td>");
                                        }
                                        else
                                        {
                                            HtmlContent.AppendLine("<td>" + WebUtility.HtmlEncode(cc.Value) + "</td>");
                                        }
                                        j = j + 1;
                                        // The row closes after the last value. A detail with no
                                        // attributes writes no row.
                                        if (j == noCols)
                                        {
                                            HtmlContent.AppendLine("</tr>");
                                        }
                                    }

                                }

                                // Closes this Warning's table. The next warning table, or the
                                // closing markup, follows directly.
                                HtmlContent.AppendLine("</table>");
                            }
                        }

                        // Closes the open content and wrapper containers and ends the document.
                        HtmlContent.AppendLine("</div> </div></div></div></body></html>");
                        // StreamWriter creates the file, or overwrites one of the same name, and
                        // writes UTF-8. It throws if the Error File subfolder does not exist. The
                        // using block closes the file even when Write throws.
                        using (StreamWriter sw = new StreamWriter(HtmlGeneratePath))
                        {
                            // The finished builder text is written in a single call.
                            sw.Write(HtmlContent.ToString());
                        }




                    }


                }

            }
        }


        /// <summary>
        /// Uses the same page layout as XmlRender, with three differences. Sidebar entries and
        /// table headings use each Report's Description attribute instead of Rule. Warning elements
        /// are not rendered. The only export writes every table with all of its cells.
        /// </summary>
        public void XmlRenderException(string xmlpath, string Errorfilename, int Quarter)
        {

            // As in XmlRender, the page is built in memory, so nothing is written until the final
            // step.
            StringBuilder HtmlContent = new StringBuilder();
            string HtmlGeneratePath;
            // Quarter picks the folder exactly as in XmlRender: 1 gives Current Quarter, and any
            // other value gives Whole Year.
            if (Quarter == 1)
            {
                HtmlGeneratePath = ConfigurationSettings.AppSettings["RepositoryPath"] + @"\Error File\Current Quarter\" + Errorfilename;
            }
            else
            {
                HtmlGeneratePath = ConfigurationSettings.AppSettings["RepositoryPath"] + @"\Error File\Whole Year\" + Errorfilename;
            }

            // A missing XML file makes the method return without writing anything and without
            // telling the caller.
            if (File.Exists(xmlpath))
            {

                if (File.Exists(xmlpath))
                {
                    // A malformed file makes Load throw, and the exception reaches the caller
                    // before any output exists.
                    XDocument doc = XDocument.Load(xmlpath);
                    // Only Report elements are read here. Warning elements in the same file are
                    // ignored.
                    var errorList = doc.Descendants("Report");
                    // The same rules as in XmlRender apply here: at least one Report is required,
                    // and the first Report's Id picks the table shown on load.
                    string firstId = doc.Descendants("Report").First().Attribute("Id").Value;
                    // count starts at 0 and each entry shows count + 1, so the numbering still
                    // begins at 1.
                    int count = 0;

                    HtmlContent.AppendLine("<html><head><title>Report Home</title>");
                    // The style block matches XmlRender's, so the content margin again equals the
                    // 230px sidebar width.
                    HtmlContent.AppendLine(@"<style>
body {
	font-family: 'Trebuchet MS', 'Lucida Grande', Verdana, Arial, sans-serif;
	margin: 0;
	padding: 0;
}
.validwrap {
	width: 100%;
	min-height: 100%;
	position: relative;
	-webkit-transition: all 200ms ease;
	-moz-transition: all 200ms ease;
	-ms-transition: all 200ms ease;
	-o-transition: all 200ms ease;
	transition: all 200ms ease;
	float: left;
}
.validwrap .vld-sidebar {
	width: 230px;
	float: left;
	z-index: 3;
	min-height: 400px;
	background: #fff;
	height: 550px;
	overflow-y: auto;
}
.validwrap .vld-content {
	min-height: 100%;
	margin-left: 230px;
	background: #fff;
	position: relative;
	zoom: 1;
	padding: 15px;
	min-height: 550px;
	border: solid 1px #d5d5d5;
}
.vld-sidebar .vld-desc {
	padding: 5px;
	font-size: 12px;
	background: #d5d5d5;
}
.vld-header {
	background: #eff8ff;
	width: 100%;
	height: 85px;
	float: left;
	border-bottom: 2px solid #2175BC;
background: #dbf7ff; /* Old browsers */
background: -moz-linear-gradient(top,  #dbf7ff 0%, #7db9e8 100%); /* FF3.6-15 */
background: -webkit-linear-gradient(top,  #dbf7ff 0%,#7db9e8 100%); /* Chrome10-25,Safari5.1-6 */
background: linear-gradient(to bottom,  #dbf7ff 0%,#7db9e8 100%); /* W3C, IE10+, FF16+, Chrome26+, Opera12+, Safari7+ */
filter: progid:DXImageTransform.Microsoft.gradient( startColorstr='#dbf7ff', endColorstr='#7db9e8',GradientType=0 ); /* IE6-9 */

}
.vld-header h2 {
	color: #2175bc;
	margin-bottom: 0;
	line-height: 30px;
	padding: 0 10px;
	margin: 10px 0;
	font-weight:bold;
}
.vld-footer {
	min-height: 100%;
	background: #d5d5d5;
	width: 100%;
}
.legends {
	width: 20%
}
ol, ul {
	margin-top: 0;
	margin-bottom: 10px;
	list-style: none;
}
ol ol, ol ul, ul ol, ul ul {
	margin-bottom: 0
}
hr {
	margin-top: 20px;
	margin-bottom: 20px;
	border: 0;
	border-top: 1px solid #eee
}
#hr {
	margin-top: 2px;
	margin-bottom: 2px;
	border: 0;
	border-top: 1px solid #eee
}
.h1, .h2, .h3, .h4, .h5, .h6, h1, h2, h3, h4, h5, h6 {
	font-family: inherit;
	font-weight: 500;
	line-height: 1.1;
	color: inherit;
	float: left;
}
.h1, .h2, .h3, h1, h2, h3 {
	margin-top: 20px;
	margin-bottom: 10px
}
img {
	border: 0;
	float: left;
	margin-right: 10px;
}
p {
	margin: 0 0 8px
}
.vld-header h2 span {
	display: inline;
	font-size: 22px;
	color: #5f5f5f;
}
/* menu*/
.menu {
	width: 100%;
	padding: o;
	font-family: 'Trebuchet MS', 'Lucida Grande', Verdana, Arial, sans-serif;
	color: #333;
}
.menu ul {
	list-style: none;
	margin: 0;
	padding: 0;
	border: none;
}
.menu li {
	margin: 0 0 2px 0;
	list-style: none;
	list-style-image: none;
}
.menu li a {
	display: block;
	padding: 5px;
	background-color: #e6e6e6;
	color: #333;
	text-decoration: none;
	width: 100%;
	font-size: 12px;
	overflow-wrap: break-word;
	line-height: 18px;
}
html>body .menu li a {
	width: auto;
}
.menu li a:hover {
	background-color: #2175bc;
	color: #fff;
}
.vld-desc a {
	background-color: #d5d5d5!important;
	color: #2175bc!important;
	padding: 3px 0!important;
}
.vld-desc p {
	margin: 0 0 2px;
	font-size: 11px;
}
.vld-desc {
	background-color: #d4d4d4;
}
/*end menu*/



iframe {
	width: 100%;
	height: 500px;
	border: none;
	padding: 0;
	margin: 0
}
.button-main {
	height: 30px;
	float: left;
	width: 100%;
	margin-bottom: 10px;
}
.button-new {
	background: #2175bc;
	border: 0 none;
	padding: 0;
	color: #fff;
	font-size: 12px;
	padding: 7px 10px;
    margin-right: 15px;
}
table.gridtable {
	font-family: verdana, arial, sans-serif;
	font-size: 11px;
	color: #333333;
	border-width: 1px;
	border-color: #666666;
	border-collapse: collapse;
	width: 100%;
}
table.gridtable th {
	border-width: 1px;
	padding: 8px;
	border-style: solid;
	border-color: #666666;
	background-color: #dedede;
}
table.gridtable td {
	border-width: 1px;
	padding: 8px;
	border-style: solid;
	border-color: #666666;
	background-color: #ffffff;
}
.table-main {
	width: 100%;
	overflow: auto;
}
</style>");


                    // The first Report's Id is inserted unquoted, as in XmlRender, so a numeric Id
                    // is looked up as that number's text.
                    HtmlContent.AppendLine(@"<script type='text/javascript'> window.onload = function() { toggle_visibility(" + firstId + ");};");

                    // Shows only the table whose id matches and hides every other table, exactly
                    // as in XmlRender.
                    HtmlContent.AppendLine(@"function toggle_visibility(id) {
          var e = document.getElementById(id);  
		  var elements = document.getElementsByTagName('table');
              elements = elements.length ? elements : [elements];
             for (var index = 0; index < elements.length; index++) {                   
					if(e!=	elements[index]	){		
					   elements[index].style.display = 'none';					   
					  }
					  else
                      { e.style.display = 'block';}	   
              }					  
}");

                    // ExportToExcel takes a table id, reads that table's outer markup and opens it
                    // in a new window as a URI-encoded data URI with the Excel MIME type.
                    HtmlContent.AppendLine(@"function ExportToExcel(mytblId){
       var htmltable= document.getElementById(mytblId);
       var html = htmltable.outerHTML;
       window.open('data:application/vnd.ms-excel,' + encodeURIComponent(html));
	     
    }");

                    // This version of the export takes no table index, so it always exports every
                    // table with all of its cells.
                    HtmlContent.AppendLine(@"var tablesToExcel = (function() {
    
	var uri = 'data:application/vnd.ms-excel;base64,'
    , tmplWorkbookXML = '<?xml version=""1.0""?><?mso-application progid=""Excel.Sheet""?><Workbook xmlns=""urn:schemas-microsoft-com:office:spreadsheet"" xmlns:ss=""urn:schemas-microsoft-com:office:spreadsheet"">'
      + '<DocumentProperties xmlns=""urn:schemas-microsoft-com:office:office""><Author>Alex Sample</Author><Created>{created}</Created></DocumentProperties>'
      + '<Styles>'
      + '<Style ss:ID=""Currency""><NumberFormat ss:Format=""Currency""></NumberFormat></Style>'
      + '<Style ss:ID=""Date""><NumberFormat ss:Format=""Medium Date""></NumberFormat></Style>'
      + '</Styles>' 
      + '{worksheets}</Workbook>'
    , tmplWorksheetXML = '<Worksheet ss:Name=""{nameWS}""><Table>{rows}</Table></Worksheet>'
    , tmplCellXML = '<Cell{attributeStyleID}{attributeFormula}><Data ss:Type=""{nameType}"">{data}</Data></Cell>'
    , base64 = function(s) { return window.btoa(unescape(encodeURIComponent(s))) }
    , format = function(s, c) { return s.replace(/{(\w+)}/g, function(m, p) { return c[p]; }) }
   

   return function( wsnames, wbname, appname) {
	var tables=document.getElementsByTagName('table');
      var ctx = """";
      var workbookXML = """";
      var worksheetsXML = """";
      var rowsXML = """";
     
      for (var i = 0; i < tables.length; i++) {
        if (!tables[i].nodeType) tables[i] = document.getElementById(tables[i]);
        for (var j = 0; j < tables[i].rows.length; j++) {
          rowsXML += '<Row>'
          for (var k = 0; k < tables[i].rows[j].cells.length; k++) {
            var dataType = tables[i].rows[j].cells[k].getAttribute(""data-type"");
            var dataStyle = tables[i].rows[j].cells[k].getAttribute(""data-style"");
            var dataValue = tables[i].rows[j].cells[k].getAttribute(""data-value"");
            dataValue = (dataValue)?dataValue:tables[i].rows[j].cells[k].innerHTML;
            var dataFormula = tables[i].rows[j].cells[k].getAttribute(""data-formula"");
            dataFormula = (dataFormula)?dataFormula:(appname=='Calc' && dataType=='DateTime')?dataValue:null;
            ctx = {  attributeStyleID: (dataStyle=='Currency' || dataStyle=='Date')?' ss:StyleID=""'+dataStyle+'""':''
                   , nameType: (dataType=='Number' || dataType=='DateTime' || dataType=='Boolean' || dataType=='Error')?dataType:'String'
                   , data: (dataFormula)?'':dataValue
                   , attributeFormula: (dataFormula)?' ss:Formula=""'+dataFormula+'""':''
                  };
            rowsXML += format(tmplCellXML, ctx);
          }
          rowsXML += '</Row>'
        }
        ctx = {rows: rowsXML, nameWS: wsnames[i] || 'Error_' + (i+1)};
        worksheetsXML += format(tmplWorksheetXML, ctx);
        rowsXML = """";
      }

      ctx = {created: (new Date()).getTime(), worksheets: worksheetsXML};
      workbookXML = format(tmplWorkbookXML, ctx);



      var link = document.createElement(""A"");
      link.href = uri + base64(workbookXML);
      link.download = wbname || 'Workbook.xls';
      link.target = '_blank';
      document.body.appendChild(link);
      link.click();
      document.body.removeChild(link);
    }
  })();
    
</script>");

                    // First() has already required a Report, so this branch runs whenever the
                    // method gets this far.
                    if (errorList.Count() > 0)
                    {


                        // Opens the same header, wrapper and sidebar containers as XmlRender.
                        HtmlContent.AppendLine(@"<body><div class=vld-header><h2>CRILC-SMA2 Data Analytic Solution<br/><span>VALIDATION REPORT</span></h2></div><div class=validwrap><div id=menu class=vld-sidebar><div class=menu>");
                        // A single pass over the Reports fills the sidebar, and there is no
                        // Warning pass, so the last number equals the number of Reports.
                        foreach (XElement item in errorList)
                        {
                            // The link text reads the Description attribute, so every Report needs
                            // one. This method never reads Rule.
                            HtmlContent.AppendLine("<ul><li><a href=# onclick=toggle_visibility(" + item.Attribute("Id").Value + ");>" + (count + 1).ToString() + ". " + WebUtility.HtmlEncode(item.Attribute("Description").Value) + "</a></li></ul>");
                            count = count + 1;

                        }
                        // Closes the menu and sidebar containers so the content area follows
                        // beside them.
                        HtmlContent.AppendLine("</div> </div>");
                        // The button passes three arguments, matching the three-parameter
                        // tablesToExcel written into this page.
                        HtmlContent.AppendLine("<div class=vld-content><div class=table-main style=''><div class=button-main> <button class=button-new onclick=tablesToExcel('','','') style=float:right;>Export To Excel</button></div>");
                        // This second pass writes the tables in sidebar order, so entry n shows
                        // the nth table.
                        foreach (XElement item in errorList)
                        {
                            // Reset for each Report, so every table gets a column-name row from
                            // its own first detail.
                            bool headerWritten = false;
                            // This uses the same span rule as XmlRender: the first detail's
                            // attribute count minus one, plus the Type cell. Each Report needs at
                            // least one detail element.
                            int ColNo = item.Descendants("detail").First().Attributes().Count() - 1;

                            // The table id must match the Id in the sidebar link and in the onload
                            // call, or toggle_visibility cannot find the table.
                            HtmlContent.AppendLine("<table id=" + item.Attribute("Id").Value + " class=gridtable>");
                            // The HTML-encoded Description heads the table in place of Rule, and
                            // Type fills the last heading cell.
                            HtmlContent.AppendLine("<tr><th colspan=" + ColNo + ">" + WebUtility.HtmlEncode(item.Attribute("Description").Value) + "</th><th>" + WebUtility.HtmlEncode(item.Attribute("Type").Value) + "</th></tr>");
                            // Each detail under the Report, at any depth, becomes one row, with
                            // its attributes listed in document order.
                            var rows = from r in item.Descendants("detail")
                                       select r.Attributes().ToList();
                            foreach (var r in rows)
                            {

                                // noCols is this detail's attribute count. tg counts name cells
                                // and j counts value cells, so that the closing row tag follows
                                // the last cell.
                                int noCols = r.Count;
                                int tg = 0;
                                int j = 0;
                                // Only the first detail writes names. For later details this loop
                                // passes over the attributes without writing anything.
                                foreach (var cc in r)
                                {
                                    if (headerWritten == false)
                                    {

                                        if (tg == 0)
                                        {

                                            // Names come from LocalName and are written without
                                            // encoding, as in XmlRender.
                                            HtmlContent.AppendLine("<tr><th>" + cc.Name.LocalName + "</th>");
                                        }
                                        else
                                        {
                                            HtmlContent.AppendLine("<th>" + cc.Name.LocalName + "</th>");
                                        }
                                        tg = tg + 1;
                                        if (tg == noCols)
                                        {
                                            HtmlContent.AppendLine("</tr>");
                                        }
                                    }
                                }

                                // Set after the first detail even when it has no attributes. In
                                // that case the table gets no column-name row.
                                headerWritten = true;

                                // Values are HTML-encoded, and each one lands under the column
                                // name at the same position.
                                foreach (var cc in r)
                                {
                                    if (j == 0)
                                    {

                                        HtmlContent.AppendLine("<tr><td>" + WebUtility.HtmlEncode(cc.Value) + "</td>");
                                    }
                                    else
                                    {
                                        HtmlContent.AppendLine("<td>" + WebUtility.HtmlEncode(cc.Value) + "</td>");
                                    }
                                    j = j + 1;
                                    // Example: with five attributes, the row closes after the
                                    // fifth value.
                                    if (j == noCols)
                                    {
                                        HtmlContent.AppendLine("</tr>");
                                    }
                                }
                            }
                            // Closes this Report's table before the next one begins.
                            HtmlContent.AppendLine("</table>");
                        }


                        // Closes the open containers and ends the document.
                        HtmlContent.AppendLine("</div> </div></div></div></body></html>");
                        // StreamWriter creates or overwrites the file and writes UTF-8. A missing
                        // Error File subfolder makes it throw, and the using block still closes
                        // the stream.
                        using (StreamWriter sw = new StreamWriter(HtmlGeneratePath))
                        {
                            sw.Write(HtmlContent.ToString());
                        }


                    }
                }

            }

        }

        /// <summary>
        /// Renders Exception elements rather than Report elements, keyed by their SrNo attribute.
        /// Each table holds the Description heading, a row naming the PAN and Column attributes,
        /// and a row with their values. The page carries no export script and no content wrapper
        /// around the tables.
        /// </summary>
        public void XmlRenderException_Old(string xmlpath, string Errorfilename, int Quarter)
        {

            // The page is collected in memory and written only at the end.
            StringBuilder HtmlContent = new StringBuilder();
            string HtmlGeneratePath;
            // The folder is chosen as in the other quarter-based methods: 1 gives Current Quarter,
            // and any other value gives Whole Year.
            if (Quarter == 1)
            {
                HtmlGeneratePath = ConfigurationSettings.AppSettings["RepositoryPath"] + @"\Error File\Current Quarter\" + Errorfilename;
            }
            else
            {
                HtmlGeneratePath = ConfigurationSettings.AppSettings["RepositoryPath"] + @"\Error File\Whole Year\" + Errorfilename;
            }

            // Without the XML file, the method returns and writes nothing.
            if (File.Exists(xmlpath))
            {

                if (File.Exists(xmlpath))
                {
                    XDocument doc = XDocument.Load(xmlpath);
                    // Exception elements at any depth, in document order, drive both the sidebar
                    // and the tables.
                    var errorList = doc.Descendants("Exception");
                    // First() throws when the file has no Exception element. Each Exception needs
                    // SrNo, Description, PAN and Column attributes, because every one of them is
                    // read through .Value.
                    string firstId = doc.Descendants("Exception").First().Attribute("SrNo").Value;

                    // The head is opened here, and the style block and script follow inside it.
                    HtmlContent.AppendLine("<html><head><title>Report Home</title>");
                    // This style block differs from the other methods: sidebar links are blue with
                    // a green hover, and tables use the table class. Browsers place rows in an
                    // implicit tbody, so the .table > tbody > tr rules give the cells their
                    // padding and top borders.
                    HtmlContent.AppendLine(@"<style>
 body {
	font-family: 'Trebuchet MS', 'Lucida Grande', Verdana, Arial, sans-serif;
}
.validwrap {
	width: 100%;
	min-height: 100%;
	position: relative;
	-webkit-transition: all 200ms ease;
	-moz-transition: all 200ms ease;
	-ms-transition: all 200ms ease;
	-o-transition: all 200ms ease;
	transition: all 200ms ease;
}
.validwrap .vld-sidebar {
	width: 230px;
	float: left;
	z-index: 3;
	min-height: 400px;
	background: #fff;
	height:550px;
	overflow-y:auto;
	
}
.validwrap .vld-content {
	min-height: 100%;
	margin-left: 230px;
	background: #fff;
	position: relative;
	zoom: 1;
	padding:15px;
	min-height:550px;
	border:solid 1px #d5d5d5;
}

.vld-sidebar .vld-desc {
	padding:5px;
	font-size:12px;
	background:#d5d5d5;
}

.vld-header {
	min-height: 100%;
	background: #fff;
width:100%;
height:85px;
clear:both;
}

.vld-footer {
	min-height: 100%;
	background: #d5d5d5;
	width:100%;

}
.legends{ width:20%}
ol, ul {
	margin-top: 0;
	margin-bottom: 10px;
	list-style: none;
}
ol ol, ol ul, ul ol, ul ul {
	margin-bottom: 0
}
hr {
	margin-top: 20px;
	margin-bottom: 20px;
	border: 0;
	border-top: 1px solid #eee
}
#hr{
	margin-top: 2px;
	margin-bottom: 2px;
	border: 0;
	border-top: 1px solid #eee
}


.h1, .h2, .h3, .h4, .h5, .h6, h1, h2, h3, h4, h5, h6 {
	font-family: inherit;
	font-weight: 500;
	line-height: 1.1;
	color: inherit;
	float:left;
}

.h1, .h2, .h3, h1, h2, h3 {
	margin-top: 20px;
	margin-bottom: 10px
}
img {
	border: 0;
	float:left;
	margin-right:10px;
}
p {
	margin: 0 0 8px
}

h2 span{ display:inline; font-size:22px; color:#999}

/* menu*/
.menu {
	width: 100%;
	padding: o;
	font-family: 'Trebuchet MS', 'Lucida Grande', Verdana, Arial, sans-serif;
	color: #333;
}
.menu ul {
	list-style: none;
	margin: 0;
	padding: 0;
	border: none;
}
.menu li {
	margin: 0 0 2px 0;
  list-style: none;
  list-style-image: none;
}

.menu li a {
	display: block;
	padding: 5px;
	background-color: #2175bc;
	color: #fff;
	text-decoration: none;
	width: 100%;
	font-size:12px;
	overflow-wrap: break-word;
}
html>body .menu li a {
	width: auto;
}
.menu li a:hover {
	background-color: #008000;
	color: #fff;
}


.vld-desc a {
	background-color:#d5d5d5!important;
	color: #2175bc!important;
	padding: 3px 0!important;
}

.vld-desc p {
	margin: 0 0 2px;
	font-size:11px;
}

.vld-desc{
	background-color:#d4d4d4;
}

/*end menu*/
/* table*/
.table {
	width: 100%;
	max-width: 100%;
	margin-bottom: 20px;
}
table {
	background-color: transparent;
}
table {
	border-spacing: 0px;
	border-collapse: collapse;
	background-color: transparent
}
* {
	box-sizing: border-box;
}
caption {
	padding-top: 6px;
	padding-bottom: 6px;
	color: #777;
	text-align: left
}
th {
	text-align: left;
}
.table {
	width: 100%;
	max-width: 100%;
	margin-bottom: 20px
	border: 1px solid #ddd;
}
.table>tbody>tr>td, .table>tbody>tr>th, .table>tfoot>tr>td, .table>tfoot>tr>th, .table>thead>tr>td, .table>thead>tr>th {
	padding: 6px;
	line-height: 1.42857143;
	vertical-align: top;
	border-top: 1px solid #ddd;
	font-size: 14px;
}
.table>thead>tr>th {
	vertical-align: bottom;
	border-bottom: 1px solid #ddd;
	font-size: 14px;
	background: #03AF57;
}
.table>thead>tr.sub-head>th {
	vertical-align: bottom;
	border-bottom: 1px solid #ddd;
	font-size: 14px;
	background: #0563B0;
	color: #fff;
	
}


.table>caption+thead>tr:first-child>td, .table>caption+thead>tr:first-child>th, .table>colgroup+thead>tr:first-child>td, .table>colgroup+thead>tr:first-child>th, .table>thead:first-child>tr:first-child>td, .table>thead:first-child>tr:first-child>th {
	border-top: 0
}
.table>tbody+tbody {
	border-top: 1px solid #ddd
}
.table .table {
	background-color: #fff
}
.table-bordered {
	border: 1px solid #DDD;
}
.table-bordered>tbody>tr>td, .table-bordered>tbody>tr>th, .table-bordered>tfoot>tr>td, .table-bordered>tfoot>tr>th, .table-bordered>thead>tr>td, .table-bordered>thead>tr>th {
	border: 1px solid #ddd
}
.table-bordered>thead>tr>td, .table-bordered>thead>tr>th {
	border-bottom-width: 1px;

}
.table-responsive {
	min-height: 0.01%;
	overflow-x: auto;
}

.table tr.main-head th {
	vertical-align: bottom;
	border-bottom: 1px solid #ddd;
	font-size: 14px;
	background:#03AF57;
	color: #333;
	
}

.table tr.sub-head th {
	vertical-align: bottom;
	border-bottom: 1px solid #ddd;
	font-size: 14px;
	background: #0563B0;
	color: #fff;
	
}
/* end table*/

iframe { width:100%; height:500px; border:none; padding:0; margin:0}

</style>");


                    // SrNo is inserted unquoted, so a numeric SrNo such as 3 becomes
                    // toggle_visibility(3) and finds the element whose id is "3".
                    HtmlContent.AppendLine(@"<script type='text/javascript'> window.onload = function() { toggle_visibility(" + firstId + ");};");
                    // The script element closes right after toggle_visibility. This page defines
                    // no export function and shows no export button.
                    HtmlContent.AppendLine(@"function toggle_visibility(id) {
          var e = document.getElementById(id);  
		  var elements = document.getElementsByTagName('table');
              elements = elements.length ? elements : [elements];
             for (var index = 0; index < elements.length; index++) {                   
					if(e!=	elements[index]	){		
					   elements[index].style.display = 'none';					   
					  }
					  else
                      { e.style.display = 'block';}	   
              }					  
}
</script>");
                    // First() has already required an Exception, so this branch runs whenever
                    // execution gets here.
                    if (errorList.Count() > 0)
                    {


                        // Writes the same header and wrapper markup as the other methods.
                        HtmlContent.AppendLine(@"<body><div class=vld-header><h2>CRILC-SMA2 Data Analytic Solution<br/><span>VALIDATION REPORT</span></h2></div><div class=validwrap><div id=menu class=vld-sidebar><div class=menu>");
                        // Each link passes SrNo, the same value the table id below uses, so a
                        // click shows that Exception's table.
                        foreach (XElement item in errorList)
                        {
                            // Entries in this sidebar carry no number prefix.
                            HtmlContent.AppendLine("<ul><li><a href=# onclick=toggle_visibility(" + item.Attribute("SrNo").Value + ");>" + WebUtility.HtmlEncode(item.Attribute("Description").Value) + "</a></li></ul>");

                        }
                        // The tables follow the closed sidebar directly, not inside a vld-content
                        // block, so the 230px margin rule does not apply to them.
                        HtmlContent.AppendLine("</div> </div>");

                        // One table per Exception, in the same order as the sidebar links.
                        foreach (XElement item in errorList)
                        {
                            // The heading span is taken from the first Exception in the document,
                            // not from the current item, so every table gets the same colspan.
                            int ColNo = doc.Descendants("Exception").First().Attributes().Count();

                            // The table gets the table class rather than gridtable, so the table
                            // rules of this page's style block apply to it.
                            HtmlContent.AppendLine("<table id=" + item.Attribute("SrNo").Value + " class=table>");
                            // Unlike the other methods, nothing is subtracted from ColNo, because
                            // this heading row has a single cell and no Type cell. Example: an
                            // Exception holding SrNo, Description, PAN and Column gives colspan 4.
                            HtmlContent.AppendLine("<tr><th colspan=" + ColNo + ">" + WebUtility.HtmlEncode(item.Attribute("Description").Value) + "</th></tr>");
                            // Name.ToString() writes a namespaced name as {uri}name; without a
                            // namespace it gives the bare names PAN and Column.
                            HtmlContent.AppendLine("<tr><th>" + item.Attribute("PAN").Name.ToString() + "</th><th>" + item.Attribute("Column").Name.ToString() + "</th></tr>");
                            // Values are HTML-encoded. PAN and Column must both be present, or
                            // reading Value throws.
                            HtmlContent.AppendLine("<tr><td>" + WebUtility.HtmlEncode(item.Attribute("PAN").Value) + "</td><td>" + WebUtility.HtmlEncode(item.Attribute("Column").Value) + "</td></tr>");
                            // Each table holds exactly three rows: the heading, the names and the
                            // values.
                            HtmlContent.AppendLine("</tr></table>");
                        }


                        // Writes the page in one call. The file is created or replaced, and a
                        // missing folder makes the constructor throw.
                        using (StreamWriter sw = new StreamWriter(HtmlGeneratePath))
                        {
                            sw.Write(HtmlContent.ToString());
                        }


                    }
                }

            }

        }

        /// <summary>
        /// Works like XmlRender, with three differences. It writes to the full path given in
        /// HtmlErrorPath instead of building one from RepositoryPath and a quarter. It renders only
        /// Report elements. It offers only the full export.
        /// </summary>
        public void XmlRenderSMA2(string xmlpath, string HtmlErrorPath)
        {

            // The page is built in memory and written only at the end, so a failure while reading
            // leaves no partial file.
            StringBuilder HtmlContent = new StringBuilder();
            // The path is used as given, so its folder must already exist and any file of that
            // name is replaced.
            string HtmlGeneratePath = HtmlErrorPath;


            // Without the XML file, the method returns and writes nothing.
            if (File.Exists(xmlpath))
            {

                if (File.Exists(xmlpath))
                {
                    // A malformed file makes Load throw, and the exception reaches the caller.
                    XDocument doc = XDocument.Load(xmlpath);
                    // Only Report elements are read here. Warning elements are ignored.
                    var errorList = doc.Descendants("Report");
                    // At least one Report is required here as well; its Id picks the table shown
                    // on load.
                    string firstId = doc.Descendants("Report").First().Attribute("Id").Value;
                    // The counter starts at 1, so the sidebar reads 1 to n for n Reports.
                    int count = 1;

                    HtmlContent.AppendLine("<html><head><title>Report Home</title>");
                    // The styles match XmlRender's, so both reports share the same layout.
                    HtmlContent.AppendLine(@"<style>
body {
	font-family: 'Trebuchet MS', 'Lucida Grande', Verdana, Arial, sans-serif;
	margin: 0;
	padding: 0;
}
.validwrap {
	width: 100%;
	min-height: 100%;
	position: relative;
	-webkit-transition: all 200ms ease;
	-moz-transition: all 200ms ease;
	-ms-transition: all 200ms ease;
	-o-transition: all 200ms ease;
	transition: all 200ms ease;
	float: left;
}
.validwrap .vld-sidebar {
	width: 230px;
	float: left;
	z-index: 3;
	min-height: 400px;
	background: #fff;
	height: 550px;
	overflow-y: auto;
}
.validwrap .vld-content {
	min-height: 100%;
	margin-left: 230px;
	background: #fff;
	position: relative;
	zoom: 1;
	padding: 15px;
	min-height: 550px;
	border: solid 1px #d5d5d5;
}
.vld-sidebar .vld-desc {
	padding: 5px;
	font-size: 12px;
	background: #d5d5d5;
}
.vld-header {
	background: #eff8ff;
	width: 100%;
	height: 85px;
	float: left;
	border-bottom: 2px solid #2175BC;
background: #dbf7ff; /* Old browsers */
background: -moz-linear-gradient(top,  #dbf7ff 0%, #7db9e8 100%); /* FF3.6-15 */
background: -webkit-linear-gradient(top,  #dbf7ff 0%,#7db9e8 100%); /* Chrome10-25,Safari5.1-6 */
background: linear-gradient(to bottom,  #dbf7ff 0%,#7db9e8 100%); /* W3C, IE10+, FF16+, Chrome26+, Opera12+, Safari7+ */
filter: progid:DXImageTransform.Microsoft.gradient( startColorstr='#dbf7ff', endColorstr='#7db9e8',GradientType=0 ); /* IE6-9 */

}
.vld-header h2 {
	color: #2175bc;
	margin-bottom: 0;
	line-height: 30px;
	padding: 0 10px;
	margin: 10px 0;
	font-weight:bold;
}
.vld-footer {
	min-height: 100%;
	background: #d5d5d5;
	width: 100%;
}
.legends {
	width: 20%
}
ol, ul {
	margin-top: 0;
	margin-bottom: 10px;
	list-style: none;
}
ol ol, ol ul, ul ol, ul ul {
	margin-bottom: 0
}
hr {
	margin-top: 20px;
	margin-bottom: 20px;
	border: 0;
	border-top: 1px solid #eee
}
#hr {
	margin-top: 2px;
	margin-bottom: 2px;
	border: 0;
	border-top: 1px solid #eee
}
.h1, .h2, .h3, .h4, .h5, .h6, h1, h2, h3, h4, h5, h6 {
	font-family: inherit;
	font-weight: 500;
	line-height: 1.1;
	color: inherit;
	float: left;
}
.h1, .h2, .h3, h1, h2, h3 {
	margin-top: 20px;
	margin-bottom: 10px
}
img {
	border: 0;
	float: left;
	margin-right: 10px;
}
p {
	margin: 0 0 8px
}
.vld-header h2 span {
	display: inline;
	font-size: 22px;
	color: #5f5f5f;
}
/* menu*/
.menu {
	width: 100%;
	padding: o;
	font-family: 'Trebuchet MS', 'Lucida Grande', Verdana, Arial, sans-serif;
	color: #333;
}
.menu ul {
	list-style: none;
	margin: 0;
	padding: 0;
	border: none;
}
.menu li {
	margin: 0 0 2px 0;
	list-style: none;
	list-style-image: none;
}
.menu li a {
	display: block;
	padding: 5px;
	background-color: #e6e6e6;
	color: #333;
	text-decoration: none;
	width: 100%;
	font-size: 12px;
	overflow-wrap: break-word;
	line-height: 18px;
}
html>body .menu li a {
	width: auto;
}
.menu li a:hover {
	background-color: #2175bc;
	color: #fff;
}
.vld-desc a {
	background-color: #d5d5d5!important;
	color: #2175bc!important;
	padding: 3px 0!important;
}
.vld-desc p {
	margin: 0 0 2px;
	font-size: 11px;
}
.vld-desc {
	background-color: #d4d4d4;
}
/*end menu*/



iframe {
	width: 100%;
	height: 500px;
	border: none;
	padding: 0;
	margin: 0
}
.button-main {
	height: 30px;
	float: left;
	width: 100%;
	margin-bottom: 10px;
}
.button-new {
	background: #2175bc;
	border: 0 none;
	padding: 0;
	color: #fff;
	font-size: 12px;
	padding: 7px 10px;
    margin-right: 15px;
}
table.gridtable {
	font-family: verdana, arial, sans-serif;
	font-size: 11px;
	color: #333333;
	border-width: 1px;
	border-color: #666666;
	border-collapse: collapse;
	width: 100%;
}
table.gridtable th {
	border-width: 1px;
	padding: 8px;
	border-style: solid;
	border-color: #666666;
	background-color: #dedede;
}
table.gridtable td {
	border-width: 1px;
	padding: 8px;
	border-style: solid;
	border-color: #666666;
	background-color: #ffffff;
}
.table-main {
	width: 100%;
	overflow: auto;
}
</style>");


                    // The first Report's Id is inserted unquoted, so a numeric Id is looked up as
                    // that number's text.
                    HtmlContent.AppendLine(@"<script type='text/javascript'> window.onload = function() { toggle_visibility(" + firstId + ");};");

                    // Shows only the table whose id matches and hides the others, as in XmlRender.
                    HtmlContent.AppendLine(@"function toggle_visibility(id) {
          var e = document.getElementById(id);  
		  var elements = document.getElementsByTagName('table');
              elements = elements.length ? elements : [elements];
             for (var index = 0; index < elements.length; index++) {                   
					if(e!=	elements[index]	){		
					   elements[index].style.display = 'none';					   
					  }
					  else
                      { e.style.display = 'block';}	   
              }					  
}");

                    // The page's only button passes 0 for tId, so the exporter runs its branch
                    // that walks every table and every cell.
                    HtmlContent.AppendLine(@"var tablesToExcel = (function() {
    
	var uri = 'data:application/vnd.ms-excel;base64,'
    , tmplWorkbookXML = '<?xml version=""1.0""?><?mso-application progid=""Excel.Sheet""?><Workbook xmlns=""urn:schemas-microsoft-com:office:spreadsheet"" xmlns:ss=""urn:schemas-microsoft-com:office:spreadsheet"">'
      + '<DocumentProperties xmlns=""urn:schemas-microsoft-com:office:office""><Author>Alex Sample</Author><Created>{created}</Created></DocumentProperties>'
      + '<Styles>'
      + '<Style ss:ID=""Currency""><NumberFormat ss:Format=""Currency""></NumberFormat></Style>'
      + '<Style ss:ID=""Date""><NumberFormat ss:Format=""Medium Date""></NumberFormat></Style>'
      + '</Styles>' 
      + '{worksheets}</Workbook>'
    , tmplWorksheetXML = '<Worksheet ss:Name=""{nameWS}""><Table>{rows}</Table></Worksheet>'
    , tmplCellXML = '<Cell{attributeStyleID}{attributeFormula}><Data ss:Type=""{nameType}"">{data}</Data></Cell>'
    , base64 = function(s) { return window.btoa(unescape(encodeURIComponent(s))) }
    , format = function(s, c) { return s.replace(/{(\w+)}/g, function(m, p) { return c[p]; }) }
   

   return function( wsnames, wbname, appname,tId) {
	var tables=document.getElementsByTagName('table');
      var ctx = """";
      var workbookXML = """";
      var worksheetsXML = """";
      var rowsXML = """";

    if(tId>0)
     {
          var i=tId;


      
        if (!tables[i].nodeType) tables[i] = document.getElementById(tables[i]);
        for (var j = 0; j < tables[i].rows.length; j++) {
          rowsXML += '<Row>'
          for (var k = 0; k < 2; k++) {
            var dataType = tables[i].rows[j].cells[k].getAttribute(""data-type"");
            var dataStyle = tables[i].rows[j].cells[k].getAttribute(""data-style"");
            var dataValue = tables[i].rows[j].cells[k].getAttribute(""data-value"");
            dataValue = (dataValue)?dataValue:tables[i].rows[j].cells[k].innerHTML;
            var dataFormula = tables[i].rows[j].cells[k].getAttribute(""data-formula"");
            dataFormula = (dataFormula)?dataFormula:(appname=='Calc' && dataType=='DateTime')?dataValue:null;
            ctx = {  attributeStyleID: (dataStyle=='Currency' || dataStyle=='Date')?' ss:StyleID=""'+dataStyle+'""':''
                   , nameType: (dataType=='Number' || dataType=='DateTime' || dataType=='Boolean' || dataType=='Error')?dataType:'String'
                   , data: (dataFormula)?'':dataValue
                   , attributeFormula: (dataFormula)?' ss:Formula=""'+dataFormula+'""':''
                  };
            rowsXML += format(tmplCellXML, ctx);
          }
          rowsXML += '</Row>'
        }
        ctx = {rows: rowsXML, nameWS: wsnames[i] || 'Error_' + (i+1)};
        worksheetsXML += format(tmplWorksheetXML, ctx);
        rowsXML = """";
      
       }

        else{
         for (var i = 0; i < tables.length; i++) {
        if (!tables[i].nodeType) tables[i] = document.getElementById(tables[i]);
        for (var j = 0; j < tables[i].rows.length; j++) {
          rowsXML += '<Row>'
          for (var k = 0; k < tables[i].rows[j].cells.length; k++) {
            var dataType = tables[i].rows[j].cells[k].getAttribute(""data-type"");
            var dataStyle = tables[i].rows[j].cells[k].getAttribute(""data-style"");
            var dataValue = tables[i].rows[j].cells[k].getAttribute(""data-value"");
            dataValue = (dataValue)?dataValue:tables[i].rows[j].cells[k].innerHTML;
            var dataFormula = tables[i].rows[j].cells[k].getAttribute(""data-formula"");
            dataFormula = (dataFormula)?dataFormula:(appname=='Calc' && dataType=='DateTime')?dataValue:null;
            ctx = {  attributeStyleID: (dataStyle=='Currency' || dataStyle=='Date')?' ss:StyleID=""'+dataStyle+'""':''
                   , nameType: (dataType=='Number' || dataType=='DateTime' || dataType=='Boolean' || dataType=='Error')?dataType:'String'
                   , data: (dataFormula)?'':dataValue
                   , attributeFormula: (dataFormula)?' ss:Formula=""'+dataFormula+'""':''
                  };
            rowsXML += format(tmplCellXML, ctx);
          }
          rowsXML += '</Row>'
        }
        ctx = {rows: rowsXML, nameWS: wsnames[i] || 'Error_' + (i+1)};
        worksheetsXML += format(tmplWorksheetXML, ctx);
        rowsXML = """";
      }
     }

      ctx = {created: (new Date()).getTime(), worksheets: worksheetsXML};
      workbookXML = format(tmplWorkbookXML, ctx);



      var link = document.createElement(""A"");
      link.href = uri + base64(workbookXML);
      link.download = wbname || 'Workbook.xls';
      link.target = '_blank';
      document.body.appendChild(link);
      link.click();
      document.body.removeChild(link);
    }
  })();

               
    
</script>");

                    // First() has already required a Report, so this branch runs whenever the
                    // method gets this far.
                    if (errorList.Count() > 0)
                    {


                        // Opens the same header, wrapper and sidebar as XmlRender.
                        HtmlContent.AppendLine(@"<body><div class=vld-header><h2>CRILC-SMA2 Data Analytic Solution<br/><span>VALIDATION REPORT</span></h2></div><div class=validwrap><div id=menu class=vld-sidebar><div class=menu>");
                        // The sidebar gets one link per Report, and no Warning links follow.
                        foreach (XElement item in errorList)
                        {
                            // The link reads Rule and Id, so every Report needs both. The number
                            // comes before the HTML-encoded rule text.
                            HtmlContent.AppendLine("<ul><li><a href=# onclick=toggle_visibility(" + item.Attribute("Id").Value + ");>" + count.ToString() + ". " + WebUtility.HtmlEncode(item.Attribute("Rule").Value) + "</a></li></ul>");
                            count = count + 1;

                        }
                        // Closes the menu and sidebar so the content area follows beside them.
                        HtmlContent.AppendLine("</div> </div>");
	                                              
                        // A tId of 0 makes the script export all tables with all of their cells.
                        HtmlContent.AppendLine("<div class=vld-content><div class=table-main style=''><div class=button-main>  <button class=button-new onclick=tablesToExcel('','','',0); style=float:right;>Export To Excel</button>  </div>");
                        // The tables are written in sidebar order, so entry n shows the nth table.
                        foreach (XElement item in errorList)
                        {
                            // Reset for each Report, so each table gets a column-name row from its
                            // own first detail.
                            bool headerWritten = false;
                            // The same span rule as in XmlRender: the first detail's attribute
                            // count minus one, plus the Type cell. A Report without a detail
                            // element makes First() throw.
                            int ColNo = item.Descendants("detail").First().Attributes().Count() - 1;
                            // The id must match the sidebar link and the onload call for
                            // toggle_visibility to find the table.
                            HtmlContent.AppendLine("<table id=" + item.Attribute("Id").Value + " class=gridtable>");
                            // The heading shows the HTML-encoded Rule and Type.
                            HtmlContent.AppendLine("<tr><th colspan=" + ColNo + ">" + WebUtility.HtmlEncode(item.Attribute("Rule").Value) + "</th><th>" + WebUtility.HtmlEncode(item.Attribute("Type").Value) + "</th></tr>");

                            // Each detail under the Report becomes one row, with its attributes in
                            // document order.
                            var rows = from r in item.Descendants("detail")
                                       select r.Attributes().ToList();
                            foreach (var r in rows)
                            {

                                // noCols is this detail's attribute count, and the two counters
                                // decide where each row closes.
                                int noCols = r.Count;
                                int tg = 0;
                                int j = 0;

                                // Only the first detail writes names. Later details pass through
                                // this loop without writing anything.
                                foreach (var cc in r)
                                {
                                    if (headerWritten == false)
                                    {

                                        if (tg == 0)
                                        {
                                            HtmlContent.AppendLine("<tr><th>" + cc.Name.LocalName + "</th>");
                                        }
                                        else
                                        {
                                            HtmlContent.AppendLine("<th>" + cc.Name.LocalName + "</th>");
                                        }

                                        tg = tg + 1;
                                        if (tg == noCols)
                                        {
                                            HtmlContent.AppendLine("</tr>");
                                        }
                                    }
                                }

                                // Set after the first detail even when it has no attributes, in
                                // which case no column-name row appears.
                                headerWritten = true;

                                // HTML-encoded values are placed under the names by position.
                                foreach (var cc in r)
                                {
                                    if (j == 0)
                                    {

                                        HtmlContent.AppendLine("<tr><td>" + WebUtility.HtmlEncode(cc.Value) + "</td>");
                                    }
                                    else
                                    {
                                        HtmlContent.AppendLine("<td>" + WebUtility.HtmlEncode(cc.Value) + "</td>");
                                    }
                                    j = j + 1;
                                    // Example: with three attributes, the row closes after the
                                    // third value.
                                    if (j == noCols)
                                    {
                                        HtmlContent.AppendLine("</tr>");
                                    }
                                }

                            }

                            // Closes this Report's table.
                            HtmlContent.AppendLine("</table>");
                        }

                        // Closes the open containers and ends the document.
                        HtmlContent.AppendLine("</div> </div></div></div></body></html>");
                        // The file at HtmlErrorPath is created or overwritten as UTF-8, and the
                        // using block closes it even if Write throws.
                        using (StreamWriter sw = new StreamWriter(HtmlGeneratePath))
                        {
                            sw.Write(HtmlContent.ToString());
                        }




                    }


                }

            }
        }

        
    }
}
