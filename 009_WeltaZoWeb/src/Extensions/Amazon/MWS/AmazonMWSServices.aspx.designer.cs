namespace WeltaZo.Web.Extensions.Amazon.MWS
{
    public partial class AmazonMWSServices
    {
        protected global::System.Web.UI.WebControls.GridView AmazonShippingServicesGridView;
        protected global::System.Web.UI.WebControls.ObjectDataSource SiteServiceDataSource;
        protected global::System.Web.UI.WebControls.ObjectDataSource EnableDataSource;
    }
}
