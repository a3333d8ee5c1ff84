/*
 * Serves a shipping label as the HTTP response. Page_Load builds a LabelDataRequest from the
 * request parameters and gets the label bytes in one of two ways: from base64 data passed in
 * OrderNumber when SiteName is REPORT_LABEL, or otherwise from a PrintEngine lookup. If the result
 * is missing or empty and an error message is found, a text error label replaces it. WriteBuffer
 * then writes the bytes with a content type chosen from the label's format, and adds a download
 * file name only for PDFs. Any exception while building the label is swallowed and handled like a
 * missing label.
 */
using WeltaZo.Web.Components;
using WeltaZo.Web.Core.Engine.PeripheralObjects;
using System;
using System.Text;

namespace WeltaZo.Web
{
    public class GetLabelData : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            var request = GetLabelDataRequest();
            ShippingLabel buffer;

            // Any exception here, such as a malformed base64 string on the report path or a throw
            // from the print engine, leaves buffer null so the error-label path below runs.
            try
            {
                if (request == null) { return; }

                if (request.SiteName == "REPORT_LABEL")
                {
                    buffer = GetReportLabelBuffer(request);
                }
                else
                {
                    buffer = GetLabelBuffer(request);
                }
            }
            catch
            {
                buffer = null;
            }

            // A null buffer or one with zero bytes counts as no label. An error label replaces it
            // only when CheckLabelError returns a non-empty message; otherwise the null or empty
            // buffer goes to WriteBuffer unchanged.
            if (buffer == null || buffer.GetBytes().Length == 0)
            {
                var error = ShippingLabelHelper.CheckLabelError(request.SiteName, request.OrderNumber, request.ShipmentNumber, request.PackageNumber);
                if (!string.IsNullOrEmpty(error))
                {
                    buffer = new ShippingLabel(Encoding.ASCII.GetBytes(GetErrorLabel(request, error)), ShippingLabel.ShipppingLabelFormat.Text);
                }
            }

            WriteBuffer(buffer, request.ContentName);
        }

        private ShippingLabel GetLabelBuffer(LabelDataRequest request)
        {
            if (request.SiteName == "REPORT_LABEL")
                return GetReportLabelBuffer(request);
            var printEngine = new PrintEngine();

            // Package "0" selects GetAllLabelInfo, which takes no package number. Any other value,
            // including the empty string from a missing parameter, goes to GetLabelInfo for that
            // one package.
            if (request.PackageNumber.Equals("0"))
            {
                return printEngine.GetAllLabelInfo(request.SiteName,
                                                    request.WorkstationName,
                                                    request.OrderNumber,
                                                    request.ShipmentNumber,
                                                    request.PeripheralName,
                                                    string.Empty,
                                                    request.CustomPrefix,
                                                    request.CustomSuffix,
                                                    AppHelper.GetDocTabState(request.WorkstationName));
            }

            return printEngine.GetLabelInfo(request.SiteName,
                                            request.WorkstationName,
                                            request.OrderNumber,
                                            request.ShipmentNumber,
                                            request.PackageNumber,
                                            request.PeripheralName,
                                            string.Empty,
                                            request.CustomPrefix,
                                            request.CustomSuffix,
                                            AppHelper.GetDocTabState(request.WorkstationName));
        }

        private ShippingLabel GetReportLabelBuffer(LabelDataRequest request)
        {
            if (request != null && request.SiteName == "REPORT_LABEL" && !string.IsNullOrEmpty(request.OrderNumber))
            {
                // For report labels the OrderNumber parameter carries the label content itself as
                // base64, which is decoded here and typed as plain text.
                return new ShippingLabel(Convert.FromBase64String(request.OrderNumber), ShippingLabel.ShipppingLabelFormat.Text);
            }
            else
            {
                return null;
            }
        }

        private string GetErrorLabel(LabelDataRequest request, string error)
        {
            var errorLabel = new ErrorLabel(request.PeripheralName);

            return errorLabel.GetLabel(request, error);
        }

        private void WriteBuffer(ShippingLabel buffer, string contentName)
        {
            // A null buffer leaves the response untouched.
            if (buffer != null)
            {
                Response.Clear();
                // Clears any buffered output and headers and turns off buffering, so only the
                // headers set below and the label bytes are sent.
                Response.Buffer = false;
                Response.ClearContent();
                Response.ClearHeaders();
                Response.AddHeader("Content-language", System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
                Response.ContentType = GetResponseContentType(buffer.Format);

                // Only PDFs get a content-disposition attachment header, which makes them download
                // under the order-based file name; images and text get no file name.
                if (buffer.Format == ShippingLabel.ShipppingLabelFormat.PDF)
                {
                    var content = "attachment;filename=\"" + Util.FormParameter(contentName) + ".pdf\"";
                    Response.AddHeader("content-disposition", content);
                }

                Response.BinaryWrite(buffer.GetBytes());
            }
        }

        private string GetResponseContentType(ShippingLabel.ShipppingLabelFormat format)
        {
            // Any format other than PDF or Image, including Text, is served as text/plain.
            if (format == ShippingLabel.ShipppingLabelFormat.PDF)
                return "application/pdf";
            else if (format == ShippingLabel.ShipppingLabelFormat.Image)
                return "image/png";
            else
                return "text/plain";
        }

        private LabelDataRequest GetLabelDataRequest()
        {
            if (Request.QueryString == null) { return null; }

            return new LabelDataRequest()
            {
                SiteName = GetParameterValue("SiteName"),
                OrderNumber = GetParameterValue("OrderNumber"),
                ShipmentNumber = GetParameterValue("ShipmentNumber"),
                PackageNumber = GetParameterValue("PackageNumber"),
                PeripheralName = GetParameterValue("PeripheralName"),
                CustomPrefix = GetParameterValue("Prefix"),
                CustomSuffix = GetParameterValue("Postfix"),
                WorkstationName = GetParameterValue("WorkstationName")
            };
        }

        private string GetParameterValue(string key)
        {
            // Request.Params merges query string, form, cookie and server-variable values. A
            // missing or empty value becomes string.Empty, so request fields are never null; other
            // values are HTML-decoded, e.g. "&amp;" becomes "&".
            if (Request.Params[key] == null) { return string.Empty; }
            if (Request.Params[key].Length == 0) { return string.Empty; }

            return Server.HtmlDecode(Request.Params[key]);
        }
    }
}
