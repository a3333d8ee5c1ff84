using System;
using System.ComponentModel;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WeltaZo.Plugins;
using WeltaZo.Web.Components;
using WeltaZo.Web.Core;

namespace WeltaZo.Web
{
    public partial class Logout : System.Web.UI.Page
    {
        ILoginPlugin plugin = AppHelper.LoginPlugin;

        /// <summary>
        /// The session is cleared and the forms ticket dropped even when the plugin logout throws.
        /// The error is only logged, so the user always ends up signed out here.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            string authId = Session["AuthId"] as string;
            try
            {
                plugin.Logout(authId);
            }
            catch (Exception ee)
            {
                LogHelper.Log(ee);
            }
            Session.Clear();
            FormsAuthentication.SignOut();
            // Only auto=1 sends the user straight to the login page. Otherwise this page is shown,
            // and its button leads to login.
            if (Request.QueryString["auto"] != null && Request.QueryString["auto"] == "1")
                Response.Redirect("Login.aspx");
        }

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        }
        #endregion

        protected void LoginButton_Click(object sender, EventArgs e)
        {
            Response.Redirect("Login.aspx");
        }
    }
}
