/*
 * Holds one configured freight-out rule and evaluates it against a dsBaseClass record. Order-based
 * rules read a named field from dsBase as text and compare it with ConditionValue using Operator;
 * carrier-based rules match on domestic or international service plus the carrier abbreviation.
 * After a match, the billing type picks the prepaid group (Sender) or the other-party group, and
 * the Pub and Neg actions are computed separately. Update methods replace the output amounts with
 * a full total, while Accumulate methods add only an increment into a shared FreightOutValue, so
 * the caller adds the base totals afterwards. Shipment variants scale fixed amounts, set amounts
 * and minimums by the package count.
 */
using System;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins.DataOut;
using WeltaZo.Plugins.Helpers;

namespace WeltaZo.Plugins.FreightOut
{
    /// <summary>
    /// The properties are plain settable values; the matching and amount methods read them at call
    /// time and never change them.
    /// </summary>
    public class FreightOutCondition
    {
        #region Propeties

        public int FreightOutConditionID { get; set; }

        public string Description { get; set; }

        public FreightOutConditionType ConditionType { get; set; }

        /// <summary>
        /// Name of the dsBase field to test, read through GetComparingValue; an unrecognized name
        /// yields an empty string, which never matches.
        /// </summary>
        public string Condition { get; set; }

        /// <summary>
        /// Compared case-sensitively with exactly "International" or "Domestic"; any other value
        /// makes a carrier-based match fail.
        /// </summary>
        public string DestinationType { get; set; }

        public FreightOutOperator Operator { get; set; }

        /// <summary>
        /// Right-hand operand for Operator, kept as text and parsed as a decimal only by the
        /// greater-than and less-than comparisons.
        /// </summary>
        public string ConditionValue { get; set; }

        public string Carrier { get; set; }

        /// <summary>
        /// Update and Accumulate use the Prepaid actions only when the billing type is Sender.
        /// </summary>
        public bool ApplyPrepaidBillingActions { get; set; }

        public FreightOutAction BillingPrepaidPubRateAction { get; set; }

        /// <summary>
        /// Action operand as text: a fixed amount, a percentage such as 10 for 10%, or the amount
        /// to set; the action formulas run only if it parses as a decimal.
        /// </summary>
        public string BillingPrepaidPubRateValue { get; set; }

        public FreightOutAction BillingPrepaidNegRateAction { get; set; }

        public string BillingPrepaidNegRateValue { get; set; }

        /// <summary>
        /// Lower bound for the computed Pub result, with null meaning no minimum; for shipments it
        /// is multiplied by the package count.
        /// </summary>
        public decimal? BillingPrepaidPubRateMinimum { get; set; }

        public decimal? BillingPrepaidNegRateMinimum { get; set; }

        /// <summary>
        /// Update and Accumulate use the Other actions for every billing type except Sender.
        /// </summary>
        public bool ApplyOtherPartyBillingActions { get; set; }

        public FreightOutAction BillingOtherPubRateAction { get; set; }

        public string BillingOtherPubRateValue { get; set; }

        public FreightOutAction BillingOtherNegRateAction { get; set; }

        public string BillingOtherNegRateValue { get; set; }

        public decimal? BillingOtherPubRateMinimum { get; set; }

        public decimal? BillingOtherNegRateMinimum { get; set; }

        public bool Enabled { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Looks up the field named by Condition and tests it against ConditionValue. ConditionType
        /// is not checked here, so the caller chooses which match method to call.
        /// </summary>
        public bool FreightOutOrderBaseConditionIsMatch(dsBaseClass.dsBaseClass dsBase)
        {
            var leftOperand = GetComparingValue(Condition, dsBase);
            return CompareFreightOutCondition(Operator, ConditionValue, leftOperand);
        }

        /// <summary>
        /// Requires the destination type to agree with ServiceIsInternational, then compares
        /// carrier abbreviations ignoring case. Example: DestinationType "Domestic" on an
        /// international service returns false without comparing carriers.
        /// </summary>
        public bool FreightOutCarrierBaseConditionIsMatch(dsBaseClass.dsBaseClass dsBase)
        {
            if (DestinationType == "International" && dsBase.ServiceIsInternational)
            {
                return dsBase.CarrierAbbrev.Equals(Carrier, StringComparison.InvariantCultureIgnoreCase);
            }

            else if (DestinationType == "Domestic" && (!dsBase.ServiceIsInternational))
            {
                return dsBase.CarrierAbbrev.Equals(Carrier, StringComparison.InvariantCultureIgnoreCase);
            }

            return false;
        }

        /// <summary>
        /// Overwrites the package amounts with complete totals from GetFreightOutAmount; when the
        /// group for the billing type is not applied, nothing is written.
        /// </summary>
        public void UpdatePackageFreightOutAmount(dsBaseClass.dsBaseClass dsBase, PackageDataOut packageDataOut)
        {
            if (dsBase.BillingType == BillingTypeOptions.Sender)
            {
                if (ApplyPrepaidBillingActions)
                {
                    packageDataOut.FreightOutAmountPub = GetFreightOutAmount(BillingPrepaidPubRateAction, dsBase.PackageTotalPubAmount, BillingPrepaidPubRateValue, BillingPrepaidPubRateMinimum);
                    packageDataOut.FreightOutAmountNeg = GetFreightOutAmount(BillingPrepaidNegRateAction, dsBase.PackageTotalNegAmount, BillingPrepaidNegRateValue, BillingPrepaidNegRateMinimum);
                }
            }
            else
            {
                if (ApplyOtherPartyBillingActions)
                {
                    packageDataOut.FreightOutAmountPub = GetFreightOutAmount(BillingOtherPubRateAction, dsBase.PackageTotalPubAmount, BillingOtherPubRateValue, BillingOtherPubRateMinimum);
                    packageDataOut.FreightOutAmountNeg = GetFreightOutAmount(BillingOtherNegRateAction, dsBase.PackageTotalNegAmount, BillingOtherNegRateValue, BillingOtherNegRateMinimum);
                }
            }
        }

        /// <summary>
        /// Shipment counterpart of UpdatePackageFreightOutAmount: it computes from the shipment
        /// totals and passes TotalPackages so per-package values are scaled.
        /// </summary>
        public void UpdateShipmentFreightOutAmount(dsBaseClass.dsBaseClass dsBase, ShipmentDataOut shipmentDataOut)
        {
            if (dsBase.BillingType == BillingTypeOptions.Sender)
            {
                if (ApplyPrepaidBillingActions)
                {
                    shipmentDataOut.FreightOutAmountPub = GetFreightOutShipmentAmount(BillingPrepaidPubRateAction, shipmentDataOut.ShipmentTotalAmountPub, BillingPrepaidPubRateValue, shipmentDataOut.TotalPackages, BillingPrepaidPubRateMinimum);
                    shipmentDataOut.FreightOutAmountNeg = GetFreightOutShipmentAmount(BillingPrepaidNegRateAction, shipmentDataOut.ShipmentTotalAmountNeg, BillingPrepaidNegRateValue, shipmentDataOut.TotalPackages, BillingPrepaidNegRateMinimum);
                }
            }
            else
            {
                if (ApplyOtherPartyBillingActions)
                {
                    shipmentDataOut.FreightOutAmountPub = GetFreightOutShipmentAmount(BillingOtherPubRateAction, shipmentDataOut.ShipmentTotalAmountPub, BillingOtherPubRateValue, shipmentDataOut.TotalPackages, BillingOtherPubRateMinimum);
                    shipmentDataOut.FreightOutAmountNeg = GetFreightOutShipmentAmount(BillingOtherNegRateAction, shipmentDataOut.ShipmentTotalAmountNeg, BillingOtherNegRateValue, shipmentDataOut.TotalPackages, BillingOtherNegRateMinimum);
                }
            }
        }

        /// <summary>
        /// Adds only the increment from GetFreightOutValue, not a total. freightOutValue must be
        /// the same instance across all matching conditions so their increments stack.
        /// </summary>
        public void AccumulatePackageFreightOutAmount(dsBaseClass.dsBaseClass dsBase, PackageDataOut packageDataOut, FreightOutValue freightOutValue)
        {
            if (dsBase.BillingType == BillingTypeOptions.Sender)
            {
                if (ApplyPrepaidBillingActions)
                {
                    freightOutValue.Pub += GetFreightOutValue(BillingPrepaidPubRateAction, dsBase.PackageTotalPubAmount, BillingPrepaidPubRateValue, BillingPrepaidPubRateMinimum);
                    freightOutValue.Neg += GetFreightOutValue(BillingPrepaidNegRateAction, dsBase.PackageTotalNegAmount, BillingPrepaidNegRateValue, BillingPrepaidNegRateMinimum);
                }
            }
            else
            {
                if (ApplyOtherPartyBillingActions)
                {
                    freightOutValue.Pub += GetFreightOutValue(BillingOtherPubRateAction, dsBase.PackageTotalPubAmount, BillingOtherPubRateValue, BillingOtherPubRateMinimum);
                    freightOutValue.Neg += GetFreightOutValue(BillingOtherNegRateAction, dsBase.PackageTotalNegAmount, BillingOtherNegRateValue, BillingOtherNegRateMinimum);
                }
            }
        }

        /// <summary>
        /// Uses the five-argument GetFreightOutValue overload so that fixed amounts, set amounts
        /// and minimums are multiplied by TotalPackages.
        /// </summary>
        public void AccumulateShipmentFreightOutAmount(dsBaseClass.dsBaseClass dsBase, ShipmentDataOut shipmentDataOut, FreightOutValue freightOutValue)
        {
            if (dsBase.BillingType == BillingTypeOptions.Sender)
            {
                if (ApplyPrepaidBillingActions)
                {
                    freightOutValue.Pub += GetFreightOutValue(BillingPrepaidPubRateAction, shipmentDataOut.ShipmentTotalAmountPub, BillingPrepaidPubRateValue, shipmentDataOut.TotalPackages, BillingPrepaidPubRateMinimum);
                    freightOutValue.Neg += GetFreightOutValue(BillingPrepaidNegRateAction, shipmentDataOut.ShipmentTotalAmountNeg, BillingPrepaidNegRateValue, shipmentDataOut.TotalPackages, BillingPrepaidNegRateMinimum);

                }
            }
            else
            {
                if (ApplyOtherPartyBillingActions)
                {
                    freightOutValue.Pub += GetFreightOutValue(BillingOtherPubRateAction, shipmentDataOut.ShipmentTotalAmountPub, BillingOtherPubRateValue, shipmentDataOut.TotalPackages, BillingOtherPubRateMinimum);
                    freightOutValue.Neg += GetFreightOutValue(BillingOtherNegRateAction, shipmentDataOut.ShipmentTotalAmountNeg, BillingOtherNegRateValue, shipmentDataOut.TotalPackages, BillingOtherNegRateMinimum);
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns the increment that one condition contributes. Example: amount 200 with
        /// AddPercentage and operand 5 gives 10, and with a minimum of 12 it returns 12. NoAction
        /// contributes 0 and ignores the minimum.
        /// </summary>
        private decimal GetFreightOutValue(FreightOutAction action, decimal amount, string operand, decimal? minimum)
        {
            if (action == FreightOutAction.NoAction)
            {
                return 0;
            }

            decimal freightOutValue = amount;

            decimal decimalOperand;

            if (decimal.TryParse(operand, out decimalOperand))
            {
                if (action == FreightOutAction.AddFixedAmount)
                {
                    freightOutValue = decimalOperand;
                }

                if (action == FreightOutAction.AddPercentage)
                {
                    freightOutValue = amount * (decimalOperand / 100);
                }

                if (action == FreightOutAction.SetAmount)
                {
                    freightOutValue = decimalOperand;
                }
            }


            // The minimum bounds the increment, not the resulting total.
            if (minimum != null && freightOutValue < minimum.Value)
            {
                return minimum.Value;
            }


            return freightOutValue;
        }

        /// <summary>
        /// Per-shipment increment: AddFixedAmount and SetAmount multiply the operand by
        /// numberOfPackages, while AddPercentage scales the shipment amount. Example: 3 packages
        /// and a fixed operand of 4 give 12; a minimum of 5 becomes 15 and is returned instead.
        /// </summary>
        private decimal GetFreightOutValue(FreightOutAction action, decimal amount, string operand, int numberOfPackages, decimal? minimum)
        {
            if (action == FreightOutAction.NoAction)
            {
                return 0;
            }

            decimal freightOutValue = amount;

            decimal decimalOperand;

            if (decimal.TryParse(operand, out decimalOperand))
            {
                if (action == FreightOutAction.AddFixedAmount)
                {
                    freightOutValue = decimalOperand * numberOfPackages;
                }

                if (action == FreightOutAction.AddPercentage)
                {
                    freightOutValue = amount * (decimalOperand / 100);
                }

                if (action == FreightOutAction.SetAmount)
                {
                    freightOutValue = decimalOperand * numberOfPackages;
                }
            }

            if (minimum != null)
            {
                // The minimum is per package, so it is multiplied by the count; with zero packages
                // it becomes 0.
                var min = minimum.Value * numberOfPackages;
                if (freightOutValue < min)
                {
                    return min;
                }
            }

            return freightOutValue;
        }

        /// <summary>
        /// Returns the full new total rather than an increment. Example: amount 80 gives 100 with
        /// AddPercentage 25 (80 + 20), 87 with AddFixedAmount 7, and 50 with SetAmount 50. NoAction
        /// leaves the amount as it is, though the minimum still applies.
        /// </summary>
        private decimal GetFreightOutAmount(FreightOutAction action, decimal amount, string operand, decimal? minimum)
        {
            decimal freightOutAmount = amount;

            decimal decimalOperand = 0;

            if (decimal.TryParse(operand, out decimalOperand))
            {
                if (action == FreightOutAction.AddFixedAmount)
                {
                    freightOutAmount = amount + decimalOperand;
                }

                if (action == FreightOutAction.AddPercentage)
                {
                    freightOutAmount = amount + (amount * (decimalOperand / 100));
                }

                if (action == FreightOutAction.SetAmount)
                {
                    freightOutAmount = decimalOperand;
                }
            }

            // The minimum bounds the final total: with amount 80 and minimum 90, any action
            // producing less than 90 returns 90.
            if (minimum != null && freightOutAmount < minimum.Value)
            {
                return minimum.Value;
            }

            return freightOutAmount;
        }

        /// <summary>
        /// Shipment-total counterpart, where the fixed addition and the set amount are per package.
        /// Example: 2 packages with SetAmount 10 give 20, whatever the current shipment amount.
        /// </summary>
        private decimal GetFreightOutShipmentAmount(FreightOutAction action, decimal amount, string operand, int numberOfPackages, decimal? minimum)
        {
            decimal freightOutAmount = amount;

            decimal decimalOperand = 0;

            if (decimal.TryParse(operand, out decimalOperand))
            {
                if (action == FreightOutAction.AddFixedAmount)
                {
                    freightOutAmount = amount + (decimalOperand * numberOfPackages);
                }

                if (action == FreightOutAction.AddPercentage)
                {
                    freightOutAmount = amount + (amount * (decimalOperand / 100));
                }

                if (action == FreightOutAction.SetAmount)
                {
                    freightOutAmount = decimalOperand * numberOfPackages;
                }
            }

            if (minimum != null)
            {
                var min = minimum.Value * numberOfPackages;
                if (freightOutAmount < min)
                {
                    return min;
                }

            }    

            return freightOutAmount;
        }

        /// <summary>
        /// Maps a field name, matched exactly and case-sensitively, to the dsBase value as text.
        /// Numeric fields go through ToString so they can be compared as decimals later.
        /// </summary>
        private static string GetComparingValue(string conditionField, dsBaseClass.dsBaseClass dsBase)
        {
            if (conditionField == "OrderValue")
            {
                return dsBase.OrderValue.ToString();
            }

            if (conditionField == "OrderNumber")
            {
                return dsBase.OrderNumber;
            }

            if (conditionField == "ShipmentNumber")
            {
                return dsBase.ShipmentNumber;
            }

            if (conditionField == "InternalShipmentNumber")
            {
                return dsBase.InternalShipmentNumber;
            }

            if (conditionField == "CustomerPreference")
            {
                return dsBase.CustomerPreference;
            }

            if (conditionField == "CarrierAbbrev")
            {
                return dsBase.CarrierAbbrev;
            }

            if (conditionField == "ActualService")
            {
                return dsBase.ActualService;
            }

            if (conditionField == "RequestedService")
            {
                return dsBase.RequestedService;
            }

            if (conditionField == "ProductCode")
            {
                return dsBase.ProductCode;
            }

            if (conditionField == "ActualWeight")
            {
                return dsBase.ActualWeight.ToString();
            }

            if (conditionField == "CodAmount")
            {
                return dsBase.CodAmount.ToString();
            }

            if (conditionField == "ShipToState")
            {
                return dsBase.ShipToState;
            }

            if (conditionField == "ShipToZip")
            {
                return dsBase.ShipToZip;
            }

            if (conditionField == "FromCompany")
            {
                return dsBase.FromCompany;
            }

            if (conditionField == "ShipToCustomer")
            {
                return dsBase.ShipToCustomer;
            }

            if (conditionField == "ReferenceP1")
            {
                return dsBase.ReferenceP1;
            }

            if (conditionField == "ReferenceP2")
            {
                return dsBase.ReferenceP2;
            }

            if (conditionField == "ReferenceS1")
            {
                return dsBase.ReferenceS1;
            }

            if (conditionField == "ReferenceS2")
            {
                return dsBase.ReferenceS2;
            }

            if (conditionField == "ReferenceS3")
            {
                return dsBase.ReferenceS3;
            }

            if (conditionField == "ReferenceS4")
            {
                return dsBase.ReferenceS4;
            }

            // An unknown name returns empty, which CompareFreightOutCondition treats as no match.
            return string.Empty;
        }

        /// <summary>
        /// Compares the record's value (value) against the configured operand (conditionValue). A
        /// null or empty value fails every operator, including NoOperator, which therefore matches
        /// any non-empty value.
        /// </summary>
        private static bool CompareFreightOutCondition(FreightOutOperator operatorType, string conditionValue, string value)
        {
            if (String.IsNullOrEmpty(value))
            {
                return false;
            }

            if (operatorType == FreightOutOperator.NoOperator)
            {
                return !(String.IsNullOrEmpty(value));
            }

            if (operatorType == FreightOutOperator.Equals)
            {
                // Equals ignores case, while BeginsWith and EndsWith below use the default
                // case-sensitive comparison.
                return conditionValue.Equals(value, StringComparison.InvariantCultureIgnoreCase);
            }

            if (operatorType == FreightOutOperator.BeginsWith)
            {
                // The length check makes an operand longer than the value fail at once.
                return value.Length >= conditionValue.Length && value.StartsWith(conditionValue);
            }

            if (operatorType == FreightOutOperator.EndsWith)
            {
                return value.Length >= conditionValue.Length && value.EndsWith(conditionValue);
            }

            if (operatorType == FreightOutOperator.IsTrue)
            {
                // IsTrue ignores conditionValue and leaves the interpretation of value to the
                // GetIndicator extension.
                return value.GetIndicator();
            }

            if (operatorType == FreightOutOperator.GreaterThan)
            {
                return CompareGreater(value, conditionValue);
            }

            if (operatorType == FreightOutOperator.LessThan)
            {
                return CompareLesser(value, conditionValue);
            }

            // Any operator not handled above gives false.
            return false;
        }

        /// <summary>
        /// Compares numerically when both strings parse as decimals and otherwise falls back to
        /// String.Compare. Example: "10" against "9" is true numerically, because 10 &gt; 9,
        /// whereas the string comparison would sort "10" first and return false.
        /// </summary>
        private static bool CompareGreater(string value, string conditionValue)
        {
            decimal conditionDecimalValue;
            if (decimal.TryParse(conditionValue, out conditionDecimalValue))
            {
                decimal decimalValue;

                if (decimal.TryParse(value, out decimalValue))
                {
                    return decimalValue > conditionDecimalValue;
                }
            }

            return String.Compare(value, conditionValue) > 0;
        }

        /// <summary>
        /// Mirror of CompareGreater with the same numeric-then-string fallback; it returns true
        /// when value is below conditionValue.
        /// </summary>
        private static bool CompareLesser(string value, string conditionValue)
        {
            decimal conditionDecimalValue;
            if (decimal.TryParse(conditionValue, out conditionDecimalValue))
            {
                decimal decimalValue;

                if (decimal.TryParse(value, out decimalValue))
                {
                    return decimalValue < conditionDecimalValue;
                }
            }

            return String.Compare(value, conditionValue) < 0;
        }
        #endregion
    }
}
