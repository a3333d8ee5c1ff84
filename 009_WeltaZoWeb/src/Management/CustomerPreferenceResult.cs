namespace WeltaZo.Web.Management
{
	/// <summary>
	/// Pairs a preference with a validity flag.
	/// </summary>
	public class CustomerPreferenceResult
	{
		public CustomerPreferenceItem CustomerPreferenceItem { get; set; }

		public bool IsValid { get; set; }
	}
}
