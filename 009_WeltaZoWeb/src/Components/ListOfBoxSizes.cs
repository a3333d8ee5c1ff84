/*
 * Serves a site's box sizes from a cached list, with lookups by id, name or dimensions, and
 * converts them to and from web list items. Add and Delete write through the data services and
 * then evict the cached list, so the next read reloads it. Every read goes through
 * GetListOfBoxSizes, which passes LoadBoxSizes to the cache as the loader and drops entries the
 * description comparer counts as equal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;

namespace WeltaZo.Web.Components
{
	class ListOfBoxSizes
	{
		private readonly string site;
		private readonly string carrierAbbreviation;
		private readonly CacheKey key;

		public ListOfBoxSizes(string site)
			: this(site, null)
		{
		}

        private WeltaZo.Web.Core.DataServices dataServices = new WeltaZo.Web.Core.DataServices();

		public ListOfBoxSizes(string site, string carrierAbbreviation)
		{
			this.site = site;
			this.carrierAbbreviation = carrierAbbreviation;
			// The key depends only on the site, so all instances for the same site share one
			// cached list.
			key = new CacheKey(site, "ListOfBoxSizes");
		}

		public void Add(BoxSize b)
		{
			dataServices.AddBoxSize(site, b.Description, b.Length, b.Width, b.Height, b.Weight);
			// Evicting after the write keeps later reads from returning the list as it was before
			// the write.
			ResetList();
		}

		public void Delete(int id)
		{
			dataServices.DeleteBoxSize(id);
			ResetList();
		}

		public BoxSize Get(int id)
		{
			return GetListOfBoxSizes().FirstOrDefault(x => x.Id == id);
		}

		public BoxSize FindByBoxSizeName(string boxSizeName)
		{
			// The match ignores case, and the first match in list order wins.
			return GetListOfBoxSizes().FirstOrDefault(x => String.Compare(x.Description, boxSizeName, true) == 0);
		}

		public BoxSize FindByDimensions(decimal length, decimal width, decimal height)
		{
            return GetListOfBoxSizes().FirstOrDefault(x => x.Length == length && x.Width == width && x.Height == height);
		}

		public void ResetList()
		{
			CacheManager.Remove<BoxSize>(key);
		}

		public ListItem[] ToListItems()
		{
			return GetListOfBoxSizes().ToList().ConvertAll(BoxSizeToListItemConverter).ToArray();
		}

		public IEnumerable<BoxSize> GetListOfBoxSizes()
		{
			// Entries the description comparer counts as equal keep only one copy here.
			var t = new HashSet<BoxSize>(CacheManager.Get(key, LoadBoxSizes),
				(IEqualityComparer<BoxSize>) new BoxSizeDescriptionComparer());

			if (SettingsHelper.ApplicationSettingEquals("BoxSizesSort", "Dimensions"))
				return t.AsEnumerable().OrderBy(x => x.Length).ThenBy(x => x.Width).ThenBy(x => x.Height);
			return t.AsEnumerable();
		}

		private IEnumerable<BoxSize> LoadBoxSizes(CacheKey key)
		{
			var l = new List<BoxSize>();
		    var boxSizes = dataServices.GetBoxSizes(site);

			if (
				boxSizes == null
				|| boxSizes.Tables.Count == 0
				|| boxSizes.Tables[0].Rows.Count == 0
				)
			{
				return l;
			}

			// The view sorts rows by BoxName, so the cached list is in name order.
			foreach (
				System.Data.DataRowView item in
					new System.Data.DataView(boxSizes.Tables[0], string.Empty, "BoxName", System.Data.DataViewRowState.CurrentRows))
			{
				var t = new BoxSize();
				t.Id = GetInt(item["BoxId"]);
				t.Description = item["BoxName"].ToString();
				t.Length = GetDecimal(item["BoxLength"]); ;
				t.Width = GetDecimal(item["BoxWidth"]); ;
				t.Height = GetDecimal(item["BoxHeight"]); ;
				t.Weight = GetDecimal(item["BoxWeight"]); ;
				l.Add(t);
			}

			return l;
		}

		public BoxSize FromListItem(ListItem item)
		{
			if (item == null || string.IsNullOrEmpty(item.Value))
				return null;
			// The value ends with the id, so "10x8x6x1.5x42" gives "42". A value with no 'x' is
			// parsed whole.
			var t = item.Value.Split('x').Last();
			return Get(GetInt(t));
		}

		private static ListItem BoxSizeToListItemConverter(BoxSize item)
		{
			return new ListItem(item.Description,
				string.Format("{0}x{1}x{2}x{3}x{4}", item.Length, item.Width, item.Height, item.Weight, item.Id));
		}

		private static int GetInt(object input)
		{
			// Null, DBNull and empty text become 0, but other text that isn't a number still
			// throws.
			if (input == null || input == DBNull.Value || input.ToString().Length == 0)
				return 0;

			return Convert.ToInt32(input);
		}

		private static decimal GetDecimal(object input)
		{
			if (input == null || input == DBNull.Value || input.ToString().Length == 0)
				return decimal.Zero;

			return Convert.ToDecimal(input);
		}
	}
}
