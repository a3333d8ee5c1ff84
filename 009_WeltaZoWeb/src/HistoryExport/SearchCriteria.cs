/*
 * Holds the inputs of a shipment-history search and converts them to and from a query-string form.
 * The QueryString getter writes every property as a name=value pair joined by ampersands. Its
 * private setter, reached only through the string constructor, parses such a string back. Parsing
 * overwrites a property only when its key is present with a non-empty value and, for numbers and
 * dates, only when the value parses; otherwise the property keeps its default.
 */
using System;
using System.Text;
using System.Collections.Specialized;
using System.Web;

namespace WeltaZo.Web.HistoryExport
{
    public class SearchCriteria
    {
        public SearchCriteria()
        {
        }

        /// <summary>
        /// Constructor that builds the SearchCriteria object from the passed in query string.
        /// </summary>
        public SearchCriteria(string queryString)
        {
            // Assigns through the private setter, which does all the parsing. Properties absent
            // from the string keep their defaults: null strings, false, a null RecentCount and
            // DateTime.MinValue dates.
            QueryString = queryString;
        }

        public string SiteName { get; set; }

        public bool IsBasic { get; set; }

        /// <summary>
        /// Null means no recent limit, and DynamicSearcher.GetData then returns a plain
        /// SearchResult.
        /// </summary>
        public int? RecentCount { get; set; }

        public DateTime BeginDate { get; set; }

        public DateTime EndDate { get; set; }

        /// <summary>
        /// Names a column to filter on. DynamicSearcher writes it into SQL text only if it matches
        /// that class's identifier pattern.
        /// </summary>
        public string Criterion1 { get; set; }

        public string Criterion2 { get; set; }

        public string Criterion1Value { get; set; }

        public string Criterion2Value { get; set; }

        public string OrderTypeFilter { get; set; }

        public string CarrierTypeFilter { get; set; }

        public string ShipmentTypeFilter { get; set; }

        /// <summary>
        /// QueryString property that is used to convert the SearchCriteria object into a string used for query strings.
        /// </summary>
        public string QueryString
        {
            get
            {
                StringBuilder queryString = new StringBuilder();

                queryString.AppendFormat("SiteName={0}", SiteName);
                queryString.AppendFormat("&IsBasic={0}", IsBasic.ToString());
                // A null RecentCount is written as an empty value, which the setter skips, so null
                // survives a round trip.
                queryString.AppendFormat("&RecentCount={0}", RecentCount.HasValue ? RecentCount.ToString() : string.Empty);
                // Dates use the current culture's default format, and the setter parses them under
                // the current culture. A round trip therefore expects the same culture on both
                // sides.
                queryString.AppendFormat("&BeginDate={0}", BeginDate.ToString());
                queryString.AppendFormat("&EndDate={0}", EndDate.ToString());
                queryString.AppendFormat("&Criterion1={0}", Criterion1);
                queryString.AppendFormat("&Criterion1Value={0}", Criterion1Value);
                queryString.AppendFormat("&Criterion2={0}", Criterion2);
                queryString.AppendFormat("&Criterion2Value={0}", Criterion2Value);
                queryString.AppendFormat("&OrderTypeFilter={0}", OrderTypeFilter);
                queryString.AppendFormat("&CarrierTypeFilter={0}", CarrierTypeFilter);
                queryString.AppendFormat("&ShipmentTypeFilter={0}", ShipmentTypeFilter);

                return queryString.ToString();
            }
            private set
            {
                // ParseQueryString URL-decodes keys and values; a repeated key yields its values
                // joined by commas.
                NameValueCollection qscoll = HttpUtility.ParseQueryString(value);

                if (qscoll != null)
                {
                    string valueSiteName = qscoll["SiteName"];

                    if (!string.IsNullOrEmpty(valueSiteName))
                    {
                        SiteName = valueSiteName;
                    }

                    string valueIsBasic = qscoll["IsBasic"];

                    if (!string.IsNullOrEmpty(valueIsBasic))
                    {
                        // bool.Parse accepts only true or false, in any case and with surrounding
                        // whitespace. It throws a FormatException on anything else, so a bad
                        // IsBasic value aborts construction.
                        IsBasic = !string.IsNullOrEmpty(valueIsBasic) && bool.Parse(valueIsBasic);
                    }

                    string valueRecentCount = qscoll["RecentCount"];

                    if (!string.IsNullOrEmpty(valueRecentCount))
                    {
                        int convertedRecentCount = 0;

                        // A value that is not an int is ignored, and RecentCount stays null.
                        if (int.TryParse(valueRecentCount, out convertedRecentCount))
                        {
                            RecentCount = convertedRecentCount;
                        }
                    }
                    
                    string valueBeginDate = qscoll["BeginDate"];

                    if (!string.IsNullOrEmpty(valueBeginDate))
                    {
                        DateTime convertedBeginDate = DateTime.Today;

                        // An unparseable date leaves BeginDate as it was; only a successful parse
                        // assigns it.
                        if (DateTime.TryParse(valueBeginDate, out convertedBeginDate))
                        {
                            BeginDate = convertedBeginDate;
                        }
                    }

                    string valueEndDate = qscoll["EndDate"];

                    if (!string.IsNullOrEmpty(valueEndDate))
                    {
                        DateTime convertedEndDate = DateTime.Now;

                        // Same rule as BeginDate: EndDate changes only on a successful parse.
                        if (DateTime.TryParse(valueEndDate, out convertedEndDate))
                        {
                            EndDate = convertedEndDate;
                        }
                    }

                    // Criterion names and values are copied as given; DynamicSearcher checks them
                    // when it builds the SQL.
                    string valueCriterion1 = qscoll["Criterion1"];

                    if (!string.IsNullOrEmpty(valueCriterion1))
                    {
                        Criterion1 = valueCriterion1;
                    }

                    string valueCriterion1Value = qscoll["Criterion1Value"];

                    if (!string.IsNullOrEmpty(valueCriterion1Value))
                    {
                        Criterion1Value = valueCriterion1Value;
                    }

                    string valueCriterion2 = qscoll["Criterion2"];

                    if (!string.IsNullOrEmpty(valueCriterion2))
                    {
                        Criterion2 = valueCriterion2;
                    }

                    string valueCriterion2Value = qscoll["Criterion2Value"];

                    if (!string.IsNullOrEmpty(valueCriterion2Value))
                    {
                        Criterion2Value = valueCriterion2Value;
                    }

                    string valueOrderTypeFilter = qscoll["OrderTypeFilter"];

                    if (!string.IsNullOrEmpty(valueOrderTypeFilter))
                    {
                        OrderTypeFilter = valueOrderTypeFilter;
                    }

                    string valueCarrierTypeFilter = qscoll["CarrierTypeFilter"];

                    if (!string.IsNullOrEmpty(valueCarrierTypeFilter))
                    {
                        CarrierTypeFilter = valueCarrierTypeFilter;
                    }

                    string valueShipmentTypeFilter = qscoll["ShipmentTypeFilter"];

                    if (!string.IsNullOrEmpty(valueShipmentTypeFilter))
                    {
                        ShipmentTypeFilter = valueShipmentTypeFilter;
                    }
                }
            }
        }
    }
}
