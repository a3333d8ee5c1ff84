/*
 * Builds and runs a paged shipment-history search against the database through OLE DB. GetData
 * takes two SQL templates, splices in join clauses from MakeDynamicFrom and extra filters from
 * MakeDynamicWhere, binds positional parameters in placeholder order, and fills a DataSet with one
 * page of rows plus a total count. The two free-form criteria in the inherited criteria object
 * drive both builders. Each criterion name decides which table prefix it gets and which history
 * tables are joined, and its value becomes a bound parameter. The field lists below keep the
 * generated joins and filters consistent with each other.
 */
using System;
using System.Configuration;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Text.RegularExpressions;
using WeltaZo.Plugins;

namespace WeltaZo.Web.HistoryExport
{
    /// <summary>
    /// Search over the shipment history export that adds joins and filters at run time from the two
    /// criterion name and value pairs.
    /// </summary>
    public class DynamicSearcher : Searcher
    {
        /// <summary>
        /// Criterion names found here, matched case-insensitively, are treated as columns of
        /// ShipmentHistoryExport. They are prefixed with that table and, on their own, cause no
        /// join.
        /// </summary>
        protected string[] ShipmentSummaryCriteriaFields = new string[]
            {
                "SiteName",
                "OrderNumber",
                "ShipmentNumber",
                "CarrierAbbrev",
                "CarrierAbbreviation",
                "ActualService",
                "Status",
                "TotalPackages",
                "ShipDateTime",
                "Billing",
                "PubRate",
                "NegRate",
                "ShipToAddress1",
                "ShipToAddress3",
                "ShipToAddress2",
                "ShipToCity",
                "ShipToState",
                "ShipToZip",
                "ShipToCountry",
                "ShipToReference",
                "LeadTrackingNumber",
                "FromCompany",
                "NonOrderShipment",
                "IsGeneric",
                "IsInternational"
            };
        /// <summary>
        /// Criterion names listed here are matched by calendar day with datediff rather than by
        /// equality.
        /// </summary>
        protected string[] DateFields = new string[]
            {
                "ShipDateTime",
                "InhandDate",
                "EmailSentDateTime"
            };
        /// <summary>
        /// Criterion names that get the ShipmentHistoryDetail prefix when they are not already in
        /// the summary list.
        /// </summary>
        protected string[] QualifyAsDetailFields = new string[]
            {
                "PackageNumber",
                "PackageID"
            };
        /// <summary>
        /// Placeholders inside both SQL templates. GetData replaces every occurrence with the
        /// generated join text and filter text.
        /// </summary>
        protected readonly string DynamicFromToken = "#DYNAMIC_FROM#";
        protected readonly string DynamicWhereToken = "#DYNAMIC_WHERE#";

        public DynamicSearcher(SearchCriteria criteria)
            : base(criteria)
        {
        }

        

        #region Searcher Members

        /// <summary>
        /// startPage is a zero-based row offset, not a page index. With startPage 20 and
        /// maximumRows 10, the rows numbered 21 through 30 are returned.
        /// </summary>
        public override SearchResult GetData(int startPage, int maximumRows)
        {
            // Numbers the grouped rows newest ShipDateTime first and keeps those whose RowNum lies
            // between the last two parameters. The group by lists every selected export column, so
            // rows that differ only in joined-table columns fold into one. ShippingDayID is
            // compared to the begin and end dates converted with style 112 to yyyymmdd digits and
            // cast to int, so both bounds are whole days, inclusive.
            string sql1 = @"
select 
    *
from 
(	
    select 
        ROW_NUMBER() OVER
            (ORDER BY 
	            ShipmentHistoryExport.ShipDateTime desc
            ) as RowNum,
        ShipmentHistoryExport.SiteName,
		ShipmentHistoryExport.OrderNumber,
		ShipmentHistoryExport.ShipmentNumber,
		ShipmentHistoryExport.TotalPackages,
		ShipmentHistoryExport.ShipDateTime,
		ShipmentHistoryExport.Status,
		ShipmentHistoryExport.CarrierAbbreviation,
		ShipmentHistoryExport.ActualService,
		ShipmentHistoryExport.Billing,
		ShipmentHistoryExport.BillingAccount,
		ShipmentHistoryExport.PubRate,
		ShipmentHistoryExport.NegRate,
        ShipmentHistoryExport.ShipToContact,
        ShipmentHistoryExport.ShipToCompany,
		ShipmentHistoryExport.ShipToAddress1,
		ShipmentHistoryExport.ShipToAddress2,
		ShipmentHistoryExport.ShipToAddress3,
		ShipmentHistoryExport.ShipToCity,
		ShipmentHistoryExport.ShipToState,
		ShipmentHistoryExport.ShipToZip,
		ShipmentHistoryExport.ShipToCountry,
		ShipmentHistoryExport.ShipToReference,
        ShipmentHistoryExport.Zone,
		ShipmentHistoryExport.TotalActualWeight,
		ShipmentHistoryExport.TotalShipWeight,
		ShipmentHistoryExport.LeadTrackingNumber,
		ShipmentHistoryExport.FromCompany,
		ShipmentHistoryExport.NonOrderShipment,
		ShipmentHistoryExport.IsGeneric,
		ShipmentHistoryExport.IsInternational,
		ShipmentHistoryExport.ShippingDayID
    from 
        ShipmentHistoryExport
        #DYNAMIC_FROM#
    where 
        ShipmentHistoryExport.SiteName = ? and 
        ShipmentHistoryExport.ShippingDayID between cast(CONVERT(varchar(8),?,112) as int) and cast(CONVERT(varchar(8),?,112) as int)  
        #DYNAMIC_WHERE#
    group by
        ShipmentHistoryExport.SiteName,
		ShipmentHistoryExport.OrderNumber,
		ShipmentHistoryExport.ShipmentNumber,
		ShipmentHistoryExport.TotalPackages,
		ShipmentHistoryExport.ShipDateTime,
		ShipmentHistoryExport.Status,
		ShipmentHistoryExport.CarrierAbbreviation,
		ShipmentHistoryExport.ActualService,
		ShipmentHistoryExport.Billing,
		ShipmentHistoryExport.BillingAccount,
		ShipmentHistoryExport.PubRate,
		ShipmentHistoryExport.NegRate,
        ShipmentHistoryExport.ShipToContact,
        ShipmentHistoryExport.ShipToCompany,
		ShipmentHistoryExport.ShipToAddress1,
		ShipmentHistoryExport.ShipToAddress2,
		ShipmentHistoryExport.ShipToAddress3,
		ShipmentHistoryExport.ShipToCity,
		ShipmentHistoryExport.ShipToState,
		ShipmentHistoryExport.ShipToZip,
		ShipmentHistoryExport.ShipToCountry,
		ShipmentHistoryExport.ShipToReference,
        ShipmentHistoryExport.Zone,
		ShipmentHistoryExport.TotalActualWeight,
		ShipmentHistoryExport.TotalShipWeight,
		ShipmentHistoryExport.LeadTrackingNumber,
		ShipmentHistoryExport.FromCompany,
		ShipmentHistoryExport.NonOrderShipment,
		ShipmentHistoryExport.IsGeneric,
		ShipmentHistoryExport.IsInternational,
		ShipmentHistoryExport.ShippingDayID
) v	
where 
    v.RowNum BETWEEN ? AND ? 
";

            // Same inner select, filters and grouping without the RowNum filter, so it counts the
            // matching rows across all pages. It must stay in step with the page query or the
            // count and the pages disagree.
            string sql2 = @"
select 
    count(1)
from 
(	
    select 
        ROW_NUMBER() OVER
            (ORDER BY 
                ShipmentHistoryExport.ShipDateTime desc
            ) as RowNum,
        ShipmentHistoryExport.SiteName,
		ShipmentHistoryExport.OrderNumber,
		ShipmentHistoryExport.ShipmentNumber,
		ShipmentHistoryExport.TotalPackages,
		ShipmentHistoryExport.ShipDateTime,
		ShipmentHistoryExport.Status,
		ShipmentHistoryExport.CarrierAbbreviation,
		ShipmentHistoryExport.ActualService,
		ShipmentHistoryExport.Billing,
        ShipmentHistoryExport.BillingAccount,
		ShipmentHistoryExport.PubRate,
		ShipmentHistoryExport.NegRate,
        ShipmentHistoryExport.ShipToContact,
        ShipmentHistoryExport.ShipToCompany,
		ShipmentHistoryExport.ShipToAddress1,
		ShipmentHistoryExport.ShipToAddress2,
		ShipmentHistoryExport.ShipToAddress3,
		ShipmentHistoryExport.ShipToCity,
		ShipmentHistoryExport.ShipToState,
		ShipmentHistoryExport.ShipToZip,
		ShipmentHistoryExport.ShipToCountry,
		ShipmentHistoryExport.ShipToReference,
		ShipmentHistoryExport.LeadTrackingNumber,
        ShipmentHistoryExport.Zone,
		ShipmentHistoryExport.TotalActualWeight,
		ShipmentHistoryExport.TotalShipWeight,
		ShipmentHistoryExport.FromCompany,
		ShipmentHistoryExport.NonOrderShipment,
		ShipmentHistoryExport.IsGeneric,
		ShipmentHistoryExport.IsInternational,
		ShipmentHistoryExport.ShippingDayID
    from 
        ShipmentHistoryExport 
        #DYNAMIC_FROM#
    where 
        ShipmentHistoryExport.SiteName = ? and 
        ShipmentHistoryExport.ShippingDayID between cast(CONVERT(varchar(8),?,112) as int) and cast(CONVERT(varchar(8),?,112) as int)        
        #DYNAMIC_WHERE#
    group by
        ShipmentHistoryExport.SiteName,
		ShipmentHistoryExport.OrderNumber,
		ShipmentHistoryExport.ShipmentNumber,
		ShipmentHistoryExport.TotalPackages,
		ShipmentHistoryExport.ShipDateTime,
		ShipmentHistoryExport.Status,
		ShipmentHistoryExport.CarrierAbbreviation,
		ShipmentHistoryExport.ActualService,
		ShipmentHistoryExport.Billing,
        ShipmentHistoryExport.BillingAccount,
		ShipmentHistoryExport.PubRate,
		ShipmentHistoryExport.NegRate,
        ShipmentHistoryExport.ShipToContact,
        ShipmentHistoryExport.ShipToCompany,
		ShipmentHistoryExport.ShipToAddress1,
		ShipmentHistoryExport.ShipToAddress2,
		ShipmentHistoryExport.ShipToAddress3,
		ShipmentHistoryExport.ShipToCity,
		ShipmentHistoryExport.ShipToState,
		ShipmentHistoryExport.ShipToZip,
		ShipmentHistoryExport.ShipToCountry,
		ShipmentHistoryExport.ShipToReference,
        ShipmentHistoryExport.Zone,
		ShipmentHistoryExport.TotalActualWeight,
		ShipmentHistoryExport.TotalShipWeight,
		ShipmentHistoryExport.LeadTrackingNumber,
		ShipmentHistoryExport.FromCompany,
		ShipmentHistoryExport.NonOrderShipment,
		ShipmentHistoryExport.IsGeneric,
		ShipmentHistoryExport.IsInternational,
		ShipmentHistoryExport.ShippingDayID
) v	
                            ";
            using (OleDbConnection connection = new OleDbConnection(WeltaZo.Plugins.Connections.WeltaZo))
            {
                connection.Open();
                DataSet dataSet = new DataSet();
                // Built before the command text because both of its parts are needed: Statement
                // fills the placeholder, and Parameters supplies the values for the ? marks that
                // text adds.
                DynamicWhere dynamicWhere = MakeDynamicWhere();

                // Both queries run as one batch, so the DataSet gets two tables: the page rows
                // first and the count second. A null Statement, meaning no extra filters, becomes
                // an empty string so the token disappears.
                using (OleDbDataAdapter dataAdapter = new OleDbDataAdapter((sql1 + ";" + sql2).Replace(DynamicWhereToken, dynamicWhere.Statement ?? string.Empty).Replace(DynamicFromToken, MakeDynamicFrom()), connection))
                {
                    // Override CommandTimeout to increase from the default of 30 seconds.
                    dataAdapter.SelectCommand.CommandTimeout = SearchCommandTimeout;

                    // OLE DB binds ? marks by position and ignores these names. The Add calls must
                    // therefore follow the placeholder order of the batch: site, begin date, end
                    // date, dynamic filter values and row bounds, then the same again for the
                    // count query without the bounds.
                    dataAdapter.SelectCommand.Parameters.AddWithValue("@PageSiteName", criteria.SiteName);
                    dataAdapter.SelectCommand.Parameters.AddWithValue("@PageBeginDate", criteria.BeginDate);
                    dataAdapter.SelectCommand.Parameters.AddWithValue("@PageEndDate", criteria.EndDate);

                    // MakeDynamicWhere leaves Parameters null when no criterion produced a value,
                    // hence the null check.
                    if (dynamicWhere.Parameters != null && dynamicWhere.Parameters.Count > 0)
                    {
                        for (int i = 0; i < dynamicWhere.Parameters.Count; i++)
                        {
                            dataAdapter.SelectCommand.Parameters.AddWithValue("@PageDW" + i.ToString(), dynamicWhere.Parameters[i]);
                        }
                    }

                    dataAdapter.SelectCommand.Parameters.AddWithValue("@betweenA", startPage + 1);
                    dataAdapter.SelectCommand.Parameters.AddWithValue("@betweenB", startPage + maximumRows);

                    // The count query repeats every filter placeholder, so the same values are
                    // bound a second time.
                    dataAdapter.SelectCommand.Parameters.AddWithValue("@CountSiteName", criteria.SiteName);
                    dataAdapter.SelectCommand.Parameters.AddWithValue("@CountBeginDate", criteria.BeginDate);
                    dataAdapter.SelectCommand.Parameters.AddWithValue("@CountEndDate", criteria.EndDate);

                    if (dynamicWhere.Parameters != null && dynamicWhere.Parameters.Count > 0)
                    {
                        for (int i = 0; i < dynamicWhere.Parameters.Count; i++)
                        {
                            dataAdapter.SelectCommand.Parameters.AddWithValue("@CountDW" + i.ToString(), dynamicWhere.Parameters[i]);
                        }
                    }

                    dataAdapter.Fill(dataSet);
                }

                // When a recent count is set, the DataSet is wrapped in RecentSearchResult with
                // that count; otherwise a plain SearchResult is returned.
                if (criteria.RecentCount.HasValue)
                {
					return new RecentSearchResult(dataSet, criteria.RecentCount.Value);
				}

                return new SearchResult(dataSet);
            }
        }

        /// <summary>
        /// Collects AND clauses and their parameter values in matching order. The fixed filters add
        /// literal clauses with no parameter, and each accepted criterion adds one clause with one
        /// ? and one value.
        /// </summary>
        protected DynamicWhere MakeDynamicWhere()
        {
            // Called before any criteria field is read here.
            FormatCriteria();
            DynamicWhere dynamicWhere = new DynamicWhere();
            List<string> simpleWhereParts = new List<string>();
            List<object> paramValues = new List<object>();

            // Only the exact values Generic, Non-Order, Domestic and International add a clause;
            // any other filter value adds nothing.
            if (!string.IsNullOrEmpty(criteria.CarrierTypeFilter))
            {
                if (criteria.CarrierTypeFilter == "Generic")
                {
                    simpleWhereParts.Add("ShipmentHistoryExport.IsGeneric = 1");
                }
            }

            if (!string.IsNullOrEmpty(criteria.OrderTypeFilter))
            {
                if (criteria.OrderTypeFilter == "Non-Order")
                {
                    simpleWhereParts.Add("ShipmentHistoryExport.NonOrderShipment = 1");
                }
            }

            if (!string.IsNullOrEmpty(criteria.ShipmentTypeFilter))
            {
                if (criteria.ShipmentTypeFilter == "Domestic")
                {
                    simpleWhereParts.Add("ShipmentHistoryExport.IsInternational = 0");
                }
            }

            if (!string.IsNullOrEmpty(criteria.ShipmentTypeFilter))
            {
                if (criteria.ShipmentTypeFilter == "International")
                {
                    simpleWhereParts.Add("ShipmentHistoryExport.IsInternational = 1");
                }
            }

            // A criterion is used only when its name is present and matches the identifier
            // pattern, and its value is non-empty. The name is written directly into the SQL text,
            // while the value is bound as a parameter.
            if (!string.IsNullOrEmpty(criteria.Criterion1) && IsSafeFieldName(criteria.Criterion1) && !string.IsNullOrEmpty(criteria.Criterion1Value))
            {
                // For a date field the name is used as given, not passed through
                // GetQualifiedFieldName, and the value goes through GetDateForQuery. A datediff of
                // zero days matches any time on that day.
                if (IsDateField(criteria.Criterion1))
                {
                    simpleWhereParts.Add(
                        string.Format("datediff(d,{0},?) = 0", criteria.Criterion1));
                    paramValues.Add(GetDateForQuery(criteria.Criterion1Value));
                }
                else
                {
                    simpleWhereParts.Add(
                        string.Format("{0} = ?", GetQualifiedFieldName(criteria.Criterion1)));
                    paramValues.Add(criteria.Criterion1Value);
                }
            }

            if (!string.IsNullOrEmpty(criteria.Criterion2) && IsSafeFieldName(criteria.Criterion2) && !string.IsNullOrEmpty(criteria.Criterion2Value))
            {
                if (IsDateField(criteria.Criterion2))
                {
                    simpleWhereParts.Add(
                        string.Format("datediff(d,{0},?) = 0", criteria.Criterion2));
                    paramValues.Add(GetDateForQuery(criteria.Criterion2Value));
                }
                else
                {
                    simpleWhereParts.Add(
                        string.Format("{0} = ?", GetQualifiedFieldName(criteria.Criterion2)));
                    paramValues.Add(criteria.Criterion2Value);
                }
            }

            // Example: Criterion1 OrderNumber with value A1, plus ShipmentTypeFilter
            // International, gives "AND ShipmentHistoryExport.IsInternational = 1 AND
            // ShipmentHistoryExport.OrderNumber = ?" with parameters [A1]. The leading AND
            // attaches the text to the fixed where clause.
            if (simpleWhereParts.Count() > 0)
            {
                dynamicWhere.Statement = "AND " + string.Join(" AND ", simpleWhereParts.ToArray());
            }

            // Parameters stays null when there are no values, which GetData checks for.
            if (paramValues.Count() > 0)
            {
                dynamicWhere.Parameters = paramValues;
            }

            return dynamicWhere;
        }

        /// <summary>
        /// Returns newline-separated inner joins to the account, billing, detail and swog history
        /// tables, each keyed on site, order and shipment number, or an empty string.
        /// </summary>
        protected string MakeDynamicFrom()
        {
            // With neither criterion value set, MakeDynamicWhere adds no criterion clause, so no
            // join is needed.
            if (string.IsNullOrEmpty(criteria.Criterion1Value) && string.IsNullOrEmpty(criteria.Criterion2Value))
            {
                return string.Empty;
            }

            // Joins are considered only if at least one criterion name is outside the summary
            // list. These checks look at names only, not at whether each value is set or the name
            // passes the pattern.
            bool IsDynamicFrom1 = IsDynamicFrom(criteria.Criterion1);
            bool IsDynamicFrom2 = IsDynamicFrom(criteria.Criterion2);

            if (IsDynamicFrom1 || IsDynamicFrom2)
            {
                List<string> joinClauses = new List<string>();

                // Each join is added once when either criterion asks for it. Example: Criterion1
                // OrderNumber and Criterion2 PackageID. PackageID is not a summary field, so joins
                // are considered; neither name starts with Account, Billing or BillTo, so only the
                // detail join is added.
                if (JoinAccounts(criteria.Criterion1) || JoinAccounts(criteria.Criterion2))
                {
                    joinClauses.Add("inner join ShipmentHistoryAccount on ShipmentHistoryExport.SiteName = ShipmentHistoryAccount.SiteName and ShipmentHistoryExport.OrderNumber = ShipmentHistoryAccount.OrderNumber and ShipmentHistoryExport.ShipmentNumber = ShipmentHistoryAccount.ShipmentNumber");
                }

                if (JoinBilling(criteria.Criterion1) || JoinBilling(criteria.Criterion2))
                {
                    joinClauses.Add("inner join ShipmentHistoryBilling on ShipmentHistoryExport.SiteName = ShipmentHistoryBilling.SiteName and ShipmentHistoryExport.OrderNumber = ShipmentHistoryBilling.OrderNumber and ShipmentHistoryExport.ShipmentNumber = ShipmentHistoryBilling.ShipmentNumber");
                }

                if (JoinDetail(criteria.Criterion1) || JoinDetail(criteria.Criterion2))
                {
                    joinClauses.Add("inner join ShipmentHistoryDetail on ShipmentHistoryExport.SiteName = ShipmentHistoryDetail.SiteName and ShipmentHistoryExport.OrderNumber = ShipmentHistoryDetail.OrderNumber and ShipmentHistoryExport.ShipmentNumber = ShipmentHistoryDetail.ShipmentNumber");
                }

                if (JoinSwog(criteria.Criterion1) || JoinSwog(criteria.Criterion2))
                {
                    joinClauses.Add("inner join ShipmentHistorySwog on ShipmentHistoryExport.SiteName = ShipmentHistorySwog.SiteName and ShipmentHistoryExport.OrderNumber = ShipmentHistorySwog.OrderNumber and ShipmentHistoryExport.ShipmentNumber = ShipmentHistorySwog.ShipmentNumber");
                }

                if (joinClauses.Count() > 0)
                {
                    return string.Join(Environment.NewLine, joinClauses.ToArray());
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Summary fields get the export table prefix and detail-list fields the detail prefix,
        /// keeping the caller's casing. Any other name, such as an already qualified Table.Column,
        /// is returned unchanged.
        /// </summary>
        protected string GetQualifiedFieldName(string searchField)
        {
            if (ShipmentSummaryCriteriaFields.Contains(searchField, StringComparer.InvariantCultureIgnoreCase))
            {
                return string.Format("ShipmentHistoryExport.{0}", searchField);
            }
            else if (QualifyAsDetailFields.Contains(searchField, StringComparer.InvariantCultureIgnoreCase))
            {
                return string.Format("ShipmentHistoryDetail.{0}", searchField);
            }

            return searchField;
        }

        /// <summary>
        /// Accepts one identifier of letters, digits and underscores that does not start with a
        /// digit, optionally followed by a dot and a second such identifier. Spaces, brackets and
        /// other punctuation fail.
        /// </summary>
        protected bool IsSafeFieldName(string criterion)
        {
            return !string.IsNullOrEmpty(criterion) && Regex.IsMatch(criterion, @"^[A-Za-z_][A-Za-z0-9_]*(\.[A-Za-z_][A-Za-z0-9_]*)?$");
        }

        /// <summary>
        /// True for any non-empty name not in the summary list, which makes MakeDynamicFrom
        /// consider joins.
        /// </summary>
        protected bool IsDynamicFrom(string criterion)
        {
            if (!string.IsNullOrEmpty(criterion) && !ShipmentSummaryCriteriaFields.Contains(criterion, StringComparer.InvariantCultureIgnoreCase))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Matched by case-insensitive prefix, so any name beginning with Account selects the
        /// account join.
        /// </summary>
        protected bool JoinAccounts(string criterion)
        {
            if (string.IsNullOrEmpty(criterion))
            {
                return false;
            }

            if (criterion.StartsWith("Account", StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }

            return false;
        }

        protected bool JoinSwog(string criterion)
        {
            if (string.IsNullOrEmpty(criterion))
            {
                return false;
            }

            if (criterion.StartsWith("ChildOrderNumber", StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }

            if (criterion.StartsWith("ChildProductCode", StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Billing is also in the summary list. A Billing criterion alone therefore adds no join,
        /// but it does add the billing join when the other criterion triggers joins.
        /// </summary>
        protected bool JoinBilling(string criterion)
        {
            if (string.IsNullOrEmpty(criterion))
            {
                return false;
            }

            if (criterion.StartsWith("BillTo", StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }

            if (criterion.StartsWith("Billing", StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Fallback join: any non-empty name that is not an account or billing name selects the
        /// detail join. This includes summary fields and the swog names, so a swog criterion brings
        /// in both the swog and detail joins.
        /// </summary>
        protected bool JoinDetail(string criterion)
        {
            if (string.IsNullOrEmpty(criterion))
            {
                return false;
            }

            if (!JoinAccounts(criterion) && !JoinBilling(criterion))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Case-insensitive membership in DateFields; a null or empty name is never a date field.
        /// </summary>
        protected bool IsDateField(string criterion)
        {
            if (string.IsNullOrEmpty(criterion))
            {
                return false;
            }

            return DateFields.Contains(criterion, StringComparer.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Parses with DateTime.TryParse under the current culture. An empty or unparseable value
        /// yields a fixed fallback date instead of throwing, so the query still runs.
        /// </summary>
        protected DateTime GetDateForQuery(string value)
        {
            DateTime result;

            if (!string.IsNullOrEmpty(value) && DateTime.TryParse(value, out result))
            {
                return result;
            }

            return DateTime.Parse("10/25/1985");
        }

        /// <summary>
        /// Command timeout in seconds, read from the ShipmentHistoryExportCommandTimeout app
        /// setting, or 710 when that setting is missing or not an integer. Virtual so a subclass
        /// can supply its own value.
        /// </summary>
        protected virtual int SearchCommandTimeout
        {
            get
            {
                int shipmentHistoryExportCommandTimeout;

                if (int.TryParse(ConfigurationManager.AppSettings.Get("ShipmentHistoryExportCommandTimeout"), out shipmentHistoryExportCommandTimeout))
                {
                    return shipmentHistoryExportCommandTimeout;
                }

                return 710;
            }
        }

        /// <summary>
        /// Pairs the generated AND text with its ordered parameter values; each stays null when
        /// nothing was produced for it.
        /// </summary>
        protected class DynamicWhere
        {
            public DynamicWhere()
            {
            }

            public string Statement { get; set; }

            public List<object> Parameters { get; set; }
        }
        #endregion
    }
}
