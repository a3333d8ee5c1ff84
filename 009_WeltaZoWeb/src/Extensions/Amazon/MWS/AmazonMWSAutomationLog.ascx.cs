/*
 * Shows the names of up to 100 XML log files from Log\AmazonMws under the application base
 * directory, newest by creation time first, and returns a chosen file's text as XML. Page_Load
 * rebinds the grid on every request, postbacks included. A grid command passes a file name, which
 * ViewLogLink_Command resolves against the same folder before reading it.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace WeltaZo.Web.Extensions.Amazon.MWS
{
    public class AmazonMWSAutomationLog : System.Web.UI.UserControl
    {
        private static string LogDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Log\AmazonMws");

        protected System.Web.UI.WebControls.GridView AutomationLogGrid;

        protected void Page_Load(object sender, EventArgs e)
        {           
            BindGrid();
        }

        private void BindGrid()
        {
            DirectoryInfo dirInfo = new DirectoryInfo(LogDirectory);
            if (dirInfo.Exists) {
                var logfiles = dirInfo.GetFiles("Amz.Mws.*.xml").OrderByDescending(x => x.CreationTime).Take(100);
                // Projects each file to an anonymous object so the grid binds to a single name
                // column; the FileInfo objects are not handed to the grid.
                var logFileNames = logfiles.Select(x => new { name = x.Name }); 
                AutomationLogGrid.DataSource = logFileNames;
                AutomationLogGrid.DataBind();
            }
            else {               
                // A missing folder binds an empty array, so the grid shows its empty state rather
                // than failing.
                AutomationLogGrid.DataSource = new string[0];
                AutomationLogGrid.DataBind();
            }            
        }

        protected void ViewLogLink_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
        {
            var filename = e.CommandArgument.ToString();
            // The trailing separator makes the prefix test match only paths inside the folder. A
            // sibling folder such as AmazonMwsOld, or a name like ..\x.xml, resolves outside it,
            // and the command just returns.
            var baseDirectory = Path.GetFullPath(LogDirectory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var filepath = Path.GetFullPath(Path.Combine(LogDirectory, filename));
            if (!filepath.StartsWith(baseDirectory, StringComparison.OrdinalIgnoreCase)) {
                return;
            }
            using(StreamWriter writer = new StreamWriter(Response.OutputStream, Encoding.UTF8)) {
                Response.Clear();
                writer.Write(File.ReadAllText(filepath));
                Response.ContentType = "text/xml";
                // Ending the response stops the page from rendering its own markup after the file
                // text.
                Response.End();
            }            
        }
    }
}
