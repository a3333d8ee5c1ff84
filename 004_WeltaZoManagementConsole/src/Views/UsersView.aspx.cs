/*
 * Code-behind for the user list page, with search, an active/inactive filter, sorting, status
 * changes and deletion. Page_Load copies the "Search" and "Criteria" request values into the
 * search controls and binds; every handler ends by rebinding through BindData, GetBindingData and
 * GetData, which ask UserHelper for users matching a numeric search type and an upper-cased value
 * and order them by user name. UserIsAdminSorter decides which rows show the admin marker and
 * orders users by that flag when the IsAdmin column is sorted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using WeltaZo.ManagementConsole.Components;

namespace WeltaZo.ManagementConsole.Views
{
    public partial class UsersView : BasePage
    {
        public UsersView() : base(TabNames.Users) {}

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                InitSearch();
                BindData();
            }
        }

        protected void InitSearch()
        {
            // Both values are needed; otherwise the search controls keep their defaults. A Search
            // value that is not among the drop-down's items makes the SelectedValue assignment
            // throw.
            if (string.IsNullOrEmpty(Request["Search"]) || string.IsNullOrEmpty(Request["Criteria"]))
            {
                return;
            }

            searchValueTextBox.Text = Request["Criteria"];
            searchByDropDown.SelectedValue = Request["Search"];
        }

        protected void BindData()
        {
            usersGridView.DataSource = GetBindingData();
            usersGridView.DataBind();
        }

        protected int GetSearchType()
        {
            // An empty search box gives 0 whatever is selected; "UserName" to "RoleName" map to 1
            // to 7 in order, and any unknown value also gives 0. The email option's value contains
            // a space.
            if (string.IsNullOrEmpty(searchValueTextBox.Text))
            {
                return 0;
            }

            if (searchByDropDown.SelectedValue == "UserName")
            {
                return 1;
            }
            if (searchByDropDown.SelectedValue == "FirstName")
            {
                return 2;

            }
            if (searchByDropDown.SelectedValue == "LastName")
            {
                return 3;
            }
            if (searchByDropDown.SelectedValue == "Email Address")
            {
                return 4;
            }
            if (searchByDropDown.SelectedValue == "SiteName")
            {
                return 5;
            }
            if (searchByDropDown.SelectedValue == "WorkstationName")
            {
                return 6;
            }
            if (searchByDropDown.SelectedValue == "RoleName")
            {
                return 7;
            }

            return 0;
        }

        protected IEnumerable<ManagementUser> GetBindingData()
        {
            var searchType = GetSearchType();
            // The value is upper-cased before filtering, and the filter's selected index is passed
            // as the active type.
            var searchValue = searchValueTextBox.Text.ToUpper();
            var activeType = UserFilter.SelectedIndex;
            return GetData(searchType, searchValue, activeType).AsQueryable();
        }

        protected IEnumerable<ManagementUser> GetData(int searchType, string searchValue, int activeType)
        {
            var users = UserHelper.GetUsersFiltered(searchType, searchValue, activeType).AsQueryable();

            // Index 0 keeps all users, index 1 keeps only active ones, and any other index keeps
            // only inactive ones, because IsActive is compared with SelectedIndex == 1.
            if (UserFilter.SelectedIndex == 0)
            {
                return Sort(users);
            }

            return Sort(users.Where(x => x.IsActive == (UserFilter.SelectedIndex == 1)));
        }

        protected IEnumerable<ManagementUser> Sort(IEnumerable<ManagementUser> items)
        {
            // OrderBy is stable and deferred, so the ordering runs when the grid binds.
            return  items.OrderBy(x => x.UserName);
        }

        #region Events

        protected void usersGridView_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var item = e.Row.DataItem as ManagementUser;

                if (null != item)
                {
                    var panel = e.Row.FindControl("IsAdminPanel") as Panel;

                    // UserIsAdmin calls Equals on UserGroup, so rows whose group is null skip it
                    // and the panel keeps its markup default.
                    if (null != panel && null != item.UserGroup)
                    {
                        panel.Visible = UserIsAdminSorter.UserIsAdmin(item);
                    }

                    var label = e.Row.FindControl("UserStatus") as Label;

                    if (null != label)
                    {
                        label.Text = item.IsActive ? "Active" : "Inactive";
                    }

                    // The seventh cell's first control is taken to be the status button, labelled
                    // with the action it would perform.
                    var statusLink = e.Row.Cells[6].Controls[0] as LinkButton;

                    if (null != statusLink)
                    {
                        statusLink.Text = item.IsActive ? "Inactivate" : "Activate";
                    }

                    var link = e.Row.FindControl("EditUserLink") as HyperLink;
                    if (link != null)
                    {
                        link.NavigateUrl = string.Format("UserDetailView.aspx?UserName={0}", Server.UrlEncode(item.UserName));
                    }

                    SetDeleteConfirmMessage(e.Row.Cells[e.Row.Cells.Count - 1], "user: " + item.UserName);

                    // For the signed-in user's own row (exact, case-sensitive match) delete and
                    // status toggling are disabled, the latter only when the delete control is
                    // found.
                    if (item.UserName.Equals(User.Identity.Name))
                    {
                        var deleteControl = FindDeleteImageControl(e.Row.Cells[e.Row.Cells.Count - 1]);

                        if (null != deleteControl)
                        {
                            deleteControl.Enabled = false;
                            statusLink.Enabled = false;
                        }
                    }
                }
            }
        }

        protected void usersGridView_RowCommand(object sender, GridViewCommandEventArgs e)
		{
			// Sort and Delete commands have their own handlers; any other command is a status
			// change whose argument is the row index.
			if (e.CommandName == "Sort")
			{
				return;
			}

			if (e.CommandName == "Delete")
			{
				return;
			}

			var index = Convert.ToInt32(e.CommandArgument);
			var username = usersGridView.DataKeys[index].Value.ToString();

			try
			{
				ServiceHelper.ChangeUserStatus(username);

                Page.ClientScript.RegisterClientScriptBlock(typeof(System.Web.UI.Page),
                   script: "$(document).ready(function(){$.dsNotification('success', 'User updated');});",
                   key: "notify",
                   addScriptTags: true);
			}
			catch
			{
                Page.ClientScript.RegisterClientScriptBlock(typeof(System.Web.UI.Page),
                   script: "$(document).ready(function(){$.dsNotification('error', 'Unable to compelete transaction');});",
                   key: "notify",
                   addScriptTags: true);
			}
			finally
			{
				BindData();
			}
		}

        protected void usersGridView_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            var username = usersGridView.DataKeys[e.RowIndex].Value.ToString();

            try
            {
                UserHelper.DeleteUser(username);

                Page.ClientScript.RegisterClientScriptBlock(typeof(System.Web.UI.Page),
                   script: "$(document).ready(function(){$.dsNotification('success', 'User Deleted');});",
                   key: "notify",
                   addScriptTags: true);
            }
            catch
            {
                Page.ClientScript.RegisterClientScriptBlock(typeof(System.Web.UI.Page),
                   script: "$(document).ready(function(){$.dsNotification('error', 'Unable to compelete transaction');});",
                   key: "notify",
                   addScriptTags: true);
            }
            finally
            {
				BindData();
            }
        }

        protected void searchButton_Click(object sender, EventArgs e)
        {
            BindData();
        }

        protected void usersGridView_Sorting(object sender, GridViewSortEventArgs e)
        {
            if (e.SortExpression == "IsAdmin")
            {
                // IsAdmin is not a plain property to sort by, so a custom comparer is used;
                // SetSortEventArgs is called before GridViewSortDirection is read.
                SetSortEventArgs(e);
                // OrderBy is stable, so users with the same admin flag keep the user-name order
                // from GetData.
                var sorted = GetBindingData().OrderBy(x => x, new UserIsAdminSorter(GridViewSortDirection));
                usersGridView.DataSource = sorted;
                usersGridView.DataBind();
                return;
            }

            SortAndBind(usersGridView, GetBindingData(), e);
        }

        protected void UserFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindData();
        }

        #endregion Events
    }

    /// <summary>
    /// Orders users only by whether they are administrators, in the direction given at
    /// construction; UserIsAdmin is also used alone to show the admin marker.
    /// </summary>
    public class UserIsAdminSorter : IComparer<ManagementUser>
    {
        readonly SortDirection direction;
        public UserIsAdminSorter(SortDirection direction)
        {
            this.direction = direction;
        }

        public int Compare(ManagementUser x, ManagementUser y)
        {
            var isAdminX = UserIsAdmin(x);
            var isAdminY = UserIsAdmin(y);

            if (direction == SortDirection.Descending)
            {
                // Since false sorts before true, ascending puts non-administrators first and
                // descending puts administrators first.
                return isAdminY.CompareTo(isAdminX);
            }

            return isAdminX.CompareTo(isAdminY);
        }

        public static bool UserIsAdmin(ManagementUser user)
        {
            if (null == user)
            {
                return false;
            }

            // A null user is not an administrator; otherwise the group must equal "Administrator"
            // ignoring case, and a null UserGroup throws here.
            return user.UserGroup.Equals("Administrator", StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
