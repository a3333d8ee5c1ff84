/*
 * Carries the outcome of StpSoapAgent.CancelIndicium, which reports service errors here instead of
 * throwing: Cancelled is true on success, and otherwise holds an error code and text.
 */
namespace aLe
{
	internal class StampsVoidIndicium
	{
		private bool cancelled;
		private string errorCode;
		private string errorText;

		public bool Cancelled { get { return cancelled; } set { cancelled = value; } }
		public string ErrorCode { get { return errorCode; } set { errorCode = value; } }
		public string ErrorText { get { return errorText; } set { errorText = value; } }
	}
}
