/*
 * Static helpers that map a raw value onto an enum, falling back to a default, and round a time up
 * to a whole interval.
 */
using System;

namespace WeltaZo.Plugins.Services.FdxAddressValidation
{
	internal class Core
	{
		public Core() { }

		public class Helpers
		{
			public static T ConvertToEnum<T>(object value, T defaultValue)
			{
				if (value == null || value == System.DBNull.Value)
				{
					return defaultValue;
				}
				else if (Enum.IsDefined(typeof(T), value))
				{
					return (T)Enum.Parse(typeof(T), value.ToString());
				}
				else
				{
					return defaultValue;
				}


			}
			public static DateTime RoundUp(DateTime dt, TimeSpan d)
			{
				// Adding d minus one tick before the integer division rounds up, so 10:07 with 15
				// minutes gives 10:15, while 10:15 stays 10:15.
				return new DateTime((dt.Ticks + d.Ticks - 1) / d.Ticks * d.Ticks, dt.Kind);
			}
		}
	}
}
