/*
 * Wraps a DataSet whose first table is one page of rows and whose second holds paging totals, and
 * disposes the page table on Dispose.
 */
using System;
using System.Data;

namespace WeltaZo.Web
{
	public class SearchResult : IDisposable {
		public SearchResult(DataSet data) {
			if (data != null && data.Tables.Count > 0) {
				this.dataPageField = data.Tables[0];
				// The total is the first column of the first row of the second table.
				this.totalCountField = ((int)data.Tables[1].Rows[0][0]);
                if(data.Tables[1].Columns.Contains("HasMore"))
				{
                    // The flag is read as an int, so 0 gives false and 1 gives true; without the
                    // column it stays false.
                    this.hasMore = Convert.ToBoolean((int)data.Tables[1].Rows[0]["HasMore"]);
                }
			}
		}
		private bool disposed;
		private readonly DataTable dataPageField;
		private readonly int totalCountField;
		private readonly bool hasMore;

		public virtual DataTable DataPage {
			get {
				return this.dataPageField;
			}
		}

		public virtual int TotalCount {
			get {
				return this.totalCountField;
			}
		}

        public virtual bool HasMore
        {
            get
            {
                return this.hasMore;
            }
        }

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing) {
			if (!this.disposed) {
				if (disposing) {
					// The empty using block disposes the page table, or skips it when null.
					using (dataPageField) { }

				}
			}
			disposed = true;
		}

		~SearchResult() {
			Dispose(false);
		}
	}
}
