using System;
using System.Collections.Generic;
using System.Linq;

namespace WeltaZo.Core
{
	/// <summary>
	/// Edits the shipment's item arrays (packages, services, hazmat, commodities, addresses): each
	/// method returns a new array and takes a null array as an empty one.
	/// </summary>
	internal static class ArrayExtensions
	{
		/// <summary>
		/// Returns the array with the item added at its end.
		/// </summary>
		public static T[] Append<T>(this T[] items, T item)
		{
			var list = items == null ? new List<T>() : new List<T>(items);
			list.Add(item);
			return list.ToArray();
		}

		/// <summary>
		/// Returns the array without every item that matches.
		/// </summary>
		public static T[] FindAndRemove<T>(this T[] items, Func<T, bool> match)
		{
			if (items == null) return new T[0];
			return items.Where(x => !match(x)).ToArray();
		}

		/// <summary>
		/// Returns the array without the first item that matches the given one.
		/// </summary>
		public static T[] FindAndRemove<T>(this T[] items, T item, Func<T, bool> match)
		{
			if (items == null) return new T[0];
			var list = new List<T>(items);
			int index = list.FindIndex(x => match(x));
			if (index >= 0) list.RemoveAt(index);
			return list.ToArray();
		}

		/// <summary>
		/// Tells whether an item that matches the given one is in the array.
		/// </summary>
		public static bool Contains<T>(this T[] items, T item, Func<T, bool> match)
		{
			return items != null && items.Any(match);
		}

		/// <summary>
		/// Tells whether the array holds the given item more than once (the item itself counts once).
		/// </summary>
		public static bool ContainsDuplicate<T>(this T[] items, T item, Func<T, bool> match)
		{
			return items != null && items.Count(match) > 1;
		}
	}
}
