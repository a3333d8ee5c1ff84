/*
 * Web endpoint that runs one report plugin and returns its output. The report name and carrier
 * abbreviation come from the request, or else from the session's dsBase object. The plugin's
 * parameters are filled the same way before GetReport runs. An empty result, or the plugin's
 * NoDataReturned event, raises a private exception that becomes a plain "no results" message. Text
 * and dot-matrix output goes to the workstation's label printer; anything else streams to the
 * browser, with a close-plugin hook first for manifest print reports.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security.AntiXss;
using System.Web.UI;
using WeltaZo.Plugins;
using WeltaZo.Web.Components;
using WeltaZo.Web.Support;

namespace WeltaZo.Web.Reports
{
   public class ReportViewer : BasePage
   {
      // This is required by the Code Behind Model
      protected System.Web.UI.HtmlControls.HtmlForm form1;

      protected void Page_Load(object sender, System.EventArgs e)
      {
         string reportName = GetRequestedReportName();
         if (string.IsNullOrEmpty(reportName))
         {
            ReportNotFound("unknown");
            return;
         }

         string carrierAbbrev = GetRequestedReportCarrierAbbreviation();

         // ReportHelper looks the plugin up by name and carrier abbreviation. A null result ends
         // the request with a not-found message.
         IReportPlugin report = ReportHelper.FindByName(reportName, carrierAbbrev);
         if (report == null)
         {
            ReportNotFound(reportName);
            return;
         }

         // The handler throws, so if the plugin raises the event during GetReport, control lands
         // in the NoDataReturnedException catch below.
         report.NoDataReturned += report_NoDataReturned;

         var parameters = report.GetParameters();
         // Fills the parameter objects in the set the plugin returned before they are passed back
         // to GetReport.
         FillParameters(parameters);

         ReportData data = null;
         try
         {
            data = report.GetReport(parameters);
            if (data == null || data.Data == null || data.Data.Length == 0)
            {
               // Also throws NoDataReturnedException from inside the try, so a null or zero-length
               // result is handled the same way as the event.
               report_NoDataReturned();
            }
         }
         catch (NoDataReturnedException)
         {
            // This catch must stay before the general one; otherwise a no-data result would be
            // logged and shown as a report error.
            string name = GetRequestedReportName();
            string noResultsMessage = string.Format("Report {0} did not return any results", name).FormMessage();
            Response.Write(noResultsMessage);
            return;
         }
         catch (Exception exception)
         {
            ReportError(reportName, exception);
            return;
         }

         // Plain text documents and every dot-matrix report go to the label printer; everything
         // else is sent as a file.
         if (data.Format == ReportFormat.TxtDocument
             || report.GetIdentifier().ReportGroup == ReportGroup.DotMatrix)
         {
            LabelOut(data);
         }
         else
         {
            if (report.GetIdentifier().ReportType == ReportType.ManifestPrint)
            {
               // Runs the close-plugin hook with the site and account from the request. A failure
               // is logged as a transaction exception and does not stop the report from being
               // sent.
               try
               {
                  AppHelper.ClosePlugin.After_Manifest_Print(HttpContext.Current.Request.Params["SiteName"], report.GetIdentifier().CarrierAbbreviation, HttpContext.Current.Request.Params["AccountNumber"]);
               }
               catch (Exception ex)
               {
                  TransactionException transactionException = new TransactionException(TransactionExceptionSourceType.ClosePlugin, "After_Manifest_Print", ex);
                  var logger = new TransactionExceptionLogger();
                  logger.Log(transactionException);
               }
            }
            ReportOut(data);
         }
      }

      private void report_NoDataReturned()
      {
         string name = GetRequestedReportName();
         throw new NoDataReturnedException(string.Format(
             "Report {0} did not return any results", name));
      }

      /// <summary>
      /// Request.Params covers the query string, form fields, cookies and server variables. The
      /// session's dsBase supplies the name when none of these has it, and null is returned if both
      /// are empty.
      /// </summary>
      protected string GetRequestedReportName()
      {
         string result = HttpContext.Current.Request.Params["ReportName"];

         if (string.IsNullOrEmpty(result))
         {
            var dsBase = Session["dsBase"] as dsBaseClass.dsBaseClass;
            if (dsBase != null && !string.IsNullOrEmpty(dsBase.ReportName))
            {
               result = dsBase.ReportName;
            }
         }

         return result;
      }

      protected string GetRequestedReportCarrierAbbreviation()
      {
         string result = HttpContext.Current.Request.Params["CarrierAbbreviation"];

         if (string.IsNullOrEmpty(result))
         {
            var dsBase = Session["dsBase"] as dsBaseClass.dsBaseClass;
            if (dsBase != null && !string.IsNullOrEmpty(dsBase.CarrierAbbrev))
            {
               result = dsBase.CarrierAbbrev;
            }
         }

         return result;
      }

      /// <summary>
      /// For each parameter, a request value with the parameter's key wins. Dates go through
      /// AppHelper.FormatDateForQueryString, and other values are copied as they are. Otherwise
      /// ReportHelper fills the value from the session dsBase, which may be null.
      /// </summary>
      protected void FillParameters(HashSet<InputParameter> parameters)
      {
         if (parameters == null)
         {
            return;
         }

         foreach (var parameter in parameters)
         {
            // First try the request
            if (!string.IsNullOrEmpty(HttpContext.Current.Request.Params[parameter.Key]))
            {
               if (parameter is DateTimeInputParameter)
               {
                  parameter.Value = AppHelper.FormatDateForQueryString(HttpContext.Current.Request.Params[parameter.Key]);
               }
               else
               {
                  parameter.Value = HttpContext.Current.Request.Params[parameter.Key];
               }
            }
            // Finally, try the Session
            else
            {
               ReportHelper.SetParameterValue(parameter, Session["dsBase"] as dsBaseClass.dsBaseClass);
            }
         }
      }

      protected void ReportNotFound(string reportName)
      {
         // The name is HTML-encoded before it is echoed. Response.End then ends the response.
         Response.Write("Report was not found: " + AntiXssEncoder.HtmlEncode(reportName, false));
         Response.End();
      }

      protected void ReportError(string reportName, Exception ex)
      {
         // Logged with the report plugin as the source and the report name attached, then a short
         // encoded message is written.
         TransactionException transactionException = new TransactionException(TransactionExceptionSourceType.ReportPlugin, reportName, ex);
         var logger = new TransactionExceptionLogger();
         logger.Log(transactionException);

         Response.Write("Report: " + AntiXssEncoder.HtmlEncode(reportName, false) + " returned an error<br />");
         Response.End();
      }

      // Send document to label printer
      protected void LabelOut(ReportData theReport)
      {
         // PeripheralPort is set in the session by ChangeButton_Click when a label printer is
         // found for the workstation.
         if (string.IsNullOrEmpty(Session["PeripheralPort"].ToString()))
         {
            Response.Write(string.Format("No label printer port found for {0} - {1}",
                                            (Session["SiteName"] as string).FormMessage(),
                                            (Session["WorkstationName"] as string).FormMessage()));
         }
         else
         {
            var shippingLabelHelper = new ShippingLabelHelper(this);
            // The report bytes are Base64-encoded before being passed to the label helper.
            string data = Convert.ToBase64String(theReport.Data);
            shippingLabelHelper.PrintReportLabel(CurrentSiteName,
                                                 CurrentWorkstationName,
                                                 data);
            Response.Write("Report: " + theReport.Name.FormMessage() + " sent to label printer<br />");
         }
      }

      // Send document to user
      protected void ReportOut(ReportData theReport)
      {
         // Clears any output and headers already produced and turns off buffering, so only this
         // file's headers and bytes are sent.
         Response.Clear();
         Response.Buffer = false;
         Response.ClearContent();
         Response.ClearHeaders();
         Response.AddHeader("Content-language", System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
         // Each format sets its content type and Content-Length from the byte count. Spreadsheet,
         // CSV and text formats download as attachments named after the report; PDF, and any other
         // format, is sent inline so the browser shows it.
         switch (theReport.Format)
         {
            case ReportFormat.XlsFile: //95-97
               Response.ContentType = "application/vnd.ms-excel";
               Response.AppendHeader("Accept-Ranges", "none");
               Response.AddHeader("Content-Length", theReport.Data.Length.ToString());
               Response.AddHeader("Content-Disposition", "attachment; filename=" + theReport.Name + ".xls");
               break;
            case ReportFormat.XlsxFile: //2007+
               Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
               Response.AppendHeader("Accept-Ranges", "none");
               Response.AddHeader("Content-Length", theReport.Data.Length.ToString());
               Response.AddHeader("Content-Disposition", "attachment; filename=" + theReport.Name + ".xlsx");
               break;
            case ReportFormat.CsvFile:
               Response.ContentType = "application/csv";
               Response.AppendHeader("Accept-Ranges", "none");
               Response.AddHeader("Content-Length", theReport.Data.Length.ToString());
               Response.AddHeader("Content-Disposition", "attachment; filename=" + theReport.Name + ".csv");
               break;
            case ReportFormat.TxtFile:
               Response.ContentType = "text/plain";
               Response.AppendHeader("Accept-Ranges", "none");
               Response.AddHeader("Content-Length", theReport.Data.Length.ToString());
               Response.AddHeader("Content-Disposition", "attachment; filename=" + theReport.Name + ".txt");
               break;
            case ReportFormat.PdfDocument:
            default:
               Response.ContentType = "application/pdf";
               Response.AppendHeader("Accept-Ranges", "none");
               Response.AddHeader("Content-Length", theReport.Data.Length.ToString());
               Response.AddHeader("Content-Disposition", "inline; filename=" + theReport.Name + ".PDF");
               break;
         }
         Response.BinaryWrite(theReport.Data);
         Response.End();
      }

      /// <summary>
      /// Carries the no-data case out of the plugin call so Page_Load can handle it apart from real
      /// errors.
      /// </summary>
      private class NoDataReturnedException : Exception
      {
         public NoDataReturnedException(string message)
            : base(message)
         {
         }
      }
   }
}
