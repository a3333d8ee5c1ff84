using System;
using System.Xml;					//XmlDocument

using WeltaZo.Core;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.Common.Data;
#endif
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.DataObjects.Management;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.Common.Exceptions;
#endif
using WeltaZo.Integration.Resources;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using FormFactor = WeltaZo.Integration.DataObjects.Shipping.FormFactor;
using WeltaZo.Integration.Common.Logging;
#endif
using System.Data.SqlClient;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Connect;
using WeltaZo.Core.DALSALOR;
using pelreto.utils;
#endif
using App.Shipping.Support;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.DataObjects.Connect;
#endif

namespace Carriers.Rates {
    /// <summary>
    /// Assigns a pro number to a shipment.
    /// </summary>
	internal class ProNumberResolver : ShipmentPackageBase
	{
        #region Constructor(s)

        public ProNumberResolver(WeltaZo.Core.Shipment shipment
            , WeltaZo.Integration.DataObjects.Shipping.Package package) : base(shipment, package)
        {
        }

        #endregion

        public override string BuildProNumber()
        {
            WeltaZo.Integration.DataObjects.Management.GenAccountProperties accountProps = GetVendorProperties<WeltaZo.Integration.DataObjects.Management.GenAccountProperties>();

            if (accountProps.ProNumberLevel == ProNumberAssignmentOption.PerPackage)
            {
                foreach (WeltaZo.Integration.DataObjects.Shipping.Package p_package in Shipment.ShipmentInfo.Packages)
                {
                    // Only a shipped package with a non-empty tracking number counts. The first
                    // match in package order wins, so every package shares that number.
                    if (p_package.Status == PackageStatus.Shipped && p_package.ShipResult != null && p_package.ShipResult.TrackingNumber.Length > 0)
                    {
                        return p_package.ShipResult.TrackingNumber;
                    }
                }
            }

            // Each call advances the database sequence, so repeated calls use up numbers.
            string p_NewProNumber = IncrementSequenceProNumber();

            return this.FormatProNumber(accountProps, p_NewProNumber);
        }

        protected string FormatProNumber(WeltaZo.Integration.DataObjects.Management.GenAccountProperties p, string proNumber)
        {
            // Pads to the width of ProNumberEnd, e.g. "42" with ProNumberEnd "99999" becomes
            // "00042". A longer value is left as is.
            string sequentialNumber = proNumber.PadLeft(p.ProNumberEnd.Length, '0');

            // The account number comes from VendorProperties, and the meter comes from the
            // passed properties. Account "A1", meter "M7" and "00042" give "A1M700042".
            var trackingNumber = string.Format("{0}{1}{2}",
                                                   VendorProperties.AccountNumber,
                                                   p.MeterNumber,
                                                   sequentialNumber
                                                   );

            return trackingNumber;
        }

        #region Private Method(s)

        /// <summary>
        /// Increments the account's pro number sequence in the database and returns the new value.
        /// </summary>
        /// <returns></returns>
        protected string IncrementSequenceProNumber()
        {
            using (Bx.DatabaseClient dbLinkage = new Bx.DatabaseClient(WeltaZo.Integration.Resources.DataSources.WeltaZo))
            {
                WeltaZo.Data.StatementParameters paramsToUse = new WeltaZo.Data.StatementParameters();
                paramsToUse.Add("siteName", VendorProperties.SiteName);
                paramsToUse.Add("@carrierAbbreviation", VendorProperties.CarrierAbbreviation);
                paramsToUse.Add("accountNumber", VendorProperties.AccountNumber);
                object result = dbLinkage.ExecuteScalarProcedure("pelreto_Increment_Gen_ProNumber", paramsToUse);

                // A null, DBNull or empty result from the procedure means the sequence has no
                // number left to give, so it throws instead of returning an empty pro number.
                if (result == null || result == System.DBNull.Value || result.ToString().Length == 0)
                {
                    throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Validation.Shipment.ProNumberSequenceFull);
                }

                return result.ToString();
            }
        }

        #endregion
    }
}
