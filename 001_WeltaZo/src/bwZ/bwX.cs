using System.Globalization;
using at;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.Validation;
#endif
using qg;
using App.Shipping.Support;
using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;

namespace bwZ
{
    /// <summary>
    /// Shipping requests get recipient, contact, detail and date checks; rating requests get only
    /// the dimension checks.
    /// </summary>
    internal class SdsValidationRuleSet
        : rh
    {
        public SdsValidationRuleSet(qZ context)
        {
            if (context.rc == qX.qF)
            {
                // A service needs to be chosen for One Piece Shipments
                base.Add(
                    new qM()
                    {
                        qT = qE.qF,
                        qN = new System.Func<qZ, bool>(SdsValidationRules.IsSinglePieceShipment),
                        qW = MessageKeys.Exceptions.Validation.Account.ContractServiceForSinglePieceShipments
                    }
                );

                // uses the legacy check for the destination
                base.Add(
                    new qM()
                    {
                        qT = qE.qF,
                        qN = new System.Func<qZ, bool>(ru.rA),
                        qW = MessageKeys.Exceptions.Validation.Shipment.ServiceDestinationCountryName
                    }
                );

                // make sure packages have shiptophonenumber
                base.Add(
                    new qM()
                    {
                        qT = qE.qF,
                        qN = new System.Func<qZ, bool>(SdsValidationRules.HasShipToPhoneNumber),
                        qW = MessageKeys.Exceptions.Validation.Shipment.ShipToPhoneNumber
                    }
                );

                // make sure packages have shidtopostalcode
                base.Add(
                    new qM()
                    {
                        qT = qE.qF,
                        qN = new System.Func<qZ, bool>(SdsValidationRules.HasShipToPostalCode),
                        qW = MessageKeys.Exceptions.Validation.Shipment.ShipToPostalCode
                    }
                );

                // make sure delivery details are present
                base.Add(
                    new qM()
                    {
                        qT = qE.qF,
                        qN = new System.Func<qZ, bool>(SdsValidationRules.HasDeliveryDetail),
                        qW = MessageKeys.Exceptions.Validation.Shipment.DeliveryDetailRequired
                    }
                );

                // make sure the delivery contact has a name
                base.Add(
                    new qM()
                    {
                        qT = qE.qF,
                        qN = new System.Func<qZ, bool>(SdsValidationRules.HasDeliveryContactName),
                        qW = MessageKeys.Exceptions.Validation.Shipment.DeliveryContactNameOrShipToContactRequired
                    }
                );

                // make sure either the standard or alternative name attributes are given
                base.Add(
                    new qM()
                    {
                        qT = qE.qF,
                        qN = new System.Func<qZ, bool>(SdsValidationRules.HasDeliveryContactOrShipToCustomer),
                        qW = MessageKeys.Exceptions.Validation.Shipment.DeliveryContactOrShipToCustomerRequired
                    }
                );

                // A Delivery By value must be a US-style month/day/year date, which is what
                // GetDeliverBy later parses.
                base.Add(
                    new qM()
                    {
                        qT = qE.qF,
                        qN = new System.Func<qZ, bool>(SdsValidationRules.HasValidDeliveryByFormat),
                        qW = MessageKeys.Exceptions.Validation.Package.SpecialServiceParameterFormat
                    }
                );
            }
            
            
            // Dimensions are required at this time
            if (context.rc == qX.qG)
            {
                // As part of the rating request, dimensions must be set
                base.Add(
                    new qM()
                    {
                        qT = qE.qG,
                        qN = new System.Func<qZ, bool>(SdsValidationRules.HasLength),
                        qW = MessageKeys.Exceptions.Validation.Package.DimensionRequiredLength
                    }
                );
                
                // Width is checked separately from length so each missing dimension reports its
                // own message.
                base.Add(
                    new qM()
                    {
                        qT = qE.qG,
                        qN = new System.Func<qZ, bool>(SdsValidationRules.HasWidth),
                        qW = MessageKeys.Exceptions.Validation.Package.DimensionRequiredWidth
                    }
                );
                
                // Height is required as well, since both the quote and the order send all three
                // dimensions.
                base.Add(
                    new qM()
                    {
                        qT = qE.qG,
                        qN = new System.Func<qZ, bool>(SdsValidationRules.HasHeight),
                        qW = MessageKeys.Exceptions.Validation.Package.DimensionRequiredHeight
                    }
                );
            }

        }
    }

    /// <summary>
    /// Stotes the delegates used to validate the request.
    /// </summary>
    internal static class SdsValidationRules
    {
        /// <summary>
        /// Ensures that a shipping request with a site service holds a single package.
        /// </summary>
        public static bool IsSinglePieceShipment(qZ context)
        {
            // this validates against rating.
            if (context == null || context.gC == null)
                return true;

            // this validation is against shipping requests
            SiteService requestedService = context.gC.RequestedService.Item as SiteService;
            // Requests without a site service pass, so the single-package rule binds only when a
            // specific service was chosen.
            if (requestedService == null)
                return true;

            // a shipping request pass requirements if there is a single package
            if (context.gC.PackageCountForLabels == 1)
                return true;

            // Zero packages or more than one both fail, because only one label is produced per
            // order.
            return false;
        }

        /// <summary>
        /// Assures that the delivery detail field is present.
        /// </summary>
        public static bool HasDeliveryDetail(qZ context)
        {
            if (context == null || context.gC == null || context.gC.ShipToAddress == null)
                return false;

            // standardize metadata using looping helpers
            ShipmentReferenceLookup helper = new ShipmentReferenceLookup(context.gC, context.gE);
            return helper.ContainsName("Delivery Detail");
        }

        public static bool HasDeliveryContactOrShipToCustomer(qZ context)
        {
            if (context == null || context.gC == null || context.gE == null)
                return false;

            ShipmentReferenceLookup helper = new ShipmentReferenceLookup(context.gC, context.gE);
            if (helper.ContainsName("Delivery Contact"))
            {
                return true;
            }

            // Either the customer name or the contact name is enough once no Delivery Contact
            // entry exists.
            return !string.IsNullOrEmpty(context.gC.ShipToAddress.CustomerName) || !string.IsNullOrEmpty(context.gC.ShipToAddress.ContactName);
        }

        public static bool HasDeliveryContactName(qZ context)
        {
            if (context == null || context.gC == null || context.gC.ShipToAddress == null)
                return false;

            ShipmentReferenceLookup helper = new ShipmentReferenceLookup(context.gC, context.gE);
            ReferenceValue dc = helper.FindByName("Delivery Contact");
            if (dc != null)
            {
                // A Delivery Contact entry passes with any one name present, including the ship-to
                // contact name that SplitContactName falls back to.
                return !string.IsNullOrEmpty(dc.SecondValue) || !string.IsNullOrEmpty(dc.ThirdValue) || !string.IsNullOrEmpty(context.gC.ShipToAddress.ContactName);
            }

            return !string.IsNullOrEmpty(context.gC.ShipToAddress.ContactName);
        }

        public static bool HasValidDeliveryByFormat(qZ context)
        {
            // Unlike the other rules, a null context here throws rather than returning a result.
            if (context.gC == null || context.gE == null)
                return true;

            SiteService requestedService = context.gC.RequestedService.Item as SiteService;
            if (requestedService == null)
                return true;

            ShipmentReferenceLookup helper = new ShipmentReferenceLookup(context.gC, context.gE);
            ReferenceValue sds = helper.FindByName("Delivery By");

            if (sds != null && !string.IsNullOrEmpty(sds.FirstValue))
            {
                string[] formats =
                {
                    "MM/dd/yyyy", "MM/dd/yy",
                    "M/dd/yyyy", "M/dd/yy",
                    "M/d/yyyy", "M/d/yy",
                    "MM/d/yyyy", "MM/d/yy"
                };

                // Parsing uses the current culture, so the accepted separators and calendar follow
                // the machine's settings.
                return System.DateTime.TryParseExact(sds.FirstValue, formats, CultureInfo.CurrentCulture, DateTimeStyles.None, out _);
            }

            return true;
        }

        public static bool HasShipToPostalCode(qZ context)
        {
            if (context == null
                || context.gC == null
                || context.gC.ShipToAddress == null
                || string.IsNullOrEmpty(context.gC.ShipToAddress.PostalCode))
                return false;

            return true;
        }

        public static bool HasShipToPhoneNumber(qZ context)
        {
            if (context == null
                || context.gC == null
                || context.gC.ShipToAddress == null
                || string.IsNullOrEmpty(context.gC.ShipToAddress.PhoneNumber))
                return false;

            return true;
        }

        public static bool HasLength(qZ context)
        {
            if (context == null || context.gE == null)
                return false;

            // Zero or negative lengths fail the check along with missing ones.
            if (context.gE.Length <= 0)
                return false;

            return true;
        }

        public static bool HasWidth(qZ context)
        {
            if (context == null || context.gE == null)
                return false;

            if (context.gE.Width <= 0)
                return false;

            return true;
        }

        public static bool HasHeight(qZ context)
        {
            if (context == null || context.gE == null)
                return false;

            if (context.gE.Height <= 0)
                return false;

            return true;
        }
    }
}
