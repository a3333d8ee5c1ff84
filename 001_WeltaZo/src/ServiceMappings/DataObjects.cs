using System.Collections.Generic;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using ServiceLookup;
#endif
using ServiceInfo = Fz.CarrierServiceInfo;

namespace ServiceMappings
{
    /// <summary>Class for mapping service names between Shipping API and Stamps.com</summary>
    internal sealed class StampsServiceMapper
    {
        static StampsServiceMapper() { }
        /// <summary>
        /// The private constructor prevents instances, so the mapper is used only through the
        /// static Map method.
        /// </summary>
        private StampsServiceMapper() { }

        /// <summary>Primary map for service names in Stamps.com</summary>
        public static StampsServiceMap Map(ServiceInfo info)
        {
            // Each branch is an exact, case-sensitive ordinal string comparison, so "stppos1" or a
            // code with trailing spaces falls through to the exception. The first match wins, and
            // the codes are distinct, so order does not change the result. A null info throws
            // NullReferenceException here, before any mapping is tried.
            if (info.ServiceCode == "STPPOS1")
                return new StampsServiceMap { ServiceCode = "STPPOS1", ServiceType = "USFC", PackageType = "Package" };
            if (info.ServiceCode == "STPPOS1L")
                return new StampsServiceMap { ServiceCode = "STPPOS1L", ServiceType = "USFC", PackageType = "Letter" };
            if (info.ServiceCode == "STPPOS1LE")
                return new StampsServiceMap { ServiceCode = "STPPOS1LE", ServiceType = "USFC", PackageType = "LargeEnvelopeorFlat" };
            if (info.ServiceCode == "STPPOS1TE")
                return new StampsServiceMap { ServiceCode = "STPPOS1TE", ServiceType = "USFC", PackageType = "ThickEnvelope" };
            // STPPOS2BLAR and the next code both produce USPM with LargeFlatRateBox. A ServiceType
            // and PackageType pair therefore does not identify one ServiceCode, so any reverse
            // lookup from provider values back to a code needs its own tie rule.
            if (info.ServiceCode == "STPPOS2BLAR")
                return new StampsServiceMap { ServiceCode = "STPPOS2BLAR", ServiceType = "USPM", PackageType = "LargeFlatRateBox" };
            if (info.ServiceCode == "STPPOS2BLR")
                return new StampsServiceMap { ServiceCode = "STPPOS2BLR", ServiceType = "USPM", PackageType = "LargeFlatRateBox" };
            if (info.ServiceCode == "STPPOS2BR")
                return new StampsServiceMap { ServiceCode = "STPPOS2BR", ServiceType = "USPM", PackageType = "FlatRateBox" };
            if (info.ServiceCode == "STPPOS2BSR")
                return new StampsServiceMap { ServiceCode = "STPPOS2BSR", ServiceType = "USPM", PackageType = "SmallFlatRateBox" };
            if (info.ServiceCode == "STPPOS2LE")
                return new StampsServiceMap { ServiceCode = "STPPOS2LE", ServiceType = "USPM", PackageType = "LargeEnvelopeorFlat" };
            if (info.ServiceCode == "STPPOS2LF")
                return new StampsServiceMap { ServiceCode = "STPPOS2LF", ServiceType = "USPM", PackageType = "LegalFlatRateEnvelope" };
            if (info.ServiceCode == "STPPOS2LR")
                return new StampsServiceMap { ServiceCode = "STPPOS2LR", ServiceType = "USPM", PackageType = "FlatRateEnvelope" };
            if (info.ServiceCode == "STPPOS2PF")
                return new StampsServiceMap { ServiceCode = "STPPOS2PF", ServiceType = "USPM", PackageType = "FlatRatePaddedEnvelope" };
            if (info.ServiceCode == "STPPOS2R")
                return new StampsServiceMap { ServiceCode = "STPPOS2R", ServiceType = "USPM", PackageType = "Package" };
            if (info.ServiceCode == "STPPOS2RBAR")
                return new StampsServiceMap { ServiceCode = "STPPOS2RBAR", ServiceType = "USPM", PackageType = "RegionalRateBoxA" };
            if (info.ServiceCode == "STPPOS2RBBR")
                return new StampsServiceMap { ServiceCode = "STPPOS2RBBR", ServiceType = "USPM", PackageType = "RegionalRateBoxB" };
            if (info.ServiceCode == "STPPOS2RBCR")
                return new StampsServiceMap { ServiceCode = "STPPOS2RBCR", ServiceType = "USPM", PackageType = "RegionalRateBoxC" };
            if (info.ServiceCode == "STPPOS2TE")
                return new StampsServiceMap { ServiceCode = "STPPOS2TE", ServiceType = "USPM", PackageType = "ThickEnvelope" };
            if (info.ServiceCode == "STPPOSBPM")
                return new StampsServiceMap { ServiceCode = "STPPOSBPM", ServiceType = "USBP", PackageType = "Package" };
            if (info.ServiceCode == "STPPOSBPMF")
                return new StampsServiceMap { ServiceCode = "STPPOSBPMF", ServiceType = "USBP", PackageType = "LargeEnvelopeorFlat" };
            if (info.ServiceCode == "STPPOSCMLE")
                return new StampsServiceMap { ServiceCode = "STPPOSCMLE", ServiceType = "USCM", PackageType = "LargeEnvelopeorFlat" };
            if (info.ServiceCode == "STPPOSEMA")
                return new StampsServiceMap { ServiceCode = "STPPOSEMA", ServiceType = "USXM", PackageType = "Package" };
            if (info.ServiceCode == "STPPOSEMAFR")
                return new StampsServiceMap { ServiceCode = "STPPOSEMAFR", ServiceType = "USXM", PackageType = "FlatRateEnvelope" };
            if (info.ServiceCode == "STPPOSEMB")
                return new StampsServiceMap { ServiceCode = "STPPOSEMB", ServiceType = "USXM", PackageType = "FlatRateBox" };
            if (info.ServiceCode == "STPPOSEMLE")
                return new StampsServiceMap { ServiceCode = "STPPOSEMLE", ServiceType = "USXM", PackageType = "LargeEnvelopeorFlat" };
            if (info.ServiceCode == "STPPOSEMLF")
                return new StampsServiceMap { ServiceCode = "STPPOSEMLF", ServiceType = "USXM", PackageType = "LegalFlatRateEnvelope" };
            if (info.ServiceCode == "STPPOSEMPFR")
                return new StampsServiceMap { ServiceCode = "STPPOSEMPFR", ServiceType = "USXM", PackageType = "FlatRatePaddedEnvelope" };
            if (info.ServiceCode == "STPPOSEMTE")
                return new StampsServiceMap { ServiceCode = "STPPOSEMTE", ServiceType = "USXM", PackageType = "ThickEnvelope" };
            if (info.ServiceCode == "STPPOSI1")
                return new StampsServiceMap { ServiceCode = "STPPOSI1", ServiceType = "USFCI", PackageType = "Package" };
            if (info.ServiceCode == "STPPOSI1LE")
                return new StampsServiceMap { ServiceCode = "STPPOSI1LE", ServiceType = "USFCI", PackageType = "LargeEnvelopeorFlat" };
            if (info.ServiceCode == "STPPOSI1TE")
                return new StampsServiceMap { ServiceCode = "STPPOSI1TE", ServiceType = "USFCI", PackageType = "ThickEnvelope" };
            if (info.ServiceCode == "STPPOSI2")
                return new StampsServiceMap { ServiceCode = "STPPOSI2", ServiceType = "USPMI", PackageType = "Package" };
            if (info.ServiceCode == "STPPOSI2B")
                return new StampsServiceMap { ServiceCode = "STPPOSI2B", ServiceType = "USPMI", PackageType = "FlatRateBox" };
            if (info.ServiceCode == "STPPOSI2BL")
                return new StampsServiceMap { ServiceCode = "STPPOSI2BL", ServiceType = "USPMI", PackageType = "LargeFlatRateBox" };
            if (info.ServiceCode == "STPPOSI2BS")
                return new StampsServiceMap { ServiceCode = "STPPOSI2BS", ServiceType = "USPMI", PackageType = "SmallFlatRateBox" };
            if (info.ServiceCode == "STPPOSI2L")
                return new StampsServiceMap { ServiceCode = "STPPOSI2L", ServiceType = "USPMI", PackageType = "FlatRateEnvelope" };
            if (info.ServiceCode == "STPPOSI2LE")
                return new StampsServiceMap { ServiceCode = "STPPOSI2LE", ServiceType = "USPMI", PackageType = "LargeEnvelopeorFlat" };
            if (info.ServiceCode == "STPPOSI2LF")
                return new StampsServiceMap { ServiceCode = "STPPOSI2LF", ServiceType = "USPMI", PackageType = "LegalFlatRateEnvelope" };
            if (info.ServiceCode == "STPPOSI2PF")
                return new StampsServiceMap { ServiceCode = "STPPOSI2PF", ServiceType = "USPMI", PackageType = "FlatRatePaddedEnvelope" };
            if (info.ServiceCode == "STPPOSI2RBA")
                return new StampsServiceMap { ServiceCode = "STPPOSI2RBA", ServiceType = "USPMI", PackageType = "RegionalRateBoxA" };
            if (info.ServiceCode == "STPPOSI2RBB")
                return new StampsServiceMap { ServiceCode = "STPPOSI2RBB", ServiceType = "USPMI", PackageType = "RegionalRateBoxB" };
            if (info.ServiceCode == "STPPOSI2RBC")
                return new StampsServiceMap { ServiceCode = "STPPOSI2RBC", ServiceType = "USPMI", PackageType = "RegionalRateBoxC" };
            if (info.ServiceCode == "STPPOSI2TE")
                return new StampsServiceMap { ServiceCode = "STPPOSI2TE", ServiceType = "USPMI", PackageType = "ThickEnvelope" };
            if (info.ServiceCode == "STPPOSIEMB")
                return new StampsServiceMap { ServiceCode = "STPPOSIEMB", ServiceType = "USEMI", PackageType = "FlatRateBox" };
            if (info.ServiceCode == "STPPOSIEMLE")
                return new StampsServiceMap { ServiceCode = "STPPOSIEMLE", ServiceType = "USEMI", PackageType = "LargeEnvelopeorFlat" };
            if (info.ServiceCode == "STPPOSIEMLF")
                return new StampsServiceMap { ServiceCode = "STPPOSIEMLF", ServiceType = "USEMI", PackageType = "LegalFlatRateEnvelope" };
            if (info.ServiceCode == "STPPOSIEMPF")
                return new StampsServiceMap { ServiceCode = "STPPOSIEMPF", ServiceType = "USEMI", PackageType = "FlatRatePaddedEnvelope" };
            if (info.ServiceCode == "STPPOSIEMTE")
                return new StampsServiceMap { ServiceCode = "STPPOSIEMTE", ServiceType = "USEMI", PackageType = "ThickEnvelope" };
            if (info.ServiceCode == "STPPOSIGEM")
                return new StampsServiceMap { ServiceCode = "STPPOSIGEM", ServiceType = "USEMI", PackageType = "Package" };
            if (info.ServiceCode == "STPPOSIGEML")
                return new StampsServiceMap { ServiceCode = "STPPOSIGEML", ServiceType = "USEMI", PackageType = "FlatRateEnvelope" };
            if (info.ServiceCode == "STPPOSLM")
                return new StampsServiceMap { ServiceCode = "STPPOSLM", ServiceType = "USLM", PackageType = "Package" };
            if (info.ServiceCode == "STPPOSLMLE")
                return new StampsServiceMap { ServiceCode = "STPPOSLMLE", ServiceType = "USLM", PackageType = "LargeEnvelopeorFlat" };
            if (info.ServiceCode == "STPPOSLMTE")
                return new StampsServiceMap { ServiceCode = "STPPOSLMTE", ServiceType = "USLM", PackageType = "ThickEnvelope" };
            if (info.ServiceCode == "STPPOSMM")
                return new StampsServiceMap { ServiceCode = "STPPOSMM", ServiceType = "USMM", PackageType = "Package" };
            if (info.ServiceCode == "STPPOSMMLE")
                return new StampsServiceMap { ServiceCode = "STPPOSMMLE", ServiceType = "USMM", PackageType = "LargeEnvelopeorFlat" };
            if (info.ServiceCode == "STPPOSMMTE")
                return new StampsServiceMap { ServiceCode = "STPPOSMMTE", ServiceType = "USMM", PackageType = "ThickEnvelope" };
            if (info.ServiceCode == "STPPOSPP")
                return new StampsServiceMap { ServiceCode = "STPPOSPP", ServiceType = "USPP", PackageType = "Package" };
            if (info.ServiceCode == "STPPOSPS")
                return new StampsServiceMap { ServiceCode = "STPPOSPS", ServiceType = "USPS", PackageType = "Package" };
            if (info.ServiceCode == "STPPOSPSTE")
                return new StampsServiceMap { ServiceCode = "STPPOSPSTE", ServiceType = "USPS", PackageType = "ThickEnvelope" };

            // Reached only when no branch above matched, including a null ServiceCode; callers
            // must expect this exception for any code not in the list rather than a null or
            // default map.
            throw new WeltaZo.Integration.Exceptions.CarrierModuleException(
                $"Stamps.com service not found");
        }
    }

    /// <summary>Mappings between Shipping API services and Stamps.com postage addons</summary>
    internal class AddOnMappings : HashSet<AddOnMapping>
    {
        /// <summary>Primary map for addon types</summary>
        public AddOnMappings()
        {
            // Each entry is a new AddOnMapping, and that class does not override Equals or
            // GetHashCode. The set therefore compares by reference: every Add succeeds, and a
            // repeated Name would be stored twice without any error.
            this.Add(new AddOnMapping() { Name = "Hidden Postage", AddOnType = WeltaZo.Carriers.Stp.Proxy.AddOnTypeV18.SCAHP });
            // "Insurance" (SCAINS) and "USPS Insurance" (USAINS) are separate names with different
            // add-on types. Choosing the wrong name changes which insurance add-on is sent.
            this.Add(new AddOnMapping() { Name = "Insurance", AddOnType = WeltaZo.Carriers.Stp.Proxy.AddOnTypeV18.SCAINS });
            this.Add(new AddOnMapping() { Name = "Delivery Confirmation", AddOnType = WeltaZo.Carriers.Stp.Proxy.AddOnTypeV18.USADC });
            // This entry and "No Delivery on Saturdays" both map to USANDW. Looking up by
            // AddOnType can return either name, so only lookups by Name give a single answer.
            this.Add(new AddOnMapping() { Name = "No Weekend/Holiday Delivery", AddOnType = WeltaZo.Carriers.Stp.Proxy.AddOnTypeV18.USANDW });
            this.Add(new AddOnMapping() { Name = "Signature Confirmation", AddOnType = WeltaZo.Carriers.Stp.Proxy.AddOnTypeV18.USASC });
            this.Add(new AddOnMapping() { Name = "Signature Required", AddOnType = WeltaZo.Carriers.Stp.Proxy.AddOnTypeV18.USASR });
            this.Add(new AddOnMapping() { Name = "Electronic Return Receipt", AddOnType = WeltaZo.Carriers.Stp.Proxy.AddOnTypeV18.USARRE });
            this.Add(new AddOnMapping() { Name = "Certified Mail", AddOnType = WeltaZo.Carriers.Stp.Proxy.AddOnTypeV18.USACM });
            this.Add(new AddOnMapping() { Name = "Collect on Delivery", AddOnType = WeltaZo.Carriers.Stp.Proxy.AddOnTypeV18.USACOD });
            this.Add(new AddOnMapping() { Name = "Certificate of Mailing", AddOnType = WeltaZo.Carriers.Stp.Proxy.AddOnTypeV18.USACOM });
            this.Add(new AddOnMapping() { Name = "Sunday/Holiday Guaranteed", AddOnType = WeltaZo.Carriers.Stp.Proxy.AddOnTypeV18.USAESH });
            // The names are full, human-readable strings. A lookup must use exactly this text,
            // including punctuation such as "/" and ":".
            this.Add(new AddOnMapping() { Name = "USPS Insurance", AddOnType = WeltaZo.Carriers.Stp.Proxy.AddOnTypeV18.USAINS });
            this.Add(new AddOnMapping() { Name = "No Delivery on Saturdays", AddOnType = WeltaZo.Carriers.Stp.Proxy.AddOnTypeV18.USANDW });
            this.Add(new AddOnMapping() { Name = "Restricted Delivery", AddOnType = WeltaZo.Carriers.Stp.Proxy.AddOnTypeV18.USARD });
            this.Add(new AddOnMapping() { Name = "Registered Mail", AddOnType = WeltaZo.Carriers.Stp.Proxy.AddOnTypeV18.USAREG });
            this.Add(new AddOnMapping() { Name = "Return Receipt Requested", AddOnType = WeltaZo.Carriers.Stp.Proxy.AddOnTypeV18.USARR });
            this.Add(new AddOnMapping() { Name = "Return Receipt for Merchandise", AddOnType = WeltaZo.Carriers.Stp.Proxy.AddOnTypeV18.USARRM });
            // "Special Handling" and "Special Handling - Fragile" both map to USASH. The provider
            // receives the same add-on type for both names.
            this.Add(new AddOnMapping() { Name = "Special Handling", AddOnType = WeltaZo.Carriers.Stp.Proxy.AddOnTypeV18.USASH });
            this.Add(new AddOnMapping() { Name = "Special Handling - Fragile", AddOnType = WeltaZo.Carriers.Stp.Proxy.AddOnTypeV18.USASH });
            this.Add(new AddOnMapping() { Name = "Notice of non-Delivery", AddOnType = WeltaZo.Carriers.Stp.Proxy.AddOnTypeV18.USANND });
            this.Add(new AddOnMapping() { Name = "10:30 AM Delivery", AddOnType = WeltaZo.Carriers.Stp.Proxy.AddOnTypeV18.USA1030 });
            this.Add(new AddOnMapping() { Name = "Adult Signature Required", AddOnType = WeltaZo.Carriers.Stp.Proxy.AddOnTypeV18.USAASR });
            this.Add(new AddOnMapping() { Name = "Adult Signature Required Restricted Delivery", AddOnType = WeltaZo.Carriers.Stp.Proxy.AddOnTypeV18.USAASRD });
        }
    }

    /// <summary>Class for storing name and respective addon type</summary>
    internal class AddOnMapping
    {
        /// <summary>
        /// Fields back the properties directly. The class has reference identity, which is why the
        /// owning HashSet never treats two entries with the same values as duplicates.
        /// </summary>
        private string name;
        private WeltaZo.Carriers.Stp.Proxy.AddOnTypeV18 addOnType;

        public string Name { get => name; set => name = value; }
        public WeltaZo.Carriers.Stp.Proxy.AddOnTypeV18 AddOnType { get => addOnType; set => addOnType = value; }
    }

    /// <summary>Class for rate comparison table</summary>
    internal class RateComparison
    {
        /// <summary>
        /// Typed against the provider's generated proxy rate, so a change in the proxy version
        /// changes this property's type.
        /// </summary>
        private WeltaZo.Carriers.Stp.Proxy.RateV42 stampsRate;
        private WeltaZo.Integration.DataObjects.Rating.PackageRate packageRate;

        public WeltaZo.Carriers.Stp.Proxy.RateV42 StampsRate { get => stampsRate; set => stampsRate = value; }
        public WeltaZo.Integration.DataObjects.Rating.PackageRate PackageRate { get => packageRate; set => packageRate = value; }
    }
}
