/*
 * Plain result holder for an action's name, success flag and message.
 */
namespace WeltaZo.Web.Core
{
	public class BatchActionResult
	{
		public string Action { get; set; }

		public bool Success { get; set; }

		public string Message { get; set; }

		public BatchActionResult()
		{ }
	}
}
