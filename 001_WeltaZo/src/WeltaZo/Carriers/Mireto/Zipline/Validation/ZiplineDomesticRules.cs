/*
 * Registers the Zipline checks that apply to the current context and supplies the predicates those
 * checks call. The constructor looks at context.rc and adds entries to the base collection. When
 * rc equals qX.qF it adds four entries tagged qE.qF. When rc equals qX.qG it adds three dimension
 * entries tagged qE.qG. Each entry pairs a predicate from ZiplineValidationRules with a message
 * key. Each predicate takes a qZ and returns true when its condition holds.
 */
using WeltaZo.Integration.Resources;
using qgKr = qg;

namespace WeltaZo.Carriers.Mireto.Zipline.Validation
{
    /// <summary>
    /// The two ifs are tested independently, so the rules are filled only by what matches
    /// context.rc at construction.
    /// </summary>
    internal class ZiplineDomesticRules : qg.rh
    {
        #region Constructors

        public ZiplineDomesticRules(qgKr.qZ context)
        {
            if (context.rc == qg.qX.qF)
            {
                Add(new qgKr.qM { qT = qgKr.qE.qF, qN = ZiplineValidationRules.IsSinglePieceForSiteService, qW = MessageKeys.Exceptions.Validation.Account.ContractServiceForSinglePieceShipments });
                Add(new qgKr.qM { qT = qgKr.qE.qF, qN = ZiplineValidationRules.HasShipToContact, qW = MessageKeys.Exceptions.Validation.Shipment.ShipToContact });
                Add(new qgKr.qM { qT = qgKr.qE.qF, qN = ZiplineValidationRules.HasShipToPhoneNumber, qW = MessageKeys.Exceptions.Validation.Shipment.ShipToPhoneNumber });
                Add(new qgKr.qM { qT = qgKr.qE.qF, qN = ZiplineValidationRules.HasShipToPostalCode, qW = MessageKeys.Exceptions.Validation.Shipment.ShipToPostalCode });
            }

            if (context.rc == qgKr.qX.qG)
            {
                Add(new qgKr.qM { qT = qgKr.qE.qG, qN = ZiplineValidationRules.HasLength, qW = MessageKeys.Exceptions.Validation.Package.DimensionRequiredLength });
                Add(new qgKr.qM { qT = qgKr.qE.qG, qN = ZiplineValidationRules.HasWidth, qW = MessageKeys.Exceptions.Validation.Package.DimensionRequiredWidth });
                Add(new qgKr.qM { qT = qgKr.qE.qG, qN = ZiplineValidationRules.HasHeight, qW = MessageKeys.Exceptions.Validation.Package.DimensionRequiredHeight });
            }
        }
        #endregion
    }

    /// <summary>
    /// A static holder: the private constructor stops instances, so every rule is reached as a
    /// static method group.
    /// </summary>
    internal sealed class ZiplineValidationRules
    {
        static ZiplineValidationRules() { }
        private ZiplineValidationRules() { }

        public static bool IsSinglePieceForSiteService(qg.qZ context)
        {
            // A missing context or Shipment passes this rule, while the contact, phone and postal checks
            // fail on the same input.
            if (context == null || context.gC == null) return true;
            // The single-piece rule applies only to SiteService. For example, SiteService with 2
            // packages fails, with 1 passes, and any other service passes whatever its count.
            if (!(context.gC.RequestedService.Item is Integration.DataObjects.Shipping.SiteService)) return true;
            return context.gC.PackageCountForLabels == 1;
        }

        public static bool HasShipToContact(qgKr.qZ context)
        {
            // IsNullOrEmpty lets whitespace-only text pass, so "  " counts as a contact name.
            if (context == null || context.gC == null || context.gC.ShipToAddress == null || string.IsNullOrEmpty(context.gC.ShipToAddress.ContactName)) return false;
            return true;
        }

        public static bool HasShipToPostalCode(qgKr.qZ context)
        {
            if (context == null || context.gC == null || context.gC.ShipToAddress == null || string.IsNullOrEmpty(context.gC.ShipToAddress.PostalCode)) return false;
            return true;
        }

        public static bool HasShipToPhoneNumber(qgKr.qZ context)
        {
            if (context == null || context.gC == null || context.gC.ShipToAddress == null || string.IsNullOrEmpty(context.gC.ShipToAddress.PhoneNumber)) return false;
            return true;
        }

        public static bool HasLength(qgKr.qZ context)
        {
            // A missing Package counts as no dimension, so this rule fails.
            if (context == null || context.gE == null) return false;
            // Zero and negative lengths both fail. For example, Length 0 returns false and Length
            // 12 returns true.
            if (context.gE.Length <= 0) return false;
            return true;
        }

        public static bool HasWidth(qgKr.qZ context)
        {
            if (context == null || context.gE == null) return false;
            // Follows the same rule as HasLength: a value of 0 or less, or a missing gE, fails.
            if (context.gE.Width <= 0) return false;
            return true;
        }

        public static bool HasHeight(qgKr.qZ context)
        {
            if (context == null || context.gE == null) return false;
            // A missing gE fails, and so does a height of 0 or less.
            if (context.gE.Height <= 0) return false;
            return true;
        }
    }
}
