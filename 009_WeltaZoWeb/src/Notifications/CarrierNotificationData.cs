/*
 * Defines notification rules for carrier shipments and stores them in the
 * CarrierNotificationConditions table. A CarrierNotificationCondition pulls one named field from a
 * dsBaseClass shipment record through GetFieldValue and tests it with its operator against
 * ConditionValue. Equality and ordering try a decimal comparison first, then a date comparison,
 * then a case-insensitive string comparison. CarrierNotificationDataSource is a process-wide
 * singleton that inserts, updates, deletes and queries rows through Dapper. It also reads paged,
 * filtered lists from a stored procedure over OLE DB into CarrierNotificationPagedData, and caches
 * whether any enabled condition exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Plugins.Data.Dapper;
using WeltaZo.Plugins;
using System.Data.OleDb;
using System.Data;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins.Helpers;


namespace WeltaZo.Web.Notifications
{   
    public class CarrierNotificationCondition
    {
        public int CarrierNotificationConditionID { get; set; }
        public bool AllSites { get; set; }
        public string SiteName { get; set; }
        public string Carrier { get; set; }
        public string Description { get; set; }        
        public string SpecialService { get; set; }
        public string MobileField { get; set; }
        public string EmailField { get; set; }
        public CarrierNotificationMessageType MessageType { get; set; }
        public string MessageText { get; set; }
        public string MessageField { get; set; }

        /// <summary>
        /// Names a field known to GetFieldValue. An unknown name yields an empty string, so
        /// HasValue and IsTrue both evaluate to false for it.
        /// </summary>
        public string ConditionField { get; set; }
        public CarrierNotificationConditionOperator ConditionOperator { get; set; }
        public string ConditionValue { get; set; }

        public bool Enabled { get; set; }

        /// <summary>
        /// Returns whether the shipment's ConditionField value satisfies ConditionOperator against
        /// ConditionValue. HasValue and IsTrue ignore ConditionValue, and an operator with no case
        /// here yields false. BeginsWith and EndsWith are culture-invariant and case-insensitive,
        /// so "ABC123" begins with "abc".
        /// </summary>
        public bool MatchesConditionValue(dsBaseClass dsBase)
        {
            string valueToCompare = GetFieldValue(dsBase, ConditionField);

            switch(ConditionOperator)
            {
                case CarrierNotificationConditionOperator.HasValue:
                    return !string.IsNullOrEmpty(valueToCompare);
                case CarrierNotificationConditionOperator.IsTrue:
                    return IndicatesTrue(valueToCompare);
                case CarrierNotificationConditionOperator.Equals:
                    return CompareEquals(valueToCompare, ConditionValue);
                case CarrierNotificationConditionOperator.BeginsWith:
                    return valueToCompare.StartsWith(ConditionValue, StringComparison.InvariantCultureIgnoreCase);
                case CarrierNotificationConditionOperator.EndsWith:
                    return valueToCompare.EndsWith(ConditionValue, StringComparison.InvariantCultureIgnoreCase);
                case CarrierNotificationConditionOperator.GreaterThan:
                    return CompareGreaterThan(valueToCompare, ConditionValue);
                case CarrierNotificationConditionOperator.LessThan:
                    return CompareLessThan(valueToCompare, ConditionValue);
            }

            return false;
        }

        /// <summary>
        /// Maps a condition field name to the matching shipment property by exact, case-sensitive
        /// name. Any name not listed returns an empty string rather than null. Both customer
        /// preference cases look the preference up by the record's SiteName and CustomerPreference.
        /// </summary>
        public static string GetFieldValue(dsBaseClass dsBase, string fieldName)
        {
            switch(fieldName)
            {
                case "OrderNumber":
                    return dsBase.OrderNumber;
                case "ShipmentNumber":
                    return dsBase.ShipmentNumber;
                case "InternalShipmentNumber":
                    return dsBase.InternalShipmentNumber;
                case "CustomerPreference":
                    return dsBase.CustomerPreference;
                case "ActualService":
                    return dsBase.ActualService;
                case "RequestedService":
                    return dsBase.RequestedService;
                case "EmailAddressFrom":
                    return dsBase.EmailAddressFrom;
                case "FromPhone":
                    return dsBase.FromPhone;
                case "ProductCode":
                    return dsBase.ProductCode;
                case "ShipToCustomer":
                    return dsBase.ShipToCustomer;
                case "ShipToEmailAddress":
                    return dsBase.ShipToEmailAddress;
                case "ShipToPhone":
                    return dsBase.ShipToPhone;
                case "ShipToCity":
                    return dsBase.ShipToCity;
                case "ShipToState":
                    return dsBase.ShipToState;
                case "ShipToZip":
                    return dsBase.ShipToZip;
                case "ReferenceP1":
                    return dsBase.ReferenceP1;
                case "ReferenceP2":
                    return dsBase.ReferenceP2;
                case "ReferenceP3":
                    return dsBase.ReferenceP3;
                case "ReferenceP4":
                    return dsBase.ReferenceP4;
                case "ReferenceP5":
                    return dsBase.ReferenceP5;
                case "ReferenceP6":
                    return dsBase.ReferenceP6;
                case "ReferenceP7":
                    return dsBase.ReferenceP7;
                case "ReferenceP8":
                    return dsBase.ReferenceP8;
                case "ReferenceS1":
                    return dsBase.ReferenceS1;
                case "ReferenceS2":
                    return dsBase.ReferenceS2;
                case "ReferenceS3":
                    return dsBase.ReferenceS3;
                case "ReferenceS4":
                    return dsBase.ReferenceS4;
                case "CustomerPreferenceEmails":
                    {
                        var pref = Management.CustomerPreferenceHelper.Get(dsBase.SiteName, dsBase.CustomerPreference);
                        // The raw NotificationEmails text is returned only when the preference
                        // exists and marks its emails as specified. A null list becomes an empty
                        // string.
                        if(pref != null && pref.NotificationEmailsSpecified)
                        {
                            return pref.NotificationEmails ?? string.Empty;
                        } 

                        return string.Empty;
                    }
                case "CustomerPreferenceEmailsAndShipToEmailAddress":
                    {
                        // Merges the ship-to address with the preference's comma-separated list.
                        // With no preference, only the ship-to address is returned, or an empty
                        // string when it is blank.
                        var pref = Management.CustomerPreferenceHelper.Get(dsBase.SiteName, dsBase.CustomerPreference);
                        if(pref == null) 
                        {
                            if (!string.IsNullOrWhiteSpace(dsBase.ShipToEmailAddress))
                                return dsBase.ShipToEmailAddress;
                            return string.Empty;
                        }
                        List<string> allEmails = new List<string>();
                        if (!string.IsNullOrWhiteSpace(dsBase.ShipToEmailAddress))
                            allEmails.Add(dsBase.ShipToEmailAddress);

                        if (pref.NotificationEmailsSpecified && !string.IsNullOrWhiteSpace(pref.NotificationEmails))
                        {
                            // Entries are split on commas without trimming, so " B" and "B" count
                            // as different entries.
                            var embedEmails = pref.NotificationEmails.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                            if (embedEmails != null && embedEmails.Length > 0)
                                allEmails.AddRange(embedEmails);
                        }                        

                        // Distinct keeps first occurrences in order and compares exactly. Ship-to
                        // "A" with preference list "B,A" gives "A,B", while "a" and "A" would both
                        // remain.
                        return string.Join(",", allEmails.Distinct());
                    }
            }

            return string.Empty;
        }

        /// <summary>
        /// GreaterThan, LessThan and Equals all try a number comparison first, then a date
        /// comparison, and finally a case-insensitive string comparison. A mix like "10" against
        /// "solmeren" therefore falls through to the string comparison.
        /// </summary>
        private static bool CompareGreaterThan(string x, string y)
        {
            // The numeric branch requires both sides to parse as decimals. Here "9" greater than
            // "10" is false, although as strings "9" sorts after "10".
            decimal? numX = ValueToNumber(x);
            decimal? numY = ValueToNumber(y);

            if(numX.HasValue && numY.HasValue)
            {
                return numX.Value.CompareTo(numY.Value) > 0;
            }

            // Dates are parsed with the current culture, and the full timestamp, including the
            // time of day, is compared.
            DateTime? dateX = ValueToDate(x);
            DateTime? dateY = ValueToDate(y);

            if (dateX.HasValue && dateY.HasValue)
            {
                return dateX.Value.CompareTo(dateY.Value) > 0;
            }

            // The last fallback is a culture-sensitive, case-insensitive string comparison.
            return string.Compare(x, y, true) > 0;
        }

        /// <summary>
        /// Mirrors CompareGreaterThan with the sign reversed, so equal values are neither greater
        /// nor less.
        /// </summary>
        private static bool CompareLessThan(string x, string y)
        {
            decimal? numX = ValueToNumber(x);
            decimal? numY = ValueToNumber(y);

            if (numX.HasValue && numY.HasValue)
            {
                return numX.Value.CompareTo(numY.Value) < 0;
            }

            DateTime? dateX = ValueToDate(x);
            DateTime? dateY = ValueToDate(y);

            if (dateX.HasValue && dateY.HasValue)
            {
                return dateX.Value.CompareTo(dateY.Value) < 0;
            }

            return string.Compare(x, y, true) < 0;
        }

        private static bool CompareEquals(string x, string y)
        {
            decimal? numX = ValueToNumber(x);
            decimal? numY = ValueToNumber(y);

            if (numX.HasValue && numY.HasValue)
            {
                // Numeric equality ignores formatting: "1,000" equals "1000.00" because both parse
                // to 1000 under NumberStyles.Any.
                return numX.Value.CompareTo(numY.Value) == 0;
            }

            DateTime? dateX = ValueToDate(x);
            DateTime? dateY = ValueToDate(y);

            if (dateX.HasValue && dateY.HasValue)
            {
                // Unlike the ordering comparisons, dates are compared by calendar day only, so two
                // times on the same day count as equal.
                return dateX.Value.Date.CompareTo(dateY.Value.Date) == 0;
            }

            return string.Compare(x, y, true) == 0;
        }

        /// <summary>
        /// Accepts "1", "y", "yes", "on" and "t" after trimming, ignoring case for the letters, and
        /// then anything bool.TryParse accepts, so "TRUE" is true. Null, empty, "0", "no" and any
        /// other text give false.
        /// </summary>
        private static bool IndicatesTrue(string value)
        {
            if(!string.IsNullOrEmpty(value))
            {
                if(value.Trim().Equals("1")) return true;

                if (value.Trim().Equals("y", StringComparison.OrdinalIgnoreCase)) return true;

                if (value.Trim().Equals("yes", StringComparison.OrdinalIgnoreCase)) return true;

                if (value.Trim().Equals("on", StringComparison.OrdinalIgnoreCase)) return true;

                if (value.Trim().Equals("t", StringComparison.OrdinalIgnoreCase)) return true;

                bool result = false;
                if (bool.TryParse(value, out result))
                {
                    return result;
                }                         
            }

            return false;
        }

        /// <summary>
        /// Returns null when the text is not a date in the current culture, which lets the
        /// comparisons fall through to the string step.
        /// </summary>
        private static DateTime? ValueToDate(string value)
        {
            DateTime result;
            if (DateTime.TryParse(value, out result))
                return result;
            
            return null;
        }

        /// <summary>
        /// NumberStyles.Any with the invariant culture admits signs, thousands separators,
        /// exponents and parentheses. So "(5)" parses as -5, and a period is always the decimal
        /// separator.
        /// </summary>
        private static decimal? ValueToNumber(string value)
        {
            decimal result;
            if (decimal.TryParse(value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out result))
                return result;

            return null;
        }
    }

    /// <summary>
    /// Singleton that owns all database access for notification conditions and caches, in hasData,
    /// whether any enabled condition exists.
    /// </summary>
    public class CarrierNotificationDataSource
    {
        private static CarrierNotificationDataSource instance = null;
        private static readonly object instanceLock = new object();
        /// <summary>
        /// Null until first needed. HasData fills it with a query, and the write methods set or
        /// refresh it afterward.
        /// </summary>
        private bool? hasData;

        private CarrierNotificationDataSource() { }
        

        public static CarrierNotificationDataSource Instance
        {
            get
            {
                // The lock makes the lazy creation happen once even when several requests read
                // Instance at the same time. The instance then lives for the life of the process.
                lock (instanceLock)
                {
                    if (instance == null)
                    {
                        instance = new CarrierNotificationDataSource();
                    }
                }

                return instance;
            }
        }

        /// <summary>
        /// Queries the table only on the first read. Later reads return the cached flag until a
        /// write method changes it.
        /// </summary>
        public bool HasData
        {
            get
            {
                if(!hasData.HasValue)
                {
                    ReloadHasdataValue();                    
                }

                return hasData.Value;
            }
        }

        /// <summary>
        /// Reads every enabled condition. Within this class, only ReloadHasdataValue uses it, to
        /// decide whether any exist.
        /// </summary>
        private IEnumerable<CarrierNotificationCondition> GetConditions()
        {
            using (ConnectionHelper cHelper = new ConnectionHelper(ConnectionStringHelper.ToSqlConnectionString(Connections.WeltaZo)))
            {
                return SqlMapper.Query<CarrierNotificationCondition>(cHelper.Current, "SELECT * FROM CarrierNotificationConditions WHERE Enabled = 1");
            }
        }

        private void ReloadHasdataValue()
        {
            var conditions = GetConditions();
            // Both branches assign a value, so HasData can read .Value after calling this method.
            if (conditions != null && conditions.Count() > 0)
            {
                hasData = true;
            }
            else
            {
                hasData = false;
            }
        }

        /// <summary>
        /// Inserts a new row without writing the ID column. Afterward the cached flag is set to
        /// true without querying again.
        /// </summary>
        public void AddCondition(CarrierNotificationCondition condition)
        {
            using (ConnectionHelper cHelper = new ConnectionHelper(ConnectionStringHelper.ToSqlConnectionString(Connections.WeltaZo)))
            {
                cHelper.Current.Execute("insert into CarrierNotificationConditions (AllSites, SiteName, Carrier, Description, SpecialService, EmailField,MobileField, MessageType, MessageText, MessageField, ConditionField, ConditionOperator, ConditionValue, Enabled) VALUES (@AllSites, @SiteName, @Carrier, @Description, @SpecialService, @EmailField,@MobileField, @MessageType, @MessageText, @MessageField, @ConditionField, @ConditionOperator, @ConditionValue, @Enabled)",
                    condition);
            }        
            hasData = true;
        }

        /// <summary>
        /// Overwrites every column of the row matching CarrierNotificationConditionID; an ID with
        /// no match updates nothing. The cached flag is then set to true without querying again.
        /// </summary>
        public void UpdateCondition(CarrierNotificationCondition condition)
        {
            using (ConnectionHelper cHelper = new ConnectionHelper(ConnectionStringHelper.ToSqlConnectionString(Connections.WeltaZo)))
            {
                cHelper.Current.Execute("update CarrierNotificationConditions SET AllSites = @AllSites, SiteName = @SiteName, Carrier = @Carrier, Description = @Description, SpecialService = @SpecialService, EmailField = @EmailField, MobileField = @MobileField, MessageType = @MessageType, MessageText = @MessageText, MessageField = @MessageField, ConditionField = @ConditionField, ConditionOperator = @ConditionOperator, ConditionValue = @ConditionValue, Enabled = @Enabled WHERE CarrierNotificationConditionID = @CarrierNotificationConditionID",
                    condition);            
            }

            hasData = true;
        }

        public void RemoveCondition(int id)
        {
            using (ConnectionHelper cHelper = new ConnectionHelper(ConnectionStringHelper.ToSqlConnectionString(Connections.WeltaZo)))
            {
                cHelper.Current.Execute("DELETE FROM CarrierNotificationConditions WHERE CarrierNotificationConditionID = @ID", new { ID = id });
            }
            // Queries again after the delete, because removing a row may leave no enabled
            // conditions.
            ReloadHasdataValue();
        }

        /// <summary>
        /// Returns the enabled conditions for one carrier that apply either to every site or to the
        /// named site.
        /// </summary>
        public IEnumerable<CarrierNotificationCondition> GetCarrierNotificationConditions(string siteName, string carrier)
        {
            using (ConnectionHelper cHelper = new ConnectionHelper(ConnectionStringHelper.ToSqlConnectionString(Connections.WeltaZo)))
            {
                return SqlMapper.Query<CarrierNotificationCondition>(cHelper.Current, "SELECT * FROM CarrierNotificationConditions where (AllSites = 1 OR SiteName = @SiteName) AND Carrier = @Carrier AND Enabled = 1", new { SiteName = siteName, Carrier = carrier });
            }
        }

        public CarrierNotificationCondition GetConditionByID(int id)
        {
            using (ConnectionHelper cHelper = new ConnectionHelper(ConnectionStringHelper.ToSqlConnectionString(Connections.WeltaZo)))
            {
                // Returns null when no row has the given ID.
                return SqlMapper.Query<CarrierNotificationCondition>(cHelper.Current, "SELECT * FROM CarrierNotificationConditions WHERE CarrierNotificationConditionID = @ID", new { ID = id }).FirstOrDefault();
            }
        }

        /// <summary>
        /// Runs the filter procedure with the description plus ":id" and page bounds 1 and 1, then
        /// checks its total count. A match counts as a conflict unless it is the only one and
        /// belongs to the given id. For example, one match with ID 7 gives false for id 7 and true
        /// for id 8.
        /// </summary>
        public bool FilterConditionExists(string siteName, string carrier, string description, int id)
        {
            string x = (description ?? string.Empty) + ":id";
            CarrierNotificationPagedData cnpd = GetFilteredConditions(x, 1, 1);
            if (cnpd.TotalRecords == 0) return false;
            if (cnpd.TotalRecords == 1 && cnpd.data[0].CarrierNotificationConditionID == id)
                return false;

            return true;
        }

        /// <summary>
        /// Runs the stored procedure over OLE DB and expects two result sets. The first holds the
        /// condition rows for the requested page bounds, and the second is a single row whose first
        /// column is the total match count.
        /// </summary>
        public CarrierNotificationPagedData GetFilteredConditions(string filterText, int pageBegin, int pageEnd)
        {
            using (OleDbConnection cn = new OleDbConnection(Connections.WeltaZo))
            {
                cn.Open();

                using (OleDbCommand cmd = new OleDbCommand("pelreto_FilterCarrierNotificationConditions", cn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@criteria", filterText);
                    cmd.Parameters.AddWithValue("@pageBegin", pageBegin);
                    cmd.Parameters.AddWithValue("@pageEnd", pageEnd);

                    using (OleDbDataReader dr = cmd.ExecuteReader())
                    {
                        CarrierNotificationPagedData pData = new CarrierNotificationPagedData();
                        List<CarrierNotificationCondition> dataSet = new List<CarrierNotificationCondition>();

                        while (dr.Read())
                        {
                            var cond = new CarrierNotificationCondition();
                            // DBNull text columns become empty strings through ToString. A null
                            // MessageType or ConditionOperator becomes the enum's zero value
                            // through ConvertToEnum.
                            cond.CarrierNotificationConditionID = Convert.ToInt32(dr["CarrierNotificationConditionID"]);
                            cond.AllSites = Convert.ToBoolean(dr["AllSites"]);
                            cond.Description = dr["Description"].ToString();
                            cond.SiteName = dr["SiteName"].ToString();
                            cond.Carrier = dr["Carrier"].ToString();
                            cond.SpecialService = dr["SpecialService"].ToString();
                            cond.MobileField = dr["MobileField"].ToString();
                            cond.EmailField = dr["EmailField"].ToString();                            
                            cond.MessageType = ConvertToEnum<CarrierNotificationMessageType>(dr["MessageType"]);
                            cond.MessageText = dr["MessageText"].ToString();
                            cond.MessageField = dr["MessageField"].ToString();
                            cond.ConditionField = dr["ConditionField"].ToString();
                            cond.ConditionOperator = ConvertToEnum<CarrierNotificationConditionOperator>(dr["ConditionOperator"]);
                            cond.ConditionValue = dr["ConditionValue"].ToString();
                            cond.Enabled = StringsAndNumbers.GetIndicator(dr["Enabled"]);
                            dataSet.Add(cond);
                        }

                        // Moves to the count result set, whose first column is cast directly to
                        // int.
                        dr.NextResult();
                        dr.Read();
                        pData.data = dataSet;
                        pData.TotalRecords = (int)dr[0];
                        return pData;
                    }
                }
            }
        }

        /// <summary>
        /// Null or DBNull yields the zero value of T through Activator. Otherwise the value's text
        /// is parsed by Enum.Parse, which accepts either a member name or its number.
        /// </summary>
        private T ConvertToEnum<T>(object o)
        {
            if(o == null || o == DBNull.Value)
                return (T)Activator.CreateInstance(typeof(T));

            return (T)Enum.Parse(typeof(T), o.ToString());
        }
    }

    /// <summary>
    /// Holds one filtered page: the rows that were read, and the total number of matches across all
    /// pages.
    /// </summary>
    public class CarrierNotificationPagedData
    {
        public List<CarrierNotificationCondition> data;
        public int TotalRecords;
    }
}
