using WeltaZo.Web.Core;

namespace WeltaZo.Web.Management
{
    public partial class PackingSettings
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected dsHeaderLite DsHeader1;
        protected global::System.Web.UI.WebControls.DropDownList ddlWorkstations;
        protected global::System.Web.UI.WebControls.CheckBox chkPreventShippingWithUnpackedItems;
        protected global::System.Web.UI.WebControls.CheckBox chkAllowOverpack;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.GridView gridPackingSettings;
    }
}
