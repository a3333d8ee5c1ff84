/*
 * Caps the reported total at a fixed recent-row count, and reports zero when the current page has
 * no rows, while the page data itself comes from the base result unchanged.
 */
using System.Data;

namespace WeltaZo.Web
{
    public class RecentSearchResult : SearchResult
    {
        protected readonly int recentCountField;

        public RecentSearchResult(DataSet data, int recentCount) : base(data)
        {
            this.recentCountField = recentCount;
        }

        /// <summary>
        /// Takes the smaller of the base total and the cap: a base total of 120 with a cap of 50
        /// gives 50, while a base total of 30 gives 30.
        /// </summary>
        public override int TotalCount
        {
            get
            {
                if (this.DataPage != null && this.DataPage.Rows.Count > 0)
                {
                    if (base.TotalCount < this.recentCountField)
                    {
                        return base.TotalCount;
                    }
                    return this.recentCountField;
                }
                return 0;
            }
        }
    }
}
