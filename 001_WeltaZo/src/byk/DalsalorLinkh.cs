using System;
using System.Xml;
using System.Web;
using System.Collections.Generic;
using WeltaZo.Integration.DataObjects.Rating;
using MM = WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.Logging;
#endif
using SpecialServiceInfo = WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo;

namespace byk
{
    /// <summary>
    /// Chooses and runs the calculator for one named extra service against the rate table in force
    /// on the ship date. Services that are not in the map are left unpriced.
    /// </summary>
    internal class SpecialRateCalculator
    {
        protected readonly ServiceInfo serviceInfo;
        protected readonly SpecialServiceInfo specialServiceInfo;
        protected readonly List<SpecialServiceInfo> specialServiceList;
        protected readonly PackageRate rate;
        protected readonly MM.Account account;
        protected readonly bool isCalculable = false;

        /// <summary>
        /// Service names are matched without regard to case, so "Insurance" and "insurance" select
        /// the same calculator.
        /// </summary>
        protected Dictionary<string, Type> extensions = new Dictionary<string, Type>(10, StringComparer.InvariantCultureIgnoreCase);
        protected readonly XmlDocument doc = new XmlDocument();
        
        public SpecialRateCalculator(ServiceInfo serviceInfo, SpecialServiceInfo specialServiceInfo, PackageRate rate, List<SpecialServiceInfo> specialServiceInfoList)
        {
            this.serviceInfo = serviceInfo;
            this.specialServiceInfo = specialServiceInfo;
            this.rate = rate;
            specialServiceList = specialServiceInfoList;

            // The account is looked up only when an account identifier is given; otherwise it
            // stays null, and the calculators that take it must allow for null.
            if ((serviceInfo.AccountIdentifier != null))
            { account = at.dD.dK.eA(serviceInfo.SiteName).GetAccount(serviceInfo.RequestedService, serviceInfo.AccountIdentifier); }

            doc = PosRateDataSource.GetPosRateExtensions(rate.ShipDate);
            // When no rate document exists for the ship date, the map stays empty and no service
            // can be priced.
            if (doc != null)
            {
                extensions.Add("special handling", typeof(SpecialHandlingCalculator));
                extensions.Add("special handling - fragile", typeof(SpecialHandlingCalculator));
                extensions.Add("oversize", typeof(OversizeCalculator));
                extensions.Add("signature confirmation", typeof(SignatureConfirmationCalculator));
                extensions.Add("registered mail", typeof(RegisteredMailCalculator));
                // Two names map to the same calculator, so either spelling is priced with the
                // registered-mail rules.
                extensions.Add("registered", typeof(RegisteredMailCalculator));
                extensions.Add("registered mail restricted delivery", typeof(RegisteredMailRestrictedCalculator));
                extensions.Add("delivery confirmation", typeof(DeliveryConfirmationCalculator));
                extensions.Add("collect on delivery", typeof(CollectOnDeliveryCalculator));
                extensions.Add("collect on delivery restricted delivery", typeof(CollectOnDeliveryRestrictedDeliveryCalculator));
                extensions.Add("parcel airlift", typeof(ParcelAirliftSurcharge));
                extensions.Add("insurance", typeof(InsuranceSurcharge));
                extensions.Add("insurance restricted delivery", typeof(InsuranceRestrictedDeliverySurcharge));
            }
            // This decision is made once in the constructor and does not change for the life of
            // the object.
            isCalculable = extensions.ContainsKey(this.specialServiceInfo.SpecialServiceName);
        }

        public bool CalculateRate
        {
            get { return isCalculable; }
        }

        /// <summary>
        /// The result is changed only when a price is found. If the calculator returns the
        /// sentinel, the result is left exactly as it was.
        /// </summary>
        public void ApplyRate(WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge result)
        {
            if (!this.CalculateRate)
            { return; }

            decimal value = this.CreateCalculator(this.extensions[this.specialServiceInfo.SpecialServiceName]).Calculate(this.account, this.serviceInfo, this.specialServiceInfo, this.rate, this.specialServiceList);
            if (value == SpecialServiceRateCalculator.SpecialServicePrice)
            { return; }

            // The service price replaces both the rate and the total charge, rather than being
            // added to them.
            result.PublicCharge = value;
            result.NegotiatedCharge = value;
        }

        /// <summary>
        /// Each calculator type must have a public constructor that takes an XmlDocument, or
        /// Activator throws before the type check below runs.
        /// </summary>
        protected virtual SpecialServiceRateCalculator CreateCalculator(Type t)
        {            
            SpecialServiceRateCalculator calculator = Activator.CreateInstance(t, new object[] { this.doc }) as SpecialServiceRateCalculator;
            if (calculator == null)
            { throw new InvalidOperationException(String.Format("{0} is not an ExtensionRateCalculator", t.Name)); }

            return calculator;
        }
    }

    /// <summary>
    /// Base class for the service calculators. The constructor narrows the rate document down to
    /// the first element with the service's tag.
    /// </summary>
    internal abstract class SpecialServiceRateCalculator
    {
        protected readonly XmlNode doc;

        /// <summary>
        /// A value of -1 means "no price found". Callers compare against it to keep the existing
        /// charge.
        /// </summary>
        public static decimal SpecialServicePrice = -1m;

        /// <summary>
        /// Null becomes 0. Other values are rounded to two places, so "2.345" becomes 2.34 because
        /// Math.Round rounds halves to the nearest even digit.
        /// </summary>
        public static decimal ToDecimal(object value)
        {
            if (value == null)
            { return 0m; }

            return Math.Round(Convert.ToDecimal(value), 2);
        }

        /// <summary>
        /// When no element has this tag, doc stays null. Some subclasses check for this and others
        /// do not.
        /// </summary>
        public SpecialServiceRateCalculator(XmlDocument doc, string nodeName)
        {
            XmlNodeList nodes = doc.GetElementsByTagName(nodeName);
            if ((nodes != null) && (nodes.Count > 0))
            { this.doc = nodes[0]; }
        }
        public abstract decimal Calculate(MM.Account account, ServiceInfo serviceInfo, SpecialServiceInfo specialServiceInfo, PackageRate rate, List<SpecialServiceInfo> specialServiceInfoList);

        /// <summary>
        /// Computes (amount × unitfactor − offset) × amountfactor. For example, amount 10,
        /// unitfactor 2, offset 1 and amountfactor 1 give 19.
        /// </summary>
        protected virtual decimal ComputeRate(string amount, string offset, string unitfactor, string amountfactor)
        {
            return ((decimal)Math.Round(byk.SpecialServiceRateCalculator.ToDecimal(amount), 2) * byk.SpecialServiceRateCalculator.ToDecimal(unitfactor) - byk.SpecialServiceRateCalculator.ToDecimal(offset)) * byk.SpecialServiceRateCalculator.ToDecimal(amountfactor);
        }

        /// <summary>
        /// Returns false unless the account has POS properties and ElectronicDCR is set to true.
        /// </summary>
        protected static bool IsElectronic(MM.Account account)
        {
            if (account == null)
            { return false; }

            MM.PosAccountProperties posAccountProperties = account.AccountProperties.Item as MM.PosAccountProperties;
            if (posAccountProperties != null)
            { return (posAccountProperties.ElectronicDCR ?? false); }

            return false;
        }

        protected static string GetServiceCode (ServiceInfo info)
        {
            PosServiceProperties map = new PosServiceProperties(info.SiteName, info.RequestedService);
            return map.Abbreviation;
        }

        protected static bool IsInternational (ServiceInfo info)
        {
            PosServiceProperties map = new PosServiceProperties(info.SiteName, info.RequestedService);
            return map.IsInternational;
        }

        /// <summary>
        /// Name comparison ignores case, matching the way service names are looked up in the map.
        /// </summary>
        protected static bool Contains(List<SpecialServiceInfo> items, string name)
        {
            return items.Exists((SpecialServiceInfo item) =>
            {
                return String.Compare(item.SpecialServiceName, name, true) == 0;
            });
        }

        /// <summary>
        /// When several items share a name, the first one in list order is returned; null means
        /// there is no match.
        /// </summary>
        protected static SpecialServiceInfo FindItem(List<SpecialServiceInfo> items, string name)
        {   // Get return first item
            List<SpecialServiceInfo> temporaryList = items.FindAll((SpecialServiceInfo item) =>
            {
                return String.Compare(item.SpecialServiceName, name, true) == 0;
            });

            if (temporaryList.Count == 0)
            { return null; }

            return temporaryList[0];
        }
    }

    /// <summary>
    /// Prices special handling by ship weight, using the first rate band whose bounds contain the
    /// weight.
    /// </summary>
    internal class SpecialHandlingCalculator : SpecialServiceRateCalculator
    {
        protected XmlNodeList xmlNodes;

        public SpecialHandlingCalculator(XmlDocument doc) : base(doc, "specialhandling")
        {}

        public override decimal Calculate(MM.Account account, ServiceInfo serviceInfo, SpecialServiceInfo specialServiceInfo, 
            PackageRate rate, List<SpecialServiceInfo> specialServiceInfoList)
        {
            if (doc == null)
                return SpecialServiceRateCalculator.SpecialServicePrice;

            xmlNodes = doc.SelectNodes("./rate");
            if (xmlNodes == null)
                return SpecialServiceRateCalculator.SpecialServicePrice;

            // Weight is checked only after the rate document is found, so a missing table gives
            // the sentinel instead of this exception.
            if (rate.PackageWeight == null)
            { throw new CarrierModuleException("Package Ship Weight required for SpecialHandling"); }

            decimal value = rate.PackageWeight.ShipWeight;
            // Bands are checked in document order and both bounds are inclusive, so where bands
            // overlap the earlier one wins. A band with no upper bound matches every weight at or
            // above its lower bound.
            foreach(XmlNode node in xmlNodes)
            {
                decimal lowerValue = SpecialServiceRateCalculator.ToDecimal(node.Attributes.GetNamedItem("lower").Value);
                if (value >= lowerValue)
                {
                    if (node.Attributes.GetNamedItem("upper") == null)
                        return SpecialServiceRateCalculator.ToDecimal(node.Attributes.GetNamedItem("amount").Value);

                    decimal upperValue = SpecialServiceRateCalculator.ToDecimal(node.Attributes.GetNamedItem("upper").Value);
                    if (value <= upperValue)
                        return SpecialServiceRateCalculator.ToDecimal(node.Attributes.GetNamedItem("amount").Value);
                }
            }

            return SpecialServiceRateCalculator.SpecialServicePrice;
        }
    }

    internal class OversizeCalculator : SpecialServiceRateCalculator
    {
        public OversizeCalculator(XmlDocument doc): base(doc, "oversize")
        {}

        public override decimal Calculate(MM.Account account, ServiceInfo serviceInfo, SpecialServiceInfo specialServiceInfo, 
            PackageRate rate, List<SpecialServiceInfo> specialServiceInfoList)
        {
            if (rate.Zone == null)
            { throw new CarrierModuleException("Zone is required for Oversize"); }

            // The service type is fixed, so only the "ps" entries in the table are ever searched.
            string type = "ps";
            int zone = rate.Zone.ZoneNumber;

            // No null check is made on doc here, so a table without an oversize element fails at
            // this line.
            XmlNode node = doc.SelectSingleNode(String.Format("./service[@type='{0}']/zone[@number='{1}']/rate", type, zone));
            if (node != null)
                return SpecialServiceRateCalculator.ToDecimal(node.Attributes.GetNamedItem("amount").Value);

            return SpecialServiceRateCalculator.SpecialServicePrice;
        }
    }

    internal class SignatureConfirmationCalculator : SpecialServiceRateCalculator
    {
        public SignatureConfirmationCalculator(XmlDocument doc) : base(doc, "signatureconfirmation")
        {}

        public override decimal Calculate(MM.Account account, ServiceInfo serviceInfo, SpecialServiceInfo specialServiceInfo, 
            PackageRate rate, List<SpecialServiceInfo> specialServiceInfoList)
        {
            // Signature confirmation always looks up the electronic rates, whatever the account's
            // setting.
            bool isElectronic = true;

            string service = GetServiceCode(serviceInfo).ToLower();
            // The lowercased service code must match the table's type attribute exactly, since
            // XPath comparison is case-sensitive.
            XmlNode node = doc.SelectSingleNode(String.Format("./service[@type='{0}' and @electronic='{1}']/rate", service, isElectronic.ToString().ToLower()));
            if (node != null)
                return SpecialServiceRateCalculator.ToDecimal(node.Attributes.GetNamedItem("amount").Value);

            // Default return
            return SpecialServiceRateCalculator.ToDecimal(doc.SelectSingleNode(String.Format("./service[@default='true' and @electronic='{0}']/rate/@amount", isElectronic.ToString().ToLower())).Value);
        }
    }

    internal class RegisteredMailCalculator : SpecialServiceRateCalculator
    {
        protected XmlNodeList xmlNodes;

        public RegisteredMailCalculator(XmlDocument doc) : base(doc, "registeredmail")
        {}

        public override decimal Calculate(MM.Account account, ServiceInfo serviceInfo, SpecialServiceInfo specialServiceInfo, 
            PackageRate rate, List<SpecialServiceInfo> specialServiceInfoList)
        {
            if (doc == null)
                return SpecialServiceRateCalculator.SpecialServicePrice;

            xmlNodes = doc.SelectNodes("./rate");
            if (xmlNodes == null)
                return SpecialServiceRateCalculator.SpecialServicePrice;

            // A missing declared amount counts as 0, so it falls in the lowest band.
            decimal declaredValue = SpecialServiceRateCalculator.ToDecimal(specialServiceInfo.Amount);
            
            XmlNode maxDeclaredValue = doc.Attributes.GetNamedItem("maxdeclaredvalue");
            // The declared value must not exceed the table's maxdeclaredvalue; when that attribute
            // is absent, there is no limit.
            if (maxDeclaredValue != null && declaredValue > SpecialServiceRateCalculator.ToDecimal(maxDeclaredValue.Value))
            { 
                throw new CarrierModuleException(String.Format("Declared value exceeds the maximum amount: {0}", maxDeclaredValue.Value));
            }

            foreach(XmlNode node in xmlNodes)
            {
                decimal lowerValue = SpecialServiceRateCalculator.ToDecimal(node.Attributes.GetNamedItem("lower").Value);
                if (declaredValue >= lowerValue)
                {
                    if (node.Attributes.GetNamedItem("upper") == null)
                        return this.ComputeRate(node.Attributes.GetNamedItem("amount").Value, node.Attributes.GetNamedItem("offset").Value, node.Attributes.GetNamedItem("unitfactor").Value, node.Attributes.GetNamedItem("amountfactor").Value);

                    decimal upperValue = SpecialServiceRateCalculator.ToDecimal(node.Attributes.GetNamedItem("upper").Value);
                    if (declaredValue <= upperValue)
                        return this.ComputeRate(node.Attributes.GetNamedItem("amount").Value, node.Attributes.GetNamedItem("offset").Value, node.Attributes.GetNamedItem("unitfactor").Value, node.Attributes.GetNamedItem("amountfactor").Value);
                }
            }

            return SpecialServiceRateCalculator.SpecialServicePrice;
        }
    }

    internal class RegisteredMailRestrictedCalculator : SpecialServiceRateCalculator
    {
        protected XmlNodeList xmlNodes;

        public RegisteredMailRestrictedCalculator(XmlDocument doc) : base(doc, "registeredmailrestricteddelivery")
        {}

        public override decimal Calculate(MM.Account account, ServiceInfo serviceInfo, SpecialServiceInfo specialServiceInfo, 
            PackageRate rate, List<SpecialServiceInfo> specialServiceInfoList)
        {
            if (doc == null)
            { return SpecialServiceRateCalculator.SpecialServicePrice; }

            xmlNodes = doc.SelectNodes("./rate");
            if (xmlNodes == null)
            { return SpecialServiceRateCalculator.SpecialServicePrice; }

            // Add Add-ON 
            decimal addOnValue = 0;
            // Every add-on's rate is added to the band price no matter which band matches, so two
            // add-ons of 2 and 3 add 5.
            XmlNodeList addon = doc.SelectNodes("./add-on");
            if (addon != null)
            {
                foreach (XmlNode node in addon)
                {
                    XmlNode rate1 = node.SelectSingleNode("./rate");
                    addOnValue += SpecialServiceRateCalculator.ToDecimal(rate1.Attributes.GetNamedItem("amount").Value);
                }
            }

            decimal declaredValue = SpecialServiceRateCalculator.ToDecimal(specialServiceInfo.Amount);

            XmlNode maxDeclaredValue = doc.Attributes.GetNamedItem("maxdeclaredvalue");
            if (maxDeclaredValue != null && declaredValue > SpecialServiceRateCalculator.ToDecimal(maxDeclaredValue.Value))
            {
                throw new CarrierModuleException(String.Format("Declared value exceeds the maximum amount: {0}", maxDeclaredValue.Value));
            }

            foreach (XmlNode node in xmlNodes)
            {
                decimal lowerValue = SpecialServiceRateCalculator.ToDecimal(node.Attributes.GetNamedItem("lower").Value);
                if (declaredValue >= lowerValue)
                {
                    if (node.Attributes.GetNamedItem("upper") == null)
                        return (addOnValue + this.ComputeRate(node.Attributes.GetNamedItem("amount").Value, node.Attributes.GetNamedItem("offset").Value, node.Attributes.GetNamedItem("unitfactor").Value, node.Attributes.GetNamedItem("amountfactor").Value));

                    decimal upperValue = SpecialServiceRateCalculator.ToDecimal(node.Attributes.GetNamedItem("upper").Value);
                    if (declaredValue <= upperValue)
                        return (addOnValue + this.ComputeRate(node.Attributes.GetNamedItem("amount").Value, node.Attributes.GetNamedItem("offset").Value, node.Attributes.GetNamedItem("unitfactor").Value, node.Attributes.GetNamedItem("amountfactor").Value));
                }
            }

            return SpecialServiceRateCalculator.SpecialServicePrice;
        }
    }

    internal class DeliveryConfirmationCalculator : SpecialServiceRateCalculator
    {
        public DeliveryConfirmationCalculator(XmlDocument doc) : base(doc, "deliveryconfirmation")
        {}

        public override decimal Calculate(MM.Account account, ServiceInfo serviceInfo, SpecialServiceInfo specialServiceInfo, 
            PackageRate rate, List<SpecialServiceInfo> specialServiceInfoList)
        {
            // Unlike signature confirmation, the electronic flag here comes from the account, and
            // a null account means non-electronic.
            bool isElectronic = IsElectronic(account);
            string service = GetServiceCode(serviceInfo).ToLower();

            XmlNode node = doc.SelectSingleNode(String.Format("./service[@type='{0}' and @electronic='{1}']/rate", service, isElectronic.ToString().ToLower()));
            if (node != null)
                return SpecialServiceRateCalculator.ToDecimal(node.Attributes.GetNamedItem("amount").Value);

            // Default return
            return SpecialServiceRateCalculator.ToDecimal(doc.SelectSingleNode(String.Format("./service[@default='true' and @electronic='{0}']/rate/@amount", isElectronic.ToString().ToLower())).Value);
        }
    }

    internal class CollectOnDeliveryCalculator : SpecialServiceRateCalculator
    {
        protected XmlNodeList xmlNodes;

        public CollectOnDeliveryCalculator(XmlDocument doc) : base(doc, "collectondelivery")
        {}

        public override decimal Calculate(MM.Account account, ServiceInfo serviceInfo, SpecialServiceInfo specialServiceInfo, 
            PackageRate rate, List<SpecialServiceInfo> specialServiceInfoList)
        {
            if (doc == null)
                return SpecialServiceRateCalculator.SpecialServicePrice;

            decimal declaredValue = SpecialServiceRateCalculator.ToDecimal(specialServiceInfo.Amount);
            // Check the required item.
            if (SpecialServiceRateCalculator.Contains(specialServiceInfoList, "Collect on delivery"))
            {
                SpecialServiceInfo cod = SpecialServiceRateCalculator.FindItem(specialServiceInfoList, "Collect on delivery");
                if (cod == null)
                    throw new CarrierModuleException("Unable to find Collect On Delivery information");

                if (SpecialServiceRateCalculator.ToDecimal(cod.Amount) > declaredValue)
                { declaredValue = SpecialServiceRateCalculator.ToDecimal(cod.Amount); }
            }

            // The COD tables use maxamt for their limit, not the maxdeclaredvalue used by
            // registered mail.
            XmlNode maxDeclaredValue = doc.Attributes.GetNamedItem("maxamt");
            if (maxDeclaredValue != null && declaredValue > SpecialServiceRateCalculator.ToDecimal(maxDeclaredValue.Value))
            {
                throw new CarrierModuleException(String.Format("Declared value exceeds the maximum amount: {0}", maxDeclaredValue.Value));
            }

            // When any other requested service is named in a co-occurrence entry, that entry's
            // flat rate is returned at once and the value bands are skipped. The first match in
            // document order wins.
            XmlNodeList xmlCoOccurrence = doc.SelectNodes("./co-occurrence");
            if (xmlCoOccurrence != null)
            {
                foreach (XmlNode node in xmlCoOccurrence)
                {
                    if (SpecialServiceRateCalculator.Contains(specialServiceInfoList, node.Attributes.GetNamedItem("name").Value))
                    {
                        return SpecialServiceRateCalculator.ToDecimal(node.SelectSingleNode("./rate").Attributes.GetNamedItem("amount").Value);
                    }
                }
            }

            xmlNodes = doc.SelectNodes("./rate");
            if (xmlNodes == null)
                return SpecialServiceRateCalculator.SpecialServicePrice;

            foreach(XmlNode node in xmlNodes)
            {
                decimal lowerValue = SpecialServiceRateCalculator.ToDecimal(node.Attributes.GetNamedItem("lower").Value);
                if (declaredValue >= lowerValue)
                {
                    if (node.Attributes.GetNamedItem("upper") == null)
                        return SpecialServiceRateCalculator.ToDecimal(node.Attributes.GetNamedItem("amount").Value);

                    decimal upperValue = SpecialServiceRateCalculator.ToDecimal(node.Attributes.GetNamedItem("upper").Value);
                    if (declaredValue <= upperValue)
                        return SpecialServiceRateCalculator.ToDecimal(node.Attributes.GetNamedItem("amount").Value);
                }
            }

            return SpecialServiceRateCalculator.SpecialServicePrice;
        }
    }

    internal class CollectOnDeliveryRestrictedDeliveryCalculator : SpecialServiceRateCalculator
    {
        protected XmlNodeList xmlNodes;

        public CollectOnDeliveryRestrictedDeliveryCalculator(XmlDocument doc) : base(doc, "collectondeliveryrestricteddelivery")
        {}

        public override decimal Calculate(MM.Account account, ServiceInfo serviceInfo, SpecialServiceInfo specialServiceInfo, 
            PackageRate rate, List<SpecialServiceInfo> specialServiceInfoList)
        {
            if (doc == null)
            { return SpecialServiceRateCalculator.SpecialServicePrice; }

            decimal declaredValue = SpecialServiceRateCalculator.ToDecimal(specialServiceInfo.Amount);

            // Check if COD value is more than DeliveryRestricted value
            if (SpecialServiceRateCalculator.Contains(specialServiceInfoList, "Collect on Delivery Restricted Delivery"))
            {
                SpecialServiceInfo cod = SpecialServiceRateCalculator.FindItem(specialServiceInfoList, "Collect on Delivery Restricted Delivery");
                if (cod == null)
                    throw new CarrierModuleException("Unable to find Collect on Delivery Restricted Delivery information");

                if (SpecialServiceRateCalculator.ToDecimal(cod.Amount) > declaredValue)
                { declaredValue = SpecialServiceRateCalculator.ToDecimal(cod.Amount); }
            }

            XmlNode maxDeclaredValue = doc.Attributes.GetNamedItem("maxamt");
            if (maxDeclaredValue != null && declaredValue > SpecialServiceRateCalculator.ToDecimal(maxDeclaredValue.Value))
            {
                throw new CarrierModuleException(String.Format("Declared value exceeds the maximum amount: {0}", maxDeclaredValue.Value));
            }

            // Add Add-ON 
            decimal addOnValue = 0;
            XmlNodeList addon = doc.SelectNodes("./add-on");
            if (addon != null)
            {
                foreach (XmlNode node in addon)
                {
                    XmlNode rate1 = node.SelectSingleNode("./rate");
                    addOnValue += SpecialServiceRateCalculator.ToDecimal(rate1.Attributes.GetNamedItem("amount").Value);
                }
            }

            // Check Co-Occurrence names
            XmlNodeList xmlCoOccurrence = doc.SelectNodes("./co-occurrence");
            if (xmlCoOccurrence != null)
            {
                foreach (XmlNode node in xmlCoOccurrence)
                {
                    if (SpecialServiceRateCalculator.Contains(specialServiceInfoList, node.Attributes.GetNamedItem("name").Value))
                    {
                        // The co-occurrence rate plus add-ons; for example, a rate of 5 with
                        // add-ons totalling 3 gives 8.
                        return SpecialServiceRateCalculator.ToDecimal(node.SelectSingleNode("./rate").Attributes.GetNamedItem("amount").Value) + addOnValue;
                    }
                }
            }

            // Add-On + Rate = total
            xmlNodes = doc.SelectNodes("./rate");
            if (xmlNodes == null)
            { return SpecialServiceRateCalculator.SpecialServicePrice; }

            foreach(XmlNode node in xmlNodes)
            {
                decimal lowerValue = SpecialServiceRateCalculator.ToDecimal(node.Attributes.GetNamedItem("lower").Value);
                if (declaredValue >= lowerValue)
                {
                    if (node.Attributes.GetNamedItem("upper") == null)
                        return SpecialServiceRateCalculator.ToDecimal(node.Attributes.GetNamedItem("amount").Value) + addOnValue;

                    decimal upperValue = SpecialServiceRateCalculator.ToDecimal(node.Attributes.GetNamedItem("upper").Value);
                    if (declaredValue <= upperValue)
                        return SpecialServiceRateCalculator.ToDecimal(node.Attributes.GetNamedItem("amount").Value) + addOnValue;
                }
            }

            return SpecialServiceRateCalculator.SpecialServicePrice;
        }
    }
}
