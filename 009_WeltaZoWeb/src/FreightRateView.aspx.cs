/*
 * Writes a plain-text freight rate for the shipment held in the session's dsBase. Page_Load makes
 * sure dsBase has a site name, then asks FreightRateCalculator to verify support and fetch the
 * rate, and writes it through FormatFreightRate. A WeltaZoException goes to the transaction
 * exception log and gives a "Transaction failed" suffix. Any other exception is logged through
 * LogException, which cuts SOAP messages down to their first line, and gives only the
 * not-available text.
 */
using System;
using WeltaZo.Plugins;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Web.Components;
using WeltaZo.Web.Support;

namespace WeltaZo.Web
{
    public class FreightRateView : System.Web.UI.Page
    {
        protected Logger logger = new Logger();
        protected readonly string FreightRateNotAvailable = "Freight rate not available";
        protected readonly string TransactionFailed = "Transaction failed";

        protected void Page_Load(object sender, EventArgs e)
        {
            dsBaseClass dsBase = Session["dsBase"] as dsBaseClass;
            // Without dsBase in the session there is nothing to rate, so only the not-available
            // text is written.
            if (null == dsBase)
            {
                Response.Write(FreightRateNotAvailable);
                return;
            }
            // The calculator is built from dsBase, so a missing site name is filled in first from
            // Session["SiteName"], or with an empty string if that is absent too.
            if (String.IsNullOrEmpty(dsBase.SiteName))
            {
                dsBase.SiteName = (Session["SiteName"] as String) ?? String.Empty;
            }

            try
            {
                var calculator = new FreightRateCalculator(dsBase, true);
                calculator.VerifyFreightRateSupported();
                var rate = calculator.GetFreightRate();
                Response.Write(FormatFreightRate(rate));
            }
            catch (WeltaZoException ex)
            {
                // The WeltaZoException is wrapped in a TransactionException for the transaction
                // log; other exceptions fall through to the next block.
                new TransactionExceptionLogger().Log(new TransactionException(ex));
                Response.Write(String.Format("{0} - {1}", FreightRateNotAvailable, TransactionFailed));
            }
            catch (Exception ex)
            {
                LogException(ex);
                Response.Write(FreightRateNotAvailable);
            }
        }

        private String FormatFreightRate(FreightRate rate)
        {
            // Both rates come as preformatted strings from FreightRate, joined into one line.
            return String.Format("Pub Rate: {0}    Neg Rate: {1}", rate.PubRateAsString, rate.NegRateAsString);
        }

        private void LogException(Exception ex)
        {
            if (ex is System.Web.Services.Protocols.SoapException)
            {
                var soapEx = ex as System.Web.Services.Protocols.SoapException;
                logger.Log(GetMessageFromSoapException(soapEx.Message));
            }
            else
            {
                logger.Log(ex.Message);
            }
        }

        /// <summary>
        /// Keeps only the first line and drops the SOAP type prefix:
        /// "System.Web.Services.Protocols.SoapException: Server was unable to process request.\n
        /// at ..." becomes "Server was unable to process request.". A null or empty message gives
        /// "Unknown exception", and a message with no newline is kept whole.
        /// </summary>
        private string GetMessageFromSoapException(string message)
        {
            if (String.IsNullOrEmpty(message))
            {
                return "Unknown exception";
            }

            int lineEnd = message.IndexOf("\n");
            if (lineEnd < 0)
            {
                lineEnd = message.Length;
            }

            return message.Substring(0, lineEnd)
                          .Replace("System.Web.Services.Protocols.SoapException: ", String.Empty);
        }
    }
}
