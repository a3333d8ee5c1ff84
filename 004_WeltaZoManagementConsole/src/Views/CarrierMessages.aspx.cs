/*
 * Lets a user pick a carrier, or "ALL", from a drop-down, collects that carrier's messages through
 * MessageChecker and binds them to a grid along with the time of the check. A check runs on the
 * first load when the query string has check=true, and again from CheckMessageButton_Click. Each
 * grid row shows its processed status, and rows of type Error or Outbound get a disabled process
 * link. Clicking process on an unprocessed row rebuilds the message from that row's data keys and
 * sends it to ServiceHelper.ProcessMessage. A processed DALSALOR message ending in "TAC UPDATE"
 * registers a script that opens a terms page in a new window.
 */
namespace WeltaZo.ManagementConsole.Views
{
	using WeltaZo.ManagementConsole.MessageCheckers;
	using System;
	using System.Data;
	using System.Diagnostics;
	using System.Threading;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using WeltaZo.Integration.DataObjects.Management;
	using WeltaZo.ManagementConsole.Components;
    using System.Linq;
    using System.Collections.Generic;

    public partial class CarrierMessages : BasePage
	{
		public CarrierMessages() : base(TabNames.Accounts)
		{
		}

		/// <summary>
		/// Fills the drop-down and drives the loop in CheckMessages, so adding a carrier here adds
		/// both a list item and a MessageChecker call.
		/// </summary>
		protected IEnumerable<string> carriersWithMessages = new[] { "FDX", "DALSALOR" };

		#region Event Handlers

		protected void Page_Load(object sender, EventArgs e)
		{
			// On a postback the list is not rebuilt, because clearing and refilling it would throw
			// away the carrier the user picked.
			if (!this.Page.IsPostBack)
			{
                // The list must be filled before CheckMessages reads SelectedValue. On a fresh
                // load that value is "ALL" at index 0, so a check=true request checks every
                // carrier.
                this.InitAvailableCarriersList();
                if (Request.QueryString["check"] == "true")
                {
                    this.CheckMessages();
                }
			}
		}

        private void CheckMessages()
        {
            List<CarrierMessage> carrierMessages = new List<CarrierMessage>();
            // Any exception ends the loop but keeps the messages already added, which are still
            // bound. For example, if the FDX check throws, DALSALOR is never checked.
            try
            {
                foreach (string carrier in carriersWithMessages)
                {
                    // "ALL" matches every carrier, while any other value must equal a carrier name
                    // exactly, case included.
                    if (AvailableCarrierList.SelectedValue == "ALL" || AvailableCarrierList.SelectedValue == carrier)
                    {
                        MessageChecker messageChecker = new MessageChecker(carrier);
                        var messages = messageChecker.GetMessages();

                        carrierMessages.AddRange(messages);
                    }
                }

            }
            catch
            {
            }

            // The label also shows when an exception stopped the loop before any message was
            // added.
            if (carrierMessages.Count > 0)
            {
                NoMessagesFoundLabel.Visible = false;
            }
            else
            {
                NoMessagesFoundLabel.Visible = true;
            }

            // The terms page opens here only when DALSALOR is chosen directly, not when "ALL" is
            // selected.
            if (AvailableCarrierList.SelectedValue == "DALSALOR"
                 && carrierMessages.Any(x => x.Message.EndsWith("TAC UPDATE") && x.Processed))
            {
                ShowDalsalorTermsAndConditions();
            }

            // LastChecked is local time, so the ToLocalTime call in BindMessages leaves it
            // unchanged.
            var result = new CheckMessageResult
            {
                LastChecked = DateTime.Now,
                CarrierMessages = carrierMessages
            };
            BindMessages(result);
        }

        private static MessageProperties[] GetMessageForAccount(string carrierAbbreviation, string accountName, string accountNumber, string siteName)
        {
            try
            {
                // Any exception from the service call turns into a null return.
                return ServiceHelper.GetMessages(carrierAbbreviation, accountName, accountNumber,
                                                 siteName);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// A null account gives null. A failing service call gives a one-element array holding an
        /// FdxMessageProperties whose Message is "Error retrieving Messages for " plus the carrier
        /// abbreviation.
        /// </summary>
        private static MessageProperties[] GetMessageForAccount(Account account)
        {
            MessageProperties[] messages = null;
            if (account != null)
            {
                try
                {
                    messages = ServiceHelper.GetMessages(account.CarrierAbbreviation, account.AccountName,
                                                  account.AccountNumber,
                                                  account.SiteName);
                }
                catch (Exception)
                {
                    messages = new[]
                              {
                                  new MessageProperties
                                  {
                                      Item = new FdxMessageProperties
                                             {
                                                 Message =
                                                     "Error retrieving Messages for " +
                                                     account.
                                                     CarrierAbbreviation
                                             }
                                  }
                              };
                }
            }
            else
            {
                return null;
            }

            return messages;
        }

        /// <summary>
        /// Turns one MessageProperties into a CarrierMessage according to the runtime type of its
        /// Item, testing Dalsalor, then Mex, then Fdx. Each branch returns after adding, and an
        /// Item of any other type adds nothing.
        /// </summary>
        private void AddCarrierMessages(string carrierAbbreviation, string accountName,
                               string accountNumber, string siteName,
                               List<CarrierMessage> carrierMessages, MessageProperties message )
        {
            if (message == null || message.Item == null) return;

            if (message.Item is DalsalorMessageProperties)
            {
                var messageProp = message.Item as DalsalorMessageProperties;
                if (messageProp != null)
                {
                    var carrierMessage = new CarrierMessage();
                    carrierMessage.MessageKey = messageProp.ReferenceNumber;
                    carrierMessage.AccountName = accountName;
                    carrierMessage.AccountNumber = accountNumber;
                    carrierMessage.SiteName = siteName;
                    carrierMessage.Carrier = carrierAbbreviation;
                    carrierMessage.Processed = messageProp.IsProcessed;
                    carrierMessage.Type = messageProp.Type;
                    carrierMessage.Message = messageProp.Message;
                    carrierMessages.Add(carrierMessage);

                    // A processed DALSALOR "TAC UPDATE" message opens the terms page as soon as it is
                    // added.
                    if (messageProp.Message.EndsWith("TAC UPDATE") && messageProp.IsProcessed)
                    {
                        ShowDalsalorTermsAndConditions();
                    }
                    return;
                }
            }

            if (message.Item is MexMessageProperties)
            {
                var messageProp = message.Item as MexMessageProperties;

                if (messageProp != null)
                {
                    // Processed and Type are not set here, so Mex rows keep the CarrierMessage
                    // defaults.
                    var carrierMessage = new CarrierMessage();
                    carrierMessage.MessageKey = messageProp.SortCodeVersion;
                    carrierMessage.AccountName = accountName;
                    carrierMessage.AccountNumber = accountNumber;
                    carrierMessage.SiteName = siteName;
                    carrierMessage.Carrier = carrierAbbreviation;
                    carrierMessage.Message = messageProp.Message;
                    carrierMessages.Add(carrierMessage);
                    return;
                }
            }

            if (message.Item is FdxMessageProperties)
            {
                var messageProp = message.Item as FdxMessageProperties;

                if (messageProp != null)
                {
                    var carrierMessage = new CarrierMessage();
                    carrierMessage.MessageKey = String.Empty;
                    carrierMessage.AccountName = accountName;
                    carrierMessage.AccountNumber = accountNumber;
                    carrierMessage.SiteName = siteName;
                    carrierMessage.Carrier = carrierAbbreviation;
                    // The FDX text is parsed as a query string. "Type=Export&Status=Delivered"
                    // yields "Delivered", and "Type=Import&Status=X" adds nothing. Plain text with
                    // no "=" has no named keys, so it is used as is. "Status=Done" with no Type
                    // leaves Message unset.
                    var resms = HttpUtility.ParseQueryString(messageProp.Message);

                    if (resms.HasKeys())
                    {
                        if (!string.IsNullOrEmpty(resms["Type"]))
                        {
                            // The comparison ignores case, so Import-type messages of any casing
                            // are dropped.
                            if (string.Compare(resms["Type"], "Import", true) == 0) return;

                            if (!string.IsNullOrEmpty(resms["Status"]))
                            {
                                carrierMessage.Message = resms["Status"];
                            }
                            else if (!string.IsNullOrEmpty(resms["Description"]))
                            {
                                carrierMessage.Message = resms["Description"];
                            }
                            else
                            {
                                carrierMessage.Message = messageProp.Message;
                            }
                        }
                    }
                    else
                    {
                        carrierMessage.Message = messageProp.Message;
                    }

                    // Every FDX message is marked processed, so its row shows "Processed" and
                    // RowCommand never sends it.
                    carrierMessage.Processed = true;
                    carrierMessages.Add(carrierMessage);
                    return;
                }
            }
        }

        private void ShowDalsalorTermsAndConditions()
        {
            // With the application at "/app", the url becomes "/app/GoLive/DALSALORTac.aspx".
            string url = VirtualPathUtility.ToAbsolute("~") + "/GoLive/DALSALORTac.aspx";
            string script = string.Format("<script language='JavaScript'>window.open('{0}','_blank');</script>", url);
            // Registering with the same type and key more than once in a request emits a single
            // script block, even when both AddCarrierMessages and CheckMessages ask for it.
            ClientScript.RegisterClientScriptBlock(typeof(Page), "openupstac", script, false);
        }

        private void AddCarrierMessages(List<CarrierMessage> carrierMessages, MessageProperties message, Account account)
        {
            
            // The account must not be null, because its fields are read directly.
            AddCarrierMessages(account.CarrierAbbreviation, account.AccountName, account.AccountNumber, account.SiteName,carrierMessages, message);
        }
        #endregion

        protected void CheckMessageButton_Click(object sender, EventArgs e)
        {
           
            CheckMessages();
        }

        protected void carrierMessagesGridView_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header and footer rows are skipped because they carry no CarrierMessage.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var carrierMessage = (CarrierMessage)e.Row.DataItem;
                Label messageStatus = (Label)e.Row.FindControl("MessageStatus");

                // RowCommand reads this label text later to decide whether the row still needs
                // processing.
                messageStatus.Text = carrierMessage.Processed ? "Processed" : "Not Processed";

                // Type is compared ignoring case. A null Type, as on Mex rows, matches neither
                // value, so the link stays active.
                if ("Error".Equals(carrierMessage.Type, StringComparison.OrdinalIgnoreCase) ||
                    "Outbound".Equals(carrierMessage.Type, StringComparison.OrdinalIgnoreCase))
                {
                    LinkButton process = (LinkButton)e.Row.FindControl("ProcessMessage");

                    process.Enabled = false;
                    // Removing href and OnClientClick, not only setting Enabled, keeps a click in
                    // the browser from posting back.
                    process.Attributes.Remove("href");
                    process.Attributes.CssStyle[HtmlTextWriterStyle.Color] = "gray";
                    process.Attributes.CssStyle[HtmlTextWriterStyle.Cursor] = "default";

                    if (process.OnClientClick != null)
                    {
                        process.OnClientClick = null;
                    }
                }
            }
        }

        protected void carrierMessagesGridView_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            var watch = Stopwatch.StartNew();
            // Take the data from their respective columns.
            int selRowIndex  = ((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex; 
            // A row whose label already reads "Processed" is skipped, and so is one whose label
            // cannot be found.
            Label messageStatus = carrierMessagesGridView.Rows[selRowIndex].FindControl("MessageStatus") as Label;
            if (messageStatus != null)
            {
                if (messageStatus.Text != "Processed")
                {
                    CarrierMessage carrierMessage = new CarrierMessage();
                    // Data keys are read by position in the order MessageKey, AccountName,
                    // AccountNumber, SiteName, Carrier, Type, Message, Processed. The grid's key
                    // fields must keep that order, or values land in the wrong properties.
                    carrierMessage.MessageKey = DataKeyValueAsString(carrierMessagesGridView.DataKeys[selRowIndex].Values[0]);
                    carrierMessage.AccountName = DataKeyValueAsString(carrierMessagesGridView.DataKeys[selRowIndex].Values[1]);
                    carrierMessage.AccountNumber = DataKeyValueAsString(carrierMessagesGridView.DataKeys[selRowIndex].Values[2]);
                    carrierMessage.SiteName = DataKeyValueAsString(carrierMessagesGridView.DataKeys[selRowIndex].Values[3]);
                    carrierMessage.Carrier = DataKeyValueAsString(carrierMessagesGridView.DataKeys[selRowIndex].Values[4]);
                    carrierMessage.Type = DataKeyValueAsString(carrierMessagesGridView.DataKeys[selRowIndex].Values[5]);
                    carrierMessage.Message = DataKeyValueAsString(carrierMessagesGridView.DataKeys[selRowIndex].Values[6]);
                    // A stored true becomes "True" and matches regardless of case. Any other
                    // value, including an empty string from a null key, counts as unprocessed.
                    carrierMessage.Processed = String.Compare(DataKeyValueAsString(carrierMessagesGridView.DataKeys[selRowIndex].Values[7]), Boolean.TrueString, true) == 0;

                    if (!carrierMessage.Processed)
                    {
                        ManagementResponse response = ServiceHelper.ProcessMessage(carrierMessage.Carrier, carrierMessage.AccountName,
                                          carrierMessage.AccountNumber,
                                          carrierMessage.SiteName, carrierMessage.Type, carrierMessage.Message, carrierMessage.MessageKey);

                        // A null response and a false Result both show "Unable to process". The
                        // grid is not rebound, so only this label changes.
                        if (response == null || !response.Result)
                        {
                            messageStatus.Text = "Unable to process";
                        }
                        else
                        {
                            messageStatus.Text = "Processed";
                        }
                    }
                }
            }
            watch.Stop();
            // Stretches the handler to at least 2500 ms. If it took 400 ms, diff is 2100 and the
            // thread sleeps 2100 ms; if it took 3000 ms, diff is negative and there is no sleep.
            // The delay also applies when nothing was sent.
            var diff = 2500 - watch.ElapsedMilliseconds;
            if (diff > 0)
            {
                Thread.Sleep(Convert.ToInt32(diff));
            }
        }
        private void BindMessages(CheckMessageResult result)
        {
            // With a null result, the grid and the last-checked text keep what they showed before.
            if (result == null || result.CarrierMessages == null) return;

            carrierMessagesGridView.DataSource = result.CarrierMessages;
            carrierMessagesGridView.DataBind();
            LastChecked.Text = "Last checked on " + result.LastChecked.ToLocalTime().ToString();
        }

        protected void InitAvailableCarriersList()
        {
            AvailableCarrierList.Items.Clear();
            foreach (string carrier in carriersWithMessages)
            {
                AvailableCarrierList.Items.Add(carrier);
            }

            // "ALL" is inserted at index 0 after the carriers are added, which makes it the
            // default selection.
            AvailableCarrierList.Items.Insert(0, "ALL");
        }

        protected string DataKeyValueAsString(object dataKeyValue)
        {
            // Null data key values become an empty string, so the comparisons and the service call
            // get text rather than null.
            return dataKeyValue != null ? dataKeyValue.ToString() : String.Empty;
        }
    }

    /// <summary>
    /// Carries one check's messages and the time it ran, from CheckMessages to BindMessages.
    /// </summary>
    [Serializable]
    internal class CheckMessageResult
    {
        public DateTime LastChecked { get; set; }

        public List<CarrierMessage> CarrierMessages { get; set; } 
    }
}
