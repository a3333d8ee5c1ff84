/*
 * Assembles shipment validation entries and the static checks they call. The
 * ShipmentValidationRules constructor looks at context.rc and passes a different set of qM objects
 * to Add for the default value of qX and for qX.qG. Each object pairs a Func<qZ, bool> from
 * ValidationChecks or ru.rA with a message key. Most checks return false when the context, gC or
 * gE is missing. CanStoreOffer instead returns true in those cases and for requested services that
 * are not a SiteService, and it reads account flags through AccountPropertiesProvider.
 */
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using System;
using System.Globalization;
using System.Linq;
using App.Shipping.Support;
using qg;

namespace ShipmentValidation
{
    internal class ShipmentValidationRules : rh
    {
        /// <summary>
        /// Entries are added in the order written, and when rc matches neither the default value
        /// nor qX.qG, nothing is added at all.
        /// </summary>
        public ShipmentValidationRules(qZ context)
        {
            if (context.rc == default(qX))
            {
                // The first four entries all set qT to qE.qF and look at the requested service,
                // the destination and the ship-to address. CanStoreOffer is passed as a method
                // group, and the other three are passed as lambdas.
                Add(new qM
                {
                    qT = qE.qF,
                    qN = new Func<qZ, bool>(ValidationChecks.CanStoreOffer),
                    qW = MessageKeys.Exceptions.Validation.Account.ContractServiceNotEnabled,
                });
                Add(new qM
                {
                    qT = qE.qF,
                    qN = ctx => ru.rA(ctx),
                    qW = MessageKeys.Exceptions.Validation.Shipment.ServiceDestinationCountryName,
                });
                Add(new qM
                {
                    qT = qE.qF,
                    qN = ctx => ValidationChecks.HasShipToContactName(ctx),
                    qW = MessageKeys.Exceptions.Validation.Shipment.ShipToContact,
                });
                Add(new qM
                {
                    qT = qE.qF,
                    qN = ctx => ValidationChecks.HasShipToPostalCode(ctx),
                    qW = MessageKeys.Exceptions.Validation.Shipment.ShipToPostalCode,
                });
            }

            if (context.rc == qX.qG)
            {
                // These five entries all set qT to qE.qL and look at the package dimensions and
                // the Product Detail special service.
                Add(new qM
                {
                    qT = qE.qL,
                    qN = ctx => ValidationChecks.HasDimensionLength(ctx),
                    qW = MessageKeys.Exceptions.Validation.Package.DimensionRequiredLength,
                });
                Add(new qM
                {
                    qT = qE.qL,
                    qN = ctx => ValidationChecks.HasDimensionWidth(ctx),
                    qW = MessageKeys.Exceptions.Validation.Package.DimensionRequiredWidth,
                });
                Add(new qM
                {
                    qT = qE.qL,
                    qN = ctx => ValidationChecks.HasDimensionHeight(ctx),
                    qW = MessageKeys.Exceptions.Validation.Package.DimensionRequiredHeight,
                });
                Add(new qM
                {
                    qT = qE.qL,
                    qN = ctx => ValidationChecks.HasProductDetails(ctx),
                    qW = MessageKeys.Exceptions.Validation.Package.ProductDetailsRequired,
                });
                Add(new qM
                {
                    qT = qE.qL,
                    qN = ctx => ValidationChecks.IsProductPriceValid(ctx),
                    qW = MessageKeys.Exceptions.Validation.Package.ProductPriceValueIsMoney,
                });
            }
        }
    }

    internal sealed class AccountPropertiesProvider
    {
        static AccountPropertiesProvider()
        {
        }

        private AccountPropertiesProvider()
        {
        }

        /// <summary>
        /// Returns null when the context, gC or SiteAccount is null. An account with no properties
        /// item falls back to the stored DLV properties (DlvAccountData). An item of another type yields null through the as cast.
        /// </summary>
        public static DlvAccountProperties GetAccountProperties(qZ context)
        {
            if (context == null ||
                context.gC == null ||
                context.gC.SiteAccount == null)
            {
                return null;
            }

            // The account is found first by the shipment's site name and then by the SiteAccount
            // value.
            var acct = at.dD.dK.eA(context.gC.ShipmentIdentifier.SiteName).
                GetAccount(context.gC.SiteAccount);

            if (acct.AccountProperties == null ||
                acct.AccountProperties.Item == null)
            {
                return WeltaZo.Carrier.Dlv.Data.DlvAccountData.GetAccountProperties(acct);
            }

            return acct.AccountProperties.Item as DlvAccountProperties;
        }
    }

    #region Validation Methods

    internal sealed class ValidationChecks
    {
        static ValidationChecks()
        {
        }

        private ValidationChecks()
        {
        }

        /// <summary>
        /// The result comes from the account's StoreOffers flags. A null context or gC, or a
        /// request that is not a SiteService, passes with true. A request with no account
        /// properties fails with false.
        /// </summary>
        public static bool CanStoreOffer(qZ context)
        {
            if (context == null ||
                context.gC == null)
            {
                return true;
            }

            if (!(context.gC.RequestedService.Item is WeltaZo.Integration.DataObjects.Shipping.SiteService))
            {
                return true;
            }

            var acctProps = AccountPropertiesProvider.GetAccountProperties(context);

            if (acctProps == null)
            {
                return false;
            }

            // Unlike IsProductPriceValid, this lookup is built from both gC and gE.
            var ar = new ShipmentReferenceLookup(context.gC, context.gE);

            // A shipment whose references include Returns Service is judged by StoreOffersFetches.
            // Any other shipment is judged by StoreOffersDelivery.
            if (ar.ContainsName("Returns Service"))
            {
                return acctProps.StoreOffersFetches;
            }

            return acctProps.StoreOffersDelivery;
        }

        /// <summary>
        /// Returns true only when every object on the path exists and ContactName is non-empty. The
        /// postal code check below follows the same pattern.
        /// </summary>
        public static bool HasShipToContactName(qZ context)
        {
            if (context == null ||
                context.gC == null ||
                context.gC.ShipToAddress == null ||
                string.IsNullOrEmpty(context.gC.ShipToAddress.ContactName))
            {
                return false;
            }

            return true;
        }

        public static bool HasShipToPostalCode(qZ context)
        {
            if (context == null ||
                context.gC == null ||
                context.gC.ShipToAddress == null ||
                string.IsNullOrEmpty(context.gC.ShipToAddress.PostalCode))
            {
                return false;
            }

            return true;
        }

        public static bool HasProductDetails(qZ context)
        {
            if (context == null ||
                context.gE == null)
            {
                return false;
            }

            // The comparison ignores case, so a service named "product detail" also counts. A null
            // SpecialServices collection fails the check.
            if (context.gE.SpecialServices == null ||
                context.gE.SpecialServices.FirstOrDefault(x =>
                    string.Compare(x.SpecialServiceName, "Product Detail", true) == 0) == null)
            {
                return false;
            }

            return true;
        }

        public static bool IsProductPriceValid(qZ context)
        {
            if (context == null ||
                context.gE == null)
            {
                return false;
            }

            var ar = new ShipmentReferenceLookup(context.gE);

            // The check fails without a Product Detail entry, and it also fails when that entry's
            // ThirdValue is empty. ThirdValue is the text parsed as the amount.
            var spcsrv = ar.FindByName("Product Detail");

            if (spcsrv == null)
            {
                return false;
            }

            if (string.IsNullOrEmpty(spcsrv.ThirdValue))
            {
                return false;
            }

            decimal dm;
            // Parsing follows the current culture. It accepts a currency symbol, group separators,
            // a decimal point and a leading or trailing sign, but no exponent. With '.' as the
            // decimal mark and ',' as the group separator, "1,250.50" parses to 1250.50 and "12-"
            // parses to -12.
            if (!decimal.TryParse(spcsrv.ThirdValue.Trim(), NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowTrailingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowCurrencySymbol, CultureInfo.CurrentCulture.NumberFormat, out dm))
            {
                return false;
            }

            // Zero passes, and only negative amounts fail, so "-3" parses but the method returns
            // false.
            if (dm < 0M)
            {
                return false;
            }

            return true;
        }

        public static bool HasDimensionLength(qZ context)
        {
            if (context == null ||
                context.gE == null)
            {
                return false;
            }

            // A length of zero or below fails. The width and height checks below apply the same
            // rule to their own fields.
            if (context.gE.Length <= 0)
            {
                return false;
            }

            return true;
        }

        public static bool HasDimensionWidth(qZ context)
        {
            if (context == null ||
                context.gE == null)
            {
                return false;
            }

            if (context.gE.Width <= 0)
            {
                return false;
            }

            return true;
        }

        public static bool HasDimensionHeight(qZ context)
        {
            if (context == null ||
                context.gE == null)
            {
                return false;
            }

            if (context.gE.Height <= 0)
            {
                return false;
            }

            return true;
        }
    }
    #endregion
}
