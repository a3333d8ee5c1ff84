using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using App.Shipping.Support;
using WeltaZo.Carrier.Dalsalor;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Implementations.DALSALOR.Shipping.Label;

namespace WeltaZo.Carriers.Dalsalor.Label
{
    /// <summary>
    /// A package's DALSALOR shipping label: the values that the label templates name in braces
    /// (ShippingLabel.ToString puts them in), from the shipped shipment, its package, the service it
    /// shipped with and the account. A template field it has no value for is left empty.
    /// </summary>
    [Obfuscation(ApplyToMembers = true)]
    class DalsalorShippingLabel : ShippingLabel
    {
        private const char RecordSeparator = '\u001e';
        private const char GroupSeparator = '\u001d';
        private const char EndOfTransmission = '\u0004';

        protected readonly DalsalorSiteRateCode service;
        protected Address theFromAddress;
        protected Address theShipToAddress;
        protected List<string> shipFromAddressLines = new List<string>();
        protected List<string> shipToAddressLines = new List<string>();
        private string maxiCode;

        public DalsalorShippingLabel(Shipment shipment, Package package, ILabelTemplate template)
            : base(shipment, package, template)
        {
            service = new DalsalorSiteRateCode(Shipment.ShipmentIdentifier.SiteName, Shipment.ShipResult.ShippingService.SiteServiceCode);
            BuildAddresses();
        }

        #region Addresses
        /// <summary>
        /// The sender is the shipment's ship-from address, else the site's address.
        /// </summary>
        protected virtual void BuildAddresses()
        {
            theFromAddress = Shipment.ShipFromAddress ?? at.dD.dK.eA(Shipment.ShipmentIdentifier.SiteName).SiteAddress;
            FormatSelectedFromAddress();
            theShipToAddress = Shipment.ShipToAddress;
            shipToAddressLines = new List<string>
            {
                FormatForAddress(theShipToAddress.ContactName),
                FormatForAddress(theShipToAddress.PhoneNumber),
                FormatForAddress(theShipToAddress.CompanyName),
                FormatForAddress(theShipToAddress.AddressLine1),
                FormatForAddress(theShipToAddress.AddressLine2),
                FormatForAddress(theShipToAddress.AddressLine3)
            }.Where(x => !string.IsNullOrEmpty(x)).Select(x => x.ToUpper()).ToList();
        }

        /// <summary>
        /// Name (the company, else the contact), phone, address lines and city, state and postal code,
        /// upper case, without empty lines.
        /// </summary>
        protected virtual void FormatSelectedFromAddress()
        {
            string name = !string.IsNullOrEmpty(theFromAddress.CompanyName) ? theFromAddress.CompanyName : theFromAddress.ContactName;
            shipFromAddressLines.Add(FormatForFromCompanyOrContact(name));
            shipFromAddressLines.Add(FormatForAddress(theFromAddress.PhoneNumber));
            shipFromAddressLines.Add(FormatForAddress(theFromAddress.AddressLine1));
            shipFromAddressLines.Add(FormatForAddress(theFromAddress.AddressLine2));
            shipFromAddressLines.Add(FormatForAddress(theFromAddress.AddressLine3));
            shipFromAddressLines.Add(string.Format("{0} {1} {2}", FormatForAddress(theFromAddress.City), FormatForAddress(theFromAddress.State), FormatForAddress(theFromAddress.PostalCode)).Trim());
            shipFromAddressLines.RemoveAll(x => string.IsNullOrEmpty(x));
            shipFromAddressLines = shipFromAddressLines.ConvertAll(x => x.ToUpper());
        }

        /// <summary>
        /// The text without the printer's command characters; null gives an empty text.
        /// </summary>
        protected string FormatForAddress(string value)
        {
            return ShipmentHelpers.fO(value ?? string.Empty).Trim();
        }

        protected string FormatForFromCompanyOrContact(string value)
        {
            return FormatForAddress(value);
        }

        private static string Line(List<string> lines, int number)
        {
            return lines.Count < number ? string.Empty : lines[number - 1];
        }

        public string ShipFromAddress1 => Line(shipFromAddressLines, 1);
        public string ShipFromAddress2 => Line(shipFromAddressLines, 2);
        public string ShipFromAddress3 => Line(shipFromAddressLines, 3);
        public string ShipFromAddress4 => Line(shipFromAddressLines, 4);
        public string ShipFromAddress5 => Line(shipFromAddressLines, 5);
        public string ShipFromAddress6 => Line(shipFromAddressLines, 6);
        public string ShipFromAddress7 => Line(shipFromAddressLines, 7);

        public string ShipToAddress1 => Line(shipToAddressLines, 1);
        public string ShipToAddress2 => Line(shipToAddressLines, 2);
        public string ShipToAddress3 => Line(shipToAddressLines, 3);
        public string ShipToAddress4 => Line(shipToAddressLines, 4);
        public string ShipToAddress5 => Line(shipToAddressLines, 5);
        public string ShipToAddress6 => Line(shipToAddressLines, 6);

        /// <summary>City, state and postal code of the ship-to address, in the large print.</summary>
        public string ShipToAddress7 => string.Format("{0} {1} {2}", FormatForAddress(theShipToAddress.City), FormatForAddress(theShipToAddress.State), FormatForAddress(theShipToAddress.PostalCode)).Trim().ToUpper();

        /// <summary>The ship-to country, for a destination outside the United States.</summary>
        public string ShipToAddress8 => IsDomestic ? string.Empty : FormatForAddress(theShipToAddress.CountryName).ToUpper();
        #endregion

        #region Package and service
        public string Number => Package.PackageIdentifier.PackageNumber.ToString(CultureInfo.InvariantCulture);

        public string Count => Shipment.PackageCountForLabels.ToString(CultureInfo.InvariantCulture);

        /// <summary>The actual weight in whole pounds, rounded up ("4.2" gives "5 LBS").</summary>
        public string Weight => string.Format(CultureInfo.InvariantCulture, "{0} LBS", Math.Ceiling(Package.ActualWeight));

        public string RouteCode => GetRouteCode();

        /// <summary>
        /// The route code the package was shipped with.
        /// </summary>
        protected virtual string GetRouteCode()
        {
            return Shipment.ShipResult.RouteCode ?? string.Empty;
        }

        /// <summary>
        /// "420" and the ZIP code for a United States destination, else "421", the country's ISO
        /// number and the postal code.
        /// </summary>
        public string PostalBarCode
        {
            get
            {
                if (IsDomestic)
                {
                    return "420" + ShipmentHelpers.fe(theShipToAddress.PostalCode);
                }
                return "421" + ShipToCountryNumber + (theShipToAddress.PostalCode ?? string.Empty).Replace(" ", string.Empty).ToUpper();
            }
        }

        public string ServiceTitle => service.LabelServiceName;

        /// <summary>
        /// The template's service icon with the service's icon text, or its black box for the
        /// ground services.
        /// </summary>
        public string ServiceIcon
        {
            get
            {
                string icon = service.LabelServiceIcon;
                if (icon == "BLACK SQUARE")
                {
                    return Template.BlackBox;
                }
                return string.IsNullOrEmpty(icon) ? string.Empty : Template.ServiceIcon.Replace("{ServiceIcon}", icon);
            }
        }

        /// <summary>
        /// An 18-character 1Z number in the groups it is read in ("1Z 123 45E 03 1234 5678"); other
        /// numbers as they are.
        /// </summary>
        public string TrackingNumber
        {
            get
            {
                string number = Package.ShipResult.TrackingNumber ?? string.Empty;
                if (number.Length != 18)
                {
                    return number;
                }
                return string.Join(" ", number.Substring(0, 2), number.Substring(2, 3), number.Substring(5, 3), number.Substring(8, 2), number.Substring(10, 4), number.Substring(14, 4));
            }
        }

        public string TrackingNumberBarCode => Package.ShipResult.TrackingNumber;

        public string Reference => GetReference(DalsalorProperties == null ? null : DalsalorProperties.LabelRef1Text, DalsalorProperties == null ? null : DalsalorProperties.LabelRef1Field);

        public string Reference2 => GetReference(DalsalorProperties == null ? null : DalsalorProperties.LabelRef2Text, DalsalorProperties == null ? null : DalsalorProperties.LabelRef2Field);

        public string Reference3 => GetReference(DalsalorProperties == null ? null : DalsalorProperties.LabelRef3Text, DalsalorProperties == null ? null : DalsalorProperties.LabelRef3Field);

        /// <summary>
        /// The account's label reference: its text and the value of the reference field it names
        /// ("PO: 4711"); empty when the account names no field or the field is empty.
        /// </summary>
        private string GetReference(string text, string field)
        {
            if (string.IsNullOrEmpty(field))
            {
                return string.Empty;
            }
            string value = ShipmentHelpers.gg(Shipment, Package, field);
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            return FormatForAddress(string.IsNullOrEmpty(text) ? value : text + ": " + value);
        }

        /// <summary>
        /// A customs form printed with the label; the standard label has none.
        /// </summary>
        public virtual string CN22 => string.Empty;

        protected bool HasSpecialService(string specialServiceName)
        {
            return new ShipmentReferenceLookup(Shipment, Package).ContainsName(specialServiceName);
        }

        /// <summary>
        /// The package's ship date, else today.
        /// </summary>
        protected DateTime GetShipDate()
        {
            return Package.ShipDateTime == null ? DateTime.Today : Package.ShipDateTime.Date;
        }
        #endregion

        #region MaxiCode
        /// <summary>
        /// The template's MaxiCode with the code and its mode, or empty when the template has none.
        /// </summary>
        public string MaxiCodePlaceHolder
        {
            get
            {
                if (string.IsNullOrEmpty(Template.MaxiCodePlaceHolder))
                {
                    return string.Empty;
                }
                return Template.MaxiCodePlaceHolder.Replace("{MaxicodeModeNumber}", MaxicodeModeNumber).Replace("{Maxicode}", Template.FormatMaxiCode(Maxicode));
            }
        }

        /// <summary>
        /// The carrier's message for the package (MaxiCodeMessage), as the MaxiCode library builds
        /// it for the mode of the destination.
        /// </summary>
        public string Maxicode
        {
            get
            {
                if (maxiCode == null)
                {
                    maxiCode = MaxiCodeCompressionService.Instance.Compress(MaxiCodeMessage, MaxiCodeMode);
                }
                return maxiCode;
            }
        }

        public string MaxicodeModeNumber => ((int)MaxiCodeMode).ToString(CultureInfo.InvariantCulture);

        /// <summary>
        /// Mode 2 for a United States ZIP code (nine digits), mode 3 for any other postal code.
        /// </summary>
        protected MaxiCodeCompressor.CompressMode MaxiCodeMode => IsDomestic ? MaxiCodeCompressor.CompressMode.ANSI_MODE_2 : MaxiCodeCompressor.CompressMode.ANSI_MODE_3;

        /// <summary>
        /// The structured carrier message: header, postal code, country number, class of service,
        /// tracking number, carrier, shipper number, day of the year shipped, shipment number,
        /// package n of x, weight, address validation, ship-to street, city and state.
        /// </summary>
        public string MaxiCodeMessage
        {
            get
            {
                var fields = new[]
                {
                    "96" + MaxiCodePostalCode,
                    ShipToCountryNumber,
                    (service.ServiceCode ?? string.Empty).PadLeft(3, '0'),
                    Package.ShipResult.TrackingNumber,
                    service.ServiceProvider,
                    DalsalorProperties == null ? string.Empty : DalsalorProperties.ShipperNumber,
                    GetShipDate().DayOfYear.ToString("000", CultureInfo.InvariantCulture),
                    ShipmentSerialNumber.Generate(Shipment.ShipmentIdentifier),
                    Number + "/" + Count,
                    Math.Ceiling(Package.ActualWeight).ToString(CultureInfo.InvariantCulture),
                    "N",
                    FormatForAddress(theShipToAddress.AddressLine1).ToUpper(),
                    FormatForAddress(theShipToAddress.City).ToUpper(),
                    FormatForAddress(theShipToAddress.State).ToUpper()
                };
                return "[)>" + RecordSeparator + "01" + GroupSeparator + string.Join(GroupSeparator.ToString(), fields) + RecordSeparator + EndOfTransmission;
            }
        }

        /// <summary>
        /// A ZIP code as nine digits (the ZIP+4, "0000" when it has none); other postal codes without
        /// their spaces.
        /// </summary>
        private string MaxiCodePostalCode
        {
            get
            {
                if (IsDomestic)
                {
                    return ShipmentHelpers.fe(theShipToAddress.PostalCode).PadRight(9, '0');
                }
                return (theShipToAddress.PostalCode ?? string.Empty).Replace(" ", string.Empty).ToUpper();
            }
        }
        #endregion

        private bool IsDomestic
        {
            get
            {
                var country = RatingLookups.CountryLookup.ResolveCountry(theShipToAddress.CountryName ?? string.Empty);
                return country == null || country.IsoAlpha2 == "US";
            }
        }

        private string ShipToCountryNumber
        {
            get
            {
                var country = RatingLookups.CountryLookup.ResolveCountry(theShipToAddress.CountryName ?? string.Empty);
                return country == null ? "840" : country.IsoNumeric3;
            }
        }

        private DalsalorAccountProperties DalsalorProperties
        {
            get
            {
                var account = at.dD.dK.eA(Shipment.ShipmentIdentifier.SiteName).GetAccount(Shipment.SiteAccount);
                return account == null || account.AccountProperties == null ? null : account.AccountProperties.Item as DalsalorAccountProperties;
            }
        }
    }
}
