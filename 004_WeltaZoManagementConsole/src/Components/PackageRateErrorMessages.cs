/*
 * Maps a package-rate exception type to a fixed message for users and formats any parameters into
 * it. Types not in its table get a generic message.
 */
using System;
using System.Collections.Generic;

namespace WeltaZo.ManagementConsole.Components
{
    public class PackageRateErrorMessages
    {
        /// <summary>
        /// Looks up the runtime type of ex, so ex must not be null.
        /// </summary>
        public static string GetFriendlyMessage(Exception ex, params string[] parameters)
        {
            return GetFriendlyMessage(ex.GetType(), parameters);
        }

        public static string GetFriendlyMessage(Type exceptionType, params string[] parameters)
        {
            // The table is rebuilt on every call. Lookup is by exact Type, so an exception type
            // derived from one listed here gets the generic message.
            var exceptionFriendlyMessages = new Dictionary<Type, string>
            {
                { typeof(PackageRateMissingCarrierRowException),"Rate sheet carrier header row is missing." },
                { typeof(PackageRateMissingCarrierAbbreviationException),"One or more carrier abbreviation value(s) missing."},
                { typeof(PackageRateFileAndSelectedCarrierMismatchException),"File does not match selected carrier abbreviation."},
                { typeof(PackageRateInvalidCarrierAbbreviationException),"Invalid carrier abbreviation character(s). (Alpha numeric only)"},
                
                { typeof(PackageRateMissingServiceRowException),"Rate sheet service header row is missing."},
                { typeof(PackageRateMissingServiceCodeException),"One or more service code value(s) missing."},
                { typeof(PackageRateInvalidServiceCodeException),"Invalid service code character(s). (Alpha numeric only)"},
                
                { typeof(PackageRateMissingZoneRowException),"Rate sheet zone header row is missing."},
                { typeof(PackageRateHeadersLengthMismatchException),"Rate sheet header rows' column length mismatch"},
                { typeof(PackageRateMissingZoneException),"One or more zone value(s) missing."},
                { typeof(PackageRateInvalidZoneException),"Invalid zone value character(s). (Digits only)"},

                { typeof(PackageRateDataLengthMismatchException),"Rows do not have the same number of columns."},
                { typeof(PackageRateInvalidWeightException),"Invalid value in the weight column."},
                { typeof(PackageRateInvalidRateException),"Invalid rate value in data."},
                { typeof(PackageRateInvalidRateInRowException),"Data element at row {0} is not valid."},
                { typeof(PackageRateMissingDataException),"Rate sheet does not contain any rate data"},
            };

            if (exceptionFriendlyMessages.ContainsKey(exceptionType))
            {
                string baseMessage = exceptionFriendlyMessages[exceptionType];
                // A null parameters array becomes empty. Only the row message contains {0}:
                // passing "7" for PackageRateInvalidRateInRowException gives "Data element at row
                // 7 is not valid.", while passing no arguments for it makes string.Format throw
                // FormatException. Extra arguments to the other messages are ignored.
                object[] args = parameters ?? new string[0];
                return string.Format(baseMessage, args);
            }
            else
            {
                return "An unexpected error oocured.";
            }
        }
    }
}
