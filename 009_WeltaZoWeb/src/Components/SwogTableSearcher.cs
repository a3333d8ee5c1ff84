/*
 * Counts and pages the rows of the data set's SwogTable whose PackageNumber matches the number
 * given to the constructor, which the base class keeps.
 */
using WeltaZo.Plugins.dsBaseClass;
using System.Linq;
using System.Collections.Generic;
using System.Data;

namespace WeltaZo.Web.Components {

	public class SwogTableSearcher : PackageSwogSearcher {
		public SwogTableSearcher(SwogDataSet data, int packageNumber) : base(data, packageNumber) { }

		public override int GetCount() {
			return data.SwogTable.Where(x => x.PackageNumber == packageNumber).Count();
		}

		public override IEnumerable<SwogDataSet.SwogTableRow> GetPage(int startRowIndex, int maximumRows) {
			// Skip runs after the filter, so startRowIndex counts only this package's rows, and a
			// start past the end gives an empty page.
			return data.SwogTable.Where(x => x.PackageNumber == packageNumber).Skip(startRowIndex).Take(maximumRows);
		}
	}

}
