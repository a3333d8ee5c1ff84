namespace aDE
{
    using WeltaZo.Carriers.Upg.FreightRate;
    using System.Linq;

    /// <summary>
    /// Fills the payment section of a freight rate request: who pays and under which billing
    /// option, taken from the "Billing Options" accessorial.
    /// </summary>
    internal class aER : aEG
    {
        private readonly WeltaZo.Core.Shipment shipment;
        private readonly at.aR accessorials;
        private readonly WeltaZo.Integration.DataObjects.Management.UpgAccountProperties accountProperties;

        public aER(WeltaZo.Core.Shipment shipment, at.aR accessorials, WeltaZo.Integration.DataObjects.Management.UpgAccountProperties accountProperties)
        {
            this.shipment = shipment;
            this.accessorials = accessorials;
            this.accountProperties = accountProperties;
        }

        /// <summary>
        /// PaymentInformation is always replaced, so anything set on it before this builder runs is
        /// lost.
        /// </summary>
        public void hp(WeltaZo.Carriers.Upg.FreightRate.FreightRateRequest request)
        {
            request.PaymentInformation = new PaymentInformationType();
            // A "Billing Options" accessorial whose value is neither "T" nor "C" leaves
            // PaymentInformation empty, with no billing option and no payer; only a missing
            // accessorial falls back to shipper billing.
            if (this.accessorials.aS("Billing Options"))
            {
                at.au accessorial = this.accessorials.aU("Billing Options");
                // The comparison ignores case, so "t" and "T" both select third-party billing
                // (code 30), and "c" and "C" both select code 40.
                if (string.Compare(accessorial.aM, "T", true) == 0)
                {
                    request.PaymentInformation.ShipmentBillingOption = new RateCodeDescriptionType { Code = "30" };
                    // The accessorial's aG value is used as the payer's shipper number, replacing
                    // the account's own number.
                    request.PaymentInformation.Payer = this.CreateThirdPartyPayer(accessorial.aG);
                }
                if (string.Compare(accessorial.aM, "C", true) == 0)
                {
                    request.PaymentInformation.ShipmentBillingOption = new RateCodeDescriptionType { Code = "40" };
                    request.PaymentInformation.Payer = this.CreateThirdPartyPayer(accessorial.aG);
                }
            }
            else
            {
                request.PaymentInformation.ShipmentBillingOption = new RateCodeDescriptionType { Code = "10" };
                request.PaymentInformation.Payer = this.CreateShipperPayer();
            }
        }

        /// <summary>
        /// Uses the shipment's first ShipperBilling reference address as the payer. Without one,
        /// the payer falls back to the site address, but the billing option already set stays in
        /// place.
        /// </summary>
        private PayerType CreateThirdPartyPayer(string thirdPartyShipperNumber)
        {
            WeltaZo.Integration.DataObjects.Shipping.Address address = this.shipment.ShipmentInfo.ReferenceAddresses.FirstOrDefault<WeltaZo.Integration.DataObjects.Shipping.Address>(x => x.AddressType == WeltaZo.Integration.DataObjects.Shipping.AddressType.ShipperBilling);
            if (address != null)
            {
                // Empty address lines are dropped, so a payer with only line 1 and line 3 sends
                // two lines, not three.
                return new PayerType
                {
                    Address = new AddressType
                    {
                        AddressLine = (from x in new string[] { address.AddressLine1, address.AddressLine2, address.AddressLine3 }
                            where !string.IsNullOrEmpty(x)
                            select x).ToArray<string>(),
                        City = address.City,
                        StateProvinceCode = address.State,
                        PostalCode = address.PostalCode,
                        CountryCode = new at.jU(address.CountryName).jA
                    },
                    AttentionName = address.ContactName,
                    ShipperNumber = thirdPartyShipperNumber,
                    Name = address.CompanyName
                };
            }
            return this.CreateShipperPayer();
        }

        /// <summary>
        /// Builds the payer from the site address looked up by the shipment's site name, with the
        /// shipper number from the account properties.
        /// </summary>
        private PayerType CreateShipperPayer()
        {
            at.lu siteInfo = at.dD.dK.eA(this.shipment.SiteName);
            return new PayerType
            {
                Address = new AddressType
                {
                    AddressLine = (from x in new string[] { siteInfo.lA.AddressLine1, siteInfo.lA.AddressLine2, siteInfo.lA.AddressLine3 }
                        where !string.IsNullOrEmpty(x)
                        select x).ToArray<string>(),
                    City = siteInfo.lA.City,
                    StateProvinceCode = siteInfo.lA.State,
                    PostalCode = siteInfo.lA.PostalCode,
                    CountryCode = new at.jU(siteInfo.lA.CountryName).jA
                },
                AttentionName = siteInfo.lA.ContactName,
                ShipperNumber = this.accountProperties.ShipperNumber,
                Name = siteInfo.lA.CompanyName
            };
        }
    }
}
