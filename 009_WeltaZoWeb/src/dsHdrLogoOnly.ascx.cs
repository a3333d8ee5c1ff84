/*
 * Header user control that only carries a logo image and does no work on load.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WeltaZo.Plugins;
using WeltaZo.Web.Components;

namespace WeltaZo.Web {
    public class dsHdrLogoOnly : System.Web.UI.UserControl {
        protected System.Web.UI.WebControls.Image imageDSLogo;
        protected void Page_Load(object sender, EventArgs e) {
        }

        #region Web Form Designer generated code

        /// <summary>
        /// InitializeComponent is empty, so OnInit only passes through to the base class.
        /// </summary>
        override protected void OnInit(EventArgs e) {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent() {
        }

        #endregion
    }
}
