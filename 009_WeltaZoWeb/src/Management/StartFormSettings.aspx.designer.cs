using WeltaZo.Web.Core;

namespace WeltaZo.Web.Management
{
    public partial class StartFormSettings
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected dsHeader DsHeader1;
        protected global::System.Web.UI.WebControls.DropDownList UserList;
        protected global::System.Web.UI.WebControls.DropDownList WorkstationList;
        protected global::System.Web.UI.WebControls.DropDownList StartFormList;
        protected global::System.Web.UI.WebControls.Button btnAdd;
        protected global::System.Web.UI.WebControls.GridView StartFormGrid;
        protected global::System.Web.UI.WebControls.ObjectDataSource StartFormDataSource;
    }
}
