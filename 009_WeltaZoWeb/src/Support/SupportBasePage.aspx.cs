using WeltaZo.Web.Core;

namespace WeltaZo.Web.Support
{
	/// <summary>
	/// Base page for the support features; assigns them to the "support" feature code.
	/// </summary>
	public class SupportBasePage : BasePage
	{
		public SupportBasePage()
			: base()
		{
			// Every support page inherits this feature code.
			this.ContainingFeatureCode = "support";
		}


	}
}
