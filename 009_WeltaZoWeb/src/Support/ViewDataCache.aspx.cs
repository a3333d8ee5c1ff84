/*
 * Support page with one action: clearing the data cache through CacheManager and telling the
 * browser whether it worked through a queued script.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WeltaZo.Web.Components;

using WeltaZo.Plugins;

namespace WeltaZo.Web.Support
{
	public partial class ViewDataCache : SupportBasePage
	{
		protected void Page_Load(object sender, System.EventArgs e)
		{
		}

		protected void Reset_Click(object sender, EventArgs e)
		{
			try
			{
				CacheManager.Clear();
				// The button is disabled only on success, which stops a second clear from the
				// rendered page; after a failure it stays enabled for a retry.
				ClearCache.Enabled = false;
				Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "ChangeSuccess", "$(document).ready(function() {ChangeSuccessful();});", true);
			}
			catch (Exception ex)
			{
				new TransactionExceptionLogger().Log(new TransactionException(ex));
				Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "ChangeSuccess", "$(document).ready(function() {ChangeFailed();});", true);
			}
		}
	}
}
