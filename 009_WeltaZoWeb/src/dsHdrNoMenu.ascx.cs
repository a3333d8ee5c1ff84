/*
 * Header control whose logout link always points to ~/Logout.aspx and is shown only when
 * EnableLogoutLink is true.
 */
using System;
using WeltaZo.Plugins;
using System.Web.UI;
using WeltaZo.Web.Components;

namespace WeltaZo.Web
{
    public class dsHdrNoMenu : UserControl
    {
        protected System.Web.UI.WebControls.Image image1;
        protected System.Web.UI.WebControls.HyperLink LogoutLink;
        protected bool enableLogout;

        protected void Page_Load(object sender, EventArgs e)
        {
            SetLogout();
        }

        /// <summary>
        /// Read in this control's Page_Load, so it must be set in markup or before the control
        /// loads; the default false hides the link.
        /// </summary>
        public bool EnableLogoutLink
        {
            get { return enableLogout; }
            set { enableLogout = value; }
        }

        private void SetLogout()
        {
            LogoutLink.Visible = enableLogout;
            LogoutLink.NavigateUrl = "~/Logout.aspx";
        }

        #region Web Form Designer generated code

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
        }

        #endregion
    }
}
