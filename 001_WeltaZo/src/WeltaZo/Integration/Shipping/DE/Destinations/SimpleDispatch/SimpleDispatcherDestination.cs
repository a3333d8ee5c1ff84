using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Data;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Xml.XPath;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using CommonCore.Async;
#endif
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Shipping.DE;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.Shipping.DALSALOR.DALSALORAuthorize;
using WeltaZo.Integration.Shipping.DALSALOR.DALSALORLabels;
using Bx = CommonCore.Data;
using Pelreto = WeltaZo.Integration.Shipping.DALSALOR.DALSALORLinkH;
#endif
#pragma warning disable 0618

namespace WeltaZo.Integration.Shipping.DE.Destinations.SimpleDispatch
{
    namespace StandardFormat
    {
        internal class StandardData
        {
            /// <summary>
            /// ShipToName uses the company when it is neither null nor empty and otherwise the
            /// contact. Both result sets repeat the same joins and filters, so the second holds
            /// special services only for packages in the first. Only closed packages of the given
            /// close batch with no void number, on carrier service 901, are returned.
            /// </summary>
            static readonly string commandtext = @"select 
	PackageId,
	coalesce(NullIf(ShipToCompany,''),ShipToContact) AS ShipToName,
	ShipToContact AS ShipToAttention,
	ShipToAddress1,
	ShipToAddress2,
	ShipToCity,
	ShipToState,
	ShipToZip AS ShipToZip,
    ShipToPhone,
	EmailAddressTo AS ShipToEmail,
	'US' AS ShipToCountry,
	ShipToReference,
	coalesce(rstSites.SiteAlias,rstSites.SiteName) as FromCompany,
    rstSites.SiteContact aS FromContact,
    rstSites.SiteAddress1 as FromAddress1, 
    rstSites.SiteAddress2 as ShipFromAddress2, 
    rstSites.SiteCity as FromCity, 
    rstSites.SiteState as FromState, 
    rstSites.SiteZip as FromZip, 
	'US' AS ShipFromCountry,
    ShipmentHandlingCharge + PackageHandlingCharge AS HandlingCharge,
    TrackingNumber,
	ShipWeight,
	Length,
	Width,
	Height,
    CloseDateTime,
    rstOrders.OrderNumber,
    rstShipments.FromReference,
    rstShipments.InternalShipmentNumber,
    rstShipments.ProductCode,
    rstShipments.ReferenceS1,
    rstShipments.ReferenceS2,
    rstShipments.ReferenceS3,
    rstShipments.ReferenceS4,
    rstShipments.ShipmentNumber,
    rstShipments.ShipToCustomer,
    rstShipments.ShipToReference,
    rstPackages.PackageNumber,
    rstPackages.Packer,
    rstPackages.Picker,
    rstPackages.ReferenceP1,
    rstPackages.ReferenceP2
from 
    rstSites (nolock)
    inner join rstOrders (nolock) on rstSites.SiteId = rstOrders.Site_Id and rstSites.SiteName = @siteName
    inner join rstShipments (nolock) on rstOrders.OrderId= rstShipments.Order_Id and CarrierService_ID = 901
	inner join rstPackages (nolock) on rstShipments.ShipmentId = rstPackages.Shipment_Id and rstPackages.Status = 'CLOSE' and rstPackages.CloseNumber = @closeNumber and rstPackages.VoidNumber is null
    inner join rstSiteAccounts (nolock) on rstSites.SiteId = rstSiteAccounts.Site_Id and rstSiteAccounts.SiteAccountId = rstShipments.SiteAccount_ID and rstSiteAccounts.AccountNumber = @accountNumber
order by 
	PackageID
;
select 
	ShipmentId,
	PackageId,
	SpecialServiceName,
	TypeDescription,
	SSAmount
from 
    rstSites (nolock)
    inner join rstOrders (nolock) on rstSites.SiteId = rstOrders.Site_Id and rstSites.SiteName = @siteName
    inner join rstShipments (nolock) on rstOrders.OrderId= rstShipments.Order_Id and CarrierService_ID = 901
	inner join rstPackages (nolock) on rstShipments.ShipmentId = rstPackages.Shipment_Id and rstPackages.Status = 'CLOSE' and rstPackages.CloseNumber = @closeNumber and rstPackages.VoidNumber is null 
    inner join rstSiteAccounts (nolock) on rstSites.SiteId = rstSiteAccounts.Site_Id and rstSiteAccounts.SiteAccountId = rstShipments.SiteAccount_ID and rstSiteAccounts.AccountNumber = @accountNumber
	left join rstPackageSpecialServices (nolock) on PackageId = Package_Id 	
	left join rstSpecialServices (nolock) on SpecialServiceId = SpecialService_Id
    left join rstSpecialServicesTypes (nolock) on SpecialServiceId = rstSpecialServicesTypes.SpecialService_Id and SpecialServiceTypeID = SpecialServiceType_ID
;";

            private StandardData()
            {
            }

            /// <summary>
            /// Gets the ship data by siteName, accountNumber, and closeNumber
            /// </summary>
            /// <param name="siteName">dispatch site</param>
            /// <param name="accountNumber">Dispatch account</param>
            /// <param name="closeNumber">time sensitive close number</param>
            /// <returns>DataSet with the package table and its related special services table</returns>
            static public DataSet GetActualData(string siteName, string accountNumber, string closeNumber)
            {
                DataSet actualdataset = new DataSet();
                PopulatePrimaryDataset(actualdataset, siteName, accountNumber, closeNumber);
                return actualdataset;
            }


            static private void PopulatePrimaryDataset(DataSet ds, string siteName, string accountNumber, string closeNumber)
            {
                using (Bx.DatabaseClient session = new Bx.DatabaseClient(Resources.DataSources.WeltaZo))
                {
                    WeltaZo.Data.StatementParameters @params = new WeltaZo.Data.StatementParameters();
                    @params.Add("@siteName", siteName);
                    @params.Add("@closeNumber", closeNumber);
                    @params.Add("@accountNumber", accountNumber);
                    session.Fill(commandtext, @params, ds);
                }
                // The relation is built without constraints, so a package with several special
                // services can have several child rows and duplicate PackageId values are allowed.
                ds.Relations.Add(
                    new DataRelation(
                        "Packages",
                        ds.Tables[StandardType.Shipments].Columns["PackageId"],
                        ds.Tables[StandardType.SpecialServices].Columns["PackageId"],
                        false));
                ds.AcceptChanges();
            }
        }

        [AttributeUsage(AttributeTargets.Property, Inherited = true)]
        class StandardTypeAttribute : Attribute
        {
            int _standardType;
            public StandardTypeAttribute(int position)
            {
                StandardType = position;
            }
            public int StandardType
            {
                get { return _standardType; }
                private set { _standardType = value; }
            }
        }

        /// <summary>
        /// Builds one record per package and writes them to the given path, one delimited line
        /// each. Any existing file at the path is overwritten.
        /// </summary>
        internal class StandardFormat
        {
            SddAccountProperties _properties;

            public void Build(Account account, SddAccountProperties properties, string closeNumber, string path)
            {
                _properties = properties;
                List<StandardRecord> standarddata = new List<StandardRecord>();
                using (DataSet basedataset = StandardData.GetActualData(account.SiteName, account.AccountNumber, closeNumber))
                {

                    // When no package matches, no record is built, but the file is still created,
                    // empty.
                    if (basedataset.Tables[StandardType.Shipments].Rows.Count > 0)
                    {
                        for (int row = 0; row < basedataset.Tables[StandardType.Shipments].Rows.Count; row++)
                        {
                            DataRow packageRecord = basedataset.Tables[StandardType.Shipments].Rows[row];
                            DataRow[] specialServices = basedataset.Tables[StandardType.Shipments].Rows[row].GetChildRows("Packages");

                            // Service names are compared exactly and case-sensitively here, while
                            // the signature and hard copy checks below ignore case.
                            bool isCoD = specialServices.Any(x => x["SpecialServiceName"].ToString().Equals("Collect On Delivery"));
                            bool isCallTag = specialServices.Any(x => x["SpecialServiceName"].ToString().Equals("Call Tag"));
                            // EndsWith also matches "Adult Signature Required" and "Direct
                            // Signature Required", so any signature variant sets this flag.
                            bool isSignatureRequired = specialServices.Any(x => x["SpecialServiceName"].ToString().EndsWith("Signature Required", StringComparison.InvariantCultureIgnoreCase));
                            bool isHardCopy = specialServices.Any(x => x["SpecialServiceName"].ToString().Equals("Hard Copy Signature Card", StringComparison.InvariantCultureIgnoreCase));
                            bool isInsurance = specialServices.Any(x => x["SpecialServiceName"].ToString().Equals("Insurance"));
                            bool isOversize = specialServices.Any(x => x["SpecialServiceName"].ToString().Equals("Oversize"));
                            bool isHazMat = specialServices.Any(x => x["SpecialServiceName"].ToString().Equals("Hazardous Materials"));
                            bool isUnboxedParcel = specialServices.Any(x => x["SpecialServiceName"].ToString().Equals("Unboxed Parcel"));

                            StandardRecord data = new StandardRecord();
                            data.UserInd = "1";
                            // Left-pads the account to six digits, for example "123" becomes
                            // "000123". A longer value is left as it is.
                            data.AccountNumber = account.AccountNumber.PadLeft(6,'0');

                            // A null setting counts as false, so the site's own address from the
                            // query is used.
                            if(_properties.IsInductionAddress ?? false)
                            {
                                data.CompanyName = _properties.InductionCompanyName;
                                data.Contact = _properties.InductionContactName;
                                data.Address1 = _properties.InductionAddress1;
                                data.Address2 = _properties.InductionAddress2;
                                data.City = _properties.InductionCity;
                                data.State = _properties.InductionState;
                                data.Zip = _properties.InductionZip;
                                data.CountryCode = _properties.InductionCountry;
                                data.Server = _properties.InductionPhone;
                            }
                            else
                            {
                                data.CompanyName = packageRecord["FromCompany"].ToString();
                                data.Contact = packageRecord["FromContact"].ToString();
                                data.Address1 = packageRecord["FromAddress1"].ToString();
                                data.Address2 = packageRecord["ShipFromAddress2"].ToString();
                                data.City = packageRecord["FromCity"].ToString();
                                data.State = packageRecord["FromState"].ToString();
                                data.Zip = packageRecord["FromZip"].ToString();
                                data.CountryCode = packageRecord["ShipFromCountry"].ToString();
                            }                            

                            data.ClientID = string.Empty;
                            data.ShipToClientID = string.Empty;
                            data.ShipperAccountNumber = account.AccountNumber;
                            data.ShipToCompanyName = packageRecord["ShipToName"].ToString();
                            data.ShipToContactName = packageRecord["ShipToAttention"].ToString();
                            data.ShipToAddress1 = packageRecord["ShipToAddress1"].ToString();
                            data.ShipToAddress2 = packageRecord["ShipToAddress2"].ToString();
                            data.ShipToCity = packageRecord["ShipToCity"].ToString();
                            data.ShipToState = packageRecord["ShipToState"].ToString();
                            data.ShipToZip = packageRecord["ShipToZip"].ToString();
                            data.ShipToCountryCode = packageRecord["ShipToCountry"].ToString();
                            data.ShipToEmail = StripEmail(packageRecord["ShipToEmail"].ToString());

                            at.pr telePhone = at.pr.pQ(packageRecord["ShipToPhone"].ToString());
                            // A number that does not parse is passed on exactly as entered, not
                            // dropped.
                            data.ShipToPhone = telePhone.jZ ? telePhone.pD : packageRecord["ShipToPhone"].ToString();

                            data.ReferenceCode1 = GetReferenceValue(packageRecord, _properties.EdiRef1Field);
                            data.ReferenceCode2 = GetReferenceValue(packageRecord, _properties.EdiRef2Field);
                            data.ReferenceCode3 = GetReferenceValue(packageRecord, _properties.EdiRef3Field);
                            data.ReferenceCode4 = GetReferenceValue(packageRecord, _properties.EdiRef4Field);

                            data.Weight = packageRecord["ShipWeight"].ToString();
                            data.Length = packageRecord["Length"].ToString();
                            data.Width = packageRecord["Width"].ToString();
                            data.Height = packageRecord["Height"].ToString();
                            data.Tracking = packageRecord["TrackingNumber"].ToString();
                            data.CallTag = isCallTag.ToString();
                            data.HazardousMaterials = isHazMat.ToString();
                            data.OversizedItem = isOversize.ToString();
                            data.UnboxedItem = isUnboxedParcel.ToString();

                            if (isCoD)
                            {
                                data.COD = bool.TrueString;
                                // When several COD rows exist, only the first one supplies the
                                // amount and check type.
                                var codRow = specialServices.FirstOrDefault(x => x["SpecialServiceName"].Equals("Collect On Delivery"));
                                if (codRow != null)
                                {
                                    data.CashiersCheckOnly = codRow["TypeDescription"].ToString().Equals("Cashier's Check or Money Order Only", System.StringComparison.OrdinalIgnoreCase) ? bool.TrueString : bool.FalseString;
                                    // decimal.Parse uses the current culture and throws when
                                    // SSAmount is empty or not numeric, which stops the whole file
                                    // from being built.
                                    data.CODAmount = decimal.Parse(codRow["SSAmount"].ToString()).ToString();
                                }
                            }
                            else
                            {
                                data.COD = bool.FalseString;
                                data.CODAmount = "0.0";
                                data.CashiersCheckOnly = bool.FalseString;
                            }

                            if (isSignatureRequired)
                            {
                                data.SignatureRequired = bool.TrueString;
                                data.SignatureType = string.Empty;
                                // Adult is checked before Direct, so a package with both gets the
                                // Adult code. Codes: standard 1, adult 2, direct 3, and 3 is added
                                // when a hard copy card is present, giving 4, 5 and 6.
                                if (specialServices.Any(x => x["SpecialServiceName"].Equals("Adult Signature Required")))
                                {
                                    data.SignatureType = isHardCopy ? "5" : "2";
                                }
                                else if (specialServices.Any(x => x["SpecialServiceName"].Equals("Direct Signature Required")))
                                {
                                    data.SignatureType = isHardCopy ? "6" : "3";
                                }
                                else
                                {
                                    data.SignatureType = isHardCopy ? "4" : "1";
                                }
                            }
                            else
                            {
                                data.SignatureRequired = bool.FalseString;
                                data.SignatureType = "0";
                            }

                            // Defaults to "0.0" when there is no insurance service or it has no
                            // row. The amount is otherwise copied as text without parsing.
                            data.InsurancePerPackage = "0.0";
                          
                            if (isInsurance)
                            {
                                var insurance = specialServices.FirstOrDefault(x => x["SpecialServiceName"].Equals("Insurance"));
                                if (insurance != null)
                                {
                                    data.InsurancePerPackage = insurance["SSAmount"].ToString();
                                }
                            }
                            // A value that does not parse becomes "0" with no declared value. A
                            // parsed value counts as declared only when it is above zero.
                            if (Double.TryParse(data.DeclaredValue, out double declaredValue))
                            {
                                data.DeclaredValue = declaredValue.ToString();
                                data.HasDeclaredValue = declaredValue > 0 ? bool.TrueString : bool.FalseString;
                            }
                            else
                            {
                                data.DeclaredValue = "0";
                                data.HasDeclaredValue = bool.FalseString;
                            }                            
                            data.DropDate = packageRecord["CloseDateTime"].ToString();

                            standarddata.Add(data);
                        }
                    }
                }


                // Maps each field's attribute position to its property so output columns follow
                // the position number, not declaration order. A repeated position makes Add throw.
                SortedDictionary<int, PropertyInfo> destinationOrder = new SortedDictionary<int, PropertyInfo>();

                foreach (PropertyInfo f in typeof(StandardRecord).GetProperties())
                {
                    StandardTypeAttribute attr = Attribute.GetCustomAttribute(f, typeof(StandardTypeAttribute)) as StandardTypeAttribute;
                    if (attr != null)
                    {
                        destinationOrder.Add(attr.StandardType, f);
                    }
                }
                
                using (TextWriter tr = System.IO.File.CreateText(path))
                {
                    foreach (StandardRecord record in standarddata)
                    {
                        // Each index is looked up directly, so positions must run from 0 with no
                        // gaps. A gap throws KeyNotFoundException while writing.
                        for (int i = 0; i < destinationOrder.Count(); i++)
                        {
                            WriteItem(tr, destinationOrder[i].GetValue(record, null), false);
                            if (i < destinationOrder.Count() - 1)
                            {
                                Char delimiter = ',';
                                tr.Write(delimiter);
                            }
                            else
                            {
                                // Every record ends with CR LF whatever the platform, and the last
                                // field gets no trailing comma.
                                tr.Write('\r');
                                tr.Write('\n');
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Returns an empty string when no reference field is configured or the named column is
            /// not among the selected columns.
            /// </summary>
            private string GetReferenceValue(DataRow record, string referenceField)
            {
                if (record == null)
                {
                    return string.Empty;
                }
                if (string.IsNullOrEmpty(referenceField))
                {
                    return string.Empty;
                }
                var colName = StripPrefix(referenceField);
                if (!string.IsNullOrEmpty(colName) && record.Table.Columns.Contains(colName))
                {
                    return record[colName].ToString();
                }
                return string.Empty;
            }

            /// <summary>
            /// Removes everything up to and including the first period, for example
            /// "rstShipments.ReferenceS1" becomes "ReferenceS1". Text without a period is returned
            /// unchanged, and null becomes an empty string.
            /// </summary>
            public static string StripPrefix(string item)
            {
                if (!string.IsNullOrEmpty(item))
                {
                    var periodIdx = item.IndexOf(".");
                    if (periodIdx > -1 && item.Length >= periodIdx + 1)
                    {
                        return item.Substring(periodIdx + 1);
                    }
                    return item;
                }
                return string.Empty;
            }

            /// <summary>
            /// Writes one field in CSV style. A field containing a quote, comma, CR or LF is
            /// wrapped in quotes with inner quotes doubled, for example a"b becomes "a""b". A null
            /// item writes nothing, leaving the field empty.
            /// </summary>
            static void WriteItem(TextWriter stream, object item, bool quoteall)
            {
                if (item == null)
                {
                    return;
                }
                var text = item.ToString();
                if (quoteall || text.IndexOfAny("\",\n\r".ToCharArray()) > -1)
                    stream.Write(@"""" + text.Replace(@"""", @"""""") + @"""");
                else
                    stream.Write(text);
            }

            /// <summary>
            /// Splits on semicolon, colon, comma and space and keeps the first non-empty part.
            /// Input that is only separators gives an empty string.
            /// </summary>
            static string StripEmail(string value)
            {
                if (!string.IsNullOrEmpty(value))
                {
                    var vs = value.Split(new char[] { ';', ':', ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    return vs.Length > 0 ? vs[0] ?? string.Empty : string.Empty;
                }
                return string.Empty;
            }
                         
        }
    }
}
