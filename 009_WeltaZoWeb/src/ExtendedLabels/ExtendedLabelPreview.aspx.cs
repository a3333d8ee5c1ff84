/*
 * Renders a PDF preview of an extended label from query-string values. Page_Load finds the report
 * plugin identified as "Extended Label Preview" and fills its Layout, LogoB64, BannerText and
 * QRCodeData parameters. It then asks the plugin for the report and hands the result to ReportOut,
 * which streams the PDF inline or writes a plain text notice.
 */
using System;
using System.Linq;
using System.Web.UI;
using WeltaZo.Plugins;
using WeltaZo.Plugins.MessageState;
using WeltaZo.Web.Components;

namespace WeltaZo.Web.ExtendedLabels
{
    public partial class ExtendedLabelPreview : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            IReportPlugin reportPlugin = AppHelper.ReportPlugins
                .Where(x => x.GetIdentifier() != null && x.GetIdentifier().Name.Equals("Extended Label Preview", StringComparison.OrdinalIgnoreCase))
                .FirstOrDefault();

            // Without the plugin, the method returns without writing a response of its own.
            if (reportPlugin == null) return;

            // The plugin must expose parameters keyed Layout, LogoB64, BannerText and QRCodeData;
            // a missing key makes the indexers below throw.
            var parameters = reportPlugin.GetParameters().ToDictionary(x => x.Key, x => x);

            parameters["Layout"].Value = Request["layout"];
            parameters["LogoB64"].Value = CurrentImageToReportParameter(Request["logoMsgId"]);
            parameters["BannerText"].Value = Request["banner"];
            parameters["QRCodeData"].Value = Request["qr"];

            ReportData report = null;
            // Any failure while building the report is swallowed and ends in the not-available
            // text.
            try
            {
                report = reportPlugin.GetReport(parameters.Values);
            }
            catch
            {
                report = null;
            }
            ReportOut(report);
        }

        /// <summary>
        /// The logo is read only once: the stored entry is deleted as soon as it is fetched, then
        /// gunzipped and base64-encoded. An unknown id gives null.
        /// </summary>
        protected string CurrentImageToReportParameter(string msgId)
        {
            using (var messageStateController = new MessageStateController())
            {
                var result = messageStateController.Get(msgId);

                if (result != null)
                {
                    messageStateController.Delete(msgId);
                    return Convert.ToBase64String(Gzip.Uncompress(result));
                }
                else
                {
                    return null;
                }
            }
        }

        protected void ReportOut(ReportData report)
        {
            if (report != null && report.Data != null && report.Data.Length > 0)
            {
                Response.Clear();
                Response.Buffer = false;
                Response.AddHeader("Content-Length", report.Data.Length.ToString());
                Response.AddHeader("Content-Disposition", "inline; filename=Extended Label Preview.pdf");
                Response.ContentType = "application/pdf";
                Response.BinaryWrite(report.Data);
                Response.Flush();
                Response.End();
            }
            else
            {
                Response.Write("Extended label preview not available");
                Response.End();
            }
        }
    }
}
