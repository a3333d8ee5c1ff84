/*
 * Checks whether a postal code looks like a US ZIP and derives its five-character base and a
 * hyphenated form. Every value is computed from the stored input on each read.
 */
using System.Text.RegularExpressions;

namespace at
{
   internal class ZipCodeInfo
   {
      readonly string input;
      /// <summary>
      /// Checked in order with Regex.IsMatch, which is not anchored, so a match anywhere in the
      /// input counts.
      /// </summary>
      readonly string[] patterns = new[] { @"\d{5}-\d{4}", @"\d{5}", @"\d{9}" };

      public ZipCodeInfo(string input)
      {
         this.input = input;
      }

      public bool HasValidFormat
      {
         get
         {
            foreach (var pattern in patterns)
            {
               // A null input makes Regex.IsMatch throw ArgumentNullException.
               if (Regex.IsMatch(this.input, pattern)) return true;
            }

            return false;
         }
      }

      public bool CanPad
      {
         // True for matching inputs longer than five characters, e.g. "123456789" or "12345-6789",
         // but not "12345".
         get { return HasValidFormat && this.input.Length > 5; }
      }

      public string Original
      {
         get { return this.input; }
      }

      public string Base
      {
         // For a matching input, returns the first five characters, e.g. "12345-6789" gives
         // "12345"; otherwise returns the input unchanged.
         get { return HasValidFormat ? this.input.Substring(0, 5) : Original; }
      }

      public string PaddedZipCode
      {
         get
         {
            if (HasValidFormat)
            {
               // A nine-character input gets a hyphen after the fifth character, e.g. "123456789"
               // becomes "12345-6789"; other matching inputs come back unchanged.
               if (this.input.Length == 9) return this.input.Insert(5, "-");
               else return this.input;
            }
            else
            {
               return Original;
            }
         }
      }
   }
}
