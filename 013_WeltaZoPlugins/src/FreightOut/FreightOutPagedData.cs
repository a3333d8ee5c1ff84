/*
 * Holds one page of conditions and the total match count reported.
 */
using System.Collections.Generic;

namespace WeltaZo.Plugins.FreightOut {
	public class FreightOutPagedData {
		public List<FreightOutCondition> data;
		public int TotalRecords;
	}
}
