/*
 * Manages EvsaDex order number mappings with a type drop-down filled from the loader, pattern,
 * source and shipper fields, and a grid of stored mappings. Add_Click checks the pattern, then
 * stores a new mapping and rebinds the grid. The grid's delete command removes a mapping by an
 * integer argument.
 */
using WeltaZo.Plugins.Extensions;
using System;
using System.Text.RegularExpressions;

namespace WeltaZo.Web.Extensions
{
    public partial class EvsaDexOrderNumberMappingsControl : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                BindTypes();
                BindGrid();
            }
        }

        protected void BindGrid()
        {
            var maps = EvsaDexConfigurationsLoader.GetOrderNumberMappings();
            OrderNumberMappingsGrid.DataSource = maps;
            OrderNumberMappingsGrid.DataBind();
        }

        protected void BindTypes()
        {
            OrderNumberMappingType.DataSource = EvsaDexConfigurationsLoader.GetOrderNumberMappingTypes();
            OrderNumberMappingType.DataBind();
        }

        protected void OrderNumberMappingsGrid_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
        {            
            if (e.CommandName == "DeleteMapping")
            {
                // The command argument is converted to an integer before it is passed on, and the
                // grid is rebound so the removed row disappears.
                EvsaDexConfigurationsLoader.RemoveOrderNumberMapping(Convert.ToInt32(e.CommandArgument));
                BindGrid();
            }
        }

        protected void Add_Click(object sender, EventArgs e)
        {
            if (!PatternIsValid()) return;

            var map = new EvsaDexOrderNumberMapping
                {
                    OrderNumberMappingType = OrderNumberMappingType.SelectedItem.Value,
                    Pattern = Pattern.Text,
                    SourceId = SourceId.Text,
                    ShipperId = ShipperId.Text
                };

            EvsaDexConfigurationsLoader.AddOrderNumberMapping(map);
            BindGrid();
        }

        protected bool PatternIsValid()
        {
            if (string.IsNullOrEmpty(Pattern.Text.Trim()))
            {
                PatternValidator.IsValid = false;
                return false;
            }

            // For the "Prefix Range" type, compared without regard to case, the pattern must be
            // one letter, a hyphen and one letter, such as "A-F", or one digit, a hyphen and one
            // digit, such as "0-9". Inputs such as "AB-C" or "A-9" fail. Other types need only
            // non-blank text.
            if (string.Compare(OrderNumberMappingType.SelectedItem.Value, "Prefix Range", true) == 0
                && !Regex.IsMatch(Pattern.Text, @"^[a-zA-Z]{1}\-[a-zA-Z]{1}$|^[\d]{1}\-[\d]{1}$"))
            {
                PatternValidator.IsValid = false;
                return false;
            }

            return true;
        }
    }
}
