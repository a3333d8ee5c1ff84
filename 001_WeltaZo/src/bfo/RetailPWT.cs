using at;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using Fz;
using LN;
using NE;
using System;
using System.Collections.Generic;
using System.Linq;

namespace bfo
{
    /// <summary>
    /// Creates the PWT-specific rating objects for the generic rating pipeline.
    /// </summary>
    internal class PwtRateFactory : DefaultRatingModule
    {

        public override WeltaZo.Carriers.Rating.Weights.IShipWeightCalculator CreateShipWeightCalculator(string siteName, string siteServiceCode, string siteAccountNumber)
        {
            return new OunceRoundedRater(siteName, siteServiceCode, siteAccountNumber);
        }

        public override WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator CreatePackageRateCalculator(string siteName, string carrierAbbreviation, string serviceCode, AddressInfo shipFrom, AddressInfo shipTo, PackageInfo package, DateTime shipDate, WeltaZo.Carriers.Rating.Weights.IShipWeightCalculator shipWeightCalculator)
        {
            return new ManifestPackageRater(siteName, carrierAbbreviation, serviceCode, shipFrom, shipTo, package, shipDate, shipWeightCalculator);
        }

        public override WeltaZo.Carriers.Rating.Calculators.ISpecialServiceRateCalculator CreateSpecialServiceRateCalculator(ServiceInfo serviceInfo, WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo specialServiceInfo, PackageRate rate, List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> specialServiceInfoList)
        {
            return new PwtSpecialServiceRate(serviceInfo, specialServiceInfo, rate, specialServiceInfoList);
        }

        /// <summary>
        /// Uses the service's default account number when none is given. The freight parameters are
        /// accepted but not passed on.
        /// </summary>
        public override WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator CreateFreightPackageRateCalculator(string siteName, string carrierAbbreviation, string siteServiceCode, string siteAccountName, string siteAccountNumber, string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip, string shipToCountry, CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, DateTime shipDate, string freightClass, string freightCompany, decimal freightDiscount, decimal freightTotalWeight, decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
        {
            PS serviceInfo = new PS(siteName, siteServiceCode);
            string shipperServiceCode = serviceInfo.Qc(countryIsoType);

            if (string.IsNullOrEmpty(siteAccountNumber))
                siteAccountNumber = serviceInfo.PW.SiteAccountNumber;

            return new ManifestWeightCalculator(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, shipperServiceCode, countryIsoType, actualWeight, length, width, height, shipDate, CreateShipWeightCalculator(siteName, siteServiceCode, siteAccountNumber), declaredValue, isResidential, isSaturdayDelivery);
        }
    }

    /// <summary>
    /// Service info under the carrier abbreviation "PWT", with static checks that decide whether a
    /// shipment goes through PWT.
    /// </summary>
    internal class PwtServiceInfo : at.ShippingService
    {
        #region ●Constructor
        public PwtServiceInfo(string siteName, string siteServiceCode)
            : base(siteName, "PWT", siteServiceCode)
        {
        }
        #endregion

        #region ●Static Methods

        public static bool IsNoneTransaction(PwtTransactionType tran)
        {
            return tran == PwtTransactionType.None;
        }

        public static bool IsAgreementTransaction(PwtTransactionType tran)
        {
            return tran == PwtTransactionType.Commercial
            || tran == PwtTransactionType.Transparent;
        }

        /// <summary>
        /// Returns <b>True</b> if the shipment will ship against a <see cref="PwtTransactionType.Commercial"/> or <see cref="PwtTransactionType.Transparent"/> agreement,
        /// or if it ships to a domestic US state other than PR and VI.
        /// </summary>
        public static bool IsPwtShipment(WeltaZo.Integration.DataObjects.Shipping.Shipment shipment)
        {
            PwtAccountProperties value = GetPwtProperties(shipment);
            if (value != null && IsAgreementTransaction(value.TransactionType))
                return true;

            //Handle domestic US shipping (currently a limitation with USPS)
            // A null ship-to state reaches dHL unchanged; the PR and VI checks run only after dHL
            // accepts the state.
            if (RatingLookups.CountryLookup.RegionCodes.UsStateCodes.IsMilitaryOrTerritory(shipment.ShipToAddress.State))
            {
                if (shipment.ShipToAddress.State.Equals("PR", StringComparison.InvariantCultureIgnoreCase))
                {
                    return false;
                }

                if (shipment.ShipToAddress.State.Equals("VI", StringComparison.InvariantCultureIgnoreCase))
                {
                    return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns null, without a lookup, when the shipment, its identifier or its site account is
        /// missing. The caller then treats that as no agreement.
        /// </summary>
        private static PwtAccountProperties GetPwtProperties(WeltaZo.Integration.DataObjects.Shipping.Shipment shipment)
        {
            if (shipment == null || shipment.ShipmentIdentifier == null || shipment.SiteAccount == null)
                return null;

            Account value = at.dD.dK.eA(shipment.ShipmentIdentifier.SiteName).GetAccount(shipment.SiteAccount);
            if (value.AccountProperties == null || value.AccountProperties.Item == null)
                return AccountUtil.PwtAccountData.LoadAccountProperties(value);
            return value.AccountProperties.Item as PwtAccountProperties;
        }
        #endregion
    }

    /// <summary>
    /// A PWT special service carries no separate price; every special service rates at zero.
    /// </summary>
    internal class PwtSpecialServiceRate : WeltaZo.Carriers.Rating.Calculators.ISpecialServiceRateCalculator
    {
        #region ■Members
        protected readonly WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo SpecialServiceInfo;
        #endregion

        #region ●Constructor
        /// <summary>
        /// Only the special service info is kept; the other arguments are ignored.
        /// </summary>
        public PwtSpecialServiceRate(ServiceInfo serviceInfo, WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo specialServiceInfo, PackageRate rate, List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> specialServiceInfoList)
        {
            SpecialServiceInfo = specialServiceInfo;
        }
        #endregion

        #region ●Implementation Mbrs
        public WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge GetRate()
        {
            return new WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge(SpecialServiceInfo.SpecialServiceName, decimal.Zero, decimal.Zero);
        }
        #endregion
    }

    /// <summary>
    /// Package values formatted for the PWT package validation call. Weights are given in pounds
    /// and converted to ounces once in the constructor.
    /// </summary>
    internal class PwtPackageDetails
    {
        #region ●Constructor
        public PwtPackageDetails(string serviceTypeCode, int length, int width, int height, decimal weight, decimal? monetaryValue)
        {
            ServiceType = serviceTypeCode;
            Length = length;
            Width = width;
            Height = height;
            // Rounding to four places keeps the ounce weight stable. For example, 2.5 lb is
            // 40.0000 oz and 0.03 lb is 0.4800 oz.
            weightInOunces = Math.Round(weight * 16, 4);
            // Ounces are clamped to at least 1, so 0.48 oz is sent as 1.
            OunceWeight = (weightInOunces < 1 ? 1 : weightInOunces).ToString();
            // WholePounds is 0 under 16 oz. Otherwise it is the floor of the pound weight, so 2.5
            // lb gives 2.
            WholePounds = (weightInOunces < 16 ? decimal.Zero : (decimal)Convert.ToInt32(Math.Floor(weight))).ToString();
            // RemainingOunces is 1.0 under one ounce, the full ounce weight under a pound, and
            // otherwise the fractional pound times 16. For example, 2.5 lb gives 0.5 × 16 = 8.0.
            if (weightInOunces < 1)
                RemainingOunces = "1.0";
            else if (weightInOunces < 16)
                RemainingOunces = weightInOunces.ToString();
            else
                RemainingOunces = Math.Round((weight - decimal.Truncate(weight)) * 16, 1).ToString();
            // The pound weight never falls below 0.0625, which is one ounce. For example, 40 oz
            // gives 2.5000.
            PoundWeight = weightInOunces <= 1 ? .0625m : Math.Round(weightInOunces / 16, 4);
            MonetaryAmount = monetaryValue;
        }
        #endregion

        #region ●Static Members
        /// <summary>
        /// These limits are public mutable statics, so a change applies to every instance. Parcel
        /// Select ("PS") uses the higher ounce limit.
        /// </summary>
        public static int MaxLength = 27;
        public static int MaxWidth = 17;
        public static int MaxHeight = 17;
        public static int MaxOunces = 400;
        public static int MaxParcelSelectOunces = 560;
        #endregion
        #region ●Members

        /// <summary>
        /// Gets "LARGE" or "REGULAR" based the length, width and height values set in the USPS-PWT Package constructor.  It's part of the RequiredProperties parameter of the ValidatePostalPackage method call.
        /// </summary>
        /// <value><see cref="String" /> representing the matching Package Size when calling the USPS PWT API <b>ValidatePostalPackage</b> method.</value>
        public string PackageSize
        {
            get
            {
                // The package counts as LARGE when any side exceeds 12. A side of exactly 12 stays
                // REGULAR.
                if (Length > 12 || Width > 12 || Height > 12)
                    return "LARGE";

                return "REGULAR";
            }
        }

        /// <summary>
        /// Gets the length value set in the USPS-PWT Package constructor. It's part of the RequiredProperties parameter of the ValidatePostalPackage method call.
        /// </summary>
        /// <value><see cref="String" /> representing the package length when calling the USPS PWT API <b>ValidatePostalPackage</b> method.</value>
        public string PackageLength
        {
            get
            {
                return Length.ToString("0.0");
            }
        }

        /// <summary>
        /// Gets the width value set in the USPS-PWT Package constructor. It's part of the RequiredProperties parameter of the ValidatePostalPackage method call.
        /// </summary>
        /// <value><see cref="String" /> representing the package width when calling the USPS PWT API <b>ValidatePostalPackage</b> method.</value>
        public string PackageWidth
        {
            get
            {
                return Width.ToString("0.0");
            }
        }

        /// <summary>
        /// Gets the height value set in the USPS-PWT Package constructor. It's part of the RequiredProperties parameter of the ValidatePostalPackage method call.
        /// </summary>
        /// <value><see cref="String" /> representing the package height when calling the USPS PWT API <b>ValidatePostalPackage</b> method.</value>
        public string PackageHeight
        {
            get
            {
                return Height.ToString("0.0");
            }
        }

        /// <summary>
        /// Gets girth (2 x width) + (2 x height) if the <see cref="PackageSize"/> is equal to "LARGE".  Null if the value is not "LARGE".  It's part of the RequiredProperties parameter of the ValidatePostalPackage method call.
        /// </summary>
        /// <value><see cref="String" /> representing the package girth when calling the USPS PWT API <b>ValidatePostalPackage</b> method.</value>
        public string Girth
        {
            get
            {
                if (!string.IsNullOrEmpty(PackageSize) && PackageSize.Equals("LARGE"))
                    return ((2 * Width) + (2 * Height)).ToString("0.0");

                return null;
            }
        }

        /// <summary>
        /// Gets "RECTANGULAR" if the <see cref="PackageSize"/> is "LARGE".  Otherwise, it returns String.Empty.  It's part of the RequiredProperties parameter of the ValidatePostalPackage method call.
        /// </summary>
        /// <value><see cref="String" /> representing the shape when calling the USPS PWT API <b>ValidatePostalPackage</b> method.</value>
        public string Shape
        {
            get
            {
                if (PackageSize == "LARGE")
                    return "RECTANGULAR";
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets if the USPS Product Abbreviation is set to "PRIORITY" returns "RECTANGULAR".  Otherwise, it returns String.Empty.  It's part of the RequiredProperties parameter of the ValidatePostalPackage method call.
        /// </summary>
        /// <value><see cref="String" /> representing the shape when calling the USPS PWT API <b>ValidatePostalPackage</b> method.</value>
        public string PriorityShape
        {
            get
            {
                if (ServiceType == "PM")
                    return "RECTANGULAR";
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets a determination of whether or not the package values and the USPS Product Abbreviation meets the value requirements of the USPS API PWT. Returns "True" or "False". It's part of the RequiredProperties parameter of the ValidatePostalPackage method call.
        /// </summary>
        /// <value><see cref="String" /> representing that determination.  "True" or "False".</value>
        public string MeetsRequirements
        {
            get
            {
                // Each dimension limit is exclusive of its maximum, so a value equal to the
                // maximum passes. The weight uses the unclamped ounce value.
                if (Length > MaxLength)
                    return "False";

                if (Width > MaxWidth)
                    return "False";

                if (Height > MaxHeight)
                    return "False";

                if (ServiceType == "PS")
                {
                    if (weightInOunces > MaxParcelSelectOunces)
                        return "False";
                }
                else if (weightInOunces > MaxOunces)
                {
                    return "False";
                }
                return "True";
            }
        }

        /// <summary>
        /// Gets the monetary value set by the MonetaryValue property passed in the USPS-PWT Package constructor. Uses two decimal places. Returns null if no monetary value was passed in with the constructor. It's part of the OptionalProperties parameter of the ValidatePostalPackage method call.
        /// </summary>
        /// <value><see cref="String" /> representing the monetary value  when calling the USPS PWT API <b>ValidatePostalPackage</b> method.</value>
        public string MonetaryValue
        {
            get
            {
                if (MonetaryAmount != null)
                {
                    // Formatting with "0.00" uses the current culture's decimal separator.
                    return Math.Round((decimal)MonetaryAmount, 2).ToString("0.00");
                }
                return null;
            }
        }
        #endregion
        #region ●Variables
        private string serviceType;
        private string ounceWeight;
        private decimal poundWeight;
        private string wholePounds;
        private string remainingOunces;

        private int length;
        private int width;
        private int height;
        private decimal? monetaryAmount;
        private decimal weightInOunces;
        #endregion
        #region ●Properties
        /// <summary>
        /// Gets/Sets the USPS Product Abbreviation.  <b>Stored as: ServiceType</b>
        /// </summary>
       public string ServiceType
        {
            get { return serviceType; }
            private set { serviceType = value; }
        }
        /// <summary>
        /// Gets/Sets the weight in ounces rounded to four decimal places, or one if the weight is less than one ounce. <b>Stored as: OunceWeight</b>
        /// </summary>
      public string OunceWeight
        {
            get { return ounceWeight; }
            private set { ounceWeight = value; }
        }

        /// <summary>
        /// <para>Gets/Sets the weight in pounds rounded to four decimal places. A pound is 16 ounces; a weight of one ounce or less is set to 0.0625.</para>
        /// <para><b>Stored as: PoundWeight</b>
        /// </para>
        /// </summary>
        public decimal PoundWeight
        {
            get { return poundWeight; }
            private set { poundWeight = value; }
        }

        /// <summary>
        /// Gets/Sets a value representing a whole number in pounds (an 8 Oz package is 0 lbs).
        /// <b>Stored as: WholePounds</b>
        /// </summary>
        public string WholePounds
        {
            get { return wholePounds; }
            private set { wholePounds = value; }
        }

        /// <summary>
        /// Gets/Sets a value representing the ounces remaining after the WholePounds value has been extracted, rounded to one decimal place.
        /// Under one pound the full ounce weight is used, and under one ounce the value is 1.0. This is for the VerifyCarrier Rest call. <b>Stored as: RemainingOunces</b>
        /// </summary>
        public string RemainingOunces
        {
            get { return remainingOunces; }
            private set { remainingOunces = value; }
        }

        /// <summary>
        /// Gets the length of the package from the constructor.
        /// </summary>
        private int Length
        {
            get { return length; }
            set { length = value; }
        }

        /// <summary>
        /// Gets the width of the package from the constructor.
        /// </summary>
        private int Width
        {
            get { return width; }
            set { width = value; }
        }

        /// <summary>
        /// Gets the height of the package from the constructor.
        /// </summary>
        private int Height
        {
            get { return height; }
            set { height = value; }
        }

        /// <summary>
        /// Gets the monetary value from the constructor.
        /// </summary>
        private decimal? MonetaryAmount
        {
            get { return monetaryAmount; }
            set { monetaryAmount = value; }
        }
        #endregion
    }

    /// <summary>
    /// Rate request fields for the USPS verifyCarrier call, normalised in the constructor.
    /// </summary>
    internal class PwtRateRequest
    {
        

        #region ●Constructor
        public PwtRateRequest(string serviceTypeCode, string originZip, string destinationZip, PwtSignatureOption signatureOption, string customerReference, string contentType, DateTime shipDate)
        {
            //--make sure that the zip codes are really 5 digits
            OriginZip = originZip.PadLeft(5, '0').Substring(0, 5);
            // Padding and then cutting to 5 gives exactly five characters. For example, "501"
            // becomes "00501" and "12345-6789" becomes "12345". A null zip throws here.
            DestinationZip = destinationZip.PadLeft(5, '0').Substring(0, 5);
            ServiceType = serviceTypeCode;
            SignatureOption = signatureOption;
            CustomerReference = customerReference;
            ContentType = contentType;
            // The date format follows the current culture's date separator, because the "/" in the
            // format string is culture-sensitive.
            ShipDate = shipDate.ToString("MM/dd/yyyy");
        }
        #endregion

        #region ●Members

        /// <summary>  
        /// Gets "PARCEL" if the mail piece description starts with "FIRST CLASS"; otherwise null.
        /// </summary>
        /// <value><see cref="String"/> Shape as defined above.</value>
        public string MailPieceShape
        {
            get
            {
                // Under the current mapping, no service code produces a description starting with
                // "FIRST CLASS", so this returns null.
                if (!string.IsNullOrEmpty(MailPieceDescription) && MailPieceDescription.StartsWith("FIRST CLASS", StringComparison.OrdinalIgnoreCase))
                {
                    return "PARCEL";
                }
                return null;
            }
        }

        /// <summary>
        /// Gets the API mailPieceDescription
        /// </summary>
        /// <value><see cref="String"/> The API mailPieceDescription.</value>
        public string MailPieceDescription
        {
            get
            {
                if (!string.IsNullOrEmpty(ServiceType))
                {
                    // Both FC and GA map to Ground Advantage, which is also the result for unknown
                    // or empty codes.
                    if (ServiceType == "FC" || ServiceType == "GA")
                        return "GROUND ADVANTAGE";
                    if (ServiceType == "BP" || ServiceType == "BPM")
                        return "BPM";

                    if (ServiceType == "MM")
                        return "MEDIA";

                    if (ServiceType == "LM")
                        return "LIBRARY";

                    if (ServiceType == "PM")
                        return "PRIORITY";

                    if (ServiceType == "PS")
                        return "PARCEL SELECT LW";

                    if (ServiceType == "EX")
                        return "PRIORITY EXPRESS";
                }

                // Use "Ground Advantage" as default

                return "GROUND ADVANTAGE";
            }
        }

        /// <summary>
        /// Gets/Sets a determination for how the mailer would like the package to be handled if signature confirmation has been requested.
        /// </summary>
        /// <value><see cref="PwtSignatureOption"/> Best option option parameter set by the constructor.</value>
        public PwtSignatureOption SignatureOption
        {
            get { return signatureOption; }
            private set { signatureOption = value; }
        }

        /// <summary>
        /// Returns the specialServiceIDs associated with the <see cref="PwtSignatureOption"/> chosen.
        /// </summary>
        /// <value><see cref="IEnumerable{T}"/> of <see cref="String"/> specialServiceIDs.</value>
        public IEnumerable<string> SignatureServiceIds
        {
            get
            {
                List<string> ids = new List<string>();

                // Signature Confirmation
                if (SignatureOption == PwtSignatureOption.Signature)
                    ids.Add("156");

                // Adult Signature
                if (SignatureOption == PwtSignatureOption.AdultSignature)
                    ids.Add("119");

                return ids;
            }
        }

        /// <summary>
        /// Returns the specialServiceIDs associated with the <see cref="aR"/> API accessorials chosen.
        /// </summary>
        /// <value><see cref="IEnumerable{T}"/> of <see cref="String"/> specialServiceIDs.</value>
        public IEnumerable<string> GetSpecialServiceIds(App.Shipping.Support.ShipmentReferenceLookup accessories)
        {
            List<string> ids = new List<string>();

            // Insurance
            if (accessories.ContainsName("Insurance"))
            {
                // The insurance service ID depends on the service type: EX, PM, or any other type.
                if (ServiceType == "EX")
                {
                    ids.Add("101");
                }
                else if (ServiceType == "PM")
                {
                    ids.Add("125");
                }
                else
                {
                    ids.Add("100");
                }
            }

            // Fragile
            if (accessories.ContainsName("Special Handling - Fragile"))
                ids.Add("190");

            //10:30 AM
            if (accessories.ContainsName("10:30 AM Delivery"))
                ids.Add("161");

            //Signature Confirmation
            if (SignatureOption == PwtSignatureOption.Signature)
                ids.Add("156");

            //Adult Signature
            if (SignatureOption == PwtSignatureOption.AdultSignature)
                ids.Add("119");

            // The hazmat service ID is taken from the accessorial itself; a blank value adds
            // nothing.
            if (accessories.ContainsName("Content - Hazmat"))
            {
                App.Shipping.Support.ReferenceValue hazmat = accessories.FindByName("Content - Hazmat");
                if (hazmat != null && !string.IsNullOrWhiteSpace(hazmat.OptionValue))
                    ids.Add(hazmat.OptionValue);
            }

            return ids;
        }

        /// <summary>
        /// Gets/Sets the <see cref="string"/> passed to the constructor that is the content type of the package for when calling the USPS verifyCarrier REST call.
        /// </summary>
        /// <value><see cref="string"/>" content type</value>
        public string ContentType
        {
            get { return contentType; }
            private set { contentType = value; }
        }

        /// <summary>
        /// Gets/Sets the <see cref="string"/> passed to the constructor that is the customer reference of the package for when calling the USPS verifyCarrier REST call.
        /// </summary>
        /// <value><see cref="string"/> customer reference</value>
        public string CustomerReference
        {
            get { return customerReference; }
            private set { customerReference = value; }
        }

        /// <summary>
        /// Gets/Sets the <see cref="string"/> passed to the constructor that is the USPS code. This string will include strings like BPM or FC.
        /// </summary>
        /// <value><see cref="string"/> USPS code</value>
        public string ServiceType
        {
            get { return serviceType; }
            private set { serviceType = value; }
        }

        /// <summary>
        /// Gets the 5 character <see cref="string"/> postal code of the sending/ship from site for when calling the USPS verifyCarrier REST call.  When the value was passed in with the constructor, it is checked to see if it is less than 5 in length, if so, the zip is padded with zeros so that it is always the 5 character length.
        /// </summary>
        /// <value><see cref="string"/> origin 5 digit zip code</value>
        public string OriginZip
        {
            get { return originZip; }
            private set { originZip = value; }
        }

        /// <summary>
        /// Gets the 5 character <see cref="string"/> postal code of the destination site for when calling the USPS verifyCarrier REST call.  When the value was passed in with the constructor, it is checked to see if it is less than 5 in length, if so, the zip is padded with zeros so that it is always the 5 character length.
        /// </summary>
        /// <value><see cref="string"/> destination5 digit zip code</value>
        public string DestinationZip
        {
            get { return destinationZip; }
            private set { destinationZip = value; }
        }

        /// <summary>
        /// Gets the <see cref="string"/> of the ship date for when calling the USPS verifyCarrier REST call.
        /// </summary>
        /// <value><see cref="string"/> ship date (mm/dd/yyyy)</value>
        public string ShipDate
        {
            get { return shipDate; }
            private set { shipDate = value; }
        }
        #endregion
        #region ●Variables
        private PwtSignatureOption signatureOption;
        private string contentType;
        private string customerReference;
        private string serviceType;
        private string originZip;
        private string destinationZip;
        private string shipDate;
        #endregion
    }
}
