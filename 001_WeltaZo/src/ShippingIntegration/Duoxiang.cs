/*
 * Defines three exception types for the shipping integration, and a package class whose pro number
 * comes from a database stored procedure. The exceptions only fix an error code or message and
 * pass everything else to their base types; the protected constructors let serialization rebuild
 * them. BuildProNumber opens a client on the WeltaZo data source, passes the package's ship date
 * and its service code, and returns the scalar result as text.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace ShippingIntegration
{
    #region Exceptions

    class RuleViolationException : WeltaZo.Integration.Exceptions.WeltaZoRuleException
    {
        const int RuleErrorCode = 903;
        public RuleViolationException(string message) : base(message, RuleErrorCode)
        { }
        public RuleViolationException(string message, Exception innerException) : base(message, RuleErrorCode, innerException)
        { }
        protected RuleViolationException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }

    class ShipperFaultException : WeltaZo.Integration.Exceptions.WeltaZoFaultException
    {
        /// <summary>
        /// Same value as RuleErrorCode, so both exception types report code 903 and callers must
        /// tell them apart by type.
        /// </summary>
        const int FaultErrorCode = 903;
        public ShipperFaultException(string message) : base(message, FaultErrorCode)
        { }
        public ShipperFaultException(string message, Exception innerException) : base(message, FaultErrorCode, innerException)
        { }
        protected ShipperFaultException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }

    class CarrierTimeoutException : WeltaZo.Integration.Exceptions.ExternalCarrierTimeoutDataAccessException
    {
        const string TimeoutMessage = "External carrier timeout (Asc)";
        public CarrierTimeoutException() : base(TimeoutMessage)
        { }
        protected CarrierTimeoutException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }

    #endregion

    class NextDailySequenceProvider : App.Shipping.Support.ShipmentPackageBase
    {
        #region constructors

        public NextDailySequenceProvider(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package) : base(shipment, package)
        { }

        #endregion

        #region BuildProNumber abstract override

        public override string BuildProNumber()
        {
            using (Bx.DatabaseClient dataInterface = new Bx.DatabaseClient(WeltaZo.Integration.Resources.DataSources.WeltaZo))
            {
                WeltaZo.Data.StatementParameters parameters = new WeltaZo.Data.StatementParameters();
                // Date drops the time of day, so any two ship times on the same calendar day pass
                // the same value.
                parameters.Add("shipDate", Package.ShipDateTime.Date);
                parameters.Add("stc", ShippingService.ServiceCode);
                // The scalar result is turned into text before the using block disposes the
                // client.
                return dataInterface.ExecuteScalarProcedure("pelreto_DailySequenceAsendia_Next", parameters).ToString();
            }
        }

        #endregion
    }
}
