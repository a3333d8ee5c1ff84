using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using WeltaZo.Web.Components;

namespace WeltaZo.Web.Extensions
{
    public partial class BatchAddressEditor
    {
        protected HtmlHead Head1;
        protected HtmlForm form2;
        protected dsHeader DsHeader1;
        protected TextBox FormatName;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected DropDownList FormatType;
        protected DropDownList BatchMode;
        protected CheckBox HasHeader;
        protected Label SaveFeedback;
        protected Label SaveError;
        protected GridView BatchAddressGrid;
        protected Button Save;
    }
}
