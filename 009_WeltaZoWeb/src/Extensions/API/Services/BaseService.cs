/*
 * Shared plumbing for the API services. It validates requests and turns failures into a
 * ValidationException, and its always-throwing helper wraps a message and transaction id in a
 * ServiceException. It checks site names without regard to case, and a stored-procedure lookup
 * resolves a tracking number into site, order, shipment and package rows. It also turns a
 * yyyy-MM-dd ship date into a date-time using the site's time zone. Two static dictionaries cache
 * the rating and shipping service proxies for every derived service, so each proxy key is resolved
 * once per process.
 */
using WeltaZo.Plugins;
using WeltaZo.Web.Components;
using WeltaZo.Web.Extensions.API.Exceptions;
using WeltaZo.Web.Extensions.API.Requests;
using WeltaZo.Web.Extensions.API.Responses;
using WeltaZo.Web.Support;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.Linq;

namespace WeltaZo.Web.Extensions.API.Services
{
    public abstract class BaseService
    {
        /// <summary>
        /// Used when the request body itself is null, before any field rules run.
        /// </summary>
        protected const string MessagesRequestIsEmpty = "Request body is empty";
        protected const string MessagesNullResponseFromServer = "No response from server";

        /// <summary>
        /// Shared by every subclass and every thread. Values are wrapped in Lazy so that when
        /// threads race GetOrAdd on one key, only the stored Lazy survives, and its factory runs
        /// once, on first Value access.
        /// </summary>
        protected static readonly ConcurrentDictionary<string, Lazy<WeltaZo.Integration.DataObjects.Rating.IRateService>>
            rateProxy = new ConcurrentDictionary<string, Lazy<WeltaZo.Integration.DataObjects.Rating.IRateService>>();

        protected static readonly ConcurrentDictionary<string, Lazy<WeltaZo.Integration.DataObjects.Shipping.IShippingService>> shipProxy =
            new ConcurrentDictionary<string, Lazy<WeltaZo.Integration.DataObjects.Shipping.IShippingService>>();

        /// <summary>
        /// Validates the request object based on configured Custom Validation List
        /// </summary>
        /// <typeparam name="TRequestType">Request type</typeparam>
        /// <param name="requestObject">Request Object</param>
        /// <exception cref="ValidationException">The exception containing the list of the validation errors if any</exception>
        protected static void ValidateRequest<TRequestType>(TRequestType requestObject)
            where TRequestType : BaseRequest
        {
            // A null body fails before validation, so this error carries no TransactionId.
            if (requestObject == null)
            {
                throw new ValidationException
                {
                    ErrorResponse = new ErrorResponse
                    {
                        Message = MessagesRequestIsEmpty
                    }
                };
            }

            // An empty list means the request passed every configured rule.
            List<CustomValidationResult> validationResults = CustomValidator.Validate(requestObject);

            if (validationResults.Count > 0)
            {
                // Errors are grouped by member name into member → messages. For example, two
                // failures on ShipDate and one on SiteName give { ShipDate: [m1, m2], SiteName:
                // [m3] }.
                throw new ValidationException
                {
                    ErrorResponse = new ErrorResponse
                    {
                        TransactionId = requestObject.TransactionId,
                        Errors = validationResults.GroupBy(m => m.MemberName)
                            .ToDictionary(t => t.Key, t => t.Select(e => e.ErrorMessage).ToArray()),
                        Message = "Request contains invalid values"
                    }
                };
            }
        }

        /// <summary>
        /// Throws a service exception carrying an error response with the core data
        /// </summary>
        /// <param name="message">Error Message</param>
        /// <param name="transactionID">Transaction ID</param>
        /// <exception cref="ServiceException">Always thrown with the error response</exception>
        protected static void HandleActionNotCompletedResponse(string message,
            string transactionID)
        {
            // Never returns normally. Callers rely on this: code after a call to it runs only when
            // the call was skipped.
            throw new ServiceException()
            {
                ErrorResponse = new ErrorResponse()
                {
                    TransactionId = transactionID,
                    Message = message
                }
            };
        }

        protected static bool SiteNameIsNotValid(string siteName)
        {
            // Null, empty or whitespace names count as invalid without querying the site list.
            if (string.IsNullOrWhiteSpace(siteName))
            {
                return true;
            }

            // The match ignores case, so "main" and "MAIN" both match a site named Main. The site
            // list is fetched on every call.
            return !SiteCarrierHelper.ListSiteNames().Any(x => x.Equals(siteName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Extracts the SiteName, Order, Shipment and Package number from a tracking number
        /// </summary>
        /// <param name="trackingNumber"></param>
        /// <returns><see cref="DataTable"/> object</returns>
        protected static DataTable GetDataFromTrackingNumber(string trackingNumber)
        {
            const string commandText = "pelreto_TrackingNumberLookup";

            using (var connection = new OleDbConnection(Connections.WeltaZo))
            {
                connection.Open();

                using (var command = new OleDbCommand(commandText, connection))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.CommandTimeout = SupportMain.SupportCommandTimeout;
                    OleDbParameter parameter1 = command.Parameters.Add("@trackingNumber", OleDbType.VarChar);
                    // A null tracking number is sent as an empty string rather than a database
                    // null.
                    parameter1.Value = trackingNumber ?? string.Empty;
                    parameter1.Direction = ParameterDirection.Input;

                    using (var dataSet = new DataSet())
                    {
                        using (var dataAdapter = new OleDbDataAdapter(command))
                        {
                            dataAdapter.Fill(dataSet);
                        }

                        // No result set gives null, while a result set with no rows gives an empty
                        // table, so callers must check both.
                        if (dataSet.Tables.Count == 0)
                        {
                            return null;
                        }

                        DataTable sourceTable = dataSet.Tables[0];
                        // Clone copies only the schema. A column's DataType can be changed only
                        // while the table holds no rows, so the type is switched first and
                        // ImportRow then copies the rows in, converting ActualWeight to decimal.
                        // The result set must contain an ActualWeight column.
                        DataTable resultTable = sourceTable.Clone();

                        resultTable.Columns["ActualWeight"].DataType = typeof(decimal);
                        foreach (DataRow row in sourceTable.Rows)
                        {
                            resultTable.ImportRow(row);
                        }

                        return resultTable;
                    }
                }
            }
        }

        protected static DateTime ConvertStringToDateTimeBasedOnSiteTimeZone(string dateString, string siteName)
        {
            // The time zone id from the site's address must name a system time zone, otherwise
            // FindSystemTimeZoneById throws.
            TimeZoneInfo siteTimeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(SiteCarrierHelper.GetSiteAddress(siteName).Timezone);
            string[] formats = { "yyyy-MM-dd" };

            // Only yyyy-MM-dd is accepted. Any other shape, or null, falls through to the
            // ValidationException below.
            if (DateTime.TryParseExact(dateString, formats, CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime dateOnly))
            {
                DateTime currentDateTimeSSTimeZone = TimeZoneInfo.ConvertTime(DateTime.Now, siteTimeZoneInfo);
                // The parsed date takes the site's current time of day, so the ship date is
                // treated as that date at the site's "now".
                DateTime combinedDateTimeSSTimeZone = dateOnly.Add(currentDateTimeSSTimeZone.TimeOfDay);
                // The offset used is the zone's BaseUtcOffset.
                DateTimeOffset combinedDateTimeOffsetSSTimeZone = new DateTimeOffset(combinedDateTimeSSTimeZone, siteTimeZoneInfo.BaseUtcOffset);
                DateTimeOffset combinedDateTimeOffsetServerTimeZone = combinedDateTimeOffsetSSTimeZone.ToLocalTime();
                // Example: site offset -05:00, server on UTC, site time 22:00 gives 03:00 the next
                // day on the server. If that server date is later than today the result is
                // midnight of that date, otherwise the full date and time is returned.
                return combinedDateTimeOffsetServerTimeZone.Date > DateTime.Today ? combinedDateTimeOffsetServerTimeZone.Date : combinedDateTimeOffsetServerTimeZone.DateTime;
            }

            throw new ValidationException()
            {
                ErrorResponse = new ErrorResponse()
                {
                    Message = "Ship Date must folow the format yyyy-MM-dd."
                }
            };
        }
    }
}
