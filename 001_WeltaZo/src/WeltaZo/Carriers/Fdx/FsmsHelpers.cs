/*
 * Converts values between application types and the FSMS text formats for dates, currency,
 * weights, postal codes and Y/N flags. It also builds a PackageRate from a rate reply. Most parse
 * failures produce an empty string or 0 instead of an exception. Currency goes out as whole cents
 * rounded up and comes back divided by 100.
 */
using System;
using System.Globalization;
using System.Linq;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Carriers.Fdx.Fsms;

namespace WeltaZo.Carriers.Fdx
{
	/// <summary>
	/// Helper methods for converting values to and from
	/// </summary>
	internal sealed class FsmsHelpers
	{
		private FsmsHelpers()
		{ }
		/// <summary>
		/// Null gives an empty string. Otherwise accent marks are removed, then every double quote;
		/// for example, 12" box becomes "12 box".
		/// </summary>
		public static string ReplaceQuotes(object value)
		{
			if (value == null) { return string.Empty; }
			return StringFilter.RemoveAccentMarks(value.ToString()).Replace("\"",string.Empty);
		}
		/// <summary>
		/// Text that DateTime.TryParse rejects under the current culture gives an empty string.
		/// Otherwise the result is formatted as yyyyMMdd.
		/// </summary>
		public static string ConvertDateToFsms(string date)
		{
			DateTime dt;
			if (!DateTime.TryParse(date, out dt))
				return string.Empty;
			return ConvertDateToFsms(dt);
		}
		public static string ConvertDateToFsms(DateTime date)
		{
			return date.ToString(FormatDateForFsms); 
		}

		public static string ConvertCurrencyToFsms(string amount, int currentPackage, int totalPackages)
		{
			decimal parsedAmount;
			if (!decimal.TryParse(amount, out parsedAmount))
				return string.Empty;

			// Unparseable text gives an empty string. Otherwise ConvertedCurrency decides this
			// package's share of the total before it is turned into cents.
			return ConvertCurrencyToFsms(ConvertedCurrency.GetAllocatedPackageTotal(parsedAmount, currentPackage, totalPackages));
		}

		public static string ConvertCurrencyToFsms(string amount)
		{
			decimal parsedAmount;
			if (!decimal.TryParse(amount, out parsedAmount))
				return string.Empty;

			return ConvertCurrencyToFsms(parsedAmount);
		}

		public static string ConvertCurrencyToFsms(decimal amount)
		{
			// Multiplies by 100 and rounds up. For example, 12.341 gives 1234.1, which becomes
			// 1235; -1.005 gives -100.5, which becomes -100.
			return Math.Ceiling(amount * 100).ToString();
		}

		public static string ConvertCurrencyToFsms(decimal? amount)
		{
			// Null gives an empty string. Otherwise the conversion is the same as the decimal
			// overload.
			if (!amount.HasValue)
				return string.Empty;

			return Math.Ceiling(amount.Value * 100).ToString();
		}

		public static decimal ConvertCurrencyFromFsms(string amount)
		{
			decimal parsedAmount;
			if (decimal.TryParse(amount, out parsedAmount))
			{
				// Cents back to currency: "1235" gives 12.35. Unparseable text gives 0.
				return parsedAmount * (decimal) .01;
			}
			return 0;
		}

		public static DateTime? ConvertDateFromFsms(string date)
		{
			if (string.IsNullOrEmpty(date)) { return null; }
		   // Null or empty gives null. Any other text must match yyyyMMdd exactly, or ParseExact
		   // throws FormatException.
		   return DateTime.ParseExact(date, FormatDateForFsms, CultureInfo.CurrentCulture);
		}

		public static string ConvertWeightToFsms(string amount)
		{
			decimal parsedAmount;
			if (!decimal.TryParse(amount, out parsedAmount))
				return string.Empty;

			// Rounds up to a whole unit, then multiplies by 1000: "2.1" gives 3000. Unparseable
			// text gives an empty string.
			return (Math.Ceiling(parsedAmount) * 1000).ToString();
		}

		public static string ConvertWeightToFsms(decimal amount)
		{
			try
			{
				// Multiplies by 100 and rounds to the nearest whole number, with halves going to
				// the even neighbour: 2.345 gives 234.5, which becomes 234. An overflow gives an
				// empty string.
				return string.Format("{0}", System.Convert.ToInt32(amount * 100));
			}
			catch (ArgumentException)
			{
				return string.Empty;
			}
			catch (FormatException)
			{
				return string.Empty;
			}
			catch (OverflowException)
			{
				return string.Empty;
			}
		}

		public static string ConvertRoundedWeightToFsms(decimal amount)
		{
			// Rounds up first, then multiplies by 100: 2.1 gives 300.
			return (Math.Ceiling(amount) * 100).ToString();
		}

		public static string ConvertWeightToFsms(decimal amount, string uom)
		{
			if (string.IsNullOrEmpty(uom))
			{
				return Math.Ceiling(amount).ToString();
			}
			// Only a unit starting with "k", in either case, multiplies by 10. For example, 2.1
			// with "kg" gives 30, and with "lb" or no unit gives 3.
			if (uom.ToLower().StartsWith("k"))
			{
				return (Math.Ceiling(amount) * 10).ToString();
			}
			return Math.Ceiling(amount).ToString();
		}

		public static int ConvertWeightFromFsms(string value)
		{
			// Used for weights, zone and service level alike. Empty text or text that is not a
			// plain integer, such as "12.5", gives 0.
			if (string.IsNullOrEmpty(value)) { return 0; }
			int result;
			if (int.TryParse(value, out result))
			{
				return result;
			}
			return 0;
		}

		public static string ConvertCountryCodeToFsms(string value)
		{
			return StringFilter.FilterAccentMarks(value);
		}
		public static string ConvertPostalCodeToFsms(string value)
		{
			PostalCode wsPostal = new PostalCode(value);
			// A postal code that PostalCode accepts is sent in its US zip form. Anything else is
			// only stripped of accent marks.
			if (wsPostal.IsValid)
			{
				return wsPostal.USZipCode;
			}
			else
			{
				return StringFilter.FilterAccentMarks(value);
			}
		}

		public static string ConvertFlagToFsms(bool? value)
		{
			// Null and false both give "N". Only true gives "Y".
			if (!value.HasValue)
				return "N";

			if (!value.Value)
				return "N";

			return "Y";
		}

		public static string ConvertOptionalFlagToFsms(bool? value)
		{
			// Unlike ConvertFlagToFsms, null gives an empty string so that the field can be left
			// blank.
			if (!value.HasValue)
				return "";

			return ConvertFlagToFsms(value.Value);
		}

        /// <summary>
        /// Shared by both date directions, so outgoing and incoming dates use the same yyyyMMdd
        /// shape.
        /// </summary>
        private static readonly string FormatDateForFsms = "yyyyMMdd";

        #region Rating Helper Methods

        /// <summary>
			/// Returns a <see cref="PackageRate"/> object that corresponds to the owner account using the
			/// data in the response message. 
			/// </summary>
			/// <remarks>Properties in the package that are not directly set in the reply, must be handled in the
			/// calling code. Indirectly set properties include the account information, service, ship date, 
			/// and site name.</remarks>
			/// <param name="accountIdentifier"></param>
			/// <param name="service"></param>
			/// <param name="p"></param>
			/// <param name="shipDate"></param>
			/// <param name="reply"></param>
			/// <returns></returns>
			public static PackageRate Convert(AccountIdentifier accountIdentifier, SiteService service,
		        PackageInfo p, DateTime shipDate, PackageRateReply reply, RateResultType rateResultType)
			{
                // Delegates with setServiceLevelForGround false, so the service level always comes
                // from the service.
                return Convert(accountIdentifier, service, p, shipDate, reply, rateResultType, false);
			}

		    public static PackageRate Convert(AccountIdentifier accountIdentifier, SiteService service,
		        PackageInfo p, DateTime shipDate, PackageRateReply reply, RateResultType rateResultType, bool setServiceLevelForGround)
		    {
                PackageRate rate = new PackageRate();
                rate.AccountIdentifier = accountIdentifier;
                rate.CarrierAbbreviation = service.CarrierAbbreviation;
                rate.CarrierServiceCode = service.CarrierServiceCode;
                rate.CarrierServiceDescription = service.CarrierServiceDescription;
                rate.PackageWeight = new PackageWeight();
                rate.PackageWeight.ActualWeight = p.ActualWeight;
                rate.PackageWeight.DimHeight = p.DimHeight;
                rate.PackageWeight.DimLength = p.DimLength;
                rate.PackageWeight.DimWidth = p.DimWidth;

                // Reply weights and zone are parsed as integers. Missing or non-integer values
                // become 0.
                rate.PackageWeight.DimWeight = FsmsHelpers.ConvertWeightFromFsms(reply.DimensionalWeight);
                rate.PackageWeight.ShipWeight = FsmsHelpers.ConvertWeightFromFsms(reply.BillableWeight);
                switch (rateResultType)
                {
                    case RateResultType.BaseFreight:
                        // negotiated rate is the first non-zero value from: freight amount or freight list amount, less the package discount
                        // public rate is the first non-zero value from: freight list amount or freight amount
                        rate.NegRate = FsmsHelpers.FirstNonZeroValue(
                            FsmsHelpers.ConvertCurrencyFromFsms(reply.FreightAmount),
                            FsmsHelpers.ConvertCurrencyFromFsms(reply.FreightListAmount)) -
                            FsmsHelpers.FirstNonZeroValue(FsmsHelpers.ConvertCurrencyFromFsms(reply.DiscountAmountPackage));

                        rate.PubRate = FsmsHelpers.FirstNonZeroValue(
                            FsmsHelpers.ConvertCurrencyFromFsms(reply.FreightListAmount),
                            FsmsHelpers.ConvertCurrencyFromFsms(reply.FreightAmount));
                        break;
                    // Example: total charges "0", net "2500" and discount "300" give 25.00 - 3.00
                    // = 22.00 negotiated and 25.00 public. Non-zero total charges win over the net
                    // calculation.
                    case RateResultType.TotalAmount:
                    default:
                        // negotiated rate is the first non-zero value from: total charges or (net charges - package discount)
                        // public rate is the first non-zero value from: net charges or total charges
                        rate.NegRate = FsmsHelpers.FirstNonZeroValue(
                            FsmsHelpers.ConvertCurrencyFromFsms(reply.ChargesAmount),
                            FsmsHelpers.FirstNonZeroValue(FsmsHelpers.ConvertCurrencyFromFsms(reply.NetChargeAmountPackage)) -
                            FsmsHelpers.FirstNonZeroValue(FsmsHelpers.ConvertCurrencyFromFsms(reply.DiscountAmountPackage)));

                        rate.PubRate = FsmsHelpers.FirstNonZeroValue(
                            FsmsHelpers.ConvertCurrencyFromFsms(reply.NetChargeAmountPackage),
                            FsmsHelpers.ConvertCurrencyFromFsms(reply.ChargesAmount));
                        break;
                }

                rate.RouteCode = reply.PostalCode;

                // Ground services with the flag set take the service level from the reply's
                // message field. All other cases use the service's own level. Both are parsed as
                // integers, so other text gives 0.
                if ((rate.CarrierServiceCode == "FDXG" || rate.CarrierServiceCode == "FDXH" ) && setServiceLevelForGround)
                {
                    rate.ServiceLevel = FsmsHelpers.ConvertWeightFromFsms(reply.FSMSMessageField);
                }
                else
                {
                    rate.ServiceLevel = FsmsHelpers.ConvertWeightFromFsms(service.ServiceLevel); 
                }
                rate.ShipDate = shipDate;
                rate.SiteName = accountIdentifier.SiteName;
                rate.SiteServiceCode = service.SiteServiceCode;
                rate.SiteServiceDescription = service.SiteServiceDescription;
                rate.Zone = new Zone();
                rate.Zone.ZoneNumber = FsmsHelpers.ConvertWeightFromFsms(reply.ZoneNumber);
                return rate;
		        
		    }
		   

        #endregion

		public static string NonEmptyString(string value)
		{
			// Null or empty gives an empty string. Otherwise the value is upper-cased.
			return NonEmptyString(value, string.Empty);
		}

		public static string UpperNonEmptyString(string value)
		{
			// Null or empty gives a single space, and "ab" gives "AB".
			return NonEmptyString(value, " ");
		}

        public static string NonEmptyString(string value, string defaultValue)
        {
            // A missing value falls back to the default, which is upper-cased unless it is itself
            // null or empty.
            if (string.IsNullOrEmpty(value))
            {
                if (!string.IsNullOrEmpty(defaultValue))
                {
                    return defaultValue.ToUpper();
                }
                return defaultValue;
            }
            return value.ToUpper();
        }

		public static string UpperStringNoZeroes(string value)
		{
			int data = 0;
			// Drops leading zeros through an integer round trip: "00123" gives "123". Text that is
			// not an integer gives an empty string.
			if (!string.IsNullOrEmpty(value)
				&& int.TryParse(value, out data))
			{
				return data.ToString();
			}
			return string.Empty;
		}

		public static decimal FirstNonZeroValue(params decimal[] values)
		{
            if (values == null)
                return 0;

            // Returns the first strictly positive value, so (0, -5, 7) gives 7. Returns 0 when
            // there is none or the array is null.
            return values.Where(x => x > 0).FirstOrDefault();
		}

        public static string FirstNonZeroValue(params string[] values)
        {
            if (values == null)
                return string.Empty;

            // Returns the first non-null, non-empty string, or an empty string when there is none.
            return values.Where(x => !string.IsNullOrEmpty(x)).FirstOrDefault() ?? string.Empty;
        }
    }
}
