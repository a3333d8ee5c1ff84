/*
 * Factory that cannot be instantiated; its one method rejects null criteria with
 * ArgumentNullException and otherwise returns a new StoredProcedureSearcher built from them.
 */
using System;
using System.Data.Common;
using System.Transactions;

namespace WeltaZo.Web
{
    public sealed class SearchManager
    {
        static SearchManager()
        {
        }
        private SearchManager()
        {
        }
        public static Searcher GetSearcher(SearchCriteria criteria)
        {
            if (criteria == null)
            {
                throw new ArgumentNullException("SearchCrtieria");
            }

            return new StoredProcedureSearcher(criteria);
        }

    }
}
