using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using WeltaZo.Plugins;
using WeltaZo.Web.Core;

namespace WeltaZo.Web
{
    /// <summary>
    /// Header with the menu and login control; hosting pages call the Rebind methods after the menu
    /// or login settings change.
    /// </summary>
    public class dsHeader : UserControl
    {
        protected System.Web.UI.WebControls.Image imageDSLogo;
        protected Menu.MenuList RootMenu;
        protected Menu.UserLoginControl LoginControl;
        private dsSecurity security = new dsSecurity();

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        public void RebindMenu()
        {
            RootMenu.BindMenu();
        }

        public void RebindLoginControl()
        {
            LoginControl.BindSettings();
        }

        #region Web Form Designer generated code

        protected override void OnInit(EventArgs e)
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
    }
}
