/*
 * Shows an error page whose two labels are filled on each load from the session entries Error_id
 * and ErrorMessage, each passed through Util.FormMessage.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using WeltaZo.Web.Core;
using WeltaZo.Web.Components;

namespace WeltaZo.Web
{
    public class ErrorDisplay : System.Web.UI.Page
    {
        protected HtmlForm Form1;
        protected dsHdrNoMenu DsHdrNoMenu1;
        protected Label Label1;
        protected Label ErrorTypeLabel;
        protected Label ErrorMessageLabel;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session entries must be set before this page is requested, because ToString on
            // a missing entry throws a NullReferenceException.
            ErrorTypeLabel.Text = Util.FormMessage(Session["Error_id"].ToString());
            ErrorMessageLabel.Text = Util.FormMessage(Session["ErrorMessage"].ToString());
        }

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
        }
    }
}
