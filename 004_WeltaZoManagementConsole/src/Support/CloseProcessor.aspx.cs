/*
 * Performs a single resend of close data to a carrier and answers with plain status text instead
 * of a page. Page_Load takes a session key from the r parameter, transmits the job stored under
 * it, and removes the entry whether or not a job was found. DoTransmit turns the job into a
 * close-EDI request and maps the service's message numbers to a short status line, logging the
 * message it picked.
 */
using System;
using System.Diagnostics;
using System.Linq;

using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources.Logging;
using WeltaZo.ManagementConsole.Components;

namespace WeltaZo.ManagementConsole.Support
{
    public partial class CloseProcessor : BasePage
    {
        public CloseProcessor() : base(string.Empty)
        {
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(Request.Params["r"]))
            {
                string result = string.Empty;

                // A missing entry or one of another type yields an empty response body.
                TransmitClosedAccountJob job = Session[Request.Params["r"]] as TransmitClosedAccountJob;
                if (job != null)
                {
                    result = DoTransmit(job);
                }
                // Removing the entry means a repeated request with the same key writes nothing.
                Session.Remove(Request.Params["r"]);
                Response.Write(result);
            }
        }

        protected string DoTransmit(TransmitClosedAccountJob job)
        {
            try
            {
                var req = new CreateCloseEdiRequest
                {
                    ClosedAccount = new ClosedAccount
                    {
                        CloseNumber = job.CloseNumber,
                        AccountIdentifier = new AccountIdentifier
                        {
                            SiteName = job.SiteName,
                            CarrierAbbreviation = job.CarrierAbbreviation,
                            SiteAccountNumber = job.AccountNumber,
                        }
                    },
                    SendEdiToCarrier = true
                };
                // Any exception from building or sending the request ends in the catch below with
                // Transmit Failed.
                var resp = ServiceHelper.ClosingService.CreateCloseEdi(req);

                if (resp == null)
                {
                    return "Transmit Failed: No response from service";
                }
                else
                    if (resp.Messages != null && resp.Messages.Length != 0)
                    {
                        SimpleLogging log = new SimpleLogging();
                        // Ranges are checked in a fixed order, each taking the last matching
                        // message: 903 and up, then 0 to 799, then 900 to 902, then negatives.
                        // With messages 5 and 950, 950 wins and the external failure text is
                        // returned; numbers 800 to 899 match no range and fall through to Result.
                        var fm = resp.Messages.LastOrDefault(x => x.Number >= 903);
                        if (fm != null)
                        {
                            log.Log(fm.Number.ToString() + " " + fm.Description, EventLogEntryType.Warning);
                            return "Transmit incomplete. External transaction failed";
                        }
                        var pm = resp.Messages.LastOrDefault(x => x.Number >= 0 && x.Number < 800);
                        if (pm != null)
                        {
                            log.Log(pm.Number.ToString() + " " + pm.Description, EventLogEntryType.Warning);
                            return "Transmit incomplete. Verify account configuration";
                        }
                        var spm = resp.Messages.LastOrDefault(x => x.Number >= 900 && x.Number < 903);
                        if (spm != null)
                        {
                            log.Log(spm.Number.ToString() + " " + spm.Description, EventLogEntryType.Warning);
                            return "Transmit incomplete. Internal transaction failed";
                        }
                        var tpm = resp.Messages.LastOrDefault(x => x.Number < 0);
                        if (tpm != null)
                        {
                            log.Log(tpm.Number.ToString() + " " + tpm.Description, EventLogEntryType.Warning);
                            return "Transmit incomplete. Transaction failed";
                        }
                    }
                // Reached with no messages or only unmatched ones; Result alone decides between
                // the two texts.
                return resp.Result ? "Transmitted" : "Transmit incomplete";

            }
            catch (Exception exception)
            {
                SimpleLogging log = new SimpleLogging();
                // The exception detail goes only to the log; the caller sees a fixed text.
                log.Log(exception);

                return String.Format("Transmit Failed");
            }
        }
    }
}
