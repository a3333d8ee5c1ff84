/*
 * Defines Shipt rule, fault and carrier-timeout exception types that add a fixed code or message
 * to their WeltaZo bases, plus an Sds tracking-number allocator. Each allocator round draws three
 * candidates from Ex.IdentifierGenerator.ES(9) and passes them, with the package's ship date, to
 * the pelreto_Allocate_Sds_Next procedure. Rounds repeat until that procedure returns a non-empty
 * value or the retry limit is reached.
 */
using System;
using System.Runtime.Serialization;
using App.Shipping.Support;
using WeltaZo.Core;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.DataObjects.Shipping;

namespace App.Shipping.Sds
{
    internal class ShiptRuleException : WeltaZoRuleException
    {
        /// <summary>
        /// Both constructors here pass code 903, the same value ShiptFaultException passes through
        /// Vm.
        /// </summary>
        private const int Vk = 903;
        public ShiptRuleException(string message) 
            : base(message, Vk)
        {
        }
        public ShiptRuleException(string message, Exception innerException)
            : base(message, Vk, innerException)
        {
        }
        protected ShiptRuleException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
        
    internal class ShiptFaultException : WeltaZoFaultException
    {
        private const int Vm = 903;
        public ShiptFaultException(string message)
            : base(message, Vm) 
        {
        }
        public ShiptFaultException(string message, Exception innerException)
            : base(message, Vm, innerException)
        {
        }
        protected ShiptFaultException(SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
    internal class ShiptCarrierTimeoutException : ExternalCarrierTimeoutDataAccessException
    {
        /// <summary>
        /// The parameterless constructor passes only this fixed text to the base.
        /// </summary>
        private const string aWY = "External carrier timeout (Shipt)";
        public ShiptCarrierTimeoutException()
            : base(aWY)
        {
        }
        protected ShiptCarrierTimeoutException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}


namespace App.Shipping.Sds
{
    internal class SdsTrackingNumberAllocator : ShipmentPackageBase
    {
        public SdsTrackingNumberAllocator(WeltaZo.Core.Shipment shipment, Package package): base (shipment, package)
        {
        }
        public override string BuildProNumber()
        {
            // The loop runs while i <= maxRetry, so there are 7 rounds (i = 0 to 6), not 6.
            int maxRetry = 6;
            for (int i = 0; i <= maxRetry; i++)
            {
                string candidate1 = Ex.IdentifierGenerator.ES(9);
                string candidate2 = Ex.IdentifierGenerator.ES(9);
                string candidate3 = Ex.IdentifierGenerator.ES(9);

                string trackingNumber = AllocateNextTrackingNumber(candidate1, candidate2, candidate3);
                if (!String.IsNullOrEmpty(trackingNumber))
                {
                    // Only late successes are logged: a number found on round 4 or later (i = 3 to
                    // 6) logs "Attempt count3" up to "Attempt count6", with no space before the
                    // digit.
                    if (i > 2)
                    {
                        AccountEventLogger log = new AccountEventLogger(VendorProperties);
                        log.LogResult("Attempt count" + i.ToString(), true);
                    }
                    return trackingNumber;
                }
            }
            // Reached only after all 7 rounds produced a null or empty result.
            throw new CarrierModuleException("Unable to allocate tracking number for Sds");
        }
        protected string AllocateNextTrackingNumber(string candidate1, string candidate2, string candidate3)
        {
            using (Bx.DatabaseClient instance = new Bx.DatabaseClient(DataSources.WeltaZo))
            {
                WeltaZo.Data.StatementParameters solmeren = new WeltaZo.Data.StatementParameters();
                solmeren.Add("shipDate"
                  , Package.ShipDateTime.Date);
                solmeren.Add("candidate1"
                , candidate1);
                solmeren.Add("candidate2", candidate2);
                solmeren.Add("candidate3", candidate3);
                // The scalar result is turned into a string. A DBNull result becomes an empty
                // string, which BuildProNumber treats as a failed round.
                return instance.ExecuteScalarProcedure("pelreto_Allocate_Sds_Next", solmeren).ToString();
            }
        }
    }
}
