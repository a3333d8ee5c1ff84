using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using WeltaZo.Web.Components;

namespace WeltaZo.Web.Extensions
{
    public partial class BatchFileImport
    {
        protected HtmlForm form1;
        protected dsHeaderLite DsHeader1;
        protected DropDownList ddlFormatList;
        protected TextBox txtDescription;
        protected RequiredFieldValidator DescriptionRequired;
        protected FileUpload fuTarget;
        protected Button btnUpload;
        protected Label lblFeedback;
        protected DataGrid importHistoryDataGrid;
        protected Label ShipNotAvailable;
    }
}
