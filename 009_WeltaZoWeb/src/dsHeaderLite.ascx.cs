namespace WeltaZo.Web
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using WeltaZo.Web.Components;
    using WeltaZo.Web.Core;

    /// <summary>
    /// Reduced header control; the hosting page calls the rebind methods after changes to menu or
    /// login state.
    /// </summary>
    public class dsHeaderLite : System.Web.UI.UserControl
    {
        protected global::System.Web.UI.WebControls.Image imageDSLogo;

        protected global::WeltaZo.Web.Menu.MenuList RootMenu;

        protected global::WeltaZo.Web.Menu.UserLoginControl LoginControl;
        
        private dsSecurity security = new dsSecurity();

        protected void Page_Load(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Reloads the menu, for example after the user's rights change within the same request.
        /// </summary>
        public void RebindMenu()
        {
            this.RootMenu.BindMenu();
        }

        /// <summary>
        /// Reloads login-control settings after a login or logout so the shown user state is
        /// current.
        /// </summary>
        public void RebindLoginControl()
        {
            this.LoginControl.BindSettings();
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
    }
}
