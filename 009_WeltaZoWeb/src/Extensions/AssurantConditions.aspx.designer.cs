using WeltaZo.Web.Components;
using WeltaZo.Web.Core;

namespace WeltaZo.Web.Extensions
{
    public partial class AssurantConditions
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected dsHeaderLite DsHeader1;
        protected System.Web.UI.WebControls.TextBox filter;
        protected System.Web.UI.WebControls.Button filterButton;
        protected System.Web.UI.WebControls.Button addNewCondition;
        protected System.Web.UI.WebControls.GridView AssurantConditionsGrid;
        protected System.Web.UI.WebControls.ObjectDataSource assurantConditionsDataSource;
        protected System.Web.UI.HtmlControls.HtmlGenericControl EditPane;
        protected System.Web.UI.WebControls.TextBox Description;
        protected System.Web.UI.WebControls.Label AssurantConditionID;
        protected System.Web.UI.WebControls.DropDownList SiteName;
        protected System.Web.UI.WebControls.DropDownList Carrier;
        protected System.Web.UI.WebControls.CustomValidator CarrierValidator;
        protected System.Web.UI.WebControls.DropDownList Service;
        protected System.Web.UI.WebControls.CustomValidator ServiceValidator;
        protected System.Web.UI.WebControls.DropDownList Condition;
        protected System.Web.UI.WebControls.DropDownList Operator;
        protected System.Web.UI.WebControls.TextBox ConditionValue;
        protected System.Web.UI.WebControls.CustomValidator ValueValidator;
        protected System.Web.UI.WebControls.TextBox MinimumDeclaredValue;
        protected System.Web.UI.WebControls.CustomValidator MinimumDeclaredValueValidator;
        protected System.Web.UI.WebControls.DropDownList DeclaredValueTypeDD;
        protected System.Web.UI.WebControls.DropDownList BundleId;
        protected System.Web.UI.WebControls.DropDownList TransactionReference;
        protected System.Web.UI.WebControls.DropDownList ReportingReference;
        protected System.Web.UI.WebControls.DropDownList Enabled;
        protected System.Web.UI.WebControls.Button ButtonSave;
        protected System.Web.UI.WebControls.Button ButtonDelete;
        protected System.Web.UI.WebControls.Button ButtonDeleteCommand;
        protected System.Web.UI.WebControls.Button ButtonAddNew;
        protected System.Web.UI.WebControls.Button ButtonCancel;
    }
}
