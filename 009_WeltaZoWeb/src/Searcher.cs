/*
 * Abstract base for searchers: it keeps the criteria object and can rename the two criterion
 * fields from display names to column names before a subclass's GetData returns one page of
 * results.
 */
using System;

namespace WeltaZo.Web
{
    public abstract class Searcher
    {
        protected readonly SearchCriteria criteria;

        /// <summary>
        /// Changes Criterion1 and Criterion2 on the shared criteria object itself rather than on a
        /// copy; null criteria or empty criterion strings are left as they are.
        /// </summary>
        protected virtual void FormatCriteria()
        {
            if (criteria == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(criteria.Criterion1))
            {
                criteria.Criterion1 = FormatCriterion(criteria.Criterion1);
            }

            if (!string.IsNullOrEmpty(criteria.Criterion2))
            {
                criteria.Criterion2 = FormatCriterion(criteria.Criterion2);
            }
        }

        /// <summary>
        /// Matching ignores case, so "carrier" and "CARRIERABBREV" both become CarrierAbbreviation,
        /// and "USPS PKD ID" becomes PackageID; any other name comes back unchanged, and null
        /// becomes an empty string.
        /// </summary>
        protected virtual string FormatCriterion(string criterion)
        {
            if (!string.IsNullOrEmpty(criterion))
            {
                if (criterion.Equals("ShipDate", StringComparison.InvariantCultureIgnoreCase))
                {
                    return "ShipDateTime";
                }
                
                if (criterion.Equals("Carrier", StringComparison.InvariantCultureIgnoreCase))
                {
                    return "CarrierAbbreviation";
                }

                if (criterion.Equals("CarrierAbbrev", StringComparison.InvariantCultureIgnoreCase))
                {
                    return "CarrierAbbreviation";
                }

                if (criterion.Equals("USPS-PKD-ID", StringComparison.InvariantCultureIgnoreCase))
                {
                    return "PackageID";
                }

                if (criterion.Equals("USPS PKD ID", StringComparison.InvariantCultureIgnoreCase))
                {
                    return "PackageID";
                }

                if (criterion.Equals("ShipToEmailAddress", StringComparison.InvariantCultureIgnoreCase))
                {
                    return "EmailAddressTo";
                }
            }

            return criterion??string.Empty;
        }

        public Searcher(SearchCriteria criteria)
        {
            this.criteria = criteria;
        }

        /// <summary>
        /// PagedSearchManager passes the data source's start row index and page size straight
        /// through, and calls it with 1 and 50 when it only needs the total count.
        /// </summary>
        public abstract SearchResult GetData(int startPage, int maximumRows);
    }
}
