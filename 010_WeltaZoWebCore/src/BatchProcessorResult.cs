/*
 * Adds a HasMore flag to the shared action result fields.
 */
namespace WeltaZo.Web.Core
{
	public class BatchProcessorResult : BatchActionResult
	{
		public bool HasMore { get; set; }

		public BatchProcessorResult()
		{ }

	}
}
