/*
 * Runs queued carrier close jobs taken from session state and renders their outcome as a grid. A
 * caller stores a collection of jobs in Session under a key and passes that key as the "r" request
 * value. Page_Load processes each job in that collection, updating its step, status and message on
 * the job object itself. Render then binds the same session entry to the grid, writes only the
 * grid and removes the entry. Plain jobs go through the plugin hooks, the account close and an
 * optional file transmit, while TransmitClosedAccountJob entries only retransmit an existing close
 * number.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using WeltaZo.Plugins;
using WeltaZo.Web.Components;
using WeltaZo.Web.Core;
using WeltaZo.Web.Support;

namespace WeltaZo.Web.Closing
{
    /// <summary>
    /// Serializable so job lists can be held in session state; the grid binds to these properties,
    /// with CloseDay and CloseTime splitting CloseDate into display text.
    /// </summary>
    [Serializable]
    public class CloseAccountJob
    {
        public DateTime CloseDate { get; set; }
        public string CloseDay
        {
            get
            {
                // Short date text follows the current culture of the request thread.
                return CloseDate.ToShortDateString();
            }
        }

        public string CloseTime
        {
            get
            {
                // Uses a 24-hour clock, so a close at 2:05:09 PM shows as 14:05:09.
                return CloseDate.ToString("HH:mm:ss");
            }
        }

        public string SiteName { get; set; }

        public string CarrierAbbreviation { get; set; }
        public string AccountNumber { get; set; }
        /// <summary>
        /// Set before each stage so that, when a stage throws, it names the stage that failed; that
        /// value is passed to the exception log.
        /// </summary>
        public string LastStep { get; set; }
        public ClosingAccountJobStatus Status { get; set; }
        public string Message { get; set; }
    }

    /// <summary>
    /// Marks an account that is already closed; DoClosing hands such jobs to DoTransmitOnly, which
    /// uses CloseNumber instead of closing again.
    /// </summary>
    [Serializable]
    public class TransmitClosedAccountJob : CloseAccountJob
    {
        public string CloseNumber { get; set; }
    }

    /// <summary>
    /// Summary description for CloseProcessor.
    /// </summary>
    public class CloseProcessor : Page
    {
        protected DataGrid managementDataGrid;

        private WeltaZo.Web.Core.Closing closing = new WeltaZo.Web.Core.Closing();
        private IClosePlugin plugin = AppHelper.ClosePlugin;
        /// <summary>
        /// Each flag is true only when its application setting matches bool.TrueString; all three
        /// are passed unchanged to both TransmitFile calls.
        /// </summary>
        protected bool create = SettingsHelper.ApplicationSettingEquals("CloseCreateFile", bool.TrueString);
        protected bool upload = SettingsHelper.ApplicationSettingEquals("CloseUploadFile", bool.TrueString);
        protected bool overwrite = SettingsHelper.ApplicationSettingEquals("CloseOverWriteExistingFile", bool.TrueString);

        protected void Page_Load(object sender, EventArgs e)
        {
            DoClosing();
        }

        /// <summary>
        /// Replaces the page's normal rendering: only the grid is written, and nothing at all when
        /// the key or the session entry is missing. The entry is removed afterwards, so reloading
        /// the same URL renders nothing and DoClosing finds no jobs to run again.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            string reference = Request["r"];
            if (string.IsNullOrEmpty(reference))
            {
                return;
            }
            // get data
            var jobs = Session[reference] as IEnumerable<CloseAccountJob>;
            if (jobs == null)
            {
                return;
            }
            // show data
            managementDataGrid.DataSource = jobs;
            managementDataGrid.DataBind();
            managementDataGrid.RenderControl(writer);
            // remove data
            Session.Remove(reference);
        }

        private void DoClosing()
        {
            string reference = Request["r"];
            if (string.IsNullOrEmpty(reference))
            {
                return;
            }
            // get data
            var jobs = Session[reference] as IEnumerable<CloseAccountJob>;
            if (jobs == null)
            {
                return;
            }
            // process jobs
            foreach (var job in jobs)
            {
                // check
                if (job is TransmitClosedAccountJob)
                {
                    DoTransmitOnly(job as TransmitClosedAccountJob);
                    continue;
                }
                // update job to the beginning
                job.LastStep = "Begin Close";
                // job started
                job.CloseDate = DateTime.Now;
                job.Status = ClosingAccountJobStatus.Closing;
                try
                {
                    job.LastStep = "Plugin - Before Close";
                    plugin.Before_Carrier_Close(job.SiteName, job.CarrierAbbreviation, job.AccountNumber, job.CloseDate);
                    // default close number
                    string closeNumber = "0";
                    // call close
                    job.LastStep = "Close Account";
                    // An instruction exception from the close is swallowed and leaves the close
                    // number at "0", so the transmit below is skipped and the job still ends as
                    // Complete with no message.
                    try
                    {
                        closeNumber = closing.CloseCarrierByAccountNumber(job.SiteName, job.CarrierAbbreviation, job.AccountNumber);
                    }
                    catch (Integration.Exceptions.WeltaZoInstructionException)
                    {
                    }
                    // track fault
                    Exception faultException = null;
                    // track handled exception
                    Exception handledException = null;
                    // check transmit
                    try
                    {

                        // Transmit runs only for a real close number; an empty result or "0" skips
                        // it.
                        if (!string.IsNullOrEmpty(closeNumber) && !closeNumber.Equals("0"))
                        {
                            job.LastStep = "Transmit File";
                            closing.TransmitFile(job.SiteName, job.CarrierAbbreviation, job.AccountNumber, closeNumber, create, upload, overwrite);
                        }
                    }
                    // https://kb.castsoftware.com/#!Knowledge/View/486/1140396699/.Net-Thread-Abort-exceptions-are-catched-unconditionaly
                    catch (System.Threading.ThreadAbortException ex)
                    {
                        // ResetAbort cancels the abort that would otherwise be raised again at the
                        // end of this catch, so the remaining jobs still run; the abort becomes an
                        // ordinary fault, handled like the general case below.
                        faultException = new Exception("Transmit failed to complete.", ex);
                        System.Threading.Thread.ResetAbort();
                    }
                    // handled
                    catch (Integration.Exceptions.WeltaZoInstructionException ex)
                    {
                        // Instruction exceptions count as handled: the job still completes, with
                        // the exception text as its message.
                        handledException = ex;
                    }
                    // fault
                    catch (Exception ex)
                    {
                        // Other faults are held rather than thrown here so that
                        // After_Carrier_Close still runs for this job.
                        faultException = ex;
                    }
                    job.LastStep = "Plugin - After Close";
                    // The after hook receives the close number, which is "0" when the close
                    // produced none.
                    plugin.After_Carrier_Close(job.SiteName, job.CarrierAbbreviation, job.AccountNumber, closeNumber, job.CloseDate);
                    job.Status = ClosingAccountJobStatus.Complete;
                    job.LastStep = "End Close";
                    // check threw error
                    if (handledException != null)
                    {
                        job.Message = handledException.Message;
                    }
                    else
                        // check faulted but handled the exception
                        if (faultException != null)
                        {
                            // LastStep is set back to the transmit stage before rethrowing so the
                            // log names transmit rather than End Close; the outer catch then turns
                            // the Complete status into Error.
                            job.LastStep = "Transmit File";
                            throw faultException;
                        }
                }
                catch (Exception ex)
                {
                    // Any exception from a plugin hook, or a rethrown transmit fault, ends here;
                    // the job is marked Error, logged with its last step, and the loop moves on to
                    // the next job.
                    job.Status = ClosingAccountJobStatus.Error;
                    job.Message = ex.Message;
                    // create the transaction exception
                    TransactionException exception = new TransactionException(TransactionExceptionSourceType.ClosePlugin, job.LastStep, ex);
                    TransactionExceptionLogger logger = new TransactionExceptionLogger();
                    // pass the record to the log
                    logger.Log(exception);
                }
            }
        }

        /// <summary>
        /// Retransmits with the close number already on the job and calls no plugin hooks; a null
        /// job is ignored. Failures mark the job Error and are logged without a source type or
        /// step.
        /// </summary>
        protected void DoTransmitOnly(TransmitClosedAccountJob job)
        {
            if (job == null)
            {
                return;
            }
            job.LastStep = "Transmit File";
            job.CloseDate = DateTime.Now;
            job.Status = ClosingAccountJobStatus.Closing;
            try
            {
                job.LastStep = "Transmit File";
                closing.TransmitFile(job.SiteName, job.CarrierAbbreviation, job.AccountNumber, job.CloseNumber, create, upload, overwrite);
                job.Status = ClosingAccountJobStatus.Complete;
                job.LastStep = "End Close";
            }
            catch (Exception ex)
            {
                job.Status = ClosingAccountJobStatus.Error;
                job.Message = ex.Message;
                TransactionExceptionLogger logger = new TransactionExceptionLogger();
                logger.Log(new TransactionException(ex));
            }
        }

        protected void managementDataGrid_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                // Cell index 5 is the sixth grid column, expected to hold the status text; the
                // comparison ignores case, and only data rows, not header or footer, are checked.
                if (String.Compare(e.Item.Cells[5].Text, "Error", true) == 0)
                {
                    for (int i = 0; i < e.Item.Cells.Count; i++)
                    {
                        e.Item.Cells[i].ForeColor = System.Drawing.Color.Red;
                    }
                }
            }
        }
    }
}
