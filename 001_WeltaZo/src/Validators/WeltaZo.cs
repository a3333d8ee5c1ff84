/*
 * Holds a validator that, for one context value, adds a single entry tied to the package
 * dimension-length message key. It also holds a lookup that returns the same-day route code whose
 * ZIP range and date window cover a destination and ship date, and throws when none does.
 */
using Routing;
using PdsCarrier;
using WeltaZo.Data;
namespace Validators
{
    /// <summary>
    /// Domestic Shipment Validator.
    /// </summary>
    internal class DomesticShipmentValidator : qg.rh
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DomesticShipmentValidator" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public DomesticShipmentValidator(qg.qZ context)
        {
            // Only when context.rc equals qg.qX.qG does this constructor add an entry.
            if (context.rc == qg.qX.qG)
            {
                Add(new qg.qM
                {
                    qT = qg.qE.qG,
                    qN = qg.qy.qA,
                    qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.Package.DimensionLength,
                });
            }
        }
    }
}
namespace Routing
{
    using System;

    using WeltaZo.Integration.Exceptions;
    using WeltaZo.Integration.Resources;

    internal sealed class SameDayRouteLookup
    {
        public static string GetRouteCode(string shipToZip, DateTime shipDate)
        {
            var zip = new at.ZipCodeInfo(shipToZip).Base;

            // A row matches when the ZIP lies between BeginZip and EndZip inclusive, or when
            // EndZip is null and the ZIP is at least BeginZip; e.g. 10000 to 19999 matches 12345.
            var query = @"
                    SELECT rstRoutePIT.RouteCode
                    FROM rstRoutePIT 
 						WHERE 
	                    (
		                    ((rstRoutePIT.BeginZip <= ?) AND (rstRoutePIT.EndZip >= ?)) OR 
		                    ((rstRoutePIT.BeginZip <= ?) AND (rstRoutePIT.EndZip IS Null))
	                    ) and
                        rstRoutePIT.EffectiveDate <= ? and
	                    ((rstRoutePIT.ExpirationDate Is Null) OR (rstRoutePIT.ExpirationDate >= ?))                            
                    ";

            // Each ? needs its own value, so the ZIP is added three times and the date twice, in
            // placeholder order.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@ZipCode", zip);
            parameters.Add("@ZipCode2", zip);
            parameters.Add("@ZipCode3", zip);
            parameters.Add("@Date", shipDate);
            parameters.Add("@Date2", shipDate);

            var result = WeltaZo.Data.Database.ExecuteScalar(DataSources.WeltaZo, query, parameters);

            if (!WeltaZo.Data.Database.IsNull(result))
            {
                return result.ToString();
            }

            throw new WeltaZoException("Destination is not serviced by SDD.");
        }
    }
}
