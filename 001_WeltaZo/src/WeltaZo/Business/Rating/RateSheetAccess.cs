using System.Data;
using System.Linq;
using System.Text;
using Bx;
using Fz;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Resources;
using WeltaZo.Data;
using App.Shipping.Support;

namespace WeltaZo.Business.Rating
{
    /// <summary>
    /// Process-wide defaults, set once by the static constructor and never instantiated.
    /// </summary>
    internal sealed class RatingDefaults
    {
        public static string ApplicationName;

        public static string DefaultCountry;

        static RatingDefaults()
        {
            ApplicationName = "SOLMEREN Rating";
            DefaultCountry = "United States";
        }

        private RatingDefaults()
        {
        }
    }

    /// <summary>
    /// Class used to access rating related information.
    /// </summary>
    internal class RateSheetAccess
    {
        /// <summary>
        /// Only static members are used, so instances are not allowed.
        /// </summary>
        private RateSheetAccess()
        {
        }

        /// <summary>
        /// Find the account info by carrier and account number or name.
        /// </summary>
        /// <param name="carrierAbbreviation"></param>
        /// <param name="accountNumber"></param>
        /// <param name="accountName"></param>
        /// <returns>Account info object if found.</returns>
        public static CarrierAccountInfo FindSiteCarrierAccount(string carrierAbbreviation, string accountNumber, string accountName)
        {
            // A missing account makes the loader return null, which HttpCache.Get turns into an
            // exception instead of a null result.
            return HttpCache.Get<CarrierAccountInfo>(
                new SiteCarrierAccountCacheKey(carrierAbbreviation, accountNumber, accountName),
                LoadSiteCarrierAccount);
        }

        /// <summary>
        /// Matches on carrier plus either the account number or the account name; only the first
        /// row is used, and row order is not specified when both match different accounts.
        /// </summary>
        public static CarrierAccountInfo LoadSiteCarrierAccount(CacheKey key)
        {
            // This assumes the key is a SiteCarrierAccountCacheKey; any other key type leads to a
            // NullReferenceException below.
            SiteCarrierAccountCacheKey accountKey = key as SiteCarrierAccountCacheKey;

            const string sql = @"
                            select 
	                            SiteName,
	                            CarrierAbbreviation,
	                            AccountNumber,
	                            AccountName,
	                            SiteAccountId
                            from 
	                            rstSites 
	                            inner join rstSiteAccounts on SiteId = Site_ID
	                            inner join rstSiteCarriers on SiteCarrier_ID = SiteCarrierID 
	                            inner join rstCarriers on Carrier_Id = CarrierID
                            where 
	                            CarrierAbbreviation = @CarrierAbbreviation and 
	                            (AccountNumber = @AccountNumber or AccountName = @AccountName)
                    ";

            StatementParameters sqlParameters = new StatementParameters();
            sqlParameters.Add("@CarrierAbbreviation", accountKey.CarrierAbbreviation);
            sqlParameters.Add("@AccountNumber", accountKey.AccountNumber);
            sqlParameters.Add("@AccountName", accountKey.AccountName);

            using (DatabaseClient cmd = new DatabaseClient(DataSources.WeltaZo))
            {
                using (IDataReader reader = cmd.ExecuteReader(sql, sqlParameters))
                {
                    if (reader.Read())
                    {
                        // GetString throws on NULL columns, so each of these columns must be
                        // non-null in the database.
                        return new CarrierAccountInfo
                        {
                            SiteName = reader.GetString(0),
                            CarrierAbbreviation = reader.GetString(1),
                            AccountNumber = reader.GetString(2),
                            AccountName = reader.GetString(3),
                            SiteAccountId = reader.GetInt32(4)
                        };
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// An unknown site still yields a fallback address, and that fallback is cached under the
        /// site name like a real result.
        /// </summary>
        public static AddressInfo GetFromAddressInfo(string siteName)
        {
            return HttpCache.Get<AddressInfo>(
                new FromAddressInfoCacheKey(siteName),
                LoadFromAddressInfo);
        }

        public static AddressInfo LoadFromAddressInfo(CacheKey key)
        {
            var keyObj = key as FromAddressInfoCacheKey;

            if (keyObj != null)
            {
                // The country is returned as an ISO alpha-2 code, which is why CountryIsoType is
                // set to Alpha2 below.
                string sql = "select SiteName,SiteCity,SiteState,SiteZip,IsoAlpha2 as SiteCountry " +
                             "From rstSites (nolock) " +
                             "inner join rstCountries on CountryID = SiteCountry_ID " +
                             "where SiteName = @siteName;";

                StatementParameters sqlParameters = new StatementParameters();
                sqlParameters.Add("@siteName", keyObj.SiteName);

                using (DatabaseClient cmd = new DatabaseClient(DataSources.WeltaZo))
                {
                    using (IDataReader reader = cmd.ExecuteReader(sql, sqlParameters))
                    {
                        if (reader.Read())
                        {
                            return new AddressInfo
                            {
                                City = reader["SiteCity"].ToString(),
                                State = reader["SiteState"].ToString(),
                                Country = reader["SiteCountry"].ToString(),
                                CountryIsoType = CountryIsoType.Alpha2,
                                IsResidential = false,
                                IsSaturdayDelivery = false,
                                Zip = reader["SiteZip"].ToString()
                            };

                        }
                    }
                }
            }

            // Fallback returned when the key is not a FromAddressInfoCacheKey or the site row is
            // missing, so callers always get an address.
            return new AddressInfo
            {
                Country = "US",
                CountryIsoType = CountryIsoType.Alpha2,
                City = "UNKNOWN",
                State = "MN"
            };
        }

        public static AccountIdentifier FindAccountIdentifier(string siteName, string carrierAbbreviation, string siteServiceCode)
        {
            // When the carrier or service is empty the cache is bypassed, so the query runs and
            // raises its own not-found error on every call.
            if (string.IsNullOrEmpty(carrierAbbreviation) || string.IsNullOrEmpty(siteServiceCode))
            {
                return GetAccountIdentifier(siteName, carrierAbbreviation, siteServiceCode);
            }

            return HttpCache.Get<AccountIdentifier>(
                new AccountIdentifierCacheKey(siteName, carrierAbbreviation, siteServiceCode),
                GetAccountIdentifier);
        }

        /// <summary>
        /// Adapter matching the HttpCache.Load signature; a key of the wrong type yields null,
        /// which Get reports as a loader failure.
        /// </summary>
        public static AccountIdentifier GetAccountIdentifier(CacheKey key)
        {
            AccountIdentifierCacheKey identifierKey = key as AccountIdentifierCacheKey;

            if (identifierKey == null)
            {
                return null;
            }

            return GetAccountIdentifier(identifierKey.SiteName, identifierKey.CarrierAbbreviation, identifierKey.SiteServiceCode);
        }

        /// <summary>
        /// The left joins give one row per matching site and leave NULL in each column that could
        /// not be resolved. The checks below read those NULLs as empty strings to report which
        /// level is missing.
        /// </summary>
        public static AccountIdentifier GetAccountIdentifier(string siteName, string carrierAbbreviation, string siteServiceCode)
        {
            // Only active default accounts are joined, so a service whose carrier has no default
            // account ends with Account not found.
            const string sql = @"
                        select 
	                        sites.SiteName as SiteName,
	                        carriers.CarrierAbbreviation as CarrierAbbreviation,
	                        services.SiteServiceCode as SiteServiceCode,
	                        accounts.AccountNumber as AccountNumber,
	                        accounts.AccountName as AccountName
                        from 
	                        (
		                        select 
			                        SiteName 
		                        From 
			                        rstSites
		                        where 
			                        SiteName = @siteName
	                        ) sites
	                        left join
	                        (
		                        select 
			                        SiteName,
			                        CarrierAbbreviation
		                        from 
			                        rstSites 
			                        inner join rstSiteCarriers on SiteId = Site_Id
			                        inner join rstCarriers on rstSiteCarriers.Carrier_ID = rstCarriers.CarrierID and CarrierAbbreviation = @carrierAbbreviation
	                        ) carriers on sites.SiteName = carriers.SiteName
	                        left join
	                        (
		                        select 
			                        SiteName,
			                        CarrierAbbreviation,
			                        SiteServiceCode
		                        from 
			                        rstSites 
			                        inner join rstSiteServices on rstSites.SiteID = rstSiteServices.Site_ID and SiteServiceCode = @siteServiceCode
			                        inner join rstSiteCarriers on rstSiteServices.SiteCarrier_ID = rstSiteCarriers.SiteCarrierID 
			                        inner join rstCarriers on rstSiteCarriers.Carrier_ID = rstCarriers.CarrierID
	                        ) services on sites.SiteName = services.SiteName and carriers.CarrierAbbreviation = services.CarrierAbbreviation
	                        left join 
	                        (
		                        select 
			                        SiteName,
			                        CarrierAbbreviation,
			                        SiteServiceCode,
			                        AccountNumber,
			                        AccountName
		                        from 
			                        rstSites 
			                        inner join rstSiteServices on rstSites.SiteID = rstSiteServices.Site_ID
			                        inner join rstSiteAccounts on rstSites.SiteID = rstSiteAccounts.Site_ID and rstSiteServices.SiteCarrier_ID = rstSiteAccounts.SiteCarrier_ID and rstSiteAccounts.Active = 1 and rstSiteAccounts.DefaultAccount =1
			                        inner join rstSiteCarriers on rstSiteServices.SiteCarrier_ID = rstSiteCarriers.SiteCarrierID 
			                        inner join rstCarriers on rstSiteCarriers.Carrier_ID = rstCarriers.CarrierID
	                        ) accounts on sites.SiteName = accounts.SiteName and carriers.CarrierAbbreviation = accounts.CarrierAbbreviation and services.SiteServiceCode = accounts.SiteServiceCode
                    ";

            StatementParameters sqlParameters = new StatementParameters();
            sqlParameters.Add("@siteName", siteName);
            sqlParameters.Add("@carrierAbbreviation", carrierAbbreviation);
            sqlParameters.Add("@siteServiceCode", siteServiceCode);

            using (DatabaseClient cmd = new DatabaseClient(DataSources.WeltaZo))
            {
                using (IDataReader reader = cmd.ExecuteReader(sql, sqlParameters))
                {
                    // No row means the site name itself did not match.
                    if (!reader.Read())
                    {
                        throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.NotFound, "Site");
                    }

                    // These checks run in order from carrier to service to account, so the error
                    // names the first missing link.
                    if (reader["CarrierAbbreviation"].ToString().Length == 0)
                    {
                        throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.NotFound, "Carrier");
                    }

                    if (reader["SiteServiceCode"].ToString().Length == 0)
                    {
                        throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.NotFound, "Site Service");
                    }

                    if (reader["AccountNumber"].ToString().Length == 0)
                    {
                        throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.NotFound, "Account");
                    }

                    return new AccountIdentifier
                    {
                        CarrierAbbreviation = reader["CarrierAbbreviation"].ToString(),
                        SiteAccountNumber = reader["AccountNumber"].ToString(),
                        SiteAccountName = reader["AccountName"].ToString(),
                        SiteName = reader["SiteName"].ToString()
                    };
                }
            }
        }

        #region Nested type: CacheKey_FindCarrierAccount

        internal class AccountIdentifierCacheKey : CacheKey
        {
            private string siteName;
            private string carrierAbbreviation;
            private string siteServiceCode;

            /// <summary>
            /// The prefix keeps these keys apart from other key types that share the same parts.
            /// </summary>
            public AccountIdentifierCacheKey(string siteName, string carrierAbbreviation, string siteServiceCode)
                : base(new[]
                {
                    "dai", // Cache key: Find Account Identifier
                    siteName,
                    carrierAbbreviation,
                    siteServiceCode
                })
            {
                SiteName = siteName;
                CarrierAbbreviation = carrierAbbreviation;
                SiteServiceCode = siteServiceCode;
            }

            public string SiteName
            {
                get { return siteName; }
                private set { siteName = value; }
            }

            public string CarrierAbbreviation
            {
                get { return carrierAbbreviation; }
                private set { carrierAbbreviation = value; }
            }

            public string SiteServiceCode
            {
                get { return siteServiceCode; }
                private set { siteServiceCode = value; }
            }
        }

        #endregion Nested type: CacheKey_FindCarrierAccount

        #region Nested type: CacheKey_FindSiteCarrierAccount

        internal class SiteCarrierAccountCacheKey : CacheKey
        {
            private string carrierAbbreviation;
            private string accountNumber;
            private string accountName;

            /// <summary>
            /// With null parts, string.Join writes nothing in their place; for example "sal",
            /// "DALSALOR", null, "Main" becomes "sal.DALSALOR..Main".
            /// </summary>
            public SiteCarrierAccountCacheKey(string carrierAbbreviation, string accountNumber, string accountName)
                : base(new[]
                {
                    "sal", // Cache key: Site Account Information
                    carrierAbbreviation,
                    accountNumber,
                    accountName
                })
            {
                CarrierAbbreviation = carrierAbbreviation;
                AccountNumber = accountNumber;
                AccountName = accountName;
            }

            public string CarrierAbbreviation
            {
                get { return carrierAbbreviation; }
                private set { carrierAbbreviation = value; }
            }

            public string AccountNumber
            {
                get { return accountNumber; }
                private set { accountNumber = value; }
            }

            public string AccountName
            {
                get { return accountName; }
                private set { accountName = value; }
            }
        }

        #endregion Nested type: CacheKey_FindSiteCarrierAccount

        #region Nested type: CacheKey_FromAddressInfo

        internal class FromAddressInfoCacheKey : CacheKey
        {
            private string siteName;

            public FromAddressInfoCacheKey(string siteName)
                : base(new[]
                {
                    "fromaddressinfo", // Cache key: FromAddressInfo
                    siteName
                })
            {
                SiteName = siteName;
            }

            public string SiteName
            {
                // Null reads back as "UNKNOWN", so the site query still gets a non-null parameter;
                // the cache key itself is built from the raw value.
                get { return siteName ?? "UNKNOWN"; }
                private set { siteName = value; }
            }
        }

        #endregion

    }
}
