/*
 * Code-behind for a page that either creates a management user or edits the one named by the
 * "username" request parameter, and manages the workstations assigned to that user. On first load
 * it fills the role and workstation drop-downs and then, for an existing user, fills the form
 * through BindUser, which also removes already-assigned workstations from the drop-down;
 * BindWorkstations must therefore run before BindUser. Save validates the input, builds a
 * ManagementUser through GetUserOrNew and either updates or adds it through UserHelper. The
 * row-delete, add and drop-down handlers act on the user named in the disabled user-name box and
 * rebind the form, reporting results as client-side notifications.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using WeltaZo.Integration.Exceptions;
using WeltaZo.ManagementConsole.Components;

namespace WeltaZo.ManagementConsole.Views
{
    public partial class UserDetailView : BasePage
    {
        public UserDetailView() : base(TabNames.Users) {}

        protected void Page_Load(object sender, EventArgs e)
        {
            // Controls are bound only on the first request; on postbacks they keep their contents
            // through view state, and rebinding here would overwrite what the user typed.
            if (!IsPostBack)
            {
                BindRoles();
                BindWorkstations();

                SiteWorkstationPanel.Enabled = Request.Params["username"] != null;
				ChangePasswordButton.Visible = Request.Params["username"] != null;

                if (Request.Params["username"] != null)
                {
                    BindUser(Request.Params["username"]);

                    // A signed-in user editing their own record (name compared ignoring case)
                    // cannot deactivate themselves or change their own role.
                    if (User.Identity.Name.Equals(Request.Params["username"], StringComparison.InvariantCultureIgnoreCase))
                    {
                        isActive.Enabled = false;
                        roleDropDown.Enabled = false;
                    }

                    SiteWorkstationPanel.Enabled = true;
                    ChangePasswordButton.Visible = true;
                    // For an existing user the password box is locked and the confirmation hidden,
                    // so a new password goes through changePassword_Click instead of Save.
                    passwordTextBox.Enabled = false;
                    confirmPasswordSection.Visible = false;
                }
            }
        }

        private void BindRoles()
        {
            roleDropDown.DataSource = ServiceHelper.GetAllRoles();
            // Only the text field is set, so each item's value is also its Name; BindUser later
            // selects by text and Save reads roleDropDown.Text.
            roleDropDown.DataTextField = "Name";
            roleDropDown.DataBind();
        }

        private void BindWorkstations()
        {
            WorkstationDropDown.DataSource = GetBindableWorkstationNames();
            WorkstationDropDown.DataBind();
        }

        private void BindUser(string username)
        {
            BindUser(GetUser(username));
        }

        /// <summary>
        /// Fills the form from the user, selects the role, binds the assigned-workstation grid and
        /// prunes the drop-down; the user-name box is disabled because the grid and add handlers
        /// read the user name back from it.
        /// </summary>
        private void BindUser(ManagementUser user)
        {
            UserDetailTitle.Text = FormHelper.FormatMessage(string.Format("Edit: {0}", user.UserName));
            userNameTextBox.Text = user.UserName;
            userNameTextBox.Enabled = false;

            firstNameTextBox.Text = FormHelper.FormatMessage(user.FirstName);
            lastNameTextBox.Text = FormHelper.FormatMessage(user.LastName);
            emailAddressTextBox.Text = FormHelper.FormatMessage(user.EmailAddress);
            isActive.Checked = user.IsActive;
            mustChangePassword.Checked = user.MustChangePassword;

            // If no role name matches the user's group, the current selection stays.
            // ClearSelection is needed first because a DropDownList throws when more than one item
            // is marked selected.
            var item = roleDropDown.Items.FindByText(user.UserGroup);
            if (item != null)
            {
                roleDropDown.ClearSelection();
                item.Selected = true;
            }

            var allWorkstations = GetAssignedWorkstationNames(user);

            GridView1.DataSource = allWorkstations;
            GridView1.DataBind();

            // Assigned workstations are taken out of the drop-down so the same one cannot be
            // offered for adding again.
            foreach (var workstation in allWorkstations)
            {
                FormHelper.RemoveListItemByText(WorkstationDropDown, workstation.WorkstationName);
            }

            // The single remaining item is normally the ALL_WORKSTATIONS entry at index 0, meaning
            // every workstation is already assigned, so the drop-down is left empty.
            if (WorkstationDropDown.Items.Count == 1)
            {
                WorkstationDropDown.Items.RemoveAt(0);
            }
        }

        private ManagementUser GetUser(string username)
        {
            // The request value is URL-decoded before the lookup; callers that pass the text box
            // value are decoded here too.
            return UserHelper.GetUser(HttpUtility.UrlDecode(username));
        }

        private IEnumerable<BindableWorkstationName> GetAssignedWorkstationNames(ManagementUser user)
        {
            // A null or empty array gives an empty result so the grid binds with no rows.
            if (user.WorkstationNames == null || user.WorkstationNames.Length == 0)
            {
                return new BindableWorkstationName[0];
            }

            // The sequence is lazy and is enumerated twice in BindUser, once by DataBind and once
            // by the pruning loop; the wrapper gives the grid a WorkstationName property.
            return user.WorkstationNames.OrderBy(x => x).Select(x => new BindableWorkstationName { WorkstationName = x });
        }

        private IEnumerable<string> GetBindableWorkstationNames()
        {
            var items = ServiceHelper.GetAllWorkstations();

            // With no workstations, or a null result, the drop-down gets no items at all, not even
            // the ALL_WORKSTATIONS entry.
            if (null != items && items.Count() > 0)
            {
                List<string> bindableItems = items.Select(x => x.WorkstationName).OrderBy(x => x).ToList();

                // For workstations "B" and "A" the list becomes "ALL WORKSTATIONS", "A", "B";
                // index 0 is the entry WorkstationDropDown_SelectedIndexChanged ignores.
                bindableItems.Insert(0, BindableWorkstationName.ALL_WORKSTATIONS);

                return bindableItems;
            }

            return new string[0];
        }

        /// <summary>
        /// An existing user is reloaded from the store so properties not set from the form keep
        /// their stored values; otherwise an empty user is returned.
        /// </summary>
        private ManagementUser GetUserOrNew()
        {
            if (Request.Params["username"] != null)
            {
                return GetUser(Request.Params["username"]);
            }

            ManagementUser newUser = new ManagementUser();
            return newUser;
        }

        protected void saveButton_Click(object sender, EventArgs e)
        {
            // Each failed check marks a validator invalid, which makes Page.IsValid false below,
            // and registers an error notification; the duplicate-name and password checks run only
            // when creating a user.
            if (string.IsNullOrEmpty(userNameTextBox.Text))
            {
                UserNameRequired.IsValid = false;

                // User-name errors use key "notifyU" and password errors "notifyP"; registering
                // again under the same type and key is ignored, so at most one message of each
                // kind appears.
                Page.ClientScript.RegisterClientScriptBlock(typeof(System.Web.UI.Page),
                    script: "$(document).ready(function(){$.dsNotification('error', 'A User Name Is Required', 0);});",
                    key: "notifyU",
                    addScriptTags: true);
            }
            else if (Request.Params["username"] == null)
            {
                // Check if the User Name has alres been added.
                ManagementUser existingUser = UserHelper.GetUser(userNameTextBox.Text);

                // An existing account with the entered name blocks creation.
                if (existingUser != null)
                {
                    UserNameRequired.IsValid = false;

                    Page.ClientScript.RegisterClientScriptBlock(typeof(System.Web.UI.Page),
                        script: "$(document).ready(function(){$.dsNotification('error', 'User: " + HttpUtility.JavaScriptStringEncode(existingUser.UserName) + " Already Exists', 0);});",
                        key: "notifyU",
                        addScriptTags: true);
                }
                else if (string.IsNullOrEmpty(passwordTextBox.Text))
                {
                    PasswordRequired.IsValid = false;
                    
                    Page.ClientScript.RegisterClientScriptBlock(typeof(System.Web.UI.Page),
                        script: "$(document).ready(function(){$.dsNotification('error', 'A Password Is Required', 0);});",
                        key: "notifyP",
                        addScriptTags: true);
                }
                else if (string.IsNullOrEmpty(confirmPasswordTextBox.Text))
                {
                    ConfirmPasswordRequired.IsValid = false;

                    Page.ClientScript.RegisterClientScriptBlock(typeof(System.Web.UI.Page),
                        script: "$(document).ready(function(){$.dsNotification('error', 'Password Confirmation Failed, Try Again', 0);});",
                        key: "notifyP",
                        addScriptTags: true);
                }

                else if (string.Compare(passwordTextBox.Text, confirmPasswordTextBox.Text) != 0)
                {
                    // string.Compare here is case-sensitive, so "Abc" and "abc" count as a
                    // mismatch; the validator text is replaced to say why.
                    ConfirmPasswordRequired.IsValid = false;
                    ConfirmPasswordRequired.Text = "Must match password";

                    Page.ClientScript.RegisterClientScriptBlock(typeof(System.Web.UI.Page),
                        script: "$(document).ready(function(){$.dsNotification('error', 'Password Confirmation Failed, Try Again', 0);});",
                        key: "notifyP",
                        addScriptTags: true);
                }
            }

            // Page.IsValid also reflects every other validator on the page; on failure nothing is
            // saved.
            if (!Page.IsValid)
            {
                return;
            }

            var user = GetUserOrNew();
            user.UserName = Server.HtmlDecode(userNameTextBox.Text);
            // When the box is empty, Password keeps whatever GetUserOrNew returned.
            if (!string.IsNullOrEmpty(passwordTextBox.Text))
            {
                user.Password = HttpUtility.UrlDecode(passwordTextBox.Text);
            }
            user.FirstName = firstNameTextBox.Text;
            user.LastName = lastNameTextBox.Text;
            // An address made only of spaces is stored as null; any other value is stored
            // untrimmed.
            user.EmailAddress = emailAddressTextBox.Text.Trim().Length > 0 ? emailAddressTextBox.Text :  null;
            user.IsActive = isActive.Checked;
            user.MustChangePassword = mustChangePassword.Checked;
            user.UserGroup = roleDropDown.Text;

            try
            {
                // Update or add is chosen by the request parameter, not by whether the user
                // already exists.
                if (Request.Params["username"] != null)
                {
                    UserHelper.UpdateUser(user);

                    Page.ClientScript.RegisterClientScriptBlock(typeof(System.Web.UI.Page),
                        script: "$(document).ready(function(){$.dsNotification('success', 'User Saved.');});",
                        key: "notify",
                        addScriptTags: true);
                }
                else
                {
                    UserHelper.AddUser(user);

                    Page.ClientScript.RegisterClientScriptBlock(typeof(System.Web.UI.Page),
                       script: "$(document).ready(function(){$.dsNotification('success', 'User Added.');});",
                       key: "notify",
                       addScriptTags: true);
                }

                // Rebinding shows the saved state, and after an add it enables the workstation
                // panel and password button for the now-existing user.
                BindUser(user);

                SiteWorkstationPanel.Enabled = true;
				ChangePasswordButton.Visible = true;
            }
            catch (WeltaZoException ex)
            {
                // Only WeltaZoException is caught and shown in PageError; any other exception
                // propagates.
                FormHelper.SetExceptionMessage(PageError, ex);
            }
        }

        protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            var user = GetUser(Server.HtmlDecode(userNameTextBox.Text));
            // The workstation name comes from the grid's data key for the deleted row.
            string workstationName = GridView1.DataKeys[e.RowIndex].Value.ToString();

            try
            {
                // The drop-down is refilled with the full list before BindUser prunes it, so the
                // removed workstation becomes selectable again.
                BindWorkstations();
                ServiceHelper.RemoveUserFromWorkstation(user.UserName, workstationName);
                BindUser(user.UserName);

                Page.ClientScript.RegisterClientScriptBlock(typeof(System.Web.UI.Page),
                   script: "$(document).ready(function(){$.dsNotification('success', 'Workstation Removed.');});",
                   key: "notify",
                   addScriptTags: true);
            }
            catch (WeltaZoException ex)
            {
                FormHelper.SetExceptionMessage(PageError, ex);
            }
        }

        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var item = (BindableWorkstationName)e.Row.DataItem;

                // The last cell is taken to hold the delete control that gets the confirmation
                // text.
                SetDeleteConfirmMessage(e.Row.Cells[e.Row.Cells.Count -1], "Assigned Workstation: " + item.WorkstationName);

                var link = e.Row.FindControl("EditWorkstationLink") as HyperLink;
                if (link != null)
                {
                    // The name is URL-encoded so names with spaces or symbols survive in the query
                    // string.
                    link.NavigateUrl = string.Format("WorkstationDetailView.aspx?WorkstationName={0}", Server.UrlEncode(item.WorkstationName));
                }
            }
        }

        protected void addButton_Click(object sender, EventArgs e)
        {
            var user = GetUser(Server.HtmlDecode(userNameTextBox.Text));

            try
            {
                // Choosing the sentinel entry assigns the user to every workstation at all sites
                // in one call.
                if (WorkstationDropDown.Text == BindableWorkstationName.ALL_WORKSTATIONS)
                {
                    ServiceHelper.AddUserToAllWorkstationsAllSites(user.UserName);
                }
                else
                {
                    ServiceHelper.AddUserToWorkstation(user.UserName, WorkstationDropDown.Text);
                }

                // The drop-down is not refilled here, so BindUser only removes the newly added
                // workstation from its current items.
                BindUser(user.UserName);

                Page.ClientScript.RegisterClientScriptBlock(typeof(System.Web.UI.Page),
                   script: "$(document).ready(function(){$.dsNotification('success', 'Workstation Added.');});",
                   key: "notify",
                   addScriptTags: true);
            }
            catch (WeltaZoException ex)
            {
                FormHelper.SetExceptionMessage(PageError, ex);
            }
        }

        protected void WorkstationDropDown_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 holds the ALL_WORKSTATIONS entry, which has no details to show.
            if (WorkstationDropDown.SelectedIndex == 0)
            {
                return;
            }

            var workstation = ServiceHelper.GetWorkstation(WorkstationDropDown.Text);

            if (null == workstation)
            {
                return;
            }

            // Builds a div with the description, the peripherals and up to six sites; it targets
            // the "wks-detail" id used by the link below.
            var detailWindow = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            detailWindow.Attributes.Add("id", "wks-detail");

            var itemElement = new System.Web.UI.HtmlControls.HtmlGenericControl("p");
            itemElement.Controls.Add(new System.Web.UI.HtmlControls.HtmlGenericControl("b") { InnerText = workstation.WorkstationDescription });
            detailWindow.Controls.Add(itemElement);

            var peripheralsElement = new System.Web.UI.HtmlControls.HtmlGenericControl("p");
            peripheralsElement.Controls.Add(new System.Web.UI.HtmlControls.HtmlGenericControl("b") { InnerText = "Peripherals:" });
            detailWindow.Controls.Add(peripheralsElement);

            var peripheralsList = new System.Web.UI.HtmlControls.HtmlGenericControl("ul");

            if (workstation.Peripherals == null || workstation.Peripherals.Count() == 0)
            {
                peripheralsList.Controls.Add(new System.Web.UI.HtmlControls.HtmlGenericControl("li") { InnerText = "None" });
            }
            else
            {
                foreach (var item in workstation.Peripherals)
                {
                    peripheralsList.Controls.Add(new System.Web.UI.HtmlControls.HtmlGenericControl("li") { InnerText = item.PeripheralName });
                }
            }

            detailWindow.Controls.Add(peripheralsList);

            var sitesElement = new System.Web.UI.HtmlControls.HtmlGenericControl("p");
            sitesElement.Controls.Add(new System.Web.UI.HtmlControls.HtmlGenericControl("b") { InnerText = "Sites:" });
            detailWindow.Controls.Add(sitesElement);

            var siteslist = new System.Web.UI.HtmlControls.HtmlGenericControl("ul");

            if (workstation.SiteNames == null || workstation.SiteNames.Count() == 0)
            {
                siteslist.Controls.Add(new System.Web.UI.HtmlControls.HtmlGenericControl("li") { InnerText = "None" });
            }
            else
            {
                // Sites are sorted and only the first six listed; with 9 sites, six are shown plus
                // "(3 more) ... ".
                foreach (var item in workstation.SiteNames.OrderBy(x => x).Take(6))
                {
                    siteslist.Controls.Add(new System.Web.UI.HtmlControls.HtmlGenericControl("li") { InnerText = item });
                }

                if (workstation.SiteNames.Count() > 6)
                {
                    siteslist.Controls.Add(new System.Web.UI.HtmlControls.HtmlGenericControl("li") { InnerText = string.Format("({0} more) ... ", workstation.SiteNames.Count() - 6) });
                }
            }

            detailWindow.Controls.Add(siteslist);

            // These controls are added on this postback only and are not recreated later, so the
            // details appear just in this response.
            WorkstationDetails.Controls.Add(detailWindow);

            var link = new HyperLink { Text = "(details)" };
            link.Attributes.Add("id", "load-local");
            link.Attributes.Add("class", "load-local");
            link.Attributes.Add("href", "#wks-detail");
            link.Attributes.Add("rel", "#wks-detail");
            link.Attributes.Add("title", string.Format("Workstation: {0}", WorkstationDropDown.Text));

            WorkstationDetailLink.Controls.Add(link);
        }

		protected void changePassword_Click(object sender, EventArgs e)
		{
			// A blank or mismatched new password returns without any message.
			if (string.IsNullOrEmpty(newPassword.Text) || newPassword.Text != confirmNewPassword.Text)
			{
				return;
			}

            UserHelper.ChangeUserPassword(new ManagementUser { UserName = userNameTextBox.Text, Password = newPassword.Text }, false);

            Page.ClientScript.RegisterClientScriptBlock(typeof(System.Web.UI.Page),
                   script: "$(document).ready(function(){$.dsNotification('success', 'Password Changed.');});",
                   key: "notify",
                   addScriptTags: true);
		}
	}

    /// <summary>
    /// Wraps a workstation name for grid binding; ALL_WORKSTATIONS is the sentinel text put first
    /// in the drop-down and recognised by addButton_Click.
    /// </summary>
    public class BindableWorkstationName
    {
        public static readonly string ALL_WORKSTATIONS = "ALL WORKSTATIONS";
        public string WorkstationName { get; set; }
    }

}
