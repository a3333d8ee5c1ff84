/*
 * Manages which fields can be searched for the current site and in what order, storing them
 * through History. Bind drives each view: it fills the drop-down with the searchable fields plus
 * one special field, purges stored fields that are no longer searchable, copies any 'default' site
 * rows to the current site, shows the rest sorted by SearchOrder and keeps that data set in
 * Session["SearchFields"]. The add, delete and move handlers change the store, call
 * SiteSearchFieldHelper.Refresh for the site and then call Bind again. NextSearchOrder,
 * GetSiteNameForItem and the move handler read the session copy, so they rely on Bind having run
 * earlier in the same session.
 */
using System;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace WeltaZo.Web.Management
{
    using WeltaZo.Web.Components;
    using WeltaZo.Web.Core;
    using WeltaZo;

    [ViewableForm("Search Fields", "Management/CreateSearchFields", true)]
    public class CreateSearchFields : BasePage
    {
        #region Protected Members
        protected HtmlForm searchFieldsForm;
        protected dsHeader DsHeader1;
        protected DropDownList ddlFieldValue;
        protected TextBox txtSearchField;
        protected Button btnAdd;
        protected DataGrid managementDataGrid;
    #endregion

        #region Private Members
        /// <summary>
        /// One History instance serves every store read and write on this page.
        /// </summary>
        private History history = new History();

        #endregion

        #region Page Load
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                Bind();
            }
        }

        private void Bind()
        {
            BindingHelper.BindBaseClassSearchables(this.ddlFieldValue);

            // Added only when no item already has that value, so the field is never listed twice.
            AppendSpecialCaseSearchFields(this.ddlFieldValue);

            var current = GetCurrentRemoveNotSearchable();

            // Runs before binding, so the grid and the session copy show the adopted default rows
            // under the current site.
            InitializeForSite(current);

            // Sorted by SearchOrder first; ties fall back to the user-defined name and then the
            // field name.
            managementDataGrid.DataSource = new DataView(current.Tables[0], string.Empty, "SearchOrder,UserDefinedName,SearchFieldName", DataViewRowState.CurrentRows);
            managementDataGrid.DataBind();
            // Kept for postbacks: adding, deleting and moving read this copy instead of querying
            // the store again.
            Session["SearchFields"] = current;

            // remove all items from the searchables list from the dropdown list.
            foreach (DataRow row in current.Tables[0].Rows)
            {
                // Fields the site already has are taken out of the drop-down, matched by item text
                // against the stored field name.
                BindingHelper.RemoveItemByText(ddlFieldValue, row["SearchFieldName"].ToString());
            }
        }

        private void AppendSpecialCaseSearchFields(DropDownList list)
        {
            if (list.Items.FindByValue(SpecialCaseSearchFields.UspsPkdId.FieldName) == null)
            {
                list.Items.Add(new ListItem(
                    SpecialCaseSearchFields.UspsPkdId.DisplayName, 
                    SpecialCaseSearchFields.UspsPkdId.FieldName));
            }
        }


        /// <summary>
        /// Deletes from the store every field of the current site that is neither a base-class
        /// searchable nor the special field, refreshing the helper after each removal. The
        /// special-field test ignores case.
        /// </summary>
        private DataSet GetCurrentRemoveNotSearchable()
        {
            var searchables = BindingHelper.BaseClassSearchables(true);
            var current = history.ListHistorySearchFieldsBySite(CurrentSiteName);

            // remove all items that are not searchable.
            foreach (DataRow row in current.Tables[0].Rows)
            {
                if (string.Compare (SpecialCaseSearchFields.UspsPkdId.FieldName, row["SearchFieldName"].ToString (), true) != 0 
                    && !searchables.Contains(row["SearchFieldName"].ToString()))
                {
                    history.RemoveSearchField(CurrentSiteName, "SearchFields", row["SearchFieldName"].ToString());
                    SiteSearchFieldHelper.Refresh(CurrentSiteName);
                }
            }

            // Queried again because the removals went to the store and not to the rows already
            // loaded.
            return history.ListHistorySearchFieldsBySite(CurrentSiteName);
        }
        #endregion Page Load

        protected override void OnInit(System.EventArgs e)
        {
            // InitializeComponent runs before base.OnInit, so the grid's DeleteCommand handler is
            // attached before later page events fire.
            InitializeComponent();
            base.OnInit(e);
        }
        private void InitializeComponent()
        {
            this.managementDataGrid.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.managementDataGrid_DeleteCommand);

        }

        /// <summary>
        /// Add new data to the store.
        /// </summary>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // A field selection is required.
            if (ddlFieldValue.SelectedIndex <= 0) return;

            // The selected value is stored as the field name and the text box as the user-defined
            // name, and the new field is placed after the current last one.
            history.AddSearchField(CurrentSiteName, "SearchFields", ddlFieldValue.Text, this.txtSearchField.Text, NextSearchOrder(), "");
            SiteSearchFieldHelper.Refresh(CurrentSiteName);
            
            Bind();
        }

        private int NextSearchOrder()
        {
            var source = Session["SearchFields"] as DataSet;
            // Missing or empty session data yields 0, so the first field starts the order.
            if (source == null || source.Tables.Count == 0 || source.Tables[0].Rows.Count == 0) return 0;

            var result = source.Tables[0].Compute("Max(SearchOrder)", string.Empty);
            if (result == null || result == DBNull.Value) return 0;
            // Example: orders 0, 1 and 4 give 5, and gaps are not filled. The cast expects the
            // column to hold Int32 values.
            return (int)result + 1;
        }

        private void managementDataGrid_DeleteCommand(object source, DataGridCommandEventArgs e)
        {
            // Cell 0 holds the field name, trimmed before it is used for the lookup and the
            // removal.
            var item = e.Item.Cells[0].Text.Trim();
            // The row may belong to another site, so the site is looked up from the session copy
            // instead of assuming the current one.
            history.RemoveSearchField(GetSiteNameForItem(item), "SearchFields", item);
            SiteSearchFieldHelper.Refresh(CurrentSiteName);
            
            Bind();
        }

        protected void managementDataGrid_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            var current = Session["SearchFields"] as DataSet;
            if (current == null || current.Tables.Count == 0 || current.Tables[0].Rows.Count == 0) return;

            // Cell 2 holds the row's SearchOrder, and it is parsed before the command name is
            // checked.
            var pos = int.Parse(e.Item.Cells[2].Text);
            var currentItem = FindFirstByPosition(current.Tables[0], pos);
            if (currentItem == null) return;

            //
            // Move up case.
            //
            if (e.CommandName == "MoveUp" && e.Item.ItemIndex > 0)
            {
                // Takes the nearest lower order, so gaps are skipped. Example: with the current
                // row at 5 and the one above it at 2, the current row gets 4 and the other gets 5,
                // so the two trade places.
                var prev = FindByPositionOrPrevious(current.Tables[0], pos - 1);
                if (prev == null) return;

                history.EditSearchField(currentItem["SiteName"].ToString(), "SearchFields", currentItem["SearchFieldName"].ToString(), currentItem["UserDefinedName"].ToString(), (pos - 1).ToString());
                history.EditSearchField(prev["SiteName"].ToString(), "SearchFields", prev["SearchFieldName"].ToString(), prev["UserDefinedName"].ToString(), pos.ToString());
                SiteSearchFieldHelper.Refresh(CurrentSiteName);
            }
            //
            // Move down case.
            //
            if (e.CommandName == "MoveDown" && e.Item.ItemIndex < current.Tables[0].Rows.Count)
            {
                // Takes the nearest higher order. Example: with the current row at 3 and the next
                // at 7, the current row gets 4 and the other gets 3.
                var next = FindByPositionOrNext(current.Tables[0], pos + 1);
                if (next == null) return;

                history.EditSearchField(currentItem["SiteName"].ToString(), "SearchFields", currentItem["SearchFieldName"].ToString(), currentItem["UserDefinedName"].ToString(), (pos + 1).ToString());
                history.EditSearchField(next["SiteName"].ToString(), "SearchFields", next["SearchFieldName"].ToString(), next["UserDefinedName"].ToString(), pos.ToString());
                SiteSearchFieldHelper.Refresh(CurrentSiteName);
            }

            // Rebind
            Bind();
        }

        private DataRow FindFirstByPosition(DataTable source, int pos)
        {
            if (source == null) return null;

            // Exact match; if several rows share an order, the first one returned is used.
            DataRow[] rows= source.Select("SearchOrder=" + pos.ToString());
            if (rows == null || rows.Length == 0) return null;

            return rows[0];
        }

        private DataRow FindByPositionOrPrevious(DataTable source, int pos)
        {
            if (source == null) return null;

            // Sorted descending, so the first row has the largest order not above pos.
            DataRow[] rows = source.Select("SearchOrder<=" + pos.ToString(), "SearchOrder desc");
            if (rows == null || rows.Length == 0) return null;

            return rows[0];
        }

        private DataRow FindByPositionOrNext(DataTable source, int pos)
        {
            if (source == null) return null;

            // Sorted ascending, so the first row has the smallest order not below pos.
            DataRow[] rows = source.Select("SearchOrder>=" + pos.ToString(), "SearchOrder");
            if (rows == null || rows.Length == 0) return null;

            return rows[0];
        }

        private string GetSiteNameForItem(string item)
        {
            var source = Session["SearchFields"] as DataSet;
            if (source == null || source.Tables.Count == 0 || source.Tables[0].Rows.Count == 0) return CurrentSiteName;

            // Single quotes are doubled for the Select filter syntax; for example, O'Neil becomes
            // 'O''Neil'.
            var escapedItem = item == null ? null : item.Replace("'", "''");
            var result = source.Tables[0].Select("SearchFieldName='" + escapedItem + "'");
            // Falls back to the current site when the session copy lacks the field.
            if (result == null || result.Length == 0) return CurrentSiteName;

            return result[0]["SiteName"].ToString();
        }

        private void InitializeForSite(DataSet current)
        {
            if (current == null || current.Tables.Count == 0 || current.Tables[0].Rows.Count == 0) return;

            // Rows still under the 'default' site are taken over for the current site.
            var defaultSiteRows = current.Tables[0].Select("SiteName='default'");
            if (defaultSiteRows == null || defaultSiteRows.Length == 0) return;

            
            var searchables = BindingHelper.BaseClassSearchables(true);
            foreach (var row in defaultSiteRows)
            {
                if (searchables.Contains(row["SearchFieldName"].ToString()) 
                    || string.Compare (SpecialCaseSearchFields.UspsPkdId.FieldName, row["SearchFieldName"].ToString (), true) == 0)
                {
                    // Each kept default row is written to the store under the current site with
                    // its name and order, and the cast expects an Int32 SearchOrder.
                    history.AddSearchField(CurrentSiteName, "SearchFields", row["SearchFieldName"].ToString(), row["UserDefinedName"].ToString(), (int)row["SearchOrder"], "");
                    // Relabelled in memory too, so the grid and the session copy show the current
                    // site without a new query.
                    row["SiteName"] = CurrentSiteName;
                }
                else
                {
                    // Fields that are no longer searchable are marked deleted and not copied.
                    // AcceptChanges below then removes them, so the loop over rows in Bind never
                    // reads a deleted row, which would throw.
                    row.Delete();
                }
            }

            // commit changes.
            current.Tables[0].AcceptChanges();

            SiteSearchFieldHelper.Refresh(CurrentSiteName);
        }
    }

    /// <summary>
    /// Holds one field that counts as searchable even though it is not among the base-class
    /// searchables; the private constructors keep both classes from being instantiated.
    /// </summary>
    public sealed class SpecialCaseSearchFields
    {
        private SpecialCaseSearchFields() {}

        public sealed class UspsPkdId
        {
            /// <summary>
            /// The stored name, compared ignoring case against SearchFieldName and used as the
            /// drop-down value.
            /// </summary>
            public static string FieldName = "USPS-PKD-ID";
            /// <summary>
            /// The text shown for the field in the drop-down.
            /// </summary>
            public static string DisplayName = "USPS PKD ID";

            private UspsPkdId() {}
        }
    }
}
