/*
 * Data types for countries and postal codes. CountryInfo holds a name and three ISO codes fixed at
 * construction, plus alternate-name and postal-format lists that can be replaced.
 * InvalidCountryInfo is a placeholder whose name is a fixed marker string and whose codes are
 * empty. PostalCodeFormat is a read-only record describing one format.
 */
using System.Collections.Generic;

namespace at
{
   internal class CountryInfo
   {
      private readonly string countryName;
      private readonly string isoAlpha2;
      private readonly string isoAlpha3;
      private readonly string isoNumeric3;
      /// <summary>
      /// Starts empty and is protected so subclasses can fill it; the public setter can still
      /// replace it, including with null.
      /// </summary>
      protected List<string> alternateNames = new List<string>();
      /// <summary>
      /// Starts empty, like the alternate names; it can hold several formats for one country.
      /// </summary>
      protected List<PostalCodeFormat> postalCodeFormats = new List<PostalCodeFormat>();

      public CountryInfo(string countryName, string isoAlpha2, string isoAlpha3, string isoNumeric3)
      {
         this.countryName = countryName;
         this.isoAlpha2 = isoAlpha2;
         this.isoAlpha3 = isoAlpha3;
         this.isoNumeric3 = isoNumeric3;
      }

      public string CountryName
      {
         get { return this.countryName; }
      }

      public string IsoAlpha2
      {
         get { return this.isoAlpha2; }
      }

      public string IsoAlpha3
      {
         get { return this.isoAlpha3; }
      }

      public string IsoNumeric3
      {
         get { return this.isoNumeric3; }
      }

      public List<string> AlternateNames
      {
         get { return this.alternateNames; }
         set { this.alternateNames = value; }
      }

      public List<PostalCodeFormat> PostalCodeFormats
      {
         get { return this.postalCodeFormats; }
         set { this.postalCodeFormats = value; }
      }
   }

   internal class InvalidCountryInfo : CountryInfo
   {
      /// <summary>
      /// Passes the marker name and three empty codes, so callers can spot an invalid country by
      /// its CountryName.
      /// </summary>
      public InvalidCountryInfo() : base(CountryNameIsNotValid, string.Empty, string.Empty, string.Empty) { }
      /// <summary>
      /// The marker string stored as the name of every InvalidCountryInfo.
      /// </summary>
      private static string CountryNameIsNotValid = "CountryNameIsNotValid";
   }

   internal class PostalCodeFormat
   {
      public readonly string CountryName;
      public readonly string Description;
      public readonly string RawFormat;
      public readonly string FormatExpression;
      /// <summary>
      /// Only stored here; nothing in this type checks a postal code against it.
      /// </summary>
      public readonly int MinLength;

      public PostalCodeFormat(string countryName, string description, string rawFormat, string formatExpression, int minLength)
      {
         this.CountryName = countryName;
         this.Description = description;
         this.RawFormat = rawFormat;
         this.FormatExpression = formatExpression;
         this.MinLength = minLength;
      }
   }
}
