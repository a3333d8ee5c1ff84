/*
 * Shows the rows of one import as an HTML table, chosen by the "baid" request value. Headers come
 * from a new empty ImportDataTable, skipping its first six columns, and each data row prints those
 * same columns. A missing id or an unknown import gives a table with headers and no rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using WeltaZo.Web.Components;
using WeltaZo.Web.Core.Extensions.BatchShipping.Import;

namespace WeltaZo.Web.Extensions
{
    public partial class BatchPreview : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // Built only on first load; a postback does not rebuild it.
                BatchPreviewTable.Controls.Clear();
                BatchPreviewTable.Controls.Add(GetTable(Request["baid"]));
            }
        }

        protected HtmlGenericControl GetTable(string id)
        {
            var table = new HtmlGenericControl("table");

            table.ID = "myDataTable";
            table.Attributes.Add("class", "display");

            var tableHead = new HtmlGenericControl("thead");
            var headRow = new HtmlGenericControl("tr");

            var columnsToDisplay = GetColumnNamesForDisplay();
            foreach (var columnName in columnsToDisplay)
            {
                var td = new HtmlGenericControl("th");
                td.InnerText = columnName;
                headRow.Controls.Add(td);                
            }

            tableHead.Controls.Add( headRow );
            table.Controls.Add( tableHead );
            
            var tableBody = new HtmlGenericControl("tbody");

            // The data table is disposed once its rows have been copied into the HTML.
            using( var dataTable = GetDataTable(id) )
            {
                foreach (DataRow row in dataTable.Rows)
                {
                    var htr = new HtmlGenericControl("tr");

                    foreach (var columnName in columnsToDisplay)
                    {
                        var td = new HtmlGenericControl("td");
                        // InnerText HTML-encodes the value. Each display column must exist in the
                        // loaded table, otherwise the indexer throws.
                        td.InnerText = row[columnName].ToString();
                        htr.Controls.Add(td);
                    }

                    tableBody.Controls.Add(htr);
                }
            }

            table.Controls.Add(tableBody);
            return table;
        }

        protected string[] GetColumnNamesForDisplay()
        {
            var columns = new List<string>();
            var emptyTable = GetEmptyTable();

            // Columns 0 to 5 are left out of the preview; a table with eight columns shows columns
            // 6 and 7.
            for (var i = 6; i < emptyTable.Columns.Count; i++)
            {
                columns.Add(emptyTable.Columns[i].ColumnName);
            }

            return columns.ToArray();
        }

        protected ImportDataTable GetEmptyTable()
        {
            return new ImportDataTable();
        }

        /// <summary>
        /// Falls back to an empty table when the id is empty or the lookup returns null, so
        /// GetTable always has rows to loop over.
        /// </summary>
        protected ImportDataTable GetDataTable(string id)
        {
            if (!string.IsNullOrEmpty(id))
            {
                var dataTable = Manager.GetImportById(id);
                if (dataTable != null)
                {
                    return dataTable;
                }
            }

            return GetEmptyTable();
        }
    }
}
