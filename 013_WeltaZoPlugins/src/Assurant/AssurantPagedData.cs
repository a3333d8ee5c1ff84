/*
 * Holds a list of condition records alongside a separate total record count.
 */
using System.Collections.Generic;

namespace WeltaZo.Plugins.Assurant {
    public class AssurantPagedData {
        public List<AssurantCondition> data;
        public int TotalRecords;
    }
}
