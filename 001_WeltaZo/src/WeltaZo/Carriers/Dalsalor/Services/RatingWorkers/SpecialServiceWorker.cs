/*
 * Prices one special service for a package. The constructor looks up the public and negotiated
 * rate definitions for the service and counts the packages, and GetRate turns those definitions
 * into a SpecialServiceCharge. Each definition goes through Process, which checks the requested
 * amount and then picks a path by service name (insurance-style services) or by charge type: flat
 * fee, 'A' difference from the package rate, or percentage. The insurance and percentage paths
 * read their base value through ProcessCalculationField, which maps the suffix of CalculationField
 * to a weight, a package rate, the requested amount or the package count.
 * BuildSpecialServiceCharge then merges the public and negotiated results into one charge.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Helpers;
using WeltaZo.Carriers.Rating.Calculators;
using App.Shipping.Support;
using WeltaZo.Integration.Resources;

namespace WeltaZo.Carriers.Dalsalor.Services.RatingWorkers
{
    internal class SpecialServiceWorker : WorkerBase, ISpecialServiceRateCalculator
    {
        #region Members

                        /// <summary>
                        /// Supplies the site, carrier, requested service and account used to look
                        /// up the rate definitions.
                        /// </summary>
                        protected readonly ServiceInfo ServiceInfo;
                /// <summary>
                /// The service being priced. Its name labels every charge built here, and its
                /// Amount feeds the amount check, the SSAmount base and the insurance calculation.
                /// </summary>
                protected readonly SpecialServiceInfo SpecialServiceInfo;

                /// <summary>
                /// Every special service on the request, kept here to find the package count.
                /// </summary>
                protected readonly List<SpecialServiceInfo> SpecialServiceInfoList;

                /// <summary>
                /// Package count from the 'Package Count For Labels' entry, never below 1. It is
                /// used when CalculationField ends with TotalPackages.
                /// </summary>
                protected readonly int TotalPackages;

                /// <summary>
                /// Base package rate whose PubRate, NegRate and weights serve as calculation
                /// inputs.
                /// </summary>
                protected readonly PackageRate PackageRate;

                /// <summary>
                /// Public rate definition from the 'PUB' key, or null when the lookup has no such
                /// key.
                /// </summary>
                protected readonly SpecialServiceRate PubRate;

                /// <summary>
                /// Negotiated rate definition from 'NEG', or from 'CORP' when there is no 'NEG'
                /// key, and null if neither key is present.
                /// </summary>
                protected readonly SpecialServiceRate NegRate;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public SpecialServiceWorker(ServiceInfo serviceInfo, SpecialServiceInfo specialServiceInfo, PackageRate rate, List<SpecialServiceInfo> specialServiceInfoList)
        {
            this.ServiceInfo = serviceInfo;
            this.SpecialServiceInfo = specialServiceInfo;
            this.PackageRate = rate;
            this.SpecialServiceInfoList = specialServiceInfoList;

            // A missing AccountIdentifier or account number becomes an empty string for the rate
            // lookup.
            var siteAccountNumber = this.ServiceInfo.AccountIdentifier != null ? this.ServiceInfo.AccountIdentifier.SiteAccountNumber ?? string.Empty : string.Empty;
            // Get Rates
            var rates = Fz.IP.IY(serviceInfo.SiteName, serviceInfo.CarrierAbbreviation, serviceInfo.RequestedService, specialServiceInfo.SpecialServiceName, siteAccountNumber, this.PackageRate.ShipDate);
            // A null lookup result leaves both definitions null, which GetRate treats as no
            // charge.
            if (rates != null)
            {
                if (rates.ContainsKey("PUB"))
                {
                    this.PubRate = rates["PUB"];
                }
                // 'NEG' wins over 'CORP' when both keys are present.
                if (rates.ContainsKey("NEG"))
                {
                    this.NegRate = rates["NEG"];
                }
                else if (rates.ContainsKey("CORP"))
                {
                    this.NegRate = rates["CORP"];
                }
            }

            // Get TotalPackages
            this.TotalPackages = this.GetTotalPackages(specialServiceInfoList);
        }



        #endregion

        #region Rating Methods

        /// <summary>
        /// Process the special service rating inputs
        /// </summary>
        /// <returns></returns>
        public virtual SpecialServiceCharge GetRate()
        {
            // Null here means that side has not been priced yet. The shared-field block below may
            // fill one side, and the plain processing steps then skip it.
            SpecialServiceCharge pubCharge = null;
            SpecialServiceCharge negCharge = null;

            // If neither Public or Negotiated Rate has been defined, return a zero charge
            if (this.PubRate == null && this.NegRate == null)
            {
                // With no rate definitions at all, the restricted-services check runs before a
                // zero charge is returned.
                WeltaZo.Integration.Common.RestrictedServicesHelper.ThrowIfSpecialServiceIsRestricted(this.ServiceInfo, this.SpecialServiceInfo);

                return this.BuildSpecialServiceCharge(null, null);
            }
            
            // Determine if we can apply the special service value to both public and negotiated rates
            if (this.PubRate != null && this.NegRate != null)
                if (!string.IsNullOrEmpty(this.NegRate.CalculationField) && !string.IsNullOrEmpty(this.PubRate.CalculationField))
                    if (this.NegRate.CalculationField.Equals(this.PubRate.CalculationField, StringComparison.InvariantCultureIgnoreCase))
                    {
                        var packageRateToUse  = ShipmentHelpers.fK(this.PackageRate);
                        // When both definitions compute from the negotiated charge, the working
                        // rate's NegRate is replaced by its PubRate, so the public definition is
                        // priced from the public base and only pubCharge is set. Because both
                        // fields are equal, at most one of these two branches can run.
                        if (this.NegRate.CalculationField.EndsWith("NegCharge", StringComparison.InvariantCultureIgnoreCase) &&
                            this.PubRate.CalculationField.EndsWith("NegCharge", StringComparison.InvariantCultureIgnoreCase))
                        {
                            packageRateToUse.NegRate = packageRateToUse.PubRate;
                            pubCharge = this.Process(this.PubRate, packageRateToUse);
                        }
                        // Mirror case: both fields compute from the public charge, so PubRate
                        // takes NegRate and the public definition gives negCharge. Example:
                        // PubRate 40, NegRate 30, fee 10, ChargeUnit "100": negCharge is 3, the
                        // public step below gives 4, and the final charge is 4 public and 3
                        // negotiated.
                        if (this.NegRate.CalculationField.EndsWith("PubCharge", StringComparison.InvariantCultureIgnoreCase) &&
                            this.PubRate.CalculationField.EndsWith("PubCharge", StringComparison.InvariantCultureIgnoreCase))
                        {
                            packageRateToUse.PubRate = packageRateToUse.NegRate;
                            negCharge = this.Process(this.PubRate, packageRateToUse);
                        }
                    }

            // Process Negotiated Rates
            if (this.NegRate != null && negCharge == null)
            {
                // Process the special service charge
                negCharge = this.Process(this.NegRate, this.PackageRate);
            }
            // Process Public Rates
            if (this.PubRate != null && pubCharge == null)
            {
            
                // Process the special service charge
                pubCharge = this.Process(this.PubRate, this.PackageRate);
            }

            // Either argument may still be null when only one definition exists, and
            // BuildSpecialServiceCharge handles each combination.
            return this.BuildSpecialServiceCharge(pubCharge, negCharge);
        }

        /// <summary>
        /// Build the special service charge from the pub and neg rates
        /// </summary>
        /// <param name="pub"></param>
        /// <param name="neg"></param>
        /// <returns></returns>
        public virtual SpecialServiceCharge BuildSpecialServiceCharge(SpecialServiceCharge pub, SpecialServiceCharge neg)
        {
            SpecialServiceCharge returnMe;
            if (pub == null && neg == null)
            {
                // With no results, a zero charge named after the service being priced is returned.
                returnMe = new SpecialServiceCharge(this.SpecialServiceInfo.SpecialServiceName, decimal.Zero, decimal.Zero);
            }
            else if (pub != null && neg != null)
            {
                // Takes the public amount from pub and the negotiated amount from neg, and drops
                // the other side of each input.
                returnMe = new SpecialServiceCharge(pub.SpecialServiceName, pub.PublicCharge, neg.NegotiatedCharge);
            }
            else if (neg != null)
            {
                // A single result is returned as it is, so its other side keeps whatever Process
                // computed for it.
                returnMe = neg;
            }
            else
            {
                returnMe = pub;
            }

            return returnMe;
        }

        /// <summary>
        /// Process the mathematical calculation for the special service charge.
        /// </summary>
        /// <param name="rateInfoField"></param>
        /// <param name="packageRate"> </param>
        /// <returns></returns>
        public virtual SpecialServiceCharge Process(SpecialServiceRate rateInfoField, PackageRate packageRate)
        {
            // A null definition gives null, which GetRate and BuildSpecialServiceCharge read as no
            // result.
            if (rateInfoField == null)
                return null;

            // Validate the Min, Max Accessorial Amounts
            this.ValidateMinMaxFees(rateInfoField);

            // Handle IF cost is a percentage of the ACTUAL_Amount (DD)
            if (this.IsSpecialServiceInsurance(rateInfoField))
            {
                // Insurance-style services are matched by name before the charge type is looked
                // at, so their ChargeType is never consulted. ValidateMinMaxFees above runs first
                // and can throw for every path.
                return this.ProcessInsurance(rateInfoField, packageRate);
            }

            // Charge types are compared without regard to case. 'F' charges ChargeFee on both
            // sides, whatever the package rate is.
            if (string.Compare(rateInfoField.ChargeType, "F", true) == 0)
            {
                return this.ProcessFlatFee(rateInfoField);
            }

            if (string.Compare(rateInfoField.ChargeType, "A", true) == 0)
            {
                // 'A' charges only the amount by which ChargeFee exceeds the package rate, side by
                // side.
                return this.ProcessADC(rateInfoField, packageRate);
            }

            if (string.Compare(rateInfoField.ChargeType, "P", true) == 0 ||
                string.Compare(rateInfoField.ChargeType, "H", true) == 0)
            {
                // 'H' differs from 'P' only in rounding the unit count up to a whole number before
                // it is multiplied by the fee.
                var shouldApplyHighestValue = string.Compare(rateInfoField.ChargeType, "H", true) == 0;

                // calculatedCharge holds the same value on both sides. The branches below replace
                // the other side with a value computed from the counterpart base field.
                var calculatedCharge = this.ProcessPercentage(rateInfoField, packageRate, shouldApplyHighestValue);

                // Calculate the other charge using the same calculation field
                if (rateInfoField.CalculationField.EndsWith("PubCharge"))
                {
                    // The shared definition's field is switched to its negotiated counterpart for
                    // one calculation and switched back before returning, so the same object can
                    // be priced again. These suffix checks are case-sensitive, unlike those in
                    // ProcessCalculationField. Example: PubRate 40, NegRate 30, ChargeUnit "100",
                    // fee 10 gives public 4 and negotiated 3.
                    rateInfoField.CalculationField = rateInfoField.CalculationField.Replace("PubCharge", "NegCharge");
                    var negCalculatedCharge = this.ProcessPercentage(rateInfoField, packageRate, shouldApplyHighestValue);

                    calculatedCharge.NegotiatedCharge = negCalculatedCharge.NegotiatedCharge;

                    rateInfoField.CalculationField = rateInfoField.CalculationField.Replace("NegCharge", "PubCharge");

                    return calculatedCharge;
                }

                if (rateInfoField.CalculationField.EndsWith("NegCharge"))
                {
                    // The same swap in the other direction: the public side is recomputed from the
                    // public base, and the field is restored to NegCharge.
                    rateInfoField.CalculationField = rateInfoField.CalculationField.Replace("NegCharge", "PubCharge");
                    var pubCalculatedCharge = this.ProcessPercentage(rateInfoField, packageRate, shouldApplyHighestValue);

                    calculatedCharge.PublicCharge = pubCalculatedCharge.PublicCharge;

                    rateInfoField.CalculationField = rateInfoField.CalculationField.Replace("PubCharge", "NegCharge");

                    return calculatedCharge;
                }
                if (rateInfoField.CalculationField.EndsWith("ShipPubRate"))
                {
                    // ShipPubRate and ShipNegRate are swapped the same way.
                    // ProcessCalculationField matches them through their PubRate and NegRate
                    // suffixes.
                    rateInfoField.CalculationField = rateInfoField.CalculationField.Replace("ShipPubRate", "ShipNegRate");
                    var negCalculatedCharge = this.ProcessPercentage(rateInfoField, packageRate, shouldApplyHighestValue);

                    calculatedCharge.NegotiatedCharge = negCalculatedCharge.NegotiatedCharge;

                    rateInfoField.CalculationField = rateInfoField.CalculationField.Replace("ShipNegRate", "ShipPubRate");

                    return calculatedCharge;
                }
                if (rateInfoField.CalculationField.EndsWith("ShipNegRate"))
                {
                    rateInfoField.CalculationField = rateInfoField.CalculationField.Replace("ShipNegRate", "ShipPubRate");

                    var pubCalculatedCharge = this.ProcessPercentage(rateInfoField, packageRate, shouldApplyHighestValue);

                    calculatedCharge.PublicCharge = pubCalculatedCharge.PublicCharge;

                    rateInfoField.CalculationField = rateInfoField.CalculationField.Replace("ShipPubRate", "ShipNegRate");

                    return calculatedCharge;
                }

                // Other fields, such as weights or TotalPackages, have no counterpart, so both
                // sides keep the same value.
                return calculatedCharge;
            }


            // An unrecognised charge type gives a zero charge rather than an error.
            return new SpecialServiceCharge(this.SpecialServiceInfo.SpecialServiceName);
        }

        protected virtual decimal ProcessCalculationField(SpecialServiceRate rateInfoField, PackageRate packageRate)
        {
            // No field means a zero base, so a percentage charge then drops to the minimum charge
            // when a minimum above zero is set.
            if (string.IsNullOrEmpty(rateInfoField.CalculationField))
                return decimal.Zero;

            if (IsSpecialServiceInsurance(rateInfoField))
            {
                // Insurance-style services ignore the field's text and use the requested amount as
                // rounded by CalculateAssetProtectionInsured.
                return this.CalculateAssetProtectionInsured();
            }

            // Suffixes are checked in this order and without regard to case. For example,
            // 'ShipPubRate' fails the weight checks, matches 'PubRate' and returns the package's
            // PubRate.
            if (rateInfoField.CalculationField.EndsWith("ActualWeight", StringComparison.InvariantCultureIgnoreCase))
            {
                // A missing PackageWeight raises NotFoundException instead of pricing from zero.
                if (packageRate.PackageWeight == null)
                    throw new NotFoundException(MessageKeys.Exceptions.NotFound, "Package Weight for Special Service rate calculation");

                return packageRate.PackageWeight.ActualWeight;
            }
            if (rateInfoField.CalculationField.EndsWith("ShipWeight", StringComparison.InvariantCultureIgnoreCase))
            {
                if (packageRate.PackageWeight == null)
                    throw new NotFoundException(MessageKeys.Exceptions.NotFound, "Package Weight for Special Service rate calculation");

                return packageRate.PackageWeight.ShipWeight;
            }

            if (rateInfoField.CalculationField.EndsWith("PubCharge", StringComparison.InvariantCultureIgnoreCase) ||
                rateInfoField.CalculationField.EndsWith("PubRate", StringComparison.InvariantCultureIgnoreCase))
            {
                return packageRate.PubRate;
            }
            if (rateInfoField.CalculationField.EndsWith("NegCharge", StringComparison.InvariantCultureIgnoreCase) ||
                rateInfoField.CalculationField.EndsWith("NegRate", StringComparison.InvariantCultureIgnoreCase))
            {
                return packageRate.NegRate;
            }

            if (rateInfoField.CalculationField.EndsWith("SSAmount", StringComparison.InvariantCultureIgnoreCase))
            {
                // SSAmount uses the service's requested amount, and text that does not parse
                // counts as 0.
                return this.GetDecimal(this.SpecialServiceInfo.Amount);
            }
            if (rateInfoField.CalculationField.EndsWith("TotalPackages", StringComparison.InvariantCultureIgnoreCase))
            {
                return this.TotalPackages;
            }


            // Any other suffix gives a zero base.
            return decimal.Zero;
        }

        protected virtual bool IsSpecialServiceInsurance(SpecialServiceRate rateInfoField)
        {
            // Check for exact matches of our special service names which use the INDP portion of the rating equation
            if (rateInfoField.SpecialServiceName.Equals("Insurance", System.StringComparison.InvariantCultureIgnoreCase))
                return true;
            // Names are matched exactly, ignoring case, so a name with extra words is not treated
            // as insurance.
            if (rateInfoField.SpecialServiceName.Equals("Asset Protection", System.StringComparison.InvariantCultureIgnoreCase))
                return true;
            if (rateInfoField.SpecialServiceName.Equals("Declared Value", System.StringComparison.InvariantCultureIgnoreCase))
                return true;

            return false;
        }

        /// <summary>
        /// Gets the total packages required to fulfill the shipment
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        protected virtual int GetTotalPackages(IEnumerable<SpecialServiceInfo> items)
        {
            if (items != null)
            {
                // The name match is exact and case-sensitive, and only the first matching entry is
                // used.
                SpecialServiceInfo item = items.FirstOrDefault(x => x.SpecialServiceName == "Package Count For Labels");
                if (item != null)
                {
                    int value;
                    if (!int.TryParse(item.Amount, out value))
                        value = 1;
                    // Unparsable, zero or negative counts become 1. For example, "3" gives 3,
                    // while "0" or "two" gives 1.
                    return value > 0 ? value : 1;
                }
            }
            return 1;
        }

        protected virtual decimal CalculateAssetProtectionInsured()
        {
            // Amounts of 100 or under are free, otherwise the amount is rounded up to the next 100

            // Can't have an asset value under $100
            var amount = this.GetDecimal(this.SpecialServiceInfo.Amount);
            // Example: 100 gives 0, 100.01 gives 200, and 250 gives 300, because 2.5 hundreds
            // round up to 3.
            if (amount <= 100M)
                return decimal.Zero;

            return Math.Ceiling(amount / 100M) * 100M;
        }

        protected virtual SpecialServiceCharge ProcessInsurance(SpecialServiceRate rateInfoField, PackageRate packageRate)
        {
            // Guards against a call for a service that Process would not send here.
            if (!this.IsSpecialServiceInsurance(rateInfoField))
                throw new IsNotValidException(MessageKeys.Exceptions.IsNotValid, string.Format("Cannot apply insurance rating to {0}", rateInfoField.SpecialServiceName));

            // Y = (TYPE / 100 ) * USD_OR_PCT
            var charge = this.ProcessCalculationField(rateInfoField, packageRate) / this.GetDecimal(rateInfoField.ChargeUnit) * rateInfoField.ChargeFee;

            // Range check our value against the limits defined
            if (charge > decimal.Zero)
            {
                // The limits apply only to a positive charge, and a limit of -1 or below is
                // ignored. Example: amount 250 is rated as 300, and ChargeUnit "100" with fee 0.85
                // gives 2.55, which a minimum charge of 5 raises to 5.
                if (rateInfoField.MinimumCharge > decimal.MinusOne && charge < rateInfoField.MinimumCharge)
                {
                    return new SpecialServiceCharge(this.SpecialServiceInfo.SpecialServiceName, rateInfoField.MinimumCharge, rateInfoField.MinimumCharge);
                }
                if (rateInfoField.MaximumCharge > decimal.MinusOne && charge > rateInfoField.MaximumCharge)
                {
                    return new SpecialServiceCharge(this.SpecialServiceInfo.SpecialServiceName, rateInfoField.MaximumCharge, rateInfoField.MaximumCharge);
                }
            }

            // Return it
            return new SpecialServiceCharge(this.SpecialServiceInfo.SpecialServiceName, charge, charge);
        }

        /// <summary>
        /// Process a rate that is a percentage of some other value
        /// </summary>
        /// <param name="rateInfoField"></param>
        /// <param name="packageRate"></param>
        /// <returns></returns>
        protected virtual SpecialServiceCharge ProcessPercentage(SpecialServiceRate rateInfoField, PackageRate packageRate)
        {
            // Delegates without rounding, which is how the 'P' charge type is priced.
            return this.ProcessPercentage(rateInfoField, packageRate, false);
        }

        /// <summary>
        /// Process a rate that is a percentage of some other value, applying any necessary ceiling
        /// </summary>
        /// <param name="rateInfoField"></param>
        /// <param name="packageRate"></param>
        /// <param name="applyCeiling"></param>
        /// <returns></returns>
        protected virtual SpecialServiceCharge ProcessPercentage(SpecialServiceRate rateInfoField, PackageRate packageRate, bool applyCeiling)
        {
            var calculationValue = this.ProcessCalculationField(rateInfoField, packageRate);
            // The unit count is multiplied by the fee. Base 40 with ChargeUnit "100" and fee 15
            // gives 0.4 * 15 = 6, or 1 * 15 = 15 with the ceiling. A zero or unparsable ChargeUnit
            // makes the charge 0.
            var chargeValue = this.CalculateChargeValue(calculationValue, this.GetDecimal(rateInfoField.ChargeUnit), applyCeiling) * rateInfoField.ChargeFee;

            // Range check our value against the limits defined
            if (rateInfoField.MinimumCharge > decimal.MinusOne && chargeValue < rateInfoField.MinimumCharge)
            {
                // Unlike ProcessInsurance, the limits apply even to a zero charge, so a zero base
                // still returns any minimum above zero.
                return new SpecialServiceCharge(this.SpecialServiceInfo.SpecialServiceName, rateInfoField.MinimumCharge, rateInfoField.MinimumCharge);
            }
            if (rateInfoField.MaximumCharge > decimal.MinusOne && chargeValue > rateInfoField.MaximumCharge)
            {
                return new SpecialServiceCharge(this.SpecialServiceInfo.SpecialServiceName, rateInfoField.MaximumCharge, rateInfoField.MaximumCharge);
            }

            return new SpecialServiceCharge(this.SpecialServiceInfo.SpecialServiceName, chargeValue, chargeValue);
        }

        protected virtual SpecialServiceCharge ProcessFlatFee(SpecialServiceRate rateInfoField)
        {
            // The fee is charged as it is on both sides, with no minimum or maximum applied.
            return new SpecialServiceCharge(this.SpecialServiceInfo.SpecialServiceName, rateInfoField.ChargeFee, rateInfoField.ChargeFee);
        }
        protected virtual SpecialServiceCharge ProcessADC(SpecialServiceRate rateInfoField, PackageRate rate)
        {
            // Example: fee 30 with PubRate 25 and NegRate 35 gives public 5 and negotiated 0,
            // because a negative difference is raised to zero.
            var pubChargeValue = rateInfoField.ChargeFee - rate.PubRate;
            var negChargeValue = rateInfoField.ChargeFee - rate.NegRate;

            return new SpecialServiceCharge(this.SpecialServiceInfo.SpecialServiceName, pubChargeValue >= 0 ? pubChargeValue : decimal.Zero, negChargeValue >= 0 ? negChargeValue : decimal.Zero);
        }
        #endregion

        #region Helper Methods

        protected virtual void ValidateMinMaxFees(SpecialServiceRate rateInfoField)
        {
            // Validate the accessorial amount against the minimum and maximum amounts
            var amount = this.GetDecimal(this.SpecialServiceInfo.Amount); // Declared

            // Amount limits are active at zero or more, while the charge limits elsewhere are
            // active above -1. A failing check throws IsNotValidException out of GetRate, and an
            // unparsable amount counts as 0, so it fails any positive minimum.
            if (rateInfoField.MaximumAmount >= decimal.Zero && amount > rateInfoField.MaximumAmount)
                throw new IsNotValidException(MessageKeys.Exceptions.IsNotValid, string.Format("Accessorial Amount is greater than the maximum {0}.  Accessorial ", rateInfoField.MaximumAmount));
            if (rateInfoField.MinimumAmount >= decimal.Zero && amount < rateInfoField.MinimumAmount)
                throw new IsNotValidException(MessageKeys.Exceptions.IsNotValid, string.Format("Accessorial Amount is less than the minimum {0}.  Accessorial ", rateInfoField.MinimumAmount));

        }

        protected virtual decimal GetDecimal(string input)
        {
            decimal output;
            // Null, empty or non-numeric text gives 0, and parsing follows the current culture's
            // number format.
            return decimal.TryParse(input, out output) ? output : decimal.Zero;
        }

        /// <summary>
        /// Calculate the number of charge units contained in the amount, optionally rounded up
        /// to the next whole unit. A charge unit of zero gives zero.
        /// </summary>
        /// <param name="amount"></param>
        /// <param name="chargeUnit"></param>
        /// <param name="applyCeiling"> </param>
        /// <returns></returns>
        protected virtual decimal CalculateChargeValue(decimal amount, decimal chargeUnit, bool applyCeiling)
        {
            if (chargeUnit == decimal.Zero)
            {
                return decimal.Zero;
            }
            var value = amount / chargeUnit;
            // Example: 250 with a unit of 100 gives 2.5, or 3 when applyCeiling is set.
            return applyCeiling ? decimal.Ceiling(value) : value;
        }

        #endregion

    }
}
