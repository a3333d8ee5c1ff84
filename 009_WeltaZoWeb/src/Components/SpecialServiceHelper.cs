/*
 * Maps shipment settings on a dsBaseClass to rows in its special services table before shipping,
 * and also reads those rows back into the settings. SetPreShipSpecialServices is the main path. It
 * reads the special services offered for the site and requested service through a cached lookup,
 * adds the required ones, and applies freight terms and billing options. It then runs a series of
 * Set steps: each one raises a flag on dsBase from a service already assigned, or adds the
 * matching offered service when the flag is already set. All single-package additions go through
 * AddSpecialService, which skips a name already on the current package and skips shipment-level
 * rows on later packages. Billing can also write a bill-to row into the reference address table,
 * and shipping notes list required services from a second cached lookup.
 */
using WeltaZo.Plugins;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins.Helpers;
using WeltaZo.Plugins.Settings;
using WeltaZo.Web.Core;
using WeltaZo.Web.Helpers;
using WeltaZo.Web.Notifications;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;

namespace WeltaZo.Web.Components
{
    /// <summary>
    /// Holds no fields, so every effect lands on the dsBaseClass passed in, and instance and static
    /// members can be called in any mix without shared state.
    /// </summary>
    public class SpecialServiceHelper
    {
        /// <summary>
        /// Turns the billing type on dsBase into a Billing Options special service row and, when a
        /// bill-to company or country is given, a reference address.
        /// SyncBillingTypeAndReferenceType runs before the branches, so a reference type set
        /// without a matching billing type can change which branch is taken.
        /// </summary>
        public void SetBillingOptions(dsBaseClass dsBase)
        {
            // Finds an already assigned domestic or international billing row, comparing names
            // case-insensitively; when neither exists, the billing type on dsBase is not touched
            // here.
            SpecialServicesDataSet.SpecialServicesTableRow billingSpecialService = dsBase.SpecialServicesDataSet
                .SpecialServicesTable
                .FirstOrDefault(x => (string.Compare(x.SpecialServiceName, "Billing Options", true) == 0) || string.Compare(x.SpecialServiceName, "International Billing Options", true) == 0);

            // Set defaults for Billing Info
            if (billingSpecialService != null)
            {
                if (billingSpecialService.SpecialServiceTypeValue == "R")
                {
                    dsBase.BillingType = BillingTypeOptions.Recipient;
                }
                if (billingSpecialService.SpecialServiceTypeValue == "T")
                {
                    dsBase.BillingType = BillingTypeOptions.ThirdParty;
                }
                dsBase.BillingType = BillingTypeOptions.Recipient;
            }

            SyncBillingTypeAndReferenceType(dsBase);

            // Other billing writes no billing special service; only carriers that
            // SimpleCarrierInfoHelper reports as generic get the bill-to address.
            if (dsBase.BillingType == BillingTypeOptions.Other)
            {
                if (WeltaZo.Plugins.Helpers.SimpleCarrierInfoHelper.IsGenericCarrier(dsBase.CarrierAbbrev) == true)
                {
                    // Add billing address if provided
                    if (!string.IsNullOrEmpty(dsBase.BillToCompany) || !string.IsNullOrEmpty(dsBase.BillToCountry))
                    {
                        AddBillingAddress(dsBase);
                    }
                }
            }
            else if (dsBase.BillingType == BillingTypeOptions.Shipper)
            {
                // Shipper billing with a different billing account moves that number into
                // AccountNumber and clears AccountName, so the shipment is billed on it as the
                // shipper account. The comparison ignores case, so "ab12" and "AB12" count as
                // equal and nothing changes.
                if (!string.IsNullOrEmpty(dsBase.BillingAccountNumber) && (string.Compare(dsBase.AccountNumber, dsBase.BillingAccountNumber,true) != 0))
                {
                    dsBase.AccountNumber = dsBase.BillingAccountNumber;
                    dsBase.AccountName = string.Empty;
                }

                // As in the Other branch, Shipper billing writes no billing special service, only
                // the address for generic carriers.
                if (WeltaZo.Plugins.Helpers.SimpleCarrierInfoHelper.IsGenericCarrier(dsBase.CarrierAbbrev) == true)
                {
                    // Add billing address if provided
                    if (!string.IsNullOrEmpty(dsBase.BillToCompany) || !string.IsNullOrEmpty(dsBase.BillToCountry))
                    {
                        AddBillingAddress(dsBase);
                    }
                }
            }
            else
            {
                // The remaining types (Recipient, ThirdParty, Collect) add the billing service.
                // The international name is used only when the destination is not "United States"
                // and the site's service offers International Billing Options.
                string billingOptionName = UseInternationalBillingOptions(dsBase)
                    ? "International Billing Options" 
                    : "Billing Options";
                // add Billing Options Billing Info
                if (dsBase.CarrierAbbrev == "FDX")
                {
                    // For FDX a Collect bill leaves Value2 empty; other types carry the billing
                    // account number in Value2. GetFinalBillingAccount later reads the account
                    // back from Value2.
                    string billToCountryCode = (dsBase.BillingType == BillingTypeOptions.Collect) ? string.Empty : dsBase.BillingAccountNumber;
                    // Argument order is type, name, amount, Value1, Value2, Value3, flag: the
                    // bill-to country goes into Value3. With flag "S", AddSpecialService writes
                    // the row only on the first package and skips it if the name is already on the
                    // package.
                    AddSpecialService(dsBase, SpecialServiceBillingType(dsBase.BillingType), billingOptionName, decimal.Zero, string.Empty, billToCountryCode, dsBase.BillToCountry, "S");
                }
                else if (dsBase.CarrierAbbrev == "DALSALOR")
                {
                    string dalsalorAccountNumber = (dsBase.BillingType == BillingTypeOptions.Collect) ? string.Empty : dsBase.BillingAccountNumber;
                    // DALSALOR follows the same Collect rule as FDX but always leaves Value3
                    // empty.
                    AddSpecialService(dsBase, SpecialServiceBillingType(dsBase.BillingType), billingOptionName, decimal.Zero, string.Empty, dalsalorAccountNumber, string.Empty, "S");
                }
                else
                {
                    // Any other carrier stores the billing account number in Value2 for every
                    // billing type, Collect included.
                    AddSpecialService(dsBase, SpecialServiceBillingType(dsBase.BillingType), billingOptionName, decimal.Zero, string.Empty, dsBase.BillingAccountNumber, string.Empty, "S");
                }

                // Add billing address if provided
                if (!string.IsNullOrEmpty(dsBase.BillToCompany) || !string.IsNullOrEmpty(dsBase.BillToCountry))
                {
                    // FindReferenceAddressOrCreateNew removes any row with the same ReferenceType
                    // first, so repeated calls leave a single bill-to row of that type.
                    AddBillingAddress(dsBase);
                }
            }
        }

        /// <summary>
        /// Returns the account the shipment is billed to. If a domestic or international Billing
        /// Options row exists, its Value2 is used; with no such row, the shipper AccountNumber is
        /// returned.
        /// </summary>
        public string GetFinalBillingAccount(dsBaseClass dsBase)
        {
            SpecialServicesDataSet.SpecialServicesTableRow billingSpecialService = dsBase.SpecialServicesDataSet.SpecialServicesTable
                .FirstOrDefault(x => x.SpecialServiceName.Equals("Billing Options", StringComparison.InvariantCultureIgnoreCase) ||
                                     x.SpecialServiceName.Equals("International Billing Options", StringComparison.InvariantCultureIgnoreCase));

            if (billingSpecialService is not null)
            { 
                // A billing row with no stored account, such as a Collect bill written by
                // SetBillingOptions for FDX, yields an empty string instead of falling back to
                // AccountNumber.
                if (billingSpecialService.IsValue2Null() || string.IsNullOrEmpty(billingSpecialService.Value2))
                {
                    return string.Empty;
                }
                else
                {
                    return billingSpecialService.Value2;
                }
            }

            return dsBase.AccountNumber;
        }

        /// <summary>
        /// Only the literal country name "United States", in any casing, counts as domestic. Any
        /// other text, including a code such as "US", leads to the data lookup below.
        /// </summary>
        private static bool UseInternationalBillingOptions(dsBaseClass dsBase)
        {
            if (dsBase.ShipToCountry.Equals("United States", StringComparison.InvariantCultureIgnoreCase))
            {
                return false;
            }
            else
            {
                // This goes straight to a new DataServices instance, not through CacheManager as
                // the other lookups in this class do.
                var svcHelper = new DataServices();
                return HasRows(svcHelper.ListSpecialServiceByName(dsBase.SiteName, dsBase.RequestedService, "International Billing Options"));
            }
        }

        /// <summary>
        /// Builds one note per required special service row for the site and requested service. The
        /// rows are read through a cache key type separate from the one used for available
        /// services.
        /// </summary>
        public List<WeltaZo.Plugins.ShippingNote> GetSpecialServiceShippingNotes(dsBaseClass dsBase)
        {
            // A missing dsBase, site or requested service gives an empty list, never null, so
            // callers can iterate the result directly.
            if (dsBase == null || string.IsNullOrEmpty(dsBase.SiteName) || string.IsNullOrEmpty(dsBase.RequestedService))
            {
                return [];
            }

            var dataLookupKey = new RequiredSpecialServiceLookupCacheKey(dsBase.SiteName, dsBase.RequestedService);
            // CacheManager.Get receives the key, LoadSpecialServicesRequired as the loader, and an
            // expiry twelve minutes from now.
            var data = CacheManager.Get(dataLookupKey, LoadSpecialServicesRequired, DateTime.Now.AddMinutes(12));
            var notes = new List<ShippingNote>();

            if (data == null || data.Tables.Count == 0 || data.Tables[0].Rows.Count == 0)
            {
                return notes;
            }

            foreach(DataRow row in data.Tables[0].Rows)
            {
                // HasRequiredType false means the service itself must be added. True means a
                // specific type of it is required, so the note names both the service and
                // RequiredTypeDescription and is typed as missing values.
                if (!Convert.ToBoolean(row["HasRequiredType"]))
                {
                    notes.Add(new ShippingNote
                    {
                        ShippingNoteType = ShippingNoteType.AddSpecialService,
                        Title = dsBase.RequestedService,
                        Message = string.Format("Special Service '{0}' is required", row["SpecialServiceName"])
                    });
                }
                else
                {
                    notes.Add(new ShippingNote
                    {
                        ShippingNoteType = ShippingNoteType.MissingSpecialServiceValues,
                        Title = dsBase.RequestedService,
                        Message = string.Format("Special Service '{0} - {1}' is required", row["SpecialServiceName"], row["RequiredTypeDescription"])
                    });
                }
            }

            return notes;
        }

        /// <summary>
        /// Scans every column whose name ends in "Rule"; a value of "C" or "R" in any of them marks
        /// the service as needing input. SetPreShipSpecialServices uses this to avoid adding such a
        /// service with empty values. A row with no Rule columns, or only other codes, gives false.
        /// </summary>
        public static bool RequiresValues(DataRow specialService)
        {
            foreach(DataColumn dc in specialService.Table.Columns)
            {
                if (dc.ColumnName.EndsWith("Rule"))
                {
                    string rule = specialService[dc].ToString();
                    if (rule == "C" || rule == "R")
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// True only for a non-null set whose first table has at least one row; any later tables
        /// are ignored.
        /// </summary>
        private static bool HasRows(DataSet data)
        {
            return data != null && data.Tables.Count > 0 && data.Tables[0].Rows.Count > 0;
        }

        /// <summary>
        /// Exposes the same kind of cached available-services table that SetPreShipSpecialServices
        /// reads. Returns null for blank input or a set with no tables, but an existing table with
        /// zero rows is returned as it is.
        /// </summary>
        public DataTable GetAvailableSpecialServices(string siteName, string requestedService)
        {
            if (string.IsNullOrEmpty(siteName) || string.IsNullOrEmpty(requestedService))
            {
                return null;
            }

            var dataLookupKey = new AvailableSpecialServiceLookupCacheKey(siteName, requestedService);
            var data = CacheManager.Get(dataLookupKey, LoadSpecialServicesAvailable, DateTime.Now.AddMinutes(12));

            if (data == null || data.Tables == null || data.Tables.Count == 0)
            {
                return null;
            }

            return data.Tables[0];
        }

        /// <summary>
        /// Prepares the current package before shipping. Order matters. Required services and
        /// freight-term billing are added before SetBillingOptions. SetUnboxed and
        /// SetResidentialDelivery settle their flags before SetSignatureRequired reads
        /// IsResidential. SetHazmatFlag runs after the additions, so rows added earlier in this
        /// pass count. AddSpecialService keeps the first row of a name per package, so an earlier
        /// step's row wins over a later step adding the same name.
        /// </summary>
        public void SetPreShipSpecialServices(dsBaseClass dsBase, bool isPacking = false)
        {
            var dataLookupKey = new AvailableSpecialServiceLookupCacheKey(dsBase.SiteName, dsBase.RequestedService);
            // Uses the same key type and loader as GetAvailableSpecialServices and
            // ApplyUnboxedIndicatorToPackage, each asking for a twelve-minute expiry.
            var data = CacheManager.Get(dataLookupKey, LoadSpecialServicesAvailable, DateTime.Now.AddMinutes(12));

            // With nothing offered, the method stops here, so billing options, all Set steps, the
            // BOL defaults and the carrier notification are skipped as well.
            if (!HasRows(data))
            {
                return;
            }

            //required is set to true
            foreach(DataRow d in data.Tables[0].Select("IsRequired=1"))
            {
                // Only value-free required services are added automatically, each with zero amount
                // and empty values; those whose Rule columns demand input are left for the user.
                if (!RequiresValues(d))
                {
                    var value1 = d["SpecialServiceName"].ToString();
                    var value2 = d["ShipmentPackageFlag"].ToString();
                    // A shipment-level flag "S" is added only while the first package is current;
                    // any other flag is added on every package.
                    if (value2 != "S" || dsBase.IsFirstPackage)
                    {
                        // When packing, the row is written for every package in
                        // OrderPackagesDataSet at once and committed. The first-package rule in
                        // AddSpecialService does not apply on this path.
                        if (isPacking)
                        {
                            AddSpecialServiceForAllPackages(dsBase, string.Empty, value1, decimal.Zero, string.Empty, string.Empty, string.Empty, value2);
                        }
                        else
                        {
                            AddSpecialService(dsBase, string.Empty, value1, decimal.Zero, string.Empty, string.Empty, string.Empty, value2);
                        }
                    }
                }
            }

            // Billing is taken from the BOL freight terms only when all hold: freight items exist,
            // Billing Options is offered, and the UseBOLFreightTermsAsBillingOptions shipping
            // setting equals Boolean.TrueString. Auto terms add nothing.
            if (dsBase.FreightDetails.FreightItems.Count() > 0)
            {
                DataRow result = GetFirstMatchFromResults(data.Tables[0], "Billing Options");
                if (result != null && SettingsHelper.ShippingSettingEquals("UseBOLFreightTermsAsBillingOptions", Boolean.TrueString))
                {
                    if (dsBase.FreightDetails.FreightTerms != FreightTerms.Auto)
                    {
                        // The freight terms value is turned to text and then to a one-letter code,
                        // for example a term named Prepaid gives "P". Because this runs before
                        // SetBillingOptions, its row keeps the Billing Options name on this
                        // package.
                        AddSpecialService(
                            dsBase,
                            BillingTypeFromFreightTerms(dsBase.FreightDetails.FreightTerms.ToString()),
                            "Billing Options",
                            decimal.Zero,
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            result["ShipmentPackageFlag"].ToString());
                    }
                }
            }

            // Billing options and the bill-to address are written once per shipment, while the
            // first package is current.
            if (dsBase.IsFirstPackage)
            {
                SetBillingOptions(dsBase);
            }
            //setunboxed
            SetUnboxed(data.Tables[0], dsBase);
            //set residential
            SetResidentialDelivery(data.Tables[0], dsBase);
            SetSignatureRequired(data.Tables[0], dsBase);
            SetSaturdayDelivery(data.Tables[0], dsBase);
            SetDeclaredValue(data.Tables[0], dsBase);
            SetPoBox(data.Tables[0], dsBase);
            SetFedExGroundLabelMode(data.Tables[0], dsBase);
            // Runs after all the additions above, so a hazardous or dangerous goods row required
            // or added during this pass also raises IsHazmat.
            SetHazmatFlag(dsBase);
            SetSensorIdentifier(data.Tables[0], dsBase);
            BOLSettingsHelper.ApplyDefaultBOLSettings(dsBase);
            ResolveFreightOptionsSpecialServices(data.Tables[0], dsBase);
            CarrierNotificationHelper.SetCarrierNotification(dsBase);
        }

        /// <summary>
        /// Only ever raises IsHazmat, never clears it. Four hazardous or dangerous goods names
        /// count, compared ignoring case. A shipment-level "S" row on any package sets the flag,
        /// while a package-level "P" row must belong to the current package.
        /// </summary>
        private void SetHazmatFlag(dsBaseClass dsBase)
        {
            if (dsBase.IsHazmat)
            {
                return;
            }

            if (!AppHelper.HasRows(dsBase.SpecialServicesDataSet))
            {
                return;
            }

            if (dsBase.SpecialServicesDataSet.SpecialServicesTable.Any(
                x => x.ShipmentPackageFlag == "S"
                && (string.Compare(x.SpecialServiceName, "Hazardous Materials", true) == 0 ||
                    string.Compare(x.SpecialServiceName, "Accessible Dangerous Goods", true) == 0 ||
                    string.Compare(x.SpecialServiceName, "Inaccessible Dangerous Goods", true) == 0 ||
                    string.Compare(x.SpecialServiceName, "Dangerous Goods", true) == 0)
                ))
            {
                dsBase.IsHazmat = true;
                return;
            }

            if (dsBase.SpecialServicesDataSet.SpecialServicesTable.Any(
                x => x.ShipmentPackageFlag == "P"
                     && x.CurrentPackage == dsBase.CurrentPackage
                     && (string.Compare(x.SpecialServiceName, "Hazardous Materials", true) == 0 ||
                         string.Compare(x.SpecialServiceName, "Accessible Dangerous Goods", true) == 0 ||
                         string.Compare(x.SpecialServiceName, "Inaccessible Dangerous Goods", true) == 0 ||
                         string.Compare(x.SpecialServiceName, "Dangerous Goods", true) == 0)
            ))
            {
                dsBase.IsHazmat = true;
            }
        }

        /// <summary>
        /// Applies only to FDX, compared ignoring case, and only on the first package. When the
        /// actual service is a ground service and the site's ground label mode for it is
        /// PerPackage, a shipment-level Ground Label Print Mode row with type value "3" is added,
        /// provided the service offers it.
        /// </summary>
        private void SetFedExGroundLabelMode(DataTable results, dsBaseClass dsBase)
        {
            if (string.Compare(dsBase.CarrierAbbrev, "FDX", true) != 0)
            {
                return;
            }

            if (!dsBase.IsFirstPackage)
            {
                return;
            }

            if (FdxGroundLabels.IsGroundService(dsBase.ActualService))
            {
                var service = FdxGroundLabels.Convert(dsBase.ActualService);
                if (service != null)
                {
                    if (FdxGroundLabels.Get(dsBase.SiteName, service.Value) == FdxGroundLabels.Mode.PerPackage)
                    {
                        DataRow labelModeRow = GetFirstMatchFromResults(results, "Ground Label Print Mode");
                        if (labelModeRow != null)
                        {
                            AddSpecialService(dsBase, "3", "Ground Label Print Mode", decimal.Zero, string.Empty, string.Empty, string.Empty, "S");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works in two directions. With no signature chosen on dsBase, the option is inferred from
        /// services already assigned to the current package. Otherwise the chosen option is written
        /// as the first offered service in a fixed order of names, and the method returns after one
        /// row is added.
        /// </summary>
        private void SetSignatureRequired(DataTable results, dsBaseClass dsBase)
        {
            if (dsBase.SignatureRequired == SignatureOption.NoSignatureRequired)
            {
                // These checks run in sequence without else, so the last matching service decides.
                // For example, with both Adult Signature and Signature Release assigned, the
                // result is NoSignatureRequired.
                if (SpecialServiceAssigned(dsBase, "Adult Signature"))
                {
                    dsBase.SignatureRequired = SignatureOption.AdultSignature;
                }

                if (SpecialServiceAssigned(dsBase, "Adult Signature Required"))
                {
                    dsBase.SignatureRequired = SignatureOption.AdultSignature;
                }

                if (SpecialServiceAssigned(dsBase, "Delivery Confirmation Adult Signature Required"))
                {
                    dsBase.SignatureRequired = SignatureOption.AdultSignature;
                }

                if (SpecialServiceAssigned(dsBase, "Signature Options Adult Signature Required"))
                {
                    dsBase.SignatureRequired = SignatureOption.AdultSignature;
                }

                if (SpecialServiceAssigned(dsBase, "Direct Signature Required"))
                {
                    dsBase.SignatureRequired = SignatureOption.DirectSignature;
                }

                if (SpecialServiceAssigned(dsBase, "Signature Options Direct Signature Required"))
                {
                    dsBase.SignatureRequired = SignatureOption.DirectSignature;
                }

                if (SpecialServiceAssigned(dsBase, "Indirect Signature Required"))
                {
                    dsBase.SignatureRequired = SignatureOption.IndirectSignature;

                }

                if (SpecialServiceAssigned(dsBase, "Signature Options Indirect Signature Required"))
                {
                    dsBase.SignatureRequired = SignatureOption.IndirectSignature;
                }

                if (SpecialServiceAssigned(dsBase, "Signature Confirmation"))
                {
                    dsBase.SignatureRequired = SignatureOption.IndirectSignature;
                }

                if (SpecialServiceAssigned(dsBase, "Commercial Signature Required"))
                {
                    dsBase.SignatureRequired = SignatureOption.IndirectSignature;
                }

                if (SpecialServiceAssigned(dsBase, "Residential Signature Required"))
                {
                    dsBase.SignatureRequired = SignatureOption.IndirectSignature;
                }

                if (SpecialServiceAssigned(dsBase, "Delivery Signature"))
                {
                    dsBase.SignatureRequired = SignatureOption.IndirectSignature;
                }
                
                if (SpecialServiceAssigned(dsBase, "Signature Confirmation"))
                {
                    dsBase.SignatureRequired = SignatureOption.IndirectSignature;
                }

                if (SpecialServiceAssigned(dsBase, "Signature Options Service Default"))
                {
                    dsBase.SignatureRequired = SignatureOption.IndirectSignature;
                }

                if (SpecialServiceAssigned(dsBase, "Signature Options No Signature Required"))
                {
                    dsBase.SignatureRequired = SignatureOption.NoSignatureRequired;
                }

                if (SpecialServiceAssigned(dsBase, "Signature Release"))
                {
                    dsBase.SignatureRequired = SignatureOption.NoSignatureRequired;
                }

                // Signature Required is checked last, so it overrides every earlier match. For FDX
                // its type value picks the level: "A" adult, "D" direct, any other non-empty value
                // indirect. An empty or missing type value, or another carrier, falls through to
                // indirect.
                if (SpecialServiceAssigned(dsBase, "Signature Required"))
                {
                    if (dsBase.CarrierAbbrev == "FDX")
                    {
                        var type = SpecialServiceAssignedTypeValue(dsBase, "Signature Required");
                        if (!String.IsNullOrEmpty(type))
                        {
                            if (type == "A")
                            {
                                dsBase.SignatureRequired = SignatureOption.AdultSignature;
                            }
                            else if (type == "D")
                            {
                                dsBase.SignatureRequired = SignatureOption.DirectSignature;
                            }
                            else
                            {
                                dsBase.SignatureRequired = SignatureOption.IndirectSignature;
                            }

                            return;
                        }
                    }

                    dsBase.SignatureRequired = SignatureOption.IndirectSignature;
                }
            }
            else
            {
                // Direct and indirect signatures first try the residential or commercial variant
                // chosen by IsResidential. When the site does not offer that variant, the search
                // goes on to the option-specific names below.
                if (dsBase.SignatureRequired == SignatureOption.DirectSignature ||
                    dsBase.SignatureRequired == SignatureOption.IndirectSignature)
                {
                    if (dsBase.IsResidential)
                    {
                        DataRow result = GetFirstMatchFromResults(results, "Residential Signature Required");
                        if (result != null)
                        {
                            AddSpecialService(dsBase, string.Empty, "Residential Signature Required", decimal.Zero, string.Empty, string.Empty, string.Empty, result["ShipmentPackageFlag"].ToString());
                            return;
                        }
                    }
                    else
                    {
                        DataRow result = GetFirstMatchFromResults(results, "Commercial Signature Required");
                        if (result != null)
                        {
                            AddSpecialService(dsBase, string.Empty, "Commercial Signature Required", decimal.Zero, string.Empty, string.Empty, string.Empty, result["ShipmentPackageFlag"].ToString());
                            return;
                        }
                    }
                }

                // Adult signature tries four names in order and adds the first one offered.
                if (dsBase.SignatureRequired == SignatureOption.AdultSignature)
                {
                    DataRow result = GetFirstMatchFromResults(results, "Adult Signature");
                    if (result != null)
                    {
                        AddSpecialService(dsBase, string.Empty, "Adult Signature", decimal.Zero, string.Empty, string.Empty, string.Empty, result["ShipmentPackageFlag"].ToString());
                        return;
                    }
                    else
                    {
                        result = GetFirstMatchFromResults(results, "Adult Signature Required");
                        if (result != null)
                        {
                            AddSpecialService(dsBase, string.Empty, "Adult Signature Required", decimal.Zero, string.Empty, string.Empty, string.Empty, result["ShipmentPackageFlag"].ToString());
                            return;
                        }
                        else
                        {
                            result = GetFirstMatchFromResults(results, "Delivery Confirmation Adult Signature Required");
                            if (result != null)
                            {
                                AddSpecialService(dsBase, string.Empty, "Delivery Confirmation Adult Signature Required", decimal.Zero, string.Empty, string.Empty, string.Empty, result["ShipmentPackageFlag"].ToString());
                                return;
                            }
                            else
                            {
                                result = GetFirstMatchFromResults(results, "Signature Options Adult Signature Required");
                                if (result != null)
                                {
                                    AddSpecialService(dsBase, string.Empty, "Signature Options Adult Signature Required", decimal.Zero, string.Empty, string.Empty, string.Empty, result["ShipmentPackageFlag"].ToString());
                                    return;
                                }
                            }
                        }
                    }
                }

                // Direct signature tries four names; the last is the generic Signature Required,
                // added with no type value.
                if (dsBase.SignatureRequired == SignatureOption.DirectSignature)
                {
                    DataRow result = GetFirstMatchFromResults(results, "Direct Signature Required");
                    if (result != null)
                    {
                        AddSpecialService(dsBase, string.Empty, "Direct Signature Required", decimal.Zero, string.Empty, string.Empty, string.Empty, result["ShipmentPackageFlag"].ToString());
                        return;
                    }
                    else
                    {
                        result = GetFirstMatchFromResults(results, "Delivery Confirmation Signature Required");
                        if (result != null)
                        {
                            AddSpecialService(dsBase, string.Empty, "Delivery Confirmation Signature Required", decimal.Zero, string.Empty, string.Empty, string.Empty, result["ShipmentPackageFlag"].ToString());
                            return;
                        }
                        else
                        {
                            result = GetFirstMatchFromResults(results, "Signature Options Direct Signature Required");
                            if (result != null)
                            {
                                AddSpecialService(dsBase, string.Empty, "Signature Options Direct Signature Required", decimal.Zero, string.Empty, string.Empty, string.Empty, result["ShipmentPackageFlag"].ToString());
                                return;
                            }
                            else
                            {
                                result = GetFirstMatchFromResults(results, "Signature Required");
                                if (result != null)
                                {
                                    AddSpecialService(dsBase, string.Empty, "Signature Required", decimal.Zero, string.Empty, string.Empty, string.Empty, result["ShipmentPackageFlag"].ToString());
                                    return;
                                }
                            }
                        }
                    }
                }

                // Indirect signature tries five names. For carriers other than FDX the generic
                // Signature Required is a sixth try; FDX is handled afterwards with a type value
                // instead.
                if (dsBase.SignatureRequired == SignatureOption.IndirectSignature)
                {
                    DataRow result = GetFirstMatchFromResults(results, "Delivery Signature");
                    if (result != null)
                    {
                        AddSpecialService(dsBase, string.Empty, "Delivery Signature", decimal.Zero, string.Empty, string.Empty, string.Empty, result["ShipmentPackageFlag"].ToString());
                        return;
                    }
                    else
                    {
                        result = GetFirstMatchFromResults(results, "Indirect Signature Required");
                        if (result != null)
                        {
                            AddSpecialService(dsBase, string.Empty, "Indirect Signature Required", decimal.Zero, string.Empty, string.Empty, string.Empty, result["ShipmentPackageFlag"].ToString());
                            return;
                        }
                        else
                        {
                            result = GetFirstMatchFromResults(results, "Signature Options Indirect Signature Required");
                            if (result != null)
                            {
                                AddSpecialService(dsBase, string.Empty, "Signature Options Indirect Signature Required", decimal.Zero, string.Empty, string.Empty, string.Empty, result["ShipmentPackageFlag"].ToString());
                                return;
                            }
                            else
                            {
                                result = GetFirstMatchFromResults(results, "Delivery Confirmation Signature Required");
                                if (result != null)
                                {
                                    AddSpecialService(dsBase, string.Empty, "Delivery Confirmation Signature Required", decimal.Zero, string.Empty, string.Empty, string.Empty, result["ShipmentPackageFlag"].ToString());
                                    return;
                                }
                                else
                                {
                                    result = GetFirstMatchFromResults(results, "Signature Confirmation");
                                    if (result != null)
                                    {
                                        AddSpecialService(dsBase, string.Empty, "Signature Confirmation", decimal.Zero, string.Empty, string.Empty, string.Empty, result["ShipmentPackageFlag"].ToString());
                                        return;
                                    }
                                    else
                                    {
                                        if (dsBase.CarrierAbbrev != "FDX")
                                        {
                                            result = GetFirstMatchFromResults(results, "Signature Required");
                                            if (result != null)
                                            {
                                                AddSpecialService(dsBase, string.Empty, "Signature Required", decimal.Zero, string.Empty, string.Empty, string.Empty, result["ShipmentPackageFlag"].ToString());
                                                return;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Reached for FDX when no earlier lookup returned. The generic Signature Required
                // service gets a type value from the chosen option: "A" for adult, "D" for direct,
                // otherwise "I". These are the codes the inference branch above reads back.
                if (dsBase.CarrierAbbrev == "FDX")
                {
                    DataRow result = GetFirstMatchFromResults(results, "Signature Required");
                    if (result != null)
                    {
                        string sigval = "R";
                        if (dsBase.SignatureRequired == SignatureOption.AdultSignature)
                        {
                            sigval = "A";
                        }
                        else if (dsBase.SignatureRequired == SignatureOption.DirectSignature)
                        {
                            sigval = "D";
                        }
                        else
                        {
                            sigval = "I";
                        }
                        AddSpecialService(dsBase, sigval, "Signature Required", decimal.Zero, string.Empty, string.Empty, string.Empty, result["ShipmentPackageFlag"].ToString());
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same two-way pattern as the other Set steps. An assigned PO Box service
        /// raises IsPoBox; an IsPoBox already set adds the service when the site offers it.
        /// </summary>
        private void SetPoBox(DataTable results, dsBaseClass dsBase)
        {
            if (!dsBase.IsPoBox)
            {
                if (SpecialServiceAssigned(dsBase, "PO Box"))
                {
                    dsBase.IsPoBox = true;
                }
            }
            else
            {
                DataRow result = GetFirstMatchFromResults(results, "PO Box");
                if (result != null)
                {
                    AddSpecialService(dsBase, string.Empty, "PO Box", decimal.Zero, string.Empty, string.Empty, string.Empty, result["ShipmentPackageFlag"].ToString());
                    return;
                }
            }
        }

        /// <summary>
        /// An empty SensorID is filled from Value1 of an assigned Sensor Identifier row, giving an
        /// empty string when that value is null. A set SensorID is stored in Value1 of a new row
        /// when the service is offered. A row already on the package keeps its old Value1, since
        /// AddSpecialService skips duplicate names.
        /// </summary>
        private void SetSensorIdentifier(DataTable results, dsBaseClass dsBase)
        {
            if (String.IsNullOrEmpty(dsBase.SensorID))
            {
                if (SpecialServiceAssigned(dsBase, "Sensor Identifier"))
                {
                    dsBase.SensorID = SpecialServiceAssignedValue1(dsBase, "Sensor Identifier");
                }
            }
            else
            {
                DataRow result = GetFirstMatchFromResults(results, "Sensor Identifier");
                if (result != null)
                {
                    AddSpecialService(dsBase, string.Empty, "Sensor Identifier", decimal.Zero, dsBase.SensorID, string.Empty, string.Empty, result["ShipmentPackageFlag"].ToString());
                    return;
                }
            }
        }

        /// <summary>
        /// Public counterpart of SetUnboxed for use outside the pre-ship sequence. It loads the
        /// offered services itself and, unlike SetUnboxed, removes the three unboxed services from
        /// the current package when IsUnboxed is false.
        /// </summary>
        public static void ApplyUnboxedIndicatorToPackage(dsBaseClass dsBase)
        {
            if (!dsBase.IsUnboxed)
            {
                if (SpecialServiceAssigned(dsBase, "Nonstandard Container"))
                {
                    RemovePackageSpecialService(dsBase, "Nonstandard Container");
                }

                if (SpecialServiceAssigned(dsBase, "Unboxed Parcel"))
                {
                    RemovePackageSpecialService(dsBase, "Unboxed Parcel");
                }

                if (SpecialServiceAssigned(dsBase, "Additional Handling"))
                {
                    RemovePackageSpecialService(dsBase, "Additional Handling");
                }
            }
            else
            {
                var dataLookupKey = new AvailableSpecialServiceLookupCacheKey(dsBase.SiteName, dsBase.RequestedService);
                var data = CacheManager.Get(dataLookupKey, LoadSpecialServicesAvailable, DateTime.Now.AddMinutes(12));

                if (!HasRows(data))
                {
                    return;
                }

                // At most one unboxed service is added, in priority order: Nonstandard Container
                // (FDX only), then Unboxed Parcel, then Additional Handling.
                if (dsBase.CarrierAbbrev == "FDX")
                {
                    DataRow result = GetFirstMatchFromResults(data.Tables[0], "Nonstandard Container");
                    if (result != null)
                    {
                        AddSpecialService(dsBase, string.Empty, "Nonstandard Container", decimal.Zero, string.Empty, string.Empty, string.Empty, result["ShipmentPackageFlag"].ToString());
                        return;
                    }
                }

                DataRow result2 = GetFirstMatchFromResults(data.Tables[0], "Unboxed Parcel");
                if (result2 != null)
                {
                    AddSpecialService(dsBase, string.Empty, "Unboxed Parcel", decimal.Zero, string.Empty, string.Empty, string.Empty, result2["ShipmentPackageFlag"].ToString());
                    return;
                }

                DataRow result3 = GetFirstMatchFromResults(data.Tables[0], "Additional Handling");
                if (result3 != null)
                {
                    AddSpecialService(dsBase, string.Empty, "Additional Handling", decimal.Zero, string.Empty, string.Empty, string.Empty, result3["ShipmentPackageFlag"].ToString());
                    return;
                }
            }
        }

        /// <summary>
        /// Any of the three unboxed services on the current package raises IsUnboxed. When
        /// IsUnboxed is already true, the first offered of them is added in the same priority order
        /// as ApplyUnboxedIndicatorToPackage. This method never removes rows.
        /// </summary>
        private void SetUnboxed(DataTable results, dsBaseClass dsBase)
        {
            if (!dsBase.IsUnboxed)
            {
                if (SpecialServiceAssigned(dsBase, "Nonstandard Container"))
                {
                    dsBase.IsUnboxed = true;
                }

                if (SpecialServiceAssigned(dsBase, "Unboxed Parcel"))
                {
                    dsBase.IsUnboxed = true;
                }

                if (SpecialServiceAssigned(dsBase, "Additional Handling"))
                {
                    dsBase.IsUnboxed = true;
                }
            }
            else
            {
                if (dsBase.CarrierAbbrev == "FDX")
                {
                    DataRow result = GetFirstMatchFromResults(results, "Nonstandard Container");
                    if (result != null)
                    {
                        AddSpecialService(dsBase, string.Empty, "Nonstandard Container", decimal.Zero, string.Empty, string.Empty, string.Empty, result["ShipmentPackageFlag"].ToString());
                        return;
                    }
                }

                DataRow result2 = GetFirstMatchFromResults(results, "Unboxed Parcel");
                if (result2 != null)
                {
                    AddSpecialService(dsBase, string.Empty, "Unboxed Parcel", decimal.Zero, string.Empty, string.Empty, string.Empty, result2["ShipmentPackageFlag"].ToString());
                    return;
                }

                DataRow result3 = GetFirstMatchFromResults(results, "Additional Handling");
                if (result3 != null)
                {
                    AddSpecialService(dsBase, string.Empty, "Additional Handling", decimal.Zero, string.Empty, string.Empty, string.Empty, result3["ShipmentPackageFlag"].ToString());
                    return;
                }
            }
        }

        /// <summary>
        /// An assigned Residential Delivery raises IsResidential, and an IsResidential already set
        /// adds the service when offered. This runs before SetSignatureRequired, which chooses
        /// between residential and commercial signature services from IsResidential.
        /// </summary>
        private void SetResidentialDelivery(DataTable results, dsBaseClass dsBase)
        {
            if (!dsBase.IsResidential)
            {
                if (SpecialServiceAssigned(dsBase, "Residential Delivery"))
                {
                    dsBase.IsResidential = true;
                }
            }
            else
            {
                DataRow result = GetFirstMatchFromResults(results, "Residential Delivery");
                if (result != null)
                {
                    AddSpecialService(dsBase, string.Empty, "Residential Delivery", decimal.Zero, string.Empty, string.Empty, string.Empty, result["ShipmentPackageFlag"].ToString());
                    return;
                }
            }
        }

        /// <summary>
        /// An assigned Saturday Delivery raises PlanForSaturdayDelivery; a plan already set adds
        /// the service when offered.
        /// </summary>
        private void SetSaturdayDelivery(DataTable results, dsBaseClass dsBase)
        {
            if (!dsBase.PlanForSaturdayDelivery)
            {
                if (SpecialServiceAssigned(dsBase, "Saturday Delivery"))
                {
                    dsBase.PlanForSaturdayDelivery = true;
                }
            }
            else
            {
                DataRow result = GetFirstMatchFromResults(results, "Saturday Delivery");
                if (result != null)
                {
                    AddSpecialService(dsBase, string.Empty, "Saturday Delivery", decimal.Zero, string.Empty, string.Empty, string.Empty, result["ShipmentPackageFlag"].ToString());
                    return;
                }
            }
        }

        /// <summary>
        /// Only a non-zero DeclaredValue and a table with rows lead to a row. The first offered of
        /// Insurance, Declared Value and Asset Protection is used, and the others are not tried.
        /// </summary>
        private void SetDeclaredValue(DataTable results, dsBaseClass dsBase)
        {
            //if no results, just lets the carrier apply default treatments
            if (results == null || results.Rows.Count == 0)
            {
                return;
            }

            //if ship hasn't set a new declared, just leave it be
            if (dsBase.DeclaredValue == decimal.Zero)
            {
                return;
            }

            //add declared value, since results exist, let's just test high-to-low validation - assuming insurance first
            DataRow result = GetFirstMatchFromResults(results, "Insurance");
            if (result != null)
            {
                ApplyDeclaredValueSpecialService(dsBase, "Insurance", result["ShipmentPackageFlag"].ToString());
                return;
            }

            result = GetFirstMatchFromResults(results, "Declared Value");
            if (result != null)
            {
                ApplyDeclaredValueSpecialService(dsBase, "Declared Value", result["ShipmentPackageFlag"].ToString());
                return;
            }

            result = GetFirstMatchFromResults(results, "Asset Protection");
            if (result != null)
            {
                ApplyDeclaredValueSpecialService(dsBase, "Asset Protection", result["ShipmentPackageFlag"].ToString());
                return;
            }
        }

        /// <summary>
        /// Writes the declared value into Amount. With a package-level flag "P" (any case) the
        /// total is split across packages by GetPackageAmount; any other flag uses the full value.
        /// </summary>
        private void ApplyDeclaredValueSpecialService(dsBaseClass dsBase, string specialServiceName, string shipmentPackageFlag)
        {
            if (string.IsNullOrEmpty(specialServiceName))
            {
                return;
            }
            if (string.IsNullOrEmpty(shipmentPackageFlag))
            {
                return;
            }

            decimal value = dsBase.DeclaredValue;
            if (string.Compare(shipmentPackageFlag, "P", true) == 0)
            {
                value = GetPackageAmount(dsBase.DeclaredValue, dsBase.CurrentPackage, dsBase.TotalPackages);
            }

            //let's not do values less than $100
            if (value <= new decimal(10000, 0, 0, false, 2)) //less than 100
            {
                return;
            }

            // Reached only when the amount is above 100.00, since the decimal built above is 10000
            // with scale 2. For example, 250.00 over three packages gives 83.33 on package 1, so a
            // "P" service is skipped there, while an "S" service would carry 250.00.
            AddSpecialService(dsBase, string.Empty, specialServiceName, value, string.Empty, string.Empty, string.Empty, shipmentPackageFlag);
        }

        /// <summary>
        /// For each freight option flag that is on, looks up its aliases in
        /// GetFreightServiceOptionsMap and adds the first alias the site offers. The row uses the
        /// name as spelled in the offered table. Options with no offered alias add nothing, and
        /// names already assigned, such as a Residential Delivery added earlier, are skipped by
        /// AddSpecialService.
        /// </summary>
        private void ResolveFreightOptionsSpecialServices(DataTable results, dsBaseClass dsBase)
        {
            if (dsBase.FreightDetails == null || dsBase.FreightDetails.FreightOptions == null)
            {
                return;
            }

            var freightOptionsServiceMap = GetFreightServiceOptionsMap();

            if (dsBase.FreightDetails.FreightOptions.AppointmentDelivery)
            {
                DataRow result = GetFreightSpecialService(results, freightOptionsServiceMap["AppointmentDelivery"]);
                
                if (result != null)
                {
                    AddSpecialService(dsBase, string.Empty, result["SpecialServiceName"].ToString(), decimal.Zero, string.Empty, string.Empty, string.Empty, result["ShipmentPackageFlag"].ToString());
                }
            }

            if (dsBase.FreightDetails.FreightOptions.CallBeforeDelivery)
            {
                DataRow result = GetFreightSpecialService(results, freightOptionsServiceMap["CallBeforeDelivery"]);

                if (result != null)
                {
                    AddSpecialService(dsBase, string.Empty, result["SpecialServiceName"].ToString(), decimal.Zero, string.Empty, string.Empty, string.Empty, result["ShipmentPackageFlag"].ToString());
                }
            }

            if (dsBase.FreightDetails.FreightOptions.ExtremeLength)
            {
                DataRow result = GetFreightSpecialService(results, freightOptionsServiceMap["ExtremeLength"]);

                if (result != null)
                {
                    AddSpecialService(dsBase, string.Empty, result["SpecialServiceName"].ToString(), decimal.Zero, string.Empty, string.Empty, string.Empty, result["ShipmentPackageFlag"].ToString());
                }
            }

            if (dsBase.FreightDetails.FreightOptions.HolidayDelivery)
            {
                DataRow result = GetFreightSpecialService(results, freightOptionsServiceMap["HolidayDelivery"]);

                if (result != null)
                {
                    AddSpecialService(dsBase, string.Empty, result["SpecialServiceName"].ToString(), decimal.Zero, string.Empty, string.Empty, string.Empty, result["ShipmentPackageFlag"].ToString());
                }
            }

            if (dsBase.FreightDetails.FreightOptions.InsideDelivery)
            {
                DataRow result = GetFreightSpecialService(results, freightOptionsServiceMap["InsideDelivery"]);

                if (result != null)
                {
                    AddSpecialService(dsBase, string.Empty, result["SpecialServiceName"].ToString(), decimal.Zero, string.Empty, string.Empty, string.Empty, result["ShipmentPackageFlag"].ToString());
                }
            }

            if (dsBase.FreightDetails.FreightOptions.LiftgateServiceDelivery)
            {
                DataRow result = GetFreightSpecialService(results, freightOptionsServiceMap["LiftgateServiceDelivery"]);

                if (result != null)
                {
                    AddSpecialService(dsBase, string.Empty, result["SpecialServiceName"].ToString(), decimal.Zero, string.Empty, string.Empty, string.Empty, result["ShipmentPackageFlag"].ToString());
                }
            }

            if (dsBase.FreightDetails.FreightOptions.LimitedAccessDelivery)
            {
                DataRow result = GetFreightSpecialService(results, freightOptionsServiceMap["LimitedAccessDelivery"]);

                if (result != null)
                {
                    AddSpecialService(dsBase, string.Empty, result["SpecialServiceName"].ToString(), decimal.Zero, string.Empty, string.Empty, string.Empty, result["ShipmentPackageFlag"].ToString());
                }
            }

            if (dsBase.FreightDetails.FreightOptions.ResidentialDelivery)
            {
                DataRow result = GetFreightSpecialService(results, freightOptionsServiceMap["ResidentialDelivery"]);

                if (result != null)
                {
                    AddSpecialService(dsBase, string.Empty, result["SpecialServiceName"].ToString(), decimal.Zero, string.Empty, string.Empty, string.Empty, result["ShipmentPackageFlag"].ToString());
                }
            }

            if (dsBase.FreightDetails.FreightOptions.SaturdayDelivery)
            {
                DataRow result = GetFreightSpecialService(results, freightOptionsServiceMap["SaturdayDelivery"]);

                if (result != null)
                {
                    AddSpecialService(dsBase, string.Empty, result["SpecialServiceName"].ToString(), decimal.Zero, string.Empty, string.Empty, string.Empty, result["ShipmentPackageFlag"].ToString());
                }
            }

            if (dsBase.FreightDetails.FreightOptions.SortingAndSegregating)
            {
                DataRow result = GetFreightSpecialService(results, freightOptionsServiceMap["SortingAndSegregating"]);

                if (result != null)
                {
                    AddSpecialService(dsBase, string.Empty, result["SpecialServiceName"].ToString(), decimal.Zero, string.Empty, string.Empty, string.Empty, result["ShipmentPackageFlag"].ToString());
                }
            }

            if (dsBase.FreightDetails.FreightOptions.WeekendDelivery)
            {
                DataRow result = GetFreightSpecialService(results, freightOptionsServiceMap["WeekendDelivery"]);

                if (result != null)
                {
                    AddSpecialService(dsBase, string.Empty, result["SpecialServiceName"].ToString(), decimal.Zero, string.Empty, string.Empty, string.Empty, result["ShipmentPackageFlag"].ToString());
                }
            }
        }

        /// <summary>
        /// The order of names in the array is the priority: the first name with a matching row
        /// wins, and null means none matched.
        /// </summary>
        private DataRow GetFreightSpecialService(DataTable results, string[] names)
        {
            foreach (string name in names)
            {
                DataRow result = GetFirstMatchFromResults(results, name);
                if (result != null)
                {
                    return result;
                }
            }

            return null;
        }

        /// <summary>
        /// Maps each FreightOptions property name to the special service names carriers may use for
        /// it. Keys ignore case, and a new dictionary is built on every call, so callers may change
        /// their copy. Add throws on a repeated key, so each option can appear only once.
        /// </summary>
        public static Dictionary<string, string[]> GetFreightServiceOptionsMap()
        {
            var map = new Dictionary<string, string[]>(StringComparer.InvariantCultureIgnoreCase);

            map.Add("AppointmentDelivery", new string[] { "Appointment Delivery" });
            map.Add("ResidentialDelivery", new string[] { "Residential Delivery" });
            map.Add("InsideDelivery", new string[] { "Inside Delivery" });
            map.Add("LiftgateServiceDelivery", new string[] { "Liftgate Service Delivery", "Lift Gate Service", "Lift Gate Delivery", "Lift Gate Required", "Lift Gate Required Delivery", "Liftgate Delivery" });
            map.Add("LimitedAccessDelivery", new string[] { "Limited Access Delivery", "Secured or Limited Access Delivery", "Secured Access Delivery", "Secured or Limited Access", "Secured or Limited Access", "Limited Access", "Secured Access" });
            map.Add("HolidayDelivery", new string[] { "Holiday Delivery" });
            map.Add("WeekendDelivery", new string[] { "Weekend Delivery" });
            map.Add("SaturdayDelivery", new string[] { "Saturday Delivery" });
            map.Add("SortingAndSegregating", new string[] { "Sorting and Segregating Pieces", "Sorting and Segregating", "Sorting / Segregation", "Sorting and Segregation", "Sort and Segregate" });
            map.Add("CallBeforeDelivery", new string[] { "Call Before Delivery" });
            map.Add("ExtremeLength", new string[] { "Extreme Length" });

            return map;
        }

        /// <summary>
        /// Splits totalAmount over totalPackages so that the per-package amounts, each truncated to
        /// cents, add up to the total. The fraction cut by truncating one package is carried into
        /// the next, and package 1 starts with a carry of 0.0050.
        /// </summary>
        public static decimal GetPackageAmount(decimal totalAmount, int currentPackage, int totalPackages)
        {
            // A package number, package count or total of zero gives zero.
            if (currentPackage == 0)
            {
                return decimal.Zero;
            }

            if (totalPackages == 0)
            {
                return decimal.Zero;
            }

            if (totalAmount == decimal.Zero)
            {
                return decimal.Zero;
            }

            //default return value
            var initialResult = default(decimal);
            var truncateDecimal = 0.0050m;

            for(int package = 1; package <= totalPackages; package++)
            {
                if(package > 1)
                {
                    // The carry is the sub-cent part of the previous package's untruncated amount.
                    // For example, 100 over 3: package 1 is 33.3333+0.0050=33.3383, giving 33.33
                    // and a carry of 0.0083.
                    truncateDecimal = (initialResult - TruncateToHundredths(initialResult));
                }

                // Continuing the example, package 2 is 33.3416 giving 33.34, and package 3 is
                // 33.3349 giving 33.33, for a total of 100.00. Each amount depends on all the
                // packages before it, so the loop always starts at package 1.
                initialResult = decimal.Round(totalAmount / totalPackages, 4) + truncateDecimal;

                if (package == currentPackage)
                {
                    return TruncateToHundredths(initialResult);
                }
            }

            // Reached only when currentPackage is outside 1 to totalPackages, such as 5 of 3 or a
            // negative number; the whole total is then returned.
            return totalAmount;
        }

        private static decimal TruncateToHundredths(decimal value)
        {
            // The cast to int drops digits past the cent toward zero instead of rounding, so
            // 33.3383 becomes 33.33 and -1.239 becomes -1.23.
            return (decimal)(int)(value * 100) / 100;
        }

        private static bool ResultContainSpecialService(DataTable results, string specialServiceName)
        {
            return GetFirstMatchFromResults(results, specialServiceName) != null;
        }

        private static DataRow GetFirstMatchFromResults(DataTable results, string specialServiceName)
        {
            if (results == null || results.Rows.Count == 0)
            {
                return null;
            }

            // Builds a DataTable.Select filter on SpecialServiceName, doubling single quotes so a
            // name with an apostrophe stays a valid literal; a null name searches for an empty
            // string. Matching follows the table's CaseSensitive setting, and only the first match
            // is returned.
            DataRow[] matches = results.Select(string.Format("SpecialServiceName='{0}'", (specialServiceName ?? string.Empty).Replace("'", "''")));

            if (matches == null || matches.Length == 0)
            {
                return null;
            }

            return matches[0];
        }

        //prepare for funky Unlisted Special Service translations
        private static void SyncBillingTypeAndReferenceType(dsBaseClass dsBase)
        {
            //no defaults set, nothing to check
            if (dsBase.BillingType == BillingTypeOptions.Shipper && string.IsNullOrEmpty(dsBase.ReferenceType))
            {
                return;
            }

            //Has billing type, use that for overall billing setting
            if (dsBase.BillingType != BillingTypeOptions.Shipper && string.IsNullOrEmpty(dsBase.ReferenceType))
            {
                // Any non-Shipper billing type gets reference type "B", which AddBillingAddress
                // then stores on the bill-to address row.
                dsBase.ReferenceType = "B";
                return;
            }

            //We should have a reference type for billing
            if (dsBase.BillingType == BillingTypeOptions.Shipper && !string.IsNullOrEmpty(dsBase.ReferenceType))
            {
                // Reference type "P" leaves Shipper billing as it is. Any other reference type
                // moves the billing type off Shipper, which sends SetBillingOptions into one of
                // its non-Shipper branches.
                if (!"P".Equals(dsBase.ReferenceType, StringComparison.InvariantCultureIgnoreCase))
                {
                    if ("C".Equals(dsBase.ReferenceType, StringComparison.InvariantCultureIgnoreCase))
                    {
                        dsBase.BillingType = BillingTypeOptions.Collect;
                    }

                    if ("T".Equals(dsBase.ReferenceType, StringComparison.InvariantCultureIgnoreCase))
                    {
                        dsBase.BillingType = BillingTypeOptions.ThirdParty;
                    }

                    if ("R".Equals(dsBase.ReferenceType, StringComparison.InvariantCultureIgnoreCase))
                    {
                        dsBase.BillingType = BillingTypeOptions.Recipient;
                    }

                    dsBase.BillingType = BillingTypeOptions.Other;
                }
            }
        }

        private static string SpecialServiceBillingType(BillingTypeOptions option)
        {
            // Gives the one-letter type value for the billing row: Collect "C", Recipient "R", and
            // ThirdParty or any other option "T".
            switch (option)
            {
                default:
                case BillingTypeOptions.ThirdParty:
                    return "T";
                case BillingTypeOptions.Collect:
                    return "C";
                case BillingTypeOptions.Recipient:
                    return "R";
            }
        }

        /// <summary>
        /// Matches the freight terms name ignoring case: Prepaid "P", Collect "C", Recipient "R",
        /// anything else "T". Unlike SpecialServiceBillingType, this mapping can return "P".
        /// </summary>
        private static string BillingTypeFromFreightTerms(string type)
        {
            if (type.Equals("Prepaid", StringComparison.InvariantCultureIgnoreCase))
            {
                return "P";
            }

            if (type.Equals("Collect", StringComparison.InvariantCultureIgnoreCase))
            {
                return "C";
            }

            if (type.Equals("Recipient", StringComparison.InvariantCultureIgnoreCase))
            {
                return "R";
            }

            return "T";
        }

        public void AddBillingAddress(dsBaseClass dsBase)
        {
            // Copies every bill-to field from dsBase, plus the current ReferenceType, into a new
            // row and appends it. FindReferenceAddressOrCreateNew has already removed any row of
            // that type, so the table keeps one row per reference type.
            ReferenceAddressDataSet.ReferenceAddressTableRow billingAddress = FindReferenceAddressOrCreateNew(dsBase);
            billingAddress.Company = dsBase.BillToCompany;
            billingAddress.Contact = dsBase.BillToContact;
            billingAddress.AddressLine1 = dsBase.BillToAddress1;
            billingAddress.AddressLine2 = dsBase.BillToAddress2;
            billingAddress.AddressLine3 = dsBase.BillToAddress3;
            billingAddress.City = dsBase.BillToCity;
            billingAddress.State = dsBase.BillToState;
            billingAddress.PostalCode = dsBase.BillToZip;
            billingAddress.PhoneNumber = dsBase.BillToPhone;
            billingAddress.CountryName = dsBase.BillToCountry;
            billingAddress.ReferenceType = dsBase.ReferenceType;
            dsBase.ReferenceAddressDataSet.ReferenceAddressTable.AddReferenceAddressTableRow(billingAddress);
        }

        /// <summary>
        /// Never returns the existing row. A row matching ReferenceType is removed and committed
        /// with AcceptChanges, and a new detached row is returned, which the caller must add to the
        /// table itself.
        /// </summary>
        public ReferenceAddressDataSet.ReferenceAddressTableRow FindReferenceAddressOrCreateNew(dsBaseClass dsBase)
        {
            ReferenceAddressDataSet.ReferenceAddressTableRow existing =
                dsBase.ReferenceAddressDataSet.ReferenceAddressTable
                    .FirstOrDefault(x => x.ReferenceType == dsBase.ReferenceType);

            if (existing != null)
            {
                dsBase.ReferenceAddressDataSet.ReferenceAddressTable.RemoveReferenceAddressTableRow(existing);
                dsBase.ReferenceAddressDataSet.ReferenceAddressTable.AcceptChanges();
            }

            return dsBase.ReferenceAddressDataSet.ReferenceAddressTable.NewReferenceAddressTableRow();
        }

        public static bool SpecialServiceAssigned(dsBaseClass dsBase, string specialServiceName)
        {
            // Looks up by name together with the current package number, so a row written under
            // another package number, such as a shipment-level row from package 1, does not count.
            SpecialServicesDataSet.SpecialServicesTableRow row = dsBase.SpecialServicesDataSet.SpecialServicesTable.FindBySpecialServiceNameCurrentPackage(specialServiceName, dsBase.CurrentPackage);
            return row != null;
        }

        /// <summary>
        /// Returns the type value of the current package's row, or null when there is no row.
        /// </summary>
        public static string SpecialServiceAssignedTypeValue(dsBaseClass dsBase, string specialServiceName)
        {
            SpecialServicesDataSet.SpecialServicesTableRow row = dsBase.SpecialServicesDataSet.SpecialServicesTable.FindBySpecialServiceNameCurrentPackage(specialServiceName, dsBase.CurrentPackage);
            if (row != null)
            {
                return row.SpecialServiceTypeValue;
            }

            return null;
        }

        /// <summary>
        /// Returns null when there is no row and an empty string when the row's Value1 is null, so
        /// callers can tell the two cases apart.
        /// </summary>
        public static string SpecialServiceAssignedValue1(dsBaseClass dsBase, string specialServiceName)
        {
            SpecialServicesDataSet.SpecialServicesTableRow row = dsBase.SpecialServicesDataSet.SpecialServicesTable.FindBySpecialServiceNameCurrentPackage(specialServiceName, dsBase.CurrentPackage);
            if (row != null)
            {
                if (!row.IsValue1Null())
                {
                    return row.Value1;
                }
                
                return string.Empty;
            }

            return null;
        }

        public static void RemovePackageSpecialService(dsBaseClass dsBase, string specialServiceName)
        {
            // Removes only the first row on the current package whose name matches ignoring case.
            // AcceptChanges then commits the removal, and no match does nothing.
            SpecialServicesDataSet.SpecialServicesTableRow row = dsBase.SpecialServicesDataSet.SpecialServicesTable
                .AsEnumerable()
                .FirstOrDefault(x => x.CurrentPackage == dsBase.CurrentPackage
                    && x.SpecialServiceName.Equals(specialServiceName, StringComparison.OrdinalIgnoreCase));
            if (row != null)
            {
                dsBase.SpecialServicesDataSet.SpecialServicesTable.RemoveSpecialServicesTableRow(row);
                dsBase.SpecialServicesDataSet.SpecialServicesTable.AcceptChanges();
            }
        }

        /// <summary>
        /// Central writer for single-package rows. It adds nothing when the name is already
        /// assigned on the current package, so the first caller to add a name keeps its values. A
        /// shipment-level flag "S" (any case) is written only while the first package is current.
        /// The new row is tied to the current package and shipment number and is left uncommitted.
        /// </summary>
        public static void AddSpecialService(dsBaseClass dsBase, string specialServiceType, string specialServiceName, decimal ssAmount, string ssValue1, string ssValue2, string ssValue3, string shipmentFlag)
        {
            if (SpecialServiceAssigned(dsBase, specialServiceName))
            {
                return;
            }

            if (string.Compare(shipmentFlag, "S", true) == 0)
            {
                if (!dsBase.IsFirstPackage)
                {
                    return;
                }
            }

            SpecialServicesDataSet.SpecialServicesTableRow row = dsBase.SpecialServicesDataSet.SpecialServicesTable.NewSpecialServicesTableRow();

            row.SpecialServiceName = specialServiceName;
            row.CurrentPackage = dsBase.CurrentPackage;
            row.ShipmentNumber = dsBase.ShipmentNumber;
            row.ShipmentPackageFlag = shipmentFlag;
            row.SpecialServiceTypeValue = specialServiceType;
            row.Amount = ssAmount;
            row.Value1 = ssValue1;
            row.Value2 = ssValue2;
            row.Value3 = ssValue3;

            dsBase.SpecialServicesDataSet.SpecialServicesTable.AddSpecialServicesTableRow(row);
        }
        
        public static void AddSpecialServiceForAllPackages(dsBaseClass dsBase, string specialServiceType, string specialServiceName, decimal ssAmount, string ssValue1, string ssValue2, string ssValue3, string shipmentFlag)
        {
            // Writes one row per package listed in the first table of OrderPackagesDataSet, read
            // from its integer PackageNumber column, and skips packages that already have the
            // name. The first-package rule for "S" flags is not applied here.
            foreach(DataRow packageRow in dsBase.OrderPackagesDataSet.Tables[0].AsEnumerable())
            {
                int packageNumber = packageRow.Field<int>("PackageNumber");
                SpecialServicesDataSet.SpecialServicesTableRow hasExisting = dsBase.SpecialServicesDataSet.SpecialServicesTable.FindBySpecialServiceNameCurrentPackage(specialServiceName, packageNumber);

                if (hasExisting == null)
                {
                    SpecialServicesDataSet.SpecialServicesTableRow row = dsBase.SpecialServicesDataSet.SpecialServicesTable.NewSpecialServicesTableRow();

                    row.SpecialServiceName = specialServiceName;
                    row.CurrentPackage = packageNumber;
                    row.ShipmentNumber = dsBase.ShipmentNumber;
                    row.ShipmentPackageFlag = shipmentFlag;
                    row.SpecialServiceTypeValue = specialServiceType;
                    row.Amount = ssAmount;
                    row.Value1 = ssValue1;
                    row.Value2 = ssValue2;
                    row.Value3 = ssValue3;

                    dsBase.SpecialServicesDataSet.SpecialServicesTable.AddSpecialServicesTableRow(row);
                }
            }

            // Commits the whole special services set, including rows other steps added earlier
            // without committing.
            dsBase.SpecialServicesDataSet.AcceptChanges();
        }

        private static DataSet LoadSpecialServicesRequired(CacheKey key)
        {
            // Cache loader for required services; a key of any other type yields an empty DataSet,
            // which GetSpecialServiceShippingNotes treats as no notes.
            var targeted = key as RequiredSpecialServiceLookupCacheKey;
            if (targeted != null)
            {
                var serviceHelper = new DataServices();
                return serviceHelper.ListSpecialServicesRequired(targeted.SiteName, targeted.SiteServiceCode);
            }
            return new DataSet();
        }

        private static DataSet LoadSpecialServicesAvailable(CacheKey key)
        {
            // Cache loader for offered services; a key of any other type yields an empty DataSet,
            // which HasRows treats as nothing offered and GetAvailableSpecialServices turns into
            // null.
            var targeted = key as AvailableSpecialServiceLookupCacheKey;
            if (targeted != null)
            {
                var serviceHelper = new DataServices();
                return serviceHelper.ListSpecialServicesAvailable(targeted.SiteName, targeted.SiteServiceCode);
            }
            return new DataSet();
        }
    }
}
