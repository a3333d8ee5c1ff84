/*
 * Serves the page with no server-side logic; Page_Load does nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WeltaZo.ManagementConsole.Views
{
	public partial class SpecialServiceRates : System.Web.UI.Page
	{
		protected void Page_Load(object sender, EventArgs e)
		{

		}
	}
}
