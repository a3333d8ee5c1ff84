/*
 * Fills in the payment section of a freight rate request, choosing who pays from the shipment's
 * "Billing Options" accessorial. Customize picks a billing option code and a payer. Options "T"
 * and "C" build the payer from the shipment's ShipperBilling reference address, using the
 * accessorial's second value as the shipper number. With no such address, or with no billing
 * option at all, the payer is built from the site's own address and the account's shipper number.
 */
namespace aDE
{
    using WeltaZo.Carriers.Upg.FreightRate;
    using System.Linq;

    internal class aER : WeltaZo.Carriers.Upg.Customization.IFreightRateRequestCustomizer
    {
        private readonly WeltaZo.Core.Shipment shipment;
        private readonly App.Shipping.Support.ShipmentReferenceLookup accessorials;
        private readonly WeltaZo.Integration.DataObjects.Management.UpgAccountProperties accountProperties;

        public aER(WeltaZo.Core.Shipment shipment, App.Shipping.Support.ShipmentReferenceLookup accessorials, WeltaZo.Integration.DataObjects.Management.UpgAccountProperties accountProperties)
        {
            this.shipment = shipment;
            this.accessorials = accessorials;
            this.accountProperties = accountProperties;
        }

        public void Customize(WeltaZo.Carriers.Upg.FreightRate.FreightRateRequest request)
        {
            // PaymentInformation is replaced on every call, so any payment data already on the
            // request is discarded.
            request.PaymentInformation = new PaymentInformationType();
            if (this.accessorials.ContainsName("Billing Options"))
            {
                App.Shipping.Support.ReferenceValue accessorial = this.accessorials.FindByName("Billing Options");
                // Option values compare case-insensitively, so "t" matches "T". If the accessorial
                // holds any value other than T or C, the request keeps an empty PaymentInformation
                // with no billing option or payer.
                if (string.Compare(accessorial.OptionValue, "T", true) == 0)
                {
                    request.PaymentInformation.ShipmentBillingOption = new RateCodeDescriptionType { Code = "30" };
                    // SecondValue carries the third-party shipper number into the payer.
                    request.PaymentInformation.Payer = this.CreateThirdPartyPayer(accessorial.SecondValue);
                }
                if (string.Compare(accessorial.OptionValue, "C", true) == 0)
                {
                    request.PaymentInformation.ShipmentBillingOption = new RateCodeDescriptionType { Code = "40" };
                    request.PaymentInformation.Payer = this.CreateThirdPartyPayer(accessorial.SecondValue);
                }
            }
            else
            {
                // Without a Billing Options accessorial the site's own account is billed with code
                // "10".
                request.PaymentInformation.ShipmentBillingOption = new RateCodeDescriptionType { Code = "10" };
                request.PaymentInformation.Payer = this.CreateShipperPayer();
            }
        }

        private PayerType CreateThirdPartyPayer(string thirdPartyShipperNumber)
        {
            // Only the first reference address typed ShipperBilling is used; any later ones are
            // ignored.
            WeltaZo.Integration.DataObjects.Shipping.Address address = this.shipment.ShipmentInfo.ReferenceAddresses.FirstOrDefault<WeltaZo.Integration.DataObjects.Shipping.Address>(x => x.AddressType == WeltaZo.Integration.DataObjects.Shipping.AddressType.ShipperBilling);
            if (address != null)
            {
                // Null or empty address lines are dropped, so "1 Main St", "" and null become a
                // one-element array. The country name is turned into its ISO alpha-2 code through
                // Country.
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
                        CountryCode = new WeltaZo.Core.Countries.Country(address.CountryName).IsoAlpha2
                    },
                    AttentionName = address.ContactName,
                    ShipperNumber = thirdPartyShipperNumber,
                    Name = address.CompanyName
                };
            }
            // Falls back to the shipper payer, which takes its shipper number from the account
            // properties, so thirdPartyShipperNumber is not sent in this case.
            return this.CreateShipperPayer();
        }

        private PayerType CreateShipperPayer()
        {
            // Address data comes from the Site returned by at.dD.dK.eA for the shipment's site
            // name, while the shipper number comes from the account properties given to the
            // constructor.
            WeltaZo.Integration.Managers.Site siteInfo = at.dD.dK.eA(this.shipment.SiteName);
            return new PayerType
            {
                Address = new AddressType
                {
                    AddressLine = (from x in new string[] { siteInfo.SiteAddress.AddressLine1, siteInfo.SiteAddress.AddressLine2, siteInfo.SiteAddress.AddressLine3 }
                        where !string.IsNullOrEmpty(x)
                        select x).ToArray<string>(),
                    City = siteInfo.SiteAddress.City,
                    StateProvinceCode = siteInfo.SiteAddress.State,
                    PostalCode = siteInfo.SiteAddress.PostalCode,
                    CountryCode = new WeltaZo.Core.Countries.Country(siteInfo.SiteAddress.CountryName).IsoAlpha2
                },
                AttentionName = siteInfo.SiteAddress.ContactName,
                ShipperNumber = this.accountProperties.ShipperNumber,
                Name = siteInfo.SiteAddress.CompanyName
            };
        }
    }
}
