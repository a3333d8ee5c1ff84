/*
 * Pages and edits the SWOG rows of one package in a SwogDataSet. PagedPackageSwogSearchManager
 * gets a searcher from PackageSwogSearchManager for each count or page request, and that factory
 * rejects a null data set and always builds a SwogTableSearcher for the package number.
 * UpdateSwogRef and DeleteSwog work on the table directly, matching rows by order number, product
 * code and package number.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using WeltaZo.Plugins.dsBaseClass;

namespace WeltaZo.Web.Components
{
  public class PagedPackageSwogSearchManager
  {
    public int GetCount(SwogDataSet data, int packageNumber)
    {
      return PackageSwogSearchManager.GetSearcher(data, packageNumber).GetCount();
    }

    public IEnumerable<SwogDataSet.SwogTableRow> GetPageData(SwogDataSet data, int packageNumber, int maximumRows, int startRowIndex)
    {
      // The argument order switches to (startRowIndex, maximumRows) for the searcher.
      return PackageSwogSearchManager.GetSearcher(data, packageNumber).GetPage(startRowIndex, maximumRows);
    }

    public void UpdateSwogRef(SwogDataSet data, string OrderNumber, string ProductCode, int PackageNumber, string SwogRef1, string SwogRef2)
    {
      // Order number and product code are compared case-insensitively, and a null product code is
      // matched as empty. Only the first matching row gets both references; no match changes
      // nothing.
      SwogDataSet.SwogTableRow row = data.SwogTable.FirstOrDefault(x => (string.Compare(x.OrderNumber, OrderNumber, true) == 0)
                                                          && (string.Compare(x.ProductCode, ProductCode ?? string.Empty, true) == 0)
                                                          && (x.PackageNumber == PackageNumber));

      if (row != null)
      {
        row.SwogRef1 = SwogRef1;
        row.SwogRef2 = SwogRef2;
      }
    }

    public void DeleteSwog(SwogDataSet data, string OrderNumber, string ProductCode, int PackageNumber)
    {

      IEnumerable<SwogDataSet.SwogTableRow> rows = data.SwogTable.Where(x =>
         (string.Compare(x.OrderNumber, OrderNumber, true) == 0)
      && (string.Compare(x.ProductCode, ProductCode ?? string.Empty, true) == 0)
      && (x.PackageNumber == PackageNumber));

      // Unlike UpdateSwogRef, every matching row is deleted, not only the first.
      foreach(SwogDataSet.SwogTableRow row in rows)
      {
        row.Delete();
      }

    }
  }

  public sealed class PackageSwogSearchManager
  {
    static PackageSwogSearchManager() { }
    private PackageSwogSearchManager() { }

    public static PackageSwogSearcher GetSearcher(SwogDataSet data, int packageNumber)
    {
      if (data == null)
      {
        throw new ArgumentNullException("data");
      }
      return new SwogTableSearcher(data, packageNumber);
    }
  }

  public abstract class PackageSwogSearcher
  {
    public PackageSwogSearcher(SwogDataSet data, int packageNumber)
    {
      this.data = data;
      this.packageNumber = packageNumber;
    }

    protected readonly SwogDataSet data;
    protected readonly int packageNumber;

    public abstract int GetCount();
    public abstract IEnumerable<SwogDataSet.SwogTableRow> GetPage(int startRowIndex, int maximumRows);
  }
}
