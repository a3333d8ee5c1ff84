/*
 * Counts and pages the commodity rows of one package in a PackageCommoditiesDataSet, optionally
 * narrowed to a single part number. PagedPackageContentsSearchManager is the entry point: each
 * call asks PackageContentsSearchManager for a fresh searcher, which picks the item-filtered
 * searcher when a part number is given and the package-only searcher otherwise. Searchers query
 * the data set's table directly, so counts and pages reflect its current rows. UpdateItemQuantity
 * edits a matching row in place and keeps its remaining quantity in step.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using WeltaZo.Plugins.dsBaseClass;

namespace WeltaZo.Web.Components
{
	public class PagedPackageContentsSearchManager
	{
		public int GetCount(PackageCommoditiesDataSet data, string item, int packageNumber)
		{
			return PackageContentsSearchManager.GetSearcher(data, item, packageNumber).GetCount();
		}

		/// <summary>
		/// Arguments are passed on as (startRowIndex, maximumRows); e.g. startRowIndex 20 and
		/// maximumRows 10 give the 21st to 30th matching rows.
		/// </summary>
		public IEnumerable<PackageCommoditiesDataSet.PackageCommoditiesTableRow> GetPageData(PackageCommoditiesDataSet data, string item, int packageNumber, int maximumRows, int startRowIndex)
		{
			return PackageContentsSearchManager.GetSearcher(data, item, packageNumber).GetPage(startRowIndex, maximumRows);
		}

    public void UpdateItemQuantity(PackageCommoditiesDataSet data, string OrderNumber, string PartNumber, string InvoiceLineNumber, int PackageNumber, int CommodityQuantity)
    {
      // Order, part and invoice line numbers are matched case-insensitively, plus the exact
      // package number; only the first match is changed, and no match leaves the data as it was.
      PackageCommoditiesDataSet.PackageCommoditiesTableRow row = data.PackageCommoditiesTable.FirstOrDefault(x => string.Compare(x.OrderNumber, OrderNumber, true) == 0 && string.Compare(x.PartNumber, PartNumber, true) == 0 && string.Compare(x.InvoiceLineNumber, InvoiceLineNumber, true) == 0 && x.PackageNumber == PackageNumber);

      if (row != null)
      {
        row.CommodityQuantity = CommodityQuantity;
        // Remaining quantity is recomputed from the sales order quantity, e.g. 10 ordered and 4 in
        // this package gives 6.
        row.RemainingQuantity = row.SalesOrderQuantity - row.CommodityQuantity;
      }
    }

	}

	public sealed class PackageContentsSearchManager
	{
		static PackageContentsSearchManager() { }
		private PackageContentsSearchManager() { }

		public static PackageContentsSearcher GetSearcher(PackageCommoditiesDataSet data, string item, int packageNumber)
		{
			// A null data set throws ArgumentNullException before any searcher is built.
			if (data == null)
			{
				throw new ArgumentNullException("data");
			}

			// A null or empty item selects the package-only searcher; any other value, even
			// whitespace, filters by part number.
			if (!string.IsNullOrEmpty(item))
			{
				return new CommoditiesTableItemSearcher(data, item, packageNumber);
			}

			return new CommoditiesTableSearcher(data, item, packageNumber);
		}
	}

	public abstract class PackageContentsSearcher
	{
		public PackageContentsSearcher(PackageCommoditiesDataSet data, string item, int packageNumber)
		{
			this.data = data;
			this.item = item;
			this.packageNumber = packageNumber;
		}

		protected readonly PackageCommoditiesDataSet data;
		protected readonly string item;
		protected readonly int packageNumber;

		public abstract int GetCount();
		public abstract IEnumerable<PackageCommoditiesDataSet.PackageCommoditiesTableRow> GetPage(int startRowIndex, int maximumRows);
	}

	public class CommoditiesTableSearcher : PackageContentsSearcher
	{
		public CommoditiesTableSearcher(PackageCommoditiesDataSet data, string item, int packageNumber)
			: base(data, item, packageNumber)
		{
		}

		public override int GetCount()
		{
			return data.PackageCommoditiesTable.Where(x => x.PackageNumber == packageNumber).Count();
		}

		public override IEnumerable<PackageCommoditiesDataSet.PackageCommoditiesTableRow> GetPage(int startRowIndex, int maximumRows)
		{
			return data.PackageCommoditiesTable.Where(x => x.PackageNumber == packageNumber).Skip(startRowIndex).Take(maximumRows);
		}

      
	}

	public class CommoditiesTableItemSearcher : PackageContentsSearcher
	{
		public CommoditiesTableItemSearcher(PackageCommoditiesDataSet data, string item, int packageNumber)
			: base(data, item, packageNumber)
		{
		}

		public override int GetCount()
		{
			return data.PackageCommoditiesTable.Where(x => x.PackageNumber == packageNumber).Where(x => string.Compare(item, x.PartNumber, true) == 0).Count();
		}

		public override IEnumerable<PackageCommoditiesDataSet.PackageCommoditiesTableRow> GetPage(int startRowIndex, int maximumRows)
		{
			// The part number compare ignores case, so 'ab-1' matches 'AB-1'.
			return data.PackageCommoditiesTable.Where(x => x.PackageNumber == packageNumber).Where(x => string.Compare(item, x.PartNumber, true) == 0).Skip(startRowIndex).Take(maximumRows); 
		}

      
	}
}
