/*
 * Maps the forms that carry a ViewableForm attribute into the menus for every user group, or
 * removes them again. Page_Load fills a menu-group choice and a name-sorted list of forms, where
 * each value is the form's relative path. BindUserGroups runs after every load, selection change,
 * add and remove. It reads the form list from dsSecurity and uses it to preselect the menu group
 * and to turn the Remove button on or off. Add and remove both loop over all user groups, clear
 * the cached menu data, rebind the header menu and show a success script.
 */
namespace WeltaZo.Web.Management
{
	using System;
	using System.Collections.Generic;
    using System.Linq;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    using WeltaZo.Web.Menu;
    using WeltaZo.Web.Components;
    using WeltaZo.Web.Core;


    [ViewableForm("Form Manager", "Management/FormManager")]
    public partial class FormManager : BasePage
    {
        #region local data
        dsSecurity security = new dsSecurity();
        #endregion

        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                FeatureNotifier.Notify("formmanager");

                ddlMenuGroup.Items.Clear();
                ddlMenuGroup.Items.Add(new ListItem("- Select -", "0"));
                // The visible text and the stored value differ: "main" stores "Main" and "manage"
                // stores "ManageMenu". The "0" item at index 0 means no group is chosen.
                ddlMenuGroup.Items.Add(new ListItem("main", "Main"));
                ddlMenuGroup.Items.Add(new ListItem("manage", "ManageMenu"));

                ddlForms.Items.Clear();
                List<ViewableForm> availableForms = FormManagerHelper.GetViewableForms();
                availableForms.Sort((x, y) => x.FormName.CompareTo(y.FormName));
                foreach (ViewableForm form in availableForms)
                {
                    ddlForms.Items.Add(new ListItem(form.FormName, form.RelativePath));
                }
                ddlForms.Items.Insert(0, new ListItem("- Select -", "0"));

                BindUserGroups();
            }
        }

        private void BindUserGroups()
        {
            UserGroupList.DataSource = security.GetUserGroups();
            UserGroupList.DataTextField = "UserGroupName";
            UserGroupList.DataValueField = "UserGroupID";
            UserGroupList.DataBind();

            var ds = security.GetFormList();
            if (ds == null || ds.Tables.Count == 0) 
                return;

            ddlMenuGroup.ClearSelection();
            // check to see if user has it in there menu already
            var selectedRows = ds.Tables[0].Select(string.Format("FormName='{0}'", ddlForms.SelectedItem.Value));
            if (selectedRows.Length > 0)
            {
                string menuName = selectedRows[0]["MenuName"].ToString();
                // The stored menu name is matched by prefix, ignoring case, so a name such as
                // "ManageMenu" selects index 2.
                if (menuName.ToLower().StartsWith("main"))
                {
                    ddlMenuGroup.SelectedIndex = 1;
                }
                if (menuName.ToLower().StartsWith("manage"))
                {
                    ddlMenuGroup.SelectedIndex = 2;
                }
            }

            btnRemoveForm.Enabled = false;

            // loop thru group list to see if selected item is associated with it
            foreach (ListItem li in UserGroupList.Items)
            {
                // check to see if user has it in there menu already
                selectedRows = ds.Tables[0].Select(
                    string.Format("FormName='{0}' and UserGroupId='{1}'", ddlForms.SelectedItem.Value, li.Value));

                if (selectedRows.Length > 0)
                {
                    // Remove is enabled as soon as any one group already has this form.
                    btnRemoveForm.Enabled = true;
                }
                // Each group is checked and disabled whether or not it has the form, so the page
                // never lets the user pick single groups.
                li.Selected = true;
                li.Enabled = false;
            }
        }

		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{

      }

        protected void btnAddForm_Click(object sender, EventArgs e)
        {
            if (ddlMenuGroup.SelectedIndex == 0)
            {
                // When no menu group is chosen the form goes to "Main" (index 1).
                ddlMenuGroup.SelectedIndex = 1;
            }
            foreach (ListItem li in UserGroupList.Items)
            {
                // A row is added for every group in the list, with the extension fixed to "aspx".
                security.AddFormsList(ddlForms.SelectedItem.Value, txtViewName.Text, true, false, Convert.ToInt32(li.Value), ddlMenuGroup.SelectedValue, "aspx");
            }
            // The cached menu data is cleared before the header menu is rebound, so the rebound
            // menu reflects the new rows.
            MenuDataFinder.ClearCachedData();
            DsHeader1.RebindMenu();
            BindUserGroups();
            ShowMessage();
        }

        protected void ShowMessage()
        {
            string myScript = "$(document).ready(function() {ConnectionSuccess();})";
            // Registers a script under the "TestConnection" key that calls ConnectionSuccess once
            // the page is ready. A second registration under the same key in one request would not
            // be added again.
            Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "TestConnection", myScript, true);
        }

        protected void ddlForms_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddlForms.SelectedIndex > 0)
            {
                txtViewName.Text = ddlForms.SelectedItem.Text;
            }
            else
            {
                ddlMenuGroup.SelectedIndex = 0;
                txtViewName.Text = string.Empty;
            }

            BindUserGroups();

        }

        protected void btnRemoveForm_Click(object sender, EventArgs e)
        {
            foreach (ListItem li in UserGroupList.Items)
            {
                // The form list is read again for each group. Only the first row matching the
                // selected path supplies the FormListId, and that id's link to the current group
                // is deleted.
                var ds = security.GetFormList();
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    var rows = ds.Tables[0].Select("FormName='" + ddlForms.SelectedItem.Value + "'");
                    if (rows.Length > 0)
                    {
                        security.Delete_FormsUserGroups((int)rows[0]["FormListId"], int.Parse(li.Value));
                    }
                }
            }
            MenuDataFinder.ClearCachedData();
            DsHeader1.RebindMenu();
            BindUserGroups();
            ShowMessage();
        }

    }
}
