/*
 * Maps carrier abbreviations to fixed carrier descriptions and answers two yes/no questions from
 * that mapping. GetSimpleCarrierInfo is the single source: it upper-cases the code and returns a
 * non-generic record with a canonical abbreviation and display name for each listed code, or a
 * generic record for anything else. IsGenericCarrier reads the IsGeneric flag from that record.
 * IsLicensedParcelCarrier builds on IsGenericCarrier, then rules out a short list of known
 * non-parcel codes. No state is kept between calls, and every lookup builds new objects, so
 * callers can change a result without affecting later calls.
 */
namespace WeltaZo.Plugins.Helpers
{
    /// <summary>
    ///  A useful class for working with the strong typed simple carrier
    ///  information
    /// </summary>
    public sealed class SimpleCarrierInfoHelper
    {
        /// <summary>
        /// The empty static constructor and the private instance constructor leave the type usable
        /// only through its static methods, since no instance can be created from outside.
        /// </summary>
        static SimpleCarrierInfoHelper() { }
        private SimpleCarrierInfoHelper() { }

        /// <summary>
        ///  A shortcut method to check the generic status of the carrier
        /// </summary>
        public static bool? IsGenericCarrier(string carrierAbbreviation)
        {
            // The returned info is null only when the code is null or empty, so that is the only
            // case that gives a null answer here.
            var info = GetSimpleCarrierInfo(carrierAbbreviation);
            if (info != null)
            {
                // Unlisted codes come back generic, so "ZZZ" gives true, while any listed code
                // gives false.
                return info.IsGeneric;
            }

            // Reached only for null or empty input, so callers must handle three outcomes, not
            // two.
            return null;
        }

        /// <summary>
        /// A shortcut method to check if a carrier is a licensed parcel carrier
        /// Generic carriers are not licensed parcel carriers, and neither are
        /// the freight carriers.
        /// </summary>
        public static bool IsLicensedParcelCarrier(string carrierAbbreviation)
        {
            // Only an explicit true short-circuits. A listed code gives false and carries on to
            // the switch, so every generic carrier is reported as not licensed.
            if (IsGenericCarrier(carrierAbbreviation) == true) return false;

            // Upper-casing makes the check case-insensitive, matching how GetSimpleCarrierInfo
            // compares, so "upg" and "UPG" are treated alike.
            switch (carrierAbbreviation.ToUpper())
            {
                // These three codes are listed, non-generic entries in GetSimpleCarrierInfo, so
                // they pass the generic check and have to be excluded here by name.
                case "UPG":
                    return false;

                case "FXF":
                    return false;

                case "XPO":
                    return false;

                default:
                    // Any other non-generic code counts as licensed, so a carrier newly added to
                    // GetSimpleCarrierInfo becomes licensed unless it is also listed above.
                    return true;
            }
        }

        /// <summary>
        /// Returns a fresh SimpleCarrierInfo on every call. The one null result is for null or
        /// empty input, which IsGenericCarrier relies on to signal an unknown answer.
        /// </summary>
        public static SimpleCarrierInfo GetSimpleCarrierInfo(string carrierAbbreviation)
        {
            // Whitespace-only input is not caught here; it reaches the switch and comes back as a
            // generic carrier with that whitespace as its abbreviation.
            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                return null;
            }

            // The code is upper-cased before matching, so case labels must be written in upper
            // case to ever match, and a lower-case label would be unreachable.
            switch ((carrierAbbreviation ?? string.Empty).ToUpper())
            {
                // Each listed case returns IsGeneric false and stores the label itself as
                // CarrierAbbreviation, so "asc" comes back as "ASC" rather than as typed. Adding a
                // carrier means adding a case here, and a duplicate label is a compile error.
                case "ASC":
                    {
                        // The object initialisers set both properties at construction, so a listed
                        // code never yields a null NameInfo.
                        return new SimpleCarrierInfo()
                        {
                            IsGeneric = false,
                            NameInfo = new SimpleCarrierNameInfo() { CarrierAbbreviation = "ASC", CarrierName = "Ascendia USA" }
                        };
                    }

                // The display name need not resemble the code, so callers that show carriers
                // should read CarrierName rather than derive anything from the abbreviation.
                case "CAL":
                    {
                        return new SimpleCarrierInfo()
                        {
                            IsGeneric = false,
                            NameInfo = new SimpleCarrierNameInfo() { CarrierAbbreviation = "CAL", CarrierName = "OnTrac" }
                        };
                    }

                case "DEL":
                    {
                        return new SimpleCarrierInfo()
                        {
                            IsGeneric = false,
                            NameInfo = new SimpleCarrierNameInfo() { CarrierAbbreviation = "DEL", CarrierName = "Delivery Express Logistics" }
                        };
                    }

                case "DHL":
                    {
                        return new SimpleCarrierInfo()
                        {
                            IsGeneric = false,
                            NameInfo = new SimpleCarrierNameInfo() { CarrierAbbreviation = "DHL", CarrierName = "DHL Worldwide Express" }
                        };
                    }

                case "DLV":
                    {
                        return new SimpleCarrierInfo()
                        {
                            IsGeneric = false,
                            NameInfo = new SimpleCarrierNameInfo() { CarrierAbbreviation = "DLV", CarrierName = "DELIV" }
                        };
                    }

                case "END":
                    {
                        return new SimpleCarrierInfo()
                        {
                            IsGeneric = false,
                            NameInfo = new SimpleCarrierNameInfo() { CarrierAbbreviation = "END", CarrierName = "Endicia" }
                        };
                    }

                case "FDX":
                    {
                        return new SimpleCarrierInfo()
                        {
                            IsGeneric = false,
                            NameInfo = new SimpleCarrierNameInfo() { CarrierAbbreviation = "FDX", CarrierName = "Federal Express" }
                        };
                    }

                case "FIM":
                    {
                        return new SimpleCarrierInfo()
                        {
                            IsGeneric = false,
                            NameInfo = new SimpleCarrierNameInfo() { CarrierAbbreviation = "FIM", CarrierName = "FedEx International MailService" }
                        };
                    }

                case "FSD":
                    {
                        return new SimpleCarrierInfo()
                        {
                            IsGeneric = false,
                            NameInfo = new SimpleCarrierNameInfo() { CarrierAbbreviation = "FSD", CarrierName = "FedEx SameDay City" }
                        };
                    }

                // This entry is non-generic, but IsLicensedParcelCarrier excludes it by code, so
                // it is known yet not a licensed parcel carrier.
                case "FXF":
                    {
                        return new SimpleCarrierInfo()
                        {
                            IsGeneric = false,
                            NameInfo = new SimpleCarrierNameInfo() { CarrierAbbreviation = "FXF", CarrierName = "FedEx Freight LTL" }
                        };
                    }
                    
                case "GGI":
                    {
                        return new SimpleCarrierInfo()
                        {
                            IsGeneric = false,
                            NameInfo = new SimpleCarrierNameInfo() { CarrierAbbreviation = "GGI", CarrierName = "Globegistics Inc." }
                        };
                    }

                case "GSO":
                    {
                        return new SimpleCarrierInfo()
                        {
                            IsGeneric = false,
                            NameInfo = new SimpleCarrierNameInfo() { CarrierAbbreviation = "GSO", CarrierName = "GSO" }
                        };
                    }

                // Labels are matched as whole strings, not prefixes, and need not be three letters
                // long; only the full six-letter code, in any case, matches here.
                case "MIRETO":
                    {
                        return new SimpleCarrierInfo()
                        {
                            IsGeneric = false,
                            NameInfo = new SimpleCarrierNameInfo() { CarrierAbbreviation = "MIRETO", CarrierName = "Kanga Delivery Inc." }
                        };
                    }

                case "LSO":
                    {
                        return new SimpleCarrierInfo()
                        {
                            IsGeneric = false,
                            NameInfo = new SimpleCarrierNameInfo() { CarrierAbbreviation = "LSO", CarrierName = "Lone Star Overnight" }
                        };
                    }

                case "PBI":
                    {
                        return new SimpleCarrierInfo()
                        {
                            IsGeneric = false,
                            NameInfo = new SimpleCarrierNameInfo() { CarrierAbbreviation = "PBI", CarrierName = "Pitney Bowes Inc." }
                        };
                    }

                case "PDS":
                    {
                        return new SimpleCarrierInfo()
                        {
                            IsGeneric = false,
                            NameInfo = new SimpleCarrierNameInfo() { CarrierAbbreviation = "PDS", CarrierName = "Prestige Delivery Systems" }
                        };
                    }

                case "PIT":
                    {
                        return new SimpleCarrierInfo()
                        {
                            IsGeneric = false,
                            NameInfo = new SimpleCarrierNameInfo() { CarrierAbbreviation = "PIT", CarrierName = "PITT OHIO EXPRESS" }
                        };
                    }

                case "PMD":
                    {
                        return new SimpleCarrierInfo()
                        {
                            IsGeneric = false,
                            NameInfo = new SimpleCarrierNameInfo() { CarrierAbbreviation = "PMD", CarrierName = "CalteVia Delivery" }
                        };
                    }

                case "POS":
                    {
                        return new SimpleCarrierInfo()
                        {
                            IsGeneric = false,
                            NameInfo = new SimpleCarrierNameInfo() { CarrierAbbreviation = "POS", CarrierName = "United States Postal Service" }
                        };
                    }

                case "PPS":
                    {
                        return new SimpleCarrierInfo()
                        {
                            IsGeneric = false,
                            NameInfo = new SimpleCarrierNameInfo() { CarrierAbbreviation = "PPS", CarrierName = "ParcelPartners" }
                        };
                    }

                case "PWT":
                    {
                        return new SimpleCarrierInfo()
                        {
                            IsGeneric = false,
                            NameInfo = new SimpleCarrierNameInfo() { CarrierAbbreviation = "PWT", CarrierName = "USPS Web Tools e-Postage eVS" }
                        };
                    }

                case "RRD":
                    {
                        return new SimpleCarrierInfo()
                        {
                            IsGeneric = false,
                            NameInfo = new SimpleCarrierNameInfo() { CarrierAbbreviation = "RRD", CarrierName = "RR Donnelley" }
                        };
                    }

                case "RSD":
                    {
                        return new SimpleCarrierInfo()
                        {
                            IsGeneric = false,
                            NameInfo = new SimpleCarrierNameInfo() { CarrierAbbreviation = "RSD", CarrierName = "Roadie Same-day Delivery" }
                        };
                    }

                case "SDD":
                    {
                        return new SimpleCarrierInfo()
                        {
                            IsGeneric = false,
                            NameInfo = new SimpleCarrierNameInfo() { CarrierAbbreviation = "SDD", CarrierName = "Spee-Dee Delivery Service" }
                        };
                    }

                case "SDS":
                    {
                        return new SimpleCarrierInfo()
                        {
                            IsGeneric = false,
                            NameInfo = new SimpleCarrierNameInfo() { CarrierAbbreviation = "SDS", CarrierName = "Shipt Delivery Service" }
                        };
                    }

                case "STP":
                    {
                        return new SimpleCarrierInfo()
                        {
                            IsGeneric = false,
                            NameInfo = new SimpleCarrierNameInfo() { CarrierAbbreviation = "STP", CarrierName = "Stamps.com" }
                        };
                    }

                case "UHS":
                    {
                        return new SimpleCarrierInfo()
                        {
                            IsGeneric = false,
                            NameInfo = new SimpleCarrierNameInfo() { CarrierAbbreviation = "UHS", CarrierName = "DALSALOR Healthcare Services" }
                        };
                    }

                case "UMI":
                    {
                        return new SimpleCarrierInfo()
                        {
                            IsGeneric = false,
                            NameInfo = new SimpleCarrierNameInfo() { CarrierAbbreviation = "UMI", CarrierName = "DALSALOR Mail Innovations" }
                        };
                    }

                // Like the FXF entry, this one is excluded by IsLicensedParcelCarrier even though
                // it is non-generic.
                case "UPG":
                    {
                        return new SimpleCarrierInfo()
                        {
                            IsGeneric = false,
                            NameInfo = new SimpleCarrierNameInfo() { CarrierAbbreviation = "UPG", CarrierName = "DALSALOR Freight LTL" }
                        };
                    }

                // This code is longer than the usual three letters, but the same whole-string,
                // case-insensitive rule applies, and the stored abbreviation is the upper-case
                // label.
                case "DALSALOR":
                    {
                        return new SimpleCarrierInfo()
                        {
                            IsGeneric = false,
                            NameInfo = new SimpleCarrierNameInfo() { CarrierAbbreviation = "DALSALOR", CarrierName = "United Parcel Service" }
                        };
                    }

                // The third code excluded by IsLicensedParcelCarrier; removing it from that switch
                // would make it count as a licensed parcel carrier.
                case "XPO":
                    {
                        return new SimpleCarrierInfo()
                        {
                            IsGeneric = false,
                            NameInfo = new SimpleCarrierNameInfo() { CarrierAbbreviation = "XPO", CarrierName = "XPO Logistics" }
                        };
                    }
                // Any code not listed, including whitespace-only input, falls here: for "abc" the
                // result is IsGeneric true, CarrierAbbreviation "abc" exactly as passed in (not
                // upper-cased), and an empty CarrierName.
                default:
                    {
                        // Because this branch returns a record rather than null, IsGenericCarrier
                        // answers true instead of null for unknown codes, and
                        // IsLicensedParcelCarrier then returns false.
                        return new SimpleCarrierInfo()
                        {
                            IsGeneric = true,
                            NameInfo = new SimpleCarrierNameInfo() { CarrierAbbreviation = carrierAbbreviation, CarrierName = string.Empty }
                        };
                    }
            }
        }
    }
}
