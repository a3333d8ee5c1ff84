namespace WeltaZo.Web.Extensions.Amazon.MWS
{
    public partial class AmazonMWSServiceGroups
    {
        protected global::System.Web.UI.WebControls.TextBox filter;
        protected global::System.Web.UI.WebControls.Button filterButton;
        protected global::System.Web.UI.WebControls.GridView serviceGroupsGrid;
        protected global::System.Web.UI.WebControls.ObjectDataSource serviceGroupsDataSource;
        protected global::System.Web.UI.WebControls.Panel SelectedGroupPanel;
        protected global::System.Web.UI.WebControls.Label serviceGroupName;
        protected global::System.Web.UI.WebControls.TextBox NewServiceGroupName;
        protected global::System.Web.UI.WebControls.CustomValidator GroupNameValidator;
        protected global::System.Web.UI.WebControls.TextBox ServiceGroupDescription;
        protected global::System.Web.UI.WebControls.Panel GroupServicesGridPanel;
        protected global::System.Web.UI.WebControls.GridView GroupServicesGrid;
        protected global::System.Web.UI.WebControls.DropDownList ServiceOptions;
        protected global::System.Web.UI.WebControls.Button AddServiceButton;
        protected global::System.Web.UI.WebControls.Button SaveGroupButton;
        protected global::System.Web.UI.WebControls.Button DeleteGroupButton;
        protected global::System.Web.UI.WebControls.Button DeleteGroupCommand;
        protected global::System.Web.UI.WebControls.Button CancelGroupChangesButton;
    }
}
