/*
 * Lists API users in a grid, filtered by search text and by an all, active or inactive choice.
 * Staff can toggle a user's active state, replace a user's key or add a user. Every change handler
 * ends by calling BindData, which rereads the users through GetBindingData so the grid shows the
 * stored state. Keys typed on the page go through Crypto.HashPassword first, so
 * SOLVETORApiUserHelper receives the hash and never the typed key. GenerateApiKey is a page web
 * method that returns a new random key string.
 */
using System;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Web.UI.WebControls;
using WeltaZo.ManagementConsole.Components;


namespace WeltaZo.ManagementConsole.Support
{
    using System.Collections.Generic;
	using System.Web.Helpers;

	public partial class SOLVETORApiKeys : BasePage
    {
        public SOLVETORApiKeys()
            : base(TabNames.Users)
        {
        }

		protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindData();
            }
        }

		protected void BindData()
        {
            usersGridView.DataSource = GetBindingData();
            usersGridView.DataBind();
        }

        protected IEnumerable<SOLVETORApiUser> GetBindingData()
        {
            // The search text is upper-cased before it is handed to the helper.
            var searchValue = searchValueTextBox.Text.ToUpper();
            var filterIndex = UserFilter.SelectedIndex;
            return GetData(searchValue, filterIndex).AsQueryable();
        }

        protected IEnumerable<SOLVETORApiUser> GetData(string searchValue, int activeType)
        {
            // The filter index is passed to the helper here and is also applied again below.
            var users = SOLVETORApiUserHelper.GetUsersFiltered(searchValue, activeType).AsQueryable();

            if(UserFilter.SelectedIndex == 0)
            {
                return Sort(users);
            }

            // Index 1 keeps active users and any other nonzero index keeps inactive ones; for
            // example, index 2 compares IsActive with false.
            return Sort(users.Where(x => x.IsActive == (UserFilter.SelectedIndex == 1) ));
        }

        protected IEnumerable<SOLVETORApiUser> Sort(IEnumerable<SOLVETORApiUser> items)
        {
            return items.OrderBy(x => x.AppName);
        }

        protected void usersGridView_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var user = e.Row.DataItem as SOLVETORApiUser;
                if (user != null)
                {
                    var statusLabel = e.Row.FindControl("UserStatus") as Label;
                    if (statusLabel != null)
                    {
                        statusLabel.Text = user.IsActive ? "Active" : "Inactive";
                    }
                    // The toggle link is taken as the first control in the fourth cell, and its
                    // text offers the opposite of the user's current state.
                    var linkButton = e.Row.Cells[3].Controls[0] as LinkButton;
                    if (linkButton != null)
                    {
                        linkButton.Text = (!user.IsActive) ? "Activate" : "Inactivate";
                    }
                }
            }
        }

        protected void usersGridView_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Sort and Delete commands return early, and every other command is treated as the
            // active-state toggle.
            if (e.CommandName == "Sort")
            {
                return;
            }

            if (e.CommandName == "Delete")
            {
                return;
            }

            // CommandArgument carries the row index, which selects the user id from the grid's
            // DataKeys.
            int rowIndex = Convert.ToInt32(e.CommandArgument);
            string currentRowId = usersGridView.DataKeys[rowIndex].Value.ToString();
            try
            {
                var user = SOLVETORApiUserHelper.GetUser(int.Parse(currentRowId));
                // The flag is flipped from the value just reread, not from what the grid last
                // showed.
                SOLVETORApiUserHelper.SetUserActiveStatus(user.Id, !user.IsActive);

                Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('success', 'User updated');});", true);
            }
            catch
            {
                Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('error', 'Unable to compelete transaction');});", true);
            }
            finally
            {
                // This runs on success and on failure, so the grid always reflects the stored
                // data.
                this.BindData();
            }

        }

        protected void searchButton_Click(object sender, EventArgs e)
        {
            this.BindData();
        }

        protected void usersGridView_Sorting(object sender, GridViewSortEventArgs e)
        {
            // Sorting goes through the base page helper, using the same filtered data the grid was
            // bound with.
            SortAndBind(this.usersGridView, GetBindingData(), e);
        }

        protected void UserFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.BindData();
        }

        protected void changeApiKey_Click(object sender, EventArgs e)
        {
            var apiKey = newApiKey.Text;

            int apiUserId;
            bool isValid = int.TryParse(hdnApiUserId.Value, out apiUserId);

            // An empty key, or a hidden id that is not an integer, does nothing and shows no
            // message.
            if (!string.IsNullOrEmpty(apiKey) && isValid)
            {
                try
                {
                    SOLVETORApiUserHelper.ChangeApiKey(apiUserId, Crypto.HashPassword(apiKey));

                    Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('success', 'Api Key has been updated');});", true);
                }
                catch (Exception)
                {
                    Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('error', 'Unable to compelete transaction');});", true);
                }
            }
        }

        protected void btnAddNewApiUser_Click(object sender, EventArgs e)
        {
            try
            {
                var appName = txtNewApiUserAppName.Text;
                var apiKey = txtNewApiUserApiKey.Text;

                // New users start active, and only the hash of the typed key is passed on.
                SOLVETORApiUserHelper.AddUser(new SOLVETORApiUser()
                {
                    IsActive = true,
                    AppName = appName,
                    ApiKey = Crypto.HashPassword(apiKey)
                });
                Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('success', 'Added new Api User.');});", true);
            }
            catch (DataException)
            {
            }
            catch (Exception ex)
            {
                // A unique constraint failure, recognised by its message text, is reported as a
                // duplicate App Name, and other errors get a generic message. A DataException is
                // caught above and shows no message.
                if (ex.Message.Contains("UNIQUE KEY constraint"))
                {
                    Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('error', 'Unable to save new Api User. Please enter a unique App Name');});", true);
                }
                else
                {
                    Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('error', 'Unable to save new Api User.');});", true);
                }
            }
            finally
            {
                this.BindData();
            }
        }

		[System.Web.Services.WebMethod]
        public static string GenerateApiKey()
        {
            // Sixteen random bytes from the cryptographic generator fill the Guid, whose ToString
            // gives the 36-character hyphenated form.
            var bytes = new byte[16];
            using (var rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(bytes);
            }
			return new Guid(bytes).ToString();
        }
    }
}
