/*
 * Computes freight-out amounts for a package, and optionally for a shipment, from the enabled
 * conditions held by FreightOutDataSource.Instance. Conditions are split into set-amount ones (an
 * applied rate action is SetAmount) and additive ones, and each kind is checked order-based first,
 * then carrier-based. The first matching set-amount condition writes its amounts directly and ends
 * the calculation. Otherwise every matching additive condition adds its increments into a
 * FreightOutValue, and the outputs become the base totals plus those increments. Nothing is
 * written when the data source is missing or has no data.
 */
using System.Linq;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins.DataOut;

namespace WeltaZo.Plugins.FreightOut
{
    /// <summary>
    /// Running Pub and Neg increments that matching additive conditions add to through their
    /// Accumulate methods; a new instance starts both at zero.
    /// </summary>
    public class FreightOutValue
    {
        public decimal Pub { get; set; }

        public decimal Neg { get; set; }
    }

    public class FreightOutCalculator
    {
        #region C'tor

        /// <summary>
        /// Private so the class cannot be instantiated; all work goes through the static methods.
        /// </summary>
        private FreightOutCalculator()
        {

        }

        static FreightOutCalculator()
        {

        }

        #endregion

        #region Public

        /// <summary>
        /// Writes FreightOutAmountPub and FreightOutAmountNeg on packageDataOut. Example: with no
        /// set-amount match, a package Pub total of 100 and two matching conditions adding 10% and
        /// a fixed 5 give 100 + 10 + 5 = 115.
        /// </summary>
        public static void CalculatePackageFreightOut(dsBaseClass.dsBaseClass dsBase, PackageDataOut packageDataOut)
        {
            var instance = FreightOutDataSource.Instance;

            // With no instance, or no data below, the method returns and leaves packageDataOut as
            // it was.
            if (instance == null)
            {
                return;
            }

            if (!instance.HasData)
            {
                return;
            }

            // The enabled list is filtered four times below, and the order of the four passes sets
            // precedence: order-based set-amount conditions win over carrier-based ones, and both
            // win over every additive condition.
            var enabledConditions = instance.GetEnabledConditions();

            var setAmount = enabledConditions.Where(x => ConditionHasSetAmountAction(x) && x.ConditionType == FreightOutConditionType.OrderBase);

            if (setAmount != null)
            {
                foreach (var condition in setAmount)
                {
                    // Only the first match in enumeration order applies; returning here skips
                    // every additive condition, so a set amount is never combined with anything
                    // else.
                    if (condition.FreightOutOrderBaseConditionIsMatch(dsBase))
                    {
                        condition.UpdatePackageFreightOutAmount(dsBase, packageDataOut);
                        return;
                    }
                }
            }

            var carrierSetAmount = enabledConditions.Where(x => ConditionHasSetAmountAction(x) && x.ConditionType == FreightOutConditionType.CarrierBase);

            if (carrierSetAmount != null)
            {
                foreach (var condition in carrierSetAmount)
                {
                    if (condition.FreightOutCarrierBaseConditionIsMatch(dsBase))
                    {
                        condition.UpdatePackageFreightOutAmount(dsBase, packageDataOut);
                        return;
                    }
                }
            }

            // Collects the increments from every matching additive condition, across both the
            // order-based and the carrier-based passes.
            var freightOutValue = new FreightOutValue();

            var otherConditions = enabledConditions.Where(x => !ConditionHasSetAmountAction(x) && x.ConditionType == FreightOutConditionType.OrderBase);

            if (otherConditions != null)
            {
                foreach (var condition in otherConditions)
                {
                    if (condition.FreightOutOrderBaseConditionIsMatch(dsBase))
                    {
                        // There is no early exit here, so each match adds to freightOutValue and
                        // several conditions stack.
                        condition.AccumulatePackageFreightOutAmount(dsBase, packageDataOut, freightOutValue);
                    }
                }
            }

            var carrierOtherConditions = enabledConditions.Where(x => !ConditionHasSetAmountAction(x) && x.ConditionType == FreightOutConditionType.CarrierBase);

            if (carrierOtherConditions != null)
            {
                foreach (var condition in carrierOtherConditions)
                {
                    if (condition.FreightOutCarrierBaseConditionIsMatch(dsBase))
                    {
                        condition.AccumulatePackageFreightOutAmount(dsBase, packageDataOut, freightOutValue);
                    }
                }
            }

            // The accumulated increments are added to the package totals from dsBase; with no
            // match they add zero and the outputs equal those totals.
            packageDataOut.FreightOutAmountPub = dsBase.PackageTotalPubAmount + freightOutValue.Pub;
            packageDataOut.FreightOutAmountNeg = dsBase.PackageTotalNegAmount + freightOutValue.Neg;
        }

        /// <summary>
        /// Follows the same precedence as the package method, but each step also writes
        /// shipmentDataOut from its own ShipmentTotalAmountPub, ShipmentTotalAmountNeg and
        /// TotalPackages, so shipmentDataOut must already hold those values.
        /// </summary>
        public static void CalculateShipmentFreightOut(dsBaseClass.dsBaseClass dsBase, ShipmentDataOut shipmentDataOut, PackageDataOut packageDataOut)
        {
            var instance = FreightOutDataSource.Instance;

            if (instance == null)
            {
                return;
            }

            if (!instance.HasData)
            {
                return;
            }

            var enabledConditions = instance.GetEnabledConditions();

            var setAmount = enabledConditions.Where(x => ConditionHasSetAmountAction(x) && x.ConditionType == FreightOutConditionType.OrderBase);

            if (setAmount != null)
            {
                foreach (var condition in setAmount)
                {
                    if (condition.FreightOutOrderBaseConditionIsMatch(dsBase))
                    {
                        // A set-amount match updates both outputs from the same condition before
                        // returning.
                        condition.UpdatePackageFreightOutAmount(dsBase, packageDataOut);
                        condition.UpdateShipmentFreightOutAmount(dsBase, shipmentDataOut);
                        return;
                    }
                }
            }

            var carrierSetAmount = enabledConditions.Where(x => ConditionHasSetAmountAction(x) && x.ConditionType == FreightOutConditionType.CarrierBase);

            if (carrierSetAmount != null)
            {
                foreach (var condition in carrierSetAmount)
                {
                    if (condition.FreightOutCarrierBaseConditionIsMatch(dsBase))
                    {
                        condition.UpdatePackageFreightOutAmount(dsBase, packageDataOut);
                        condition.UpdateShipmentFreightOutAmount(dsBase, shipmentDataOut);
                        return;
                    }
                }
            }
            

            // Separate accumulators are needed because package increments come from the dsBase
            // package totals, while shipment increments come from the shipment totals and scale
            // fixed amounts by the package count.
            var packageFreightOutValue = new FreightOutValue();
            var shipmentFreightOutValue = new FreightOutValue();

            var otherConditions = enabledConditions.Where(x => !ConditionHasSetAmountAction(x) && x.ConditionType == FreightOutConditionType.OrderBase);

            if (otherConditions != null)
            {
                foreach (var condition in otherConditions)
                {
                    if (condition.FreightOutOrderBaseConditionIsMatch(dsBase))
                    {
                        condition.AccumulatePackageFreightOutAmount(dsBase, packageDataOut, packageFreightOutValue);
                        condition.AccumulateShipmentFreightOutAmount(dsBase, shipmentDataOut, shipmentFreightOutValue);
                    }
                }
            }

            var carrierOtherConditions = enabledConditions.Where(x => !ConditionHasSetAmountAction(x) && x.ConditionType == FreightOutConditionType.CarrierBase);

            if (carrierOtherConditions != null)
            {
                foreach (var condition in carrierOtherConditions)
                {
                    if (condition.FreightOutCarrierBaseConditionIsMatch(dsBase))
                    {
                        condition.AccumulatePackageFreightOutAmount(dsBase, packageDataOut, packageFreightOutValue);
                        condition.AccumulateShipmentFreightOutAmount(dsBase, shipmentDataOut, shipmentFreightOutValue);
                    }
                }
            }

            packageDataOut.FreightOutAmountPub = dsBase.PackageTotalPubAmount + packageFreightOutValue.Pub;
            packageDataOut.FreightOutAmountNeg = dsBase.PackageTotalNegAmount + packageFreightOutValue.Neg;

            // The shipment result is the shipment totals plus the shipment increments, independent
            // of the package values set just above.
            shipmentDataOut.FreightOutAmountPub = shipmentDataOut.ShipmentTotalAmountPub + shipmentFreightOutValue.Pub;
            shipmentDataOut.FreightOutAmountNeg = shipmentDataOut.ShipmentTotalAmountNeg + shipmentFreightOutValue.Neg;
        }

        #endregion

        #region Private

        /// <summary>
        /// Returns true when a billing group the condition applies has SetAmount for either rate.
        /// Both the prepaid and the other-party groups are checked regardless of the package's
        /// billing type, and a null condition gives false.
        /// </summary>
        private static bool ConditionHasSetAmountAction(FreightOutCondition condition)
        {
            if (condition != null)
            {
                if (condition.ApplyPrepaidBillingActions)
                {
                    if (condition.BillingPrepaidPubRateAction == FreightOutAction.SetAmount)
                    {
                        return true;
                    }

                    if (condition.BillingPrepaidNegRateAction == FreightOutAction.SetAmount)
                    {
                        return true;
                    }
                }

                if (condition.ApplyOtherPartyBillingActions)
                {
                    if (condition.BillingOtherPubRateAction == FreightOutAction.SetAmount)
                    {
                        return true;
                    }

                    if (condition.BillingOtherNegRateAction == FreightOutAction.SetAmount)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        #endregion
    }
}
