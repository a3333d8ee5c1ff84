/*
 * Answers a script request about a license import whose uploaded file is tracked in session, and
 * writes HTML fragments into a response that has only the header set below. Page_Load reads the
 * action from the query string and the LicenseImportTransaction from session, then builds the
 * upload path with GetValidatedFilePath. Cancel deletes the file and drops the session entry.
 * Preview checks that the file is printable ASCII and renders a summary of its license XML. Import
 * sends the zipped license to the service unless file-only mode is on, writes copies for Express
 * installs, and deletes the upload. Every request ends with Flush and End, so no page markup is
 * sent.
 */
using WeltaZo.ManagementConsole.Components;
using WeltaZo.Integration.Resources.Logging;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Xml;

namespace WeltaZo.ManagementConsole.Views
{
  public class LicenseImportAction : BasePage
  {

    public LicenseImportAction() : base(TabNames.Company) { }

    protected void Page_Load(object sender, EventArgs e)
    {
      // Discards any buffered output and headers so that only the fragment written below reaches
      // the client.
      Response.Clear();
      Response.ClearHeaders();
      Response.ClearContent();
      Response.AddHeader("Content-Type", "text/plain");
      Response.AddHeader("Cache-Control", "no-cache");

      // A missing action or a missing session transaction produces an empty response.
      if (Request.QueryString.HasKeys() && !string.IsNullOrWhiteSpace(Request.QueryString["action"]))
      {
        var action = Request.QueryString["action"];
        var transaction = Session[ImportDefs.LicenseImportTransactionDef] as LicenseImportTransaction;

        if (transaction != null)
        {
          // An invalid name throws here, before either try block, so this method does not catch
          // that exception.
          var filePath = GetValidatedFilePath(ImportDefs.LicenseImportTransactionDirectory, transaction.LicenseImportPath.Name);

          // Failures during cancel are swallowed. If File.Delete throws, Session.Remove is skipped
          // and the transaction stays in session.
          try
          {
            if (action == "cancel")
            {
              if (File.Exists(filePath))
              {
                File.Delete(filePath);
              }

              Session.Remove(ImportDefs.LicenseImportTransactionDef);
              Response.Write("");
            }
          }
          catch (Exception) { }

          try
          {
            // On failure, IsAsciiTextFile reports why: the file is too large, contains invalid
            // characters, failed to load, or was not found.
            if (action == "preview")
            {
              var message = string.Empty;
              if (IsAsciiTextFile(filePath, out message))
              {
                var licenseConfig = GeneratePreviewTable(filePath);
                Response.Write(licenseConfig);
              }
              else if(!string.IsNullOrEmpty(message))
              {
                Response.Write(string.Format(@"<p class=""error-message m-centered"">{0}</p>", message));
              }
              else
              {
                Response.Write(@"<p class=""error-message m-centered"">License content not found or invalid.</p>");
              }
            }

            if (action == "import")
            {
              // Import reads the whole file without repeating the ASCII and size checks that
              // preview performs.
              var licenseContent = File.ReadAllBytes(filePath);
              
              if (! this.ProcessFileOnly)
              {
                // The bytes are wrapped in a zip as a "license.config" entry before being passed
                // to ServiceHelper.AddLicense.
                ServiceHelper.AddLicense(ZipCreator.CreateZipFromByteArray(licenseContent, "license.config"));
              }

              if (AppHelper.IsExpress)
              {
                // MapPath("~") is the site root, and its Parent is the folder that contains the
                // site.
                var dir = new DirectoryInfo(Server.MapPath("~"));

                // A copy in the site root is written only in file-only mode. The copy in the
                // sibling WeltaZo folder is written on every Express import.
                if (this.ProcessFileOnly)
                {
                  File.WriteAllBytes(new FileInfo(Path.Combine(dir.FullName, "license.config")).FullName, licenseContent);
                }

                //WeltaZo folder
                File.WriteAllBytes(new FileInfo(Path.Combine(dir.Parent.FullName, "WeltaZo/license.config")).FullName, licenseContent);
              }

              // The success message is written before the upload is deleted.
              Response.Write(@"<p class=""success-message m-centered"">Import Complete!</p>");

              if (File.Exists(filePath))
              {
                File.Delete(filePath);
              }
            }
          }
          catch (Exception ex)
          {
            // Any failure in preview or import deletes the upload, so the user must upload again.
            // The session transaction is left in place.
            if (File.Exists(filePath))
            {
              File.Delete(filePath);
            }

            var log = new SimpleLogging();
            log.Log(ex);
            Response.Write(@"<p class=""error-message m-centered"">Import license failed. See logs for details.</p>");
          }
        }
      }
      Response.Flush();
      // After flushing, Response.End stops the page. In classic ASP.NET it does this by aborting
      // the request thread, which is why the call sits outside the try blocks.
      Response.End();
    }

    /// <summary>
    /// add key {ProcessLicenseFileOnly} to app settings and set true to avoid processing license against customers api.
    /// </summary>
    protected bool ProcessFileOnly
    {
      get
      {
        // A missing or unparseable value gives false. Boolean.TryParse ignores case, so "TRUE"
        // also enables file-only mode.
        string strProcessFileOnly = ConfigurationManager.AppSettings["ProcessLicenseFileOnly"];
        bool boolTest;
        return (strProcessFileOnly != null && Boolean.TryParse(strProcessFileOnly, out boolTest)) ? boolTest : false;
      }
    }
    
    protected int MaxLicenseFileLength
    {
      get
      {
        string maxLicenseFileLength = ConfigurationManager.AppSettings["MaxLicenseFileLength"];
        int intTest;
        // A missing, non-numeric, zero or negative setting falls back to 1000000. For example, "0"
        // gives 1000000.
        return (maxLicenseFileLength != null && int.TryParse(maxLicenseFileLength, out intTest) && intTest > 0) ? intTest : 1000000;
      }
    }

    /// <summary>
    /// The size limit is compared against the file length in bytes. The contents are then read as
    /// characters, and anything outside 32–126 other than CR and LF fails. For example, a tab (9)
    /// returns "Content is invalid."
    /// </summary>
    private bool IsAsciiTextFile(string path, out string message)
    {
      if (File.Exists(path))
      {
        try
        {
          var fileInfo = new FileInfo(path);
          if (fileInfo.Length > MaxLicenseFileLength)
          {
            message = "Content too large.";
            return false;
          }

          // StreamReader decodes the bytes as UTF-8 by default, so a non-ASCII byte sequence
          // becomes a character of 128 or higher and fails the check below.
          using (var r = new StreamReader(fileInfo.OpenRead()))
          {
            int i;
            while ((i = r.Read()) != -1)
            {
              switch(i)
              {
                case '\n':
                  continue;
                case '\r':
                  continue;

                default:
                  if (i <= 31 || i >= 127)
                  {
                    message = "Content is invalid.";
                    return false;
                  }
                  break;
              }
            }
          }

          message = string.Empty;
          return true;
        }
        catch (IOException)
        {
          message = "Content failed to load.";
          return false;
        }
      }

      message = "Content not found";
      return false;
    }

    /// <summary>
    /// The licenseConfig parameter is the file path that XmlDocument.Load reads. A missing company
    /// or product node, or a missing attribute, throws and is reported by Page_Load as a failed
    /// import.
    /// </summary>
    private string GeneratePreviewTable(string licenseConfig)
    {
      var container = new HtmlGenericControl("div");

      XmlDocument doc = new XmlDocument();
      // With no resolver, external resources referenced by the document are not fetched.
      doc.XmlResolver = null;
      doc.Load(licenseConfig);
      var rootCompanyNode = doc.SelectSingleNode("//company/add");
      var rootProductNode = doc.SelectSingleNode("//product/add");

      var companyNameRow = new HtmlGenericControl("div");
      companyNameRow.InnerText = "Company: " + rootCompanyNode.Attributes["name"].Value;
      container.Controls.Add(companyNameRow);

      container.Controls.Add(new LiteralControl("<br/>"));

      string expirationDateText = null;
      try
      {
        // Treats the expiration as Unix milliseconds converted to local time. For example, "0" on
        // a UTC server gives 01/01/1970. A non-numeric value falls back to showing the raw
        // attribute text.
        expirationDateText = DateTimeOffset.FromUnixTimeMilliseconds(long.Parse(rootProductNode.Attributes["expiration"].Value)).LocalDateTime.ToString("MM/dd/yyyy");
      }
      catch
      {
        //parse error
        expirationDateText = rootProductNode.Attributes["expiration"].Value;
      }
      var licenseExpirationDateRow = new HtmlGenericControl("div");
      licenseExpirationDateRow.InnerText = "License Expiration Date: " + expirationDateText;
      container.Controls.Add(licenseExpirationDateRow);

      container.Controls.Add(new LiteralControl("<br/>"));

      var serialNumberRow = new HtmlGenericControl("div");
      serialNumberRow.InnerText = "Serial Number: " + rootProductNode.Attributes["serialnumber"].Value;
      container.Controls.Add(serialNumberRow);

      container.Controls.Add(new LiteralControl("<br/>"));

      var table = new HtmlGenericControl("table");
      table.Attributes.Add("id", "licensePreview");

      //headerRow
      var headerRow = new HtmlGenericControl("tr");
      AddCellToRow(headerRow, "", true);
      AddCellToRow(headerRow, "Name", true);
      AddCellToRow(headerRow, "Contact", true);
      AddCellToRow(headerRow, "Address", true);
      AddCellToRow(headerRow, "Carriers", true);
      table.Controls.Add(headerRow);

      //companyRow
      var companyRow = new HtmlGenericControl("tr");
      AddCellToRow(companyRow, "Company");
      AddCellToRow(companyRow, rootCompanyNode.Attributes["name"].Value);
      AddCellToRow(companyRow, rootCompanyNode.Attributes["contact"].Value);
      AddCellToRow(companyRow, FormatAddress(rootCompanyNode));
      AddCellToRow(companyRow, FormatCarriers(rootCompanyNode.SelectSingleNode("carriers")));
      table.Controls.Add(companyRow);

      //build site rows
      XmlNodeList siteNodes = doc.SelectNodes("//sites/add");
      // Sites are numbered in document order starting at 1, so two site nodes give the rows "Site
      // 1" and "Site 2".
      int siteCount = 1;
      foreach (XmlNode node in siteNodes)
      {
        var row = new HtmlGenericControl("tr");
        AddCellToRow(row, "Site " + siteCount);
        AddCellToRow(row, node.Attributes["name"].Value);
        AddCellToRow(row, node.Attributes["contact"].Value);
        AddCellToRow(row, FormatAddress(node));
        AddCellToRow(row, FormatCarriers(node.SelectSingleNode("carriers")));
        table.Controls.Add(row);
        siteCount++;
      }

      container.Controls.Add(table);

      //build string
      using (var stringWriter = new StringWriter())
      {
        using (var htmlWriter = new HtmlTextWriter(stringWriter))
        {
          // Renders the control tree to markup. InnerText values are HTML-encoded at this point.
          container.RenderControl(htmlWriter);
          return stringWriter.GetStringBuilder().ToString();
        }
      }
    }

    //html helper methods
    private void AddCellToRow(HtmlGenericControl row, string cellText, bool isHeader = false)
    {
      // The first header cell is empty, so the label column ("Company", "Site n") has no title.
      var cell = new HtmlGenericControl(isHeader ? "th" : "td");
      cell.InnerText = cellText;
      row.Controls.Add(cell);
    }

    //address formatting helper methods
    private string FormatAddress(XmlNode node)
    {
      // Produces "address1, city, state postalcode, country". There is no null check, so a missing
      // attribute throws.
      return node.Attributes["address1"].Value + ", " + node.Attributes["city"].Value + ", " + node.Attributes["state"].Value + " " +
          node.Attributes["postalcode"].Value + ", " + node.Attributes["country"].Value;
    }

    private string FormatCarriers(XmlNode carriersNode)
    {
      // Joins the abbreviation of each child add node, for example "A, B". A missing carriers node
      // or abbreviation attribute throws.
      var nodes = carriersNode.SelectNodes("add").Cast<XmlNode>();
      var abbreviations = nodes.Select(c => c.Attributes["abbreviation"].Value);
      return string.Join(", ", abbreviations);
    }

    //file security
    private string GetValidatedFilePath(string path, string fileName)
    {
      // URL-decodes both parts, normalizes the directory with GetFullPath, and rejects file names
      // that contain invalid file-name characters, which include both path separators. It then
      // requires the combined path to stay under the directory. For example, "..%2Fx" decodes to
      // "../x" and is rejected for its '/'.
      if (string.IsNullOrEmpty(path))
      {
        throw new Exception(@"Invalid File Path");
      }

      if (string.IsNullOrEmpty(fileName))
      {
        throw new Exception(@"Invalid File Path");
      }

      var decodedPath = HttpUtility.UrlDecode(path);
      var normPath = Path.GetFullPath(decodedPath);
      if (normPath.IndexOfAny(Path.GetInvalidPathChars()) > -1)
      {
        throw new Exception(@"Invalid File Path");
      }

      var decodedFileName = HttpUtility.UrlDecode(fileName);
      if (decodedFileName.IndexOfAny(Path.GetInvalidFileNameChars()) > -1)
      {
        throw new Exception(@"Invalid File Path");
      }

      var combinedPath = Path.Combine(normPath, decodedFileName);

      if (!combinedPath.StartsWith(normPath, StringComparison.OrdinalIgnoreCase))
      {
        throw new Exception(@"Invalid File Path");
      }

      return combinedPath;
    }

  }
}
