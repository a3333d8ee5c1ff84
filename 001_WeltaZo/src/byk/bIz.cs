using System;
using System.Xml;
using System.Collections.Generic;

using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Exceptions;

namespace byk
{
	//<parcelairlift amount-rate-rules="0.00" maxlg="32" maxw="5">
	//  <rate lower="0" amount=" " />
	//  <rate lower="2" amount=" " />
	//</parcelairlift>
    internal class ParcelAirliftSurcharge : SpecialServiceRateCalculator
    {
        /// <summary>
        /// Holds the rate rows picked by the latest bIk call. Each call overwrites it, so read it
        /// only inside that call.
        /// </summary>
        protected XmlNodeList rateNodes;

        /// <summary>
        /// Binds to the "parcelairlift" element of the rate document. Its attributes hold the
        /// limits and its child rate rows hold the weight bands.
        /// </summary>
        public ParcelAirliftSurcharge(XmlDocument doc) : base(doc, "parcelairlift") {}

        /// <summary>
        /// Returns the amount of the first rate row whose weight band holds the ship weight.
        /// Returns the default SpecialServicePrice when there are no rules or no row matches.
        /// </summary>
        public override decimal Calculate(Account account, ServiceInfo serviceInfo, WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo specialServiceInfo, PackageRate rate, List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> specialServiceInfoList)
        {
            // Both the girth check and the weight bands need the package weight, so a missing
            // weight throws instead of pricing at the default.
            if (rate.PackageWeight == null)
            {
                throw new CarrierModuleException("Package Ship Weight required for ParcelAirlift");
            }

            decimal packageWeight = rate.PackageWeight.ShipWeight;
            // Length plus girth, with girth = 2 x height + 2 x width. For example, 20 x 5 x 4
            // gives 20 + 10 + 8 = 38.
            decimal girth = rate.PackageWeight.DimLength + 2 * rate.PackageWeight.DimHeight + 2 * rate.PackageWeight.DimWidth;

            // See if we have any rules for this feature. If not return the default surcharge.
            if (doc == null) return SpecialServicePrice;

            // Each limit is optional; an absent attribute skips its check. A value equal to the
            // limit passes, and only a larger one throws.
            XmlNode maximumGirthNode = doc.Attributes.GetNamedItem("maxlg");
            if (maximumGirthNode != null)
            {
                if (girth > ToDecimal(maximumGirthNode.Value))
                {
                    throw new CarrierModuleException(string.Format("Length plus girth value exceeds the maximum amount: {0}", maximumGirthNode.Value));
                }
            }

            XmlNode maximumWeightNode = doc.Attributes.GetNamedItem("maxw");
            if (maximumWeightNode != null)
            {
                if (packageWeight > ToDecimal(maximumWeightNode.Value))
                {
                    throw new CarrierModuleException(string.Format("Ship weight value exceeds the maximum amount: {0}", maximumWeightNode.Value));
                }
            }
            
            // Get the rates based on weight.
            rateNodes = doc.SelectNodes("./rate");

            // An empty selection falls through the loop and also ends at the default.
            if (rateNodes == null) return SpecialServicePrice;

            // Now compare the rates.
            foreach (XmlNode rateNode in rateNodes)
            {
                // Every rate row must carry "lower". GetNamedItem returns null for an absent
                // attribute, and reading its Value then throws.
                decimal lower = ToDecimal(rateNode.Attributes.GetNamedItem("lower").Value);

                // Both bounds are inclusive. A weight equal to one row's upper and the next row's
                // lower goes to the earlier row.
                if (packageWeight >= lower)
                {
                    if (rateNode.Attributes.GetNamedItem("upper") == null)
                    {
                        return ToDecimal(rateNode.Attributes.GetNamedItem("amount").Value);
                    }
                    else
                    {
                        decimal upper = ToDecimal(rateNode.Attributes.GetNamedItem("upper").Value);
                        if (packageWeight <= upper)
                        {
                            return ToDecimal(rateNode.Attributes.GetNamedItem("amount").Value);
                        }
                    }
                }
            }

            // We did not find a match so just return the default.
            return SpecialServicePrice;
        }
    }

	//<insurance amount-rate-rules="0.00">
	//  <service type="em" ind="i">
	//    <rate lower="0" upper="50" amount=" " offset=" " unitfactor=" " amountfactor=" " />
	//    <rate lower="0" amount=" " offset=" " unitfactor=" " amountfactor=" " />
	//  </service>
	//  <service type="pm" ind="i">
	//    <rate lower="0" upper="50" amount=" " offset=" " unitfactor=" " amountfactor=" " />
	//    <rate lower="0" amount=" " offset=" " unitfactor=" " amountfactor=" " />
	//  </service>
	//  <service type="em" ind="d">
	//    <rate lower="0" upper="50" amount=" " offset=" " unitfactor=" " amountfactor=" " />
	//    <rate lower="0" amount=" " offset=" " unitfactor=" " amountfactor=" " />
	//  </service>
	//  <service type="pm" pricing="cp">
	//    <rate lower="0" upper="50" amount=" " offset=" " unitfactor=" " amountfactor=" " />
	//    <rate lower="0" amount=" " offset=" " unitfactor=" " amountfactor=" " />
	//  </service>
	//  <service default="true">
	//    <rate lower="0" upper="50" amount=" " offset=" " unitfactor=" " amountfactor=" " />
	//    <rate lower="0" amount=" " offset=" " unitfactor=" " amountfactor=" " />
	//  </service>
	//  <co-occurrence name="">
	//    <rate amount=" " />
	//  </co-occurrence>
	//</insurance>
    internal class InsuranceSurcharge : SpecialServiceRateCalculator
    {
        protected XmlNodeList rateNodes;

        public InsuranceSurcharge(XmlDocument doc) : base(doc, "insurance") {}

        /// <summary>
        /// A matching co-occurrence row returns its flat amount and skips the value-based tiers
        /// entirely.
        /// </summary>
        public override decimal Calculate(Account account, ServiceInfo serviceInfo, WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo specialServiceInfo, PackageRate rate, List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> specialServiceInfoList)
        {
            decimal declaredValue = ToDecimal(specialServiceInfo.Amount);

            if (doc == null) return SpecialServicePrice;

            // Handle occurrences first.
            XmlNodeList occurrenceNodes = doc.SelectNodes("./co-occurrence");
            if(occurrenceNodes != null)
            {
                foreach(XmlNode occurrenceNode in occurrenceNodes)
                {
                    // kz checks whether the named service is in the list. The first co-occurrence
                    // row that matches wins.
                    if(Contains(specialServiceInfoList, occurrenceNode.Attributes.GetNamedItem("name").Value))
                        return ToDecimal(occurrenceNode.SelectSingleNode("./rate").Attributes.GetNamedItem("amount").Value);
                }
            }

            // Go through the services rules.
            var parameters = new PosServiceProperties(serviceInfo.SiteName, serviceInfo.RequestedService);

            // The branch order matters. The ky checks run first, so a request with both ky and bGJ
            // never reaches the plain "em" rows.
            if (parameters.IsInternational && parameters.IsExpressMail)
            {
                rateNodes = doc.SelectNodes("./service[@type='em' and @ind='i']/rate");
            }
            else if (parameters.IsInternational && parameters.IsPriorityMail)
            {
                rateNodes = doc.SelectNodes("./service[@type='pm' and @ind='i']/rate");
            }
            else if (parameters.IsExpressMail)
            {
                // "em" rows without an "ind" attribute count the same as ind='d'.
                rateNodes = doc.SelectNodes("./service[@type='em' and (not(@ind) or @ind='d')]/rate");
            }
            else if (parameters.IsPriorityMail && parameters.IsCommercialPlusService)
            {
                rateNodes = doc.SelectNodes("./service[@type='pm' and @pricing='cp']/rate");
            }
            else
            {
                // Any combination not matched above uses the service marked default="true".
                rateNodes = doc.SelectNodes("./service[@default='true']/rate");
            }

            if (rateNodes == null) return SpecialServicePrice;

            foreach (XmlNode rateNode in rateNodes)
            {
                decimal lower = ToDecimal(rateNode.Attributes.GetNamedItem("lower").Value);

                // The declared value is compared unrounded here. Rounding to the next 100 happens
                // only in CalculateCharge.
                if (declaredValue >= lower)
                {
                    if (rateNode.Attributes.GetNamedItem("upper") == null)
                    {
                        return CalculateCharge(declaredValue, rateNode.Attributes.GetNamedItem("amount").Value, rateNode.Attributes.GetNamedItem("offset").Value, rateNode.Attributes.GetNamedItem("unitfactor").Value, rateNode.Attributes.GetNamedItem("amountfactor").Value);
                    }
                    else
                    {
                        decimal upper = ToDecimal(rateNode.Attributes.GetNamedItem("upper").Value);
                        if (declaredValue <= upper)
                        {
                            return CalculateCharge(declaredValue, rateNode.Attributes.GetNamedItem("amount").Value, rateNode.Attributes.GetNamedItem("offset").Value, rateNode.Attributes.GetNamedItem("unitfactor").Value, rateNode.Attributes.GetNamedItem("amountfactor").Value);
                        }
                    }
                }
            }

            return SpecialServicePrice;
        }

        // The declared value is rounded up to the next 100 before the offset and factors apply.
        protected decimal CalculateCharge(decimal declaredValue, string amount, string offset, string unitfactor, string amountfactor)
        {
            return (CeilDecimalValue(declaredValue) - ToDecimal(offset)) / ToDecimal(unitfactor) * ToDecimal(amountfactor) + ToDecimal(amount);
        } 

        protected decimal CeilDecimalValue(decimal declaredValue)
        {
            // 100 stays 100, 100.01 becomes 200, and 0 stays 0.
            return Decimal.Ceiling(declaredValue / new decimal(100)) * new decimal(100);
        }
    }

	//<insurancerestricteddelivery amount-rate-rules="0.00">
	//  <add-on>
	//    <rate amount=" " />
	//  </add-on>
	//  <service type="em" ind="i">
	//    <rate lower="0" upper="50" amount=" " offset=" " unitfactor=" " amountfactor=" " />
	//    <rate lower="0" amount=" " offset=" " unitfactor=" " amountfactor=" " />
	//  </service>
	//  <service type="pm" ind="i">
	//    <rate lower="0" upper="50" amount=" " offset=" " unitfactor=" " amountfactor=" " />
	//    <rate lower="0" amount=" " offset=" " unitfactor=" " amountfactor=" " />
	//  </service>
	//  <service type="em" ind="d">
	//    <rate lower="0" upper="50" amount=" " offset=" " unitfactor=" " amountfactor=" " />
	//    <rate lower="0" amount=" " offset=" " unitfactor=" " amountfactor=" " />
	//  </service>
	//  <service type="pm" pricing="cp">
	//    <rate lower="0" upper="50" amount=" " offset=" " unitfactor=" " amountfactor=" " />
	//    <rate lower="0" amount=" " offset=" " unitfactor=" " amountfactor=" " />
	//  </service>
	//  <service default="true">
	//    <rate lower="0" upper="50" amount=" " offset=" " unitfactor=" " amountfactor=" " />
	//    <rate lower="0" amount=" " offset=" " unitfactor=" " amountfactor=" " />
	//  </service>
	//  <co-occurrence name="">
	//    <rate amount=" " />
	//  </co-occurrence>
	//</insurancerestricteddelivery>
    internal class InsuranceRestrictedDeliverySurcharge : SpecialServiceRateCalculator
    {
        /// <summary>
        /// Holds the rate rows picked by the latest bIk call and is overwritten on each call.
        /// </summary>
        protected XmlNodeList rateNodes;

        public InsuranceRestrictedDeliverySurcharge(XmlDocument doc) : base(doc, "insurancerestricteddelivery") {}

        /// <summary>
        /// Prices like InsuranceSurcharge, but adds the sum of all add-on amounts to the
        /// co-occurrence or tier result.
        /// </summary>
        public override decimal Calculate(Account account, ServiceInfo serviceInfo, WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo specialServiceInfo, PackageRate rate, List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> specialServiceInfoList)
        {
            decimal declaredValue = ToDecimal(specialServiceInfo.Amount);

            if (doc == null) return SpecialServicePrice;

            // Add-ons.
            decimal value = new decimal();
            // Every add-on row is summed. Each one must have a rate child with "amount".
            XmlNodeList addOnNodes = doc.SelectNodes("./add-on");
            if(addOnNodes != null)
            {
                foreach(XmlNode addOnNode in addOnNodes)
                {
                    var rateNode = addOnNode.SelectSingleNode("./rate");
                    value += ToDecimal(rateNode.Attributes.GetNamedItem("amount").Value);
                }
            }

            // Handle occurrences next.
            XmlNodeList occurrenceNodes = doc.SelectNodes("./co-occurrence");
            if(occurrenceNodes != null)
            {
                foreach(XmlNode occurrenceNode in occurrenceNodes)
                {
                    if(Contains(specialServiceInfoList, occurrenceNode.Attributes.GetNamedItem("name").Value))
                        return ToDecimal(occurrenceNode.SelectSingleNode("./rate").Attributes.GetNamedItem("amount").Value) + value;
                }
            }

            var parameters = new PosServiceProperties(serviceInfo.SiteName, serviceInfo.RequestedService);

            if (parameters.IsInternational && parameters.IsExpressMail)
            {
                rateNodes = doc.SelectNodes("./service[@type='em' and @ind='i']/rate");
            }
            else if (parameters.IsInternational && parameters.IsPriorityMail)
            {
                rateNodes = doc.SelectNodes("./service[@type='pm' and @ind='i']/rate");
            }
            else if (parameters.IsExpressMail)
            {
                rateNodes = doc.SelectNodes("./service[@type='em' and (not(@ind) or @ind='d')]/rate");
            }
            else if (parameters.IsPriorityMail && parameters.IsCommercialPlusService)
            {
                rateNodes = doc.SelectNodes("./service[@type='pm' and @pricing='cp']/rate");
            }
            else
            {
                rateNodes = doc.SelectNodes("./service[@default='true']/rate");
            }

            // The default SpecialServicePrice is returned without the add-on total, here and after a failed match.
            if (rateNodes == null) return SpecialServicePrice;

            foreach (XmlNode rateNode in rateNodes)
            {
                decimal lower = ToDecimal(rateNode.Attributes.GetNamedItem("lower").Value);

                if (declaredValue >= lower)
                {
                    if (rateNode.Attributes.GetNamedItem("upper") == null)
                    {
                        // The add-on total is added to the tier charge.
                        return value + CalculateCharge(declaredValue, rateNode.Attributes.GetNamedItem("amount").Value, rateNode.Attributes.GetNamedItem("offset").Value, rateNode.Attributes.GetNamedItem("unitfactor").Value, rateNode.Attributes.GetNamedItem("amountfactor").Value);
                    }
                    else
                    {
                        decimal upper = ToDecimal(rateNode.Attributes.GetNamedItem("upper").Value);
                        if (declaredValue <= upper)
                        {
                            return value + CalculateCharge(declaredValue, rateNode.Attributes.GetNamedItem("amount").Value, rateNode.Attributes.GetNamedItem("offset").Value, rateNode.Attributes.GetNamedItem("unitfactor").Value, rateNode.Attributes.GetNamedItem("amountfactor").Value);
                        }
                    }
                }
            }

            return SpecialServicePrice;
        }

        // The declared value is rounded up to the next 100 before the offset and factors apply.
        protected decimal CalculateCharge(decimal declaredValue, string amount, string offset, string unitfactor, string amountfactor)
        {
            return (CeilDecimalValue(declaredValue) - ToDecimal(offset)) / ToDecimal(unitfactor) * ToDecimal(amountfactor) + ToDecimal(amount);
        } 

        protected decimal CeilDecimalValue(decimal declaredValue)
        {
            return Decimal.Ceiling(declaredValue / new decimal(100)) * new decimal(100);
        }
    }
}
