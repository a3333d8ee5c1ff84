using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Text;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;

namespace App.Shipping.Support
{
    /// <summary>
    /// Shared helpers of the shipping code: exceptions built from message keys, lenient parsing of
    /// database and setting values, and small array and address utilities.
    /// </summary>
    internal static class ShipmentHelpers
    {
        #region Exceptions

        public static WeltaZoException CreateException(MessageKey key, params object[] args)
        {
            return new WeltaZoException(MessageManager.GetMessage(key, args), MessageManager.GetMessageNumber(key));
        }

        public static WeltaZoException CreateException(Exception innerException, MessageKey key, params object[] args)
        {
            return new WeltaZoException(MessageManager.GetMessage(key, args), MessageManager.GetMessageNumber(key), innerException);
        }

        public static WeltaZoFaultException CreateFault(MessageKey key, params object[] args)
        {
            return new WeltaZoFaultException(MessageManager.GetMessage(key, args), MessageManager.GetMessageNumber(key));
        }

        public static ManagementException CreateManagementException(MessageKey key, params object[] args)
        {
            return new ManagementException(MessageManager.GetMessage(key, args), MessageManager.GetMessageNumber(key));
        }

        #endregion

        #region Parsing

        /// <summary>The value as an integer; null, DBNull or text that is no integer gives 0.</summary>
        public static int fr(object value)
        {
            return fr(value, 0);
        }

        /// <summary>The value as an integer, or the default when it is null, DBNull or no integer.</summary>
        public static int fr(object value, int defaultValue)
        {
            int result;
            return value != null && int.TryParse(System.Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
        }

        /// <summary>The text as an integer, or null when it is no integer.</summary>
        public static int? ParseInt(string value)
        {
            int result;
            return int.TryParse(value, out result) ? result : (int?)null;
        }

        /// <summary>The value as a decimal, or the default when it is empty or no number.</summary>
        public static decimal fs(object value, decimal defaultValue)
        {
            decimal result;
            return value != null && decimal.TryParse(System.Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Number, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
        }

        /// <summary>The value as a date and time, or the default when it is empty or no date.</summary>
        public static DateTime fq(object value, DateTime defaultValue)
        {
            DateTime result;
            return value != null && DateTime.TryParse(System.Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture, DateTimeStyles.None, out result) ? result : defaultValue;
        }

        /// <summary>The value as an amount of money: a decimal rounded to cents, 0 when it is no number.</summary>
        public static decimal ft(object value)
        {
            return Math.Round(fs(value, 0m), 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>True for "true", "1", "yes" or "y" in any case; false for anything else.</summary>
        public static bool fy(object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return false;
            }
            if (value is bool)
            {
                return (bool)value;
            }
            var text = System.Convert.ToString(value, CultureInfo.InvariantCulture).Trim();
            return string.Equals(text, bool.TrueString, StringComparison.OrdinalIgnoreCase) || text == "1"
                || string.Equals(text, "yes", StringComparison.OrdinalIgnoreCase) || string.Equals(text, "y", StringComparison.OrdinalIgnoreCase);
        }

        public static bool fi(object value)
        {
            return fy(value);
        }

        public static bool fz(string value)
        {
            return fy(value);
        }

        /// <summary>The named value of the enumeration, ignoring case, or the default.</summary>
        public static T ParseEnum<T>(object value, T defaultValue) where T : struct
        {
            T result;
            if (value == null || value == DBNull.Value)
            {
                return defaultValue;
            }
            return Enum.TryParse(System.Convert.ToString(value, CultureInfo.InvariantCulture), true, out result) && Enum.IsDefined(typeof(T), result) ? result : defaultValue;
        }

        /// <summary>The text without leading and trailing white space; null stays null.</summary>
        public static string TrimmedString(string value)
        {
            return value == null ? null : value.Trim();
        }

        /// <summary>True when the text is neither null nor empty.</summary>
        public static bool IsNotNull(string value)
        {
            return !string.IsNullOrEmpty(value);
        }

        /// <summary>Letters and digits of the text only.</summary>
        public static string fd(string value)
        {
            return value == null ? null : new string(value.Where(char.IsLetterOrDigit).ToArray());
        }

        /// <summary>Letters and digits of the text only, at most maxLength of them.</summary>
        public static string fd(string value, int maxLength)
        {
            return fc(fd(value), maxLength);
        }

        /// <summary>The text cut to at most maxLength characters (null stays null).</summary>
        public static string fc(string value, int maxLength)
        {
            return value == null || value.Length <= maxLength ? value : value.Substring(0, maxLength);
        }

        /// <summary>
        /// Splits the text at the first separator: true with the parts before and after it, false
        /// (the text and an empty after part) when the separator is not in the text.
        /// </summary>
        public static bool fm(string value, string separator, out string before, out string after)
        {
            int index = string.IsNullOrEmpty(value) ? -1 : value.IndexOf(separator, StringComparison.Ordinal);
            if (index < 0)
            {
                before = value;
                after = string.Empty;
                return false;
            }
            before = value.Substring(0, index);
            after = value.Substring(index + separator.Length);
            return true;
        }

        /// <summary>
        /// A value of a data row as the text of a file: its invariant text; with emptyWhenNull a null
        /// or DBNull value gives an empty text.
        /// </summary>
        public static string eY(object value, bool emptyWhenNull)
        {
            if (value == null || value == DBNull.Value)
            {
                return emptyWhenNull ? string.Empty : null;
            }
            return System.Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>True when the text is letters and digits only (as fd leaves it); false when it is empty.</summary>
        public static bool fa(string value)
        {
            return !string.IsNullOrEmpty(value) && value.All(char.IsLetterOrDigit);
        }

        /// <summary>The digits of the text only ("(555) 123-4567" gives "5551234567").</summary>
        public static string fe(string value)
        {
            return value == null ? null : new string(value.Where(char.IsDigit).ToArray());
        }

        /// <summary>The digits of the text only, at most maxLength of them.</summary>
        public static string fe(string value, int maxLength)
        {
            return fc(fe(value), maxLength);
        }

        /// <summary>The text with its accented letters as plain ones ("Zürich" gives "Zurich").</summary>
        public static string ff(string value)
        {
            if (value == null) { return null; }
            var folded = value.Normalize(System.Text.NormalizationForm.FormD).Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark);
            return new string(folded.ToArray()).Normalize(System.Text.NormalizationForm.FormC);
        }

        /// <summary>
        /// The text for a label printer: without the command characters of ZPL and EPL (^, ~ and
        /// \); with printableOnly also without what is not printable ASCII.
        /// </summary>
        public static string fO(string value, bool printableOnly = false)
        {
            if (value == null) { return null; }
            return new string(value.Where(c => c != '^' && c != '~' && c != '\\' && (!printableOnly || (c >= ' ' && c <= '~'))).ToArray());
        }

        /// <summary>A name written in Pascal case, split into words ("ShipperNumber" gives "Shipper Number").</summary>
        public static string fj(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return name;
            }
            var text = new StringBuilder();
            for (int i = 0; i < name.Length; i++)
            {
                if (i > 0 && char.IsUpper(name[i]) && !char.IsUpper(name[i - 1]))
                {
                    text.Append(' ');
                }
                text.Append(name[i]);
            }
            return text.ToString();
        }

        /// <summary>An empty filter: one entry a name of the filter enumeration.</summary>
        public static StringDictionary fx(Type filterType)
        {
            var filter = new StringDictionary();
            foreach (string name in Enum.GetNames(filterType))
            {
                filter.Add(name, string.Empty);
            }
            return filter;
        }

        /// <summary>The time rounded down to a whole interval of the day (14:37 by 15 minutes gives 14:30).</summary>
        public static DateTime gj(DateTime time, TimeSpan interval)
        {
            return new DateTime(time.Ticks - (time.Ticks % interval.Ticks), time.Kind);
        }

        /// <summary>The same rounding of a time with its UTC offset, which it keeps.</summary>
        public static DateTimeOffset gj(DateTimeOffset time, TimeSpan interval)
        {
            return new DateTimeOffset(gj(time.DateTime, interval), time.Offset);
        }

        #endregion

        #region Objects

        /// <summary>A copy of the rate that can be changed without changing the original.</summary>
        public static PackageRate fK(PackageRate rate)
        {
            if (rate == null)
            {
                return null;
            }
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(PackageRate));
            using (var stream = new System.IO.MemoryStream())
            {
                serializer.Serialize(stream, rate);
                stream.Position = 0;
                return (PackageRate)serializer.Deserialize(stream);
            }
        }

        /// <summary>A copy of the object (a shipment, say) that can be changed without changing the original.</summary>
        public static T fK<T>(T value) where T : class
        {
            if (value == null)
            {
                return null;
            }
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
            using (var stream = new System.IO.MemoryStream())
            {
                serializer.Serialize(stream, value);
                stream.Position = 0;
                return (T)serializer.Deserialize(stream);
            }
        }

        /// <summary>
        /// The value of a reference field of the shipment or its package, named as an account's
        /// reference settings name it ("ReferenceS1", "rstPackages.ReferenceP1", "OrderNumber", ...);
        /// empty for any other name.
        /// </summary>
        public static string gg(WeltaZo.Integration.DataObjects.Shipping.Shipment shipment, Package package, string referenceField)
        {
            var shipmentReference = shipment == null ? null : shipment.Reference;
            var packageReference = package == null ? null : package.Reference;
            string field = referenceField ?? string.Empty;
            field = field.Substring(field.IndexOf('.') + 1);
            switch (field)
            {
                case "OrderNumber":
                    return shipment == null || shipment.ShipmentIdentifier == null ? string.Empty : shipment.ShipmentIdentifier.OrderNumber;
                case "ShipmentNumber":
                    return shipment == null || shipment.ShipmentIdentifier == null ? string.Empty : shipment.ShipmentIdentifier.ShipmentNumber;
                case "InternalShipmentNumber":
                    return shipmentReference == null ? string.Empty : shipmentReference.InternalShipmentNumber;
                case "FromReference":
                    return shipment == null || shipment.ShipFromAddress == null ? string.Empty : shipment.ShipFromAddress.ReferenceNumber;
                case "ProductCode":
                    return shipmentReference == null ? string.Empty : shipmentReference.ProductCode;
                case "ShipToReference":
                    return shipment == null || shipment.ShipToAddress == null ? string.Empty : shipment.ShipToAddress.ReferenceNumber;
                case "ShipToCustomer":
                    return shipment == null || shipment.ShipToAddress == null ? string.Empty : shipment.ShipToAddress.CustomerName;
                case "ReferenceS1":
                    return shipmentReference == null ? string.Empty : shipmentReference.ReferenceS1;
                case "ReferenceS2":
                    return shipmentReference == null ? string.Empty : shipmentReference.ReferenceS2;
                case "ReferenceS3":
                    return shipmentReference == null ? string.Empty : shipmentReference.ReferenceS3;
                case "ReferenceS4":
                    return shipmentReference == null ? string.Empty : shipmentReference.ReferenceS4;
                case "PackageNumber":
                    return package == null || package.PackageIdentifier == null ? string.Empty : package.PackageIdentifier.PackageNumber.ToString(CultureInfo.InvariantCulture);
                case "Packer":
                    return packageReference == null ? string.Empty : packageReference.Packer;
                case "Picker":
                    return packageReference == null ? string.Empty : packageReference.Picker;
                case "ReferenceP1":
                    return packageReference == null ? string.Empty : packageReference.ReferenceP1;
                case "ReferenceP2":
                    return packageReference == null ? string.Empty : packageReference.ReferenceP2;
                case "Shipper":
                    return packageReference == null ? string.Empty : packageReference.Shipper;
                default:
                    return string.Empty;
            }
        }

        public static WeltaZo.Integration.DataObjects.Shipping.AccountIdentifier CreateAccountIdentifier(Account account)
        {
            if (account == null)
            {
                return null;
            }
            return new WeltaZo.Integration.DataObjects.Shipping.AccountIdentifier
            {
                SiteName = account.SiteName,
                CarrierAbbreviation = account.CarrierAbbreviation,
                SiteAccountName = account.AccountName,
                SiteAccountNumber = account.AccountNumber
            };
        }

        /// <summary>A new object of the target type with each property copied from the one of the same name and type.</summary>
        public static TTo Convert<TFrom, TTo>(TFrom source) where TTo : new()
        {
            var target = new TTo();
            foreach (var property in typeof(TFrom).GetProperties().Where(x => x.CanRead && x.GetIndexParameters().Length == 0))
            {
                var targetProperty = typeof(TTo).GetProperty(property.Name);
                if (targetProperty != null && targetProperty.CanWrite && targetProperty.PropertyType.IsAssignableFrom(property.PropertyType))
                {
                    targetProperty.SetValue(target, property.GetValue(source, null), null);
                }
            }
            return target;
        }

        /// <summary>
        /// A harmonized tariff code written with its decimal points (its digits as 4.2.4, e.g.
        /// "6109100012" gives "6109.10.0012"); empty for none.
        /// </summary>
        public static string HarmonizedCodewithDecimalPoints(string harmonizedCode)
        {
            string digits = new string((harmonizedCode ?? string.Empty).Where(char.IsDigit).ToArray());
            if (digits.Length > 6) digits = digits.Insert(6, ".");
            if (digits.Length > 4) digits = digits.Insert(4, ".");
            return digits;
        }

        /// <summary>The first value that is not empty, or the last one given.</summary>
        public static string MatchFirst(params string[] values)
        {
            return values.FirstOrDefault(x => !string.IsNullOrEmpty(x)) ?? values.LastOrDefault();
        }

        public static T[] AppendItem<T>(T[] items, T item)
        {
            var list = items == null ? new List<T>() : new List<T>(items);
            list.Add(item);
            return list.ToArray();
        }

        public static T[] RemoveItem<T>(T[] items, T item, Predicate<T> match)
        {
            if (items == null)
            {
                return null;
            }
            var list = new List<T>(items);
            list.RemoveAll(match);
            return list.ToArray();
        }

        /// <summary>The items with the new ones that are not among them yet.</summary>
        public static T[] MergeItems<T>(T[] items, IEnumerable<T> newItems)
        {
            var list = items == null ? new List<T>() : new List<T>(items);
            if (newItems != null)
            {
                list.AddRange(newItems.Where(x => !list.Contains(x)).ToList());
            }
            return list.ToArray();
        }

        /// <summary>
        /// The value of a reference field for a label: the property of that name on the package's
        /// reference, the shipment identifier or the shipment, in that order; empty when none holds it.
        /// </summary>
        public static string GetFieldValue(Shipment shipment, Package package, string field)
        {
            if (string.IsNullOrEmpty(field))
            {
                return string.Empty;
            }
            var sources = new object[] { package == null ? null : package.Reference, shipment == null ? null : shipment.ShipmentIdentifier, shipment };
            foreach (var source in sources.Where(x => x != null))
            {
                var property = source.GetType().GetProperty(field, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase);
                if (property != null && property.GetIndexParameters().Length == 0)
                {
                    return System.Convert.ToString(property.GetValue(source, null), CultureInfo.InvariantCulture) ?? string.Empty;
                }
            }
            return string.Empty;
        }

        /// <summary>The service of a site as a shipment requests it (= Site.CheckRequestedService's copy).</summary>
        public static WeltaZo.Integration.DataObjects.Shipping.SiteService fW(WeltaZo.Integration.DataObjects.Management.SiteService service)
        {
            return new WeltaZo.Integration.DataObjects.Shipping.SiteService
            {
                CarrierAbbreviation = service.CarrierAbbreviation,
                CarrierServiceCode = service.CarrierServiceCode,
                CarrierServiceDescription = service.CarrierServiceDescription,
                SiteServiceCode = service.SiteServiceCode,
                SiteServiceDescription = service.SiteServiceDescription,
                ServiceLevel = service.ServiceLevel,
                ServiceType = service.ServiceType,
                ServiceTypeCode = service.ServiceTypeCode
            };
        }

        /// <summary>All the bytes of a stream, read to its end.</summary>
        public static byte[] fN(System.IO.Stream stream)
        {
            using (var buffer = new System.IO.MemoryStream())
            {
                stream.CopyTo(buffer);
                return buffer.ToArray();
            }
        }

        /// <summary>True when the bytes begin as a PDF document does (%PDF).</summary>
        public static bool IsPdf(byte[] data)
        {
            return StartsWith(data, 0x25, 0x50, 0x44, 0x46);
        }

        /// <summary>True when the bytes begin with the PNG signature.</summary>
        public static bool IsPng(byte[] data)
        {
            return StartsWith(data, 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A);
        }

        /// <summary>True when the bytes begin as a GIF image does (GIF8).</summary>
        public static bool IsGif(byte[] data)
        {
            return StartsWith(data, 0x47, 0x49, 0x46, 0x38);
        }

        /// <summary>True when the bytes are EPL printer commands: a label that begins with a new line and N (clear the image buffer).</summary>
        public static bool IsEpl(byte[] data)
        {
            return StartsWith(data, 0x0A, 0x4E) || StartsWith(data, 0x0D, 0x0A, 0x4E) || StartsWith(data, 0x4E, 0x0D, 0x0A) || StartsWith(data, 0x4E, 0x0A);
        }

        private static bool StartsWith(byte[] data, params byte[] signature)
        {
            return data != null && data.Length >= signature.Length && signature.Select((b, i) => data[i] == b).All(x => x);
        }

        #endregion

        /// <summary>
        /// An address as rating reads it: street, city, state, postal code and country name.
        /// </summary>
        public static AddressInfo ConvertAddress(WeltaZo.Integration.DataObjects.Shipping.Address address)
        {
            return new AddressInfo
            {
                StreetAddress = address.AddressLine1,
                City = address.City,
                State = address.State,
                Zip = address.PostalCode,
                Country = address.CountryName,
                CountryIsoType = CountryIsoType.US
            };
        }

        /// <summary>
        /// The rating service information of a shipment: its site, the requested site service and
        /// the shipment's account.
        /// </summary>
        public static ServiceInfo ConvertShipment(Shipment shipment)
        {
            var service = shipment.RequestedService == null ? null : shipment.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;
            var info = new ServiceInfo
            {
                SiteName = shipment.ShipmentIdentifier.SiteName,
                CarrierAbbreviation = service == null ? null : service.CarrierAbbreviation,
                RequestedService = service == null ? null : service.SiteServiceCode,
                IsSaturdayDelivery = new ShipmentReferenceLookup(shipment).ContainsName("Saturday Delivery"),
            };
            if (shipment.SiteAccount != null)
            {
                info.AccountIdentifier = new WeltaZo.Integration.DataObjects.Rating.AccountIdentifier
                {
                    SiteName = shipment.SiteAccount.SiteName,
                    CarrierAbbreviation = shipment.SiteAccount.CarrierAbbreviation,
                    SiteAccountName = shipment.SiteAccount.SiteAccountName,
                    SiteAccountNumber = shipment.SiteAccount.SiteAccountNumber,
                };
            }
            return info;
        }

        /// <summary>
        /// A special service as rating reads it: its name, amount and three values.
        /// </summary>
        public static WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo Convert(SpecialService specialService)
        {
            if (specialService.SpecialServiceOptions == null || specialService.SpecialServiceOptions.Length == 0)
            {
                return new WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo(specialService.SpecialServiceName, string.Empty, string.Empty, string.Empty, string.Empty);
            }
            var value = new ReferenceValue(specialService);
            return new WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo(specialService.SpecialServiceName, value.Amount, value.FirstValue, value.SecondValue, value.ThirdValue);
        }

        /// <summary>
        /// The special services of the shipment and of the package, shipment ones first.
        /// </summary>
        public static List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> Convert(Shipment shipment, Package package)
        {
            var services = new List<SpecialService>();
            services.AddRange(shipment.SpecialServices ?? new SpecialService[0]);
            services.AddRange(package == null || package.SpecialServices == null ? new SpecialService[0] : package.SpecialServices);
            return services.Select(Convert).ToList();
        }

        /// <summary>
        /// The special services of the shipment, with those of its packages when asked.
        /// </summary>
        public static List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> Convert(Shipment shipment, bool includePackages)
        {
            var services = new List<SpecialService>(shipment.SpecialServices ?? new SpecialService[0]);
            if (includePackages && shipment.Packages != null)
            {
                services.AddRange(shipment.Packages.Where(x => x.SpecialServices != null).SelectMany(x => x.SpecialServices));
            }
            return services.Select(Convert).ToList();
        }

        /// <summary>
        /// A rated special service charge as the ship results keep it; null stays null.
        /// </summary>
        public static WeltaZo.Integration.SpecialServiceCharge ConvertSpecialServiceRate(WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge charge)
        {
            if (charge == null)
            {
                return null;
            }
            return new WeltaZo.Integration.SpecialServiceCharge(charge.SpecialServiceName) { PubCharge = charge.PublicCharge, NegCharge = charge.NegotiatedCharge };
        }
    }
}
