/*
 * Holds two fixed integer codes: Daily is 0 and PerClose is 1.
 */
namespace SddCarrier
{
	class SddFileMode
	{
		public static readonly int Daily;
		public static readonly int PerClose;
		static SddFileMode()
		{
			Daily = 0;
			PerClose = 1;
		}
	}
}
