/*
 * Landing page of the support area: each load passes "support" to FeatureNotifier.Notify, and
 * SupportCommandTimeout supplies a fixed 710 that ViewRateSummary uses as its command timeout in
 * seconds.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WeltaZo.Web.Components;

namespace WeltaZo.Web.Support
{
	/// <summary>
	/// Summary description for SupportMain.
	/// </summary>
	public partial class SupportMain : SupportBasePage
	{
		protected void Page_Load(object sender, System.EventArgs e)
		{
			FeatureNotifier.Notify("support");
		}

		public static int SupportCommandTimeout
		{
			get { return 710; }
		}
	}
}
