/*
 * Builds rules for a Dalsalor LTL context. Each rule is a qM whose qN is a static predicate from
 * DalsalorLtlValidators, with a qT value and a qW message key. The predicates check the shipment
 * (gC) and the package (gE): one looks for the absence of a "Billing Options" reference, three
 * need a non-empty ship-to contact name, postal code and phone number, and three need a positive
 * length, width and height. Rules are added only when context.rc equals qX.qG, and in a fixed
 * order: billing, contact, postal code, phone, length, width, height.
 */
using at;
using qg;
using System;

namespace Shipping.Ltl
{
    class DalsalorLtlValidationRules : rh
    {
        public DalsalorLtlValidationRules(qZ context)
        {
            // The shipment and package blocks test the same condition. Shipment rules are added
            // with qT = qE.qF, and package dimension rules with qE.qL.
            if (context.rc == qX.qG)
            {
                // The predicate returns false when a "Billing Options" reference is found, and is
                // paired with the SpecialService.Unavailable key.
                Add(new qM() { qN = new Func<qZ, bool>(DalsalorLtlValidators.HasNoBillingOptions), qT = qE.qF, qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.SpecialService.Unavailable });

                //Shipment

                Add(new qM() { qN = new Func<qZ, bool>(DalsalorLtlValidators.HasShipToContact), qT = qE.qF, qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.Shipment.ShipToContact });
                Add(new qM() { qN = new Func<qZ, bool>(DalsalorLtlValidators.HasShipToPostalCode), qT = qE.qF, qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.Shipment.ShipToPostalCode });
                Add(new qM() { qN = new Func<qZ, bool>(DalsalorLtlValidators.HasShipToPhoneNumber), qT = qE.qF, qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.Shipment.ShipToPhoneNumber });
            }

            if (context.rc == qX.qG)
            {
                //Package
                Add(new qM() { qN = new Func<qZ, bool>(DalsalorLtlValidators.HasLength), qT = qE.qL, qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.Package.DimensionRequiredLength });
                // Each dimension gets its own rule, so a package missing all three produces three
                // separate message keys.
                Add(new qM() { qN = new Func<qZ, bool>(DalsalorLtlValidators.HasWidth), qT = qE.qL, qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.Package.DimensionRequiredWidth });
                Add(new qM() { qN = new Func<qZ, bool>(DalsalorLtlValidators.HasHeight), qT = qE.qL, qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.Package.DimensionRequiredHeight });
            }
        }
    }

    sealed class DalsalorLtlValidators
    {
        /// <summary>
        /// The private constructor prevents instances; only static members are declared.
        /// </summary>
        private DalsalorLtlValidators() { }
        static DalsalorLtlValidators() { }

        public static bool HasNoBillingOptions(qZ context)
        {
            // A null context or shipment passes this check, whereas the ship-to and dimension
            // predicates return false on null.
            if (context == null || context.gC == null)
                return true;
            App.Shipping.Support.ShipmentReferenceLookup aShipment = new App.Shipping.Support.ShipmentReferenceLookup(context.gC);
            if (aShipment != null)
            {
                // The lookup uses the exact name "Billing Options", and any non-null result counts
                // as present.
                if (aShipment.FindByName("Billing Options") != null)
                {
                    return false;
                }
            }
            return true;
        }

        //Shipment
        public static bool HasShipToContact(qZ context)
        {
            // Any null link in the chain, or an empty contact name, fails the check. A
            // whitespace-only name passes because IsNullOrEmpty does not trim.
            if (context == null || context.gC == null || context.gC.ShipToAddress == null || string.IsNullOrEmpty(context.gC.ShipToAddress.ContactName))
                return false;
            return true;
        }

        public static bool HasShipToPostalCode(qZ context)
        {
            // Same null-chain rule as the contact check; the postal code is not checked for
            // format, so any non-empty text passes.
            if (context == null || context.gC == null || context.gC.ShipToAddress == null || string.IsNullOrEmpty(context.gC.ShipToAddress.PostalCode))
                return false;
            return true;
        }

        public static bool HasShipToPhoneNumber(qZ context)
        {
            if (context == null || context.gC == null || context.gC.ShipToAddress == null || string.IsNullOrEmpty(context.gC.ShipToAddress.PhoneNumber))
                return false;
            return true;
        }

        public static bool HasLength(qZ context)
        {
            // A null package fails. Zero or negative values fail too, so Length 0 returns false
            // and Length 12 returns true.
            if (context == null || context.gE == null)
                return false;
            if (context.gE.Length <= 0)
                return false;
            return true;
        }

        public static bool HasWidth(qZ context)
        {
            if (context == null || context.gE == null)
                return false;
            // Same rule as HasLength, applied to Width.
            if (context.gE.Width <= 0)
                return false;
            return true;
        }

        public static bool HasHeight(qZ context)
        {
            if (context == null || context.gE == null)
                return false;
            // Same rule as HasLength, applied to Height.
            if (context.gE.Height <= 0)
                return false;
            return true;
        }
    }
}
