namespace WeltaZo.Web.Menu
{
    public partial class MenuList
    {
        protected global::System.Web.UI.WebControls.Repeater MenuRepeater;
    }
}
