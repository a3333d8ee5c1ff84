/*
 * Generates and reserves an LSO tracking number for one package. The constructor requires the
 * vendor account's properties to be LsoAccountProperties and reads the sequence mode from app
 * settings once. BuildProNumber then loops. On each pass it builds three candidates from the
 * customer number plus six random characters and hands them to a stored procedure through
 * AllocateTrackingNumber. It stops when the procedure returns a non-empty value, or throws after
 * the last failed attempt.
 */
using System;
using System.Configuration;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using Bx;
using Ex;
using at;
using Shipment = WeltaZo.Core.Shipment;
using Package = WeltaZo.Integration.DataObjects.Shipping.Package;

namespace bRZ
{
    internal class LsoTrackingNumberAllocator : App.Shipping.Support.ShipmentPackageBase
    {
        private readonly string sequenceMode;
        /// <summary>
        /// Set in the constructor from the vendor account; its CustomerNumber is the prefix of
        /// every candidate.
        /// </summary>
        private readonly LsoAccountProperties lsoProperties;

        public LsoTrackingNumberAllocator(Shipment shipment, Package package)
            : base(shipment, package)
        {
            // A missing property container and a missing Item raise the same Required exception,
            // which names Account.AccountProperties.LsoAccountProperties.
            if (VendorProperties.AccountProperties == null || VendorProperties.AccountProperties.Item == null)
            {
                throw new WeltaZoException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.LsoAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }

            lsoProperties = VendorProperties.AccountProperties.Item as LsoAccountProperties;
            // Item is present but holds some other properties type; this is reported with the same
            // message as a missing value.
            if (lsoProperties == null)
            {
                throw new WeltaZoException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.LsoAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }

            // The mode is fixed for the life of this object, so a later change to LsoSequenceMode
            // only affects allocators created afterwards.
            sequenceMode = GetSequenceMode();
        }



        public override string BuildProNumber()
        {
            /*  Offers three candidate tracking numbers per attempt to the database, which
             *  allocates one of them. After seven failed attempts an exception is thrown.
             * */
            int maxAttempts = 6;
            // Trace: failed attempts 1 to 6 raise this count to 6, and when attempt 7 also fails
            // the check below sees 6 >= 6 and throws.
            int failedAttempts = 0;
            while (true)
            {
                string seqNmb1 = string.Format("{0}{1}", lsoProperties.CustomerNumber, GetRandomSequence(6));
                string seqNmb2 = string.Format("{0}{1}", lsoProperties.CustomerNumber, GetRandomSequence(6));
                string seqNmb3 = string.Format("{0}{1}", lsoProperties.CustomerNumber, GetRandomSequence(6));
                string rtnNmb = AllocateTrackingNumber(seqNmb1, seqNmb2, seqNmb3);
                if (!string.IsNullOrEmpty(rtnNmb))
                {
                    // Logs only successes that came after at least three failures, that is, on the
                    // fourth attempt or later.
                    if (failedAttempts > 2)
                    {
                        new App.Shipping.Support.AccountEventLogger(VendorProperties).LogResult("Attempt count" + failedAttempts.ToString(), true);
                    }
                    return rtnNmb;
                }
                if (failedAttempts >= maxAttempts)
                {
                    throw new CarrierModuleException("Unable to allocate tracking number for LSO");
                }
                failedAttempts++;
            }
        }

        protected string AllocateTrackingNumber(string candidate1, string candidate2, string candidate3)
        {
            using (Bx.DatabaseClient db = new Bx.DatabaseClient(DataSources.WeltaZo))
            {
                WeltaZo.Data.StatementParameters parameters = new WeltaZo.Data.StatementParameters();
                // Only the date part of the package ship time is passed; the time of day is
                // dropped.
                parameters.Add("shipDate", Package.ShipDateTime.Date);
                parameters.Add("candidate1", candidate1);
                parameters.Add("candidate2", candidate2);
                parameters.Add("candidate3", candidate3);
                // The scalar result is converted to a string, and BuildProNumber treats an empty
                // string as no candidate allocated and tries again.
                return db.ExecuteScalarProcedure("pelreto_Allocate_Lso_Next", parameters).ToString();
            }
        }

        protected string GetRandomSequence(int length)
        {
            // Case-insensitive comparison with the value set in the constructor, which
            // GetSequenceMode limits to Numeric or AlphaNumeric.
            if (String.Compare(sequenceMode, "Numeric", true) == 0)
            {
                return Ex.IdentifierGenerator.ER(length);
            }
            return Ex.IdentifierGenerator.ES(length);
        }

        protected string GetSequenceMode()
        {
            string seqSetting = ConfigurationManager.AppSettings["LsoSequenceMode"];
            // Any other value, including a missing or empty setting, falls through to
            // AlphaNumeric.
            if (!string.IsNullOrEmpty(seqSetting) && string.Compare(seqSetting, "numeric", true) == 0)
            {
                return "Numeric";
            }
            // Default 
            return "AlphaNumeric";
        }
    }
}
