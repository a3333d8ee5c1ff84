using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using WeltaZo.Web.Components;

namespace WeltaZo.Web.Extensions
{
    public partial class BatchPreview
    {
        protected HtmlForm form2;
        protected dsHdrNoMenu DsHdrNoMenu1;
        protected PlaceHolder BatchPreviewTable;
    }
}
