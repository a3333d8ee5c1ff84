using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Dynamic;
using WeltaZo.Integration.DataObjects.Shipping;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.DataObjects.Carriers;
#endif
using WeltaZo.Integration.DataObjects;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.DataObjects.Carriers.Challenger;
#endif
using System.Data;
using WeltaZo.Integration.Data;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.Extensions;
#endif
using WeltaZo.Integration.SpecialServices;
using App.Shipping.Support;
using Bx;
using WeltaZo.Data;

namespace WeltaZo.Integration.Resources.BusinessLogicLayers
{
    /// <summary>
    /// Static lookups over the WeltaZo database for carrier special services (add-ons),
    /// their options, input fields and charges, plus the pairs of add-ons that must or must not go
    /// together. Every method opens its own DatabaseClient on DataSources.WeltaZo and keeps no
    /// state between calls.
    /// </summary>
    internal sealed class SpecialServiceGateway
    {
        /// <summary>
        /// The private constructor stops instances from being made, so callers use only the static
        /// members.
        /// </summary>
        private SpecialServiceGateway() { }

        /// <summary>
        /// Returns one special service for a carrier service by name, with an option for each type
        /// row found, or null. The carrier comes from info; siteName and siteServiceCode are used
        /// only to set IsActive from the site's own setup. The charges are always 0, IsRequired is
        /// always false, and every parameter value is empty, because the first query supplies those
        /// as constants.
        /// </summary>
        public static SpecialService GetSpecialService(Fz.CarrierServiceInfo info, string siteName, string siteServiceCode, string specialServiceName)
        {
            // siteServiceCode is not checked here. A null or empty value still reaches the site
            // lookup, where it matches no site service, so IsActive ends up false.
            if (info == null ||
                string.IsNullOrEmpty(info.CarrierAbbreviation) ||
                string.IsNullOrEmpty(info.ServiceCode) ||
                string.IsNullOrEmpty(siteName) ||
                string.IsNullOrEmpty(specialServiceName))
            {
                return null;
            }

            // This batch returns two result sets. The first lists the carrier-level special
            // service with one row per type, and the site join is never used for it. The second is
            // a single Active row, 1 or 0, which is 1 only when the named site, site service and
            // special service have an active site-level link. RequiresParameter is 1 when any of
            // the amount or value rules is 'R'. For example, rules '', 'O', 'R', '' give 1, and
            // rules 'O', '', '', '' give 0.
            string sqlCommandText =
                @"
select 
	CarrierAbbreviation, 
	ServiceName as SiteServiceDescription, 
	ServiceCode as CarrierServiceCode, 
	ServiceName as CarrierServiceDescription, 
	SpecialServiceName, 
	rstSpecialServicesTypes.TypeDescription, 
	rstSpecialServicesTypes.TypeValue, 
	Space(0) as SSAmount, 
	rstSpecialServices.SSAmountDesc, 
	rstSpecialServices.SSAmountRule, 
	0 as SSNegCharge, 
	0 as SSPubCharge, 
	Space(0) as SSValue1, 
	rstSpecialServices.SSValue1Rule, 
	rstSpecialServices.SSValue1Desc, Space(0) as SSValue2, 
	rstSpecialServices.SSValue2Rule, 
	rstSpecialServices.SSValue2Desc, Space(0) as SSValue3, 
	rstSpecialServices.SSValue3Rule, 
	rstSpecialServices.SSValue3Desc, 
	case coalesce ( case when rstSpecialServices.SSAmountRule = 'R' then 'R' else null end, 
	case when rstSpecialServices.SSValue1Rule = 'R' then 'R' else null end, 
	case when rstSpecialServices.SSValue2Rule = 'R' then 'R' else null end, 
	case when rstSpecialServices.SSValue3Rule = 'R' then 'R' else null end, 'O' ) when 'R' then 1 else 0 end as RequiresParameter, 
	rstSpecialServices.RefAddrRule, 
	rstSpecialServices.RefAddrDesc, 
	0 as RequiredSpecialService, 
	rstCarrierServicesSpecialServices.ShipmentPackageFlag, 
	1 as IsActive 
from 
	rstCarriers (nolock)
	inner join rstCarrierServices (nolock) on CarrierId = rstCarrierServices.Carrier_Id 
	inner join rstCarrierServicesSpecialServices (nolock) on CarrierServiceID = rstCarrierServicesSpecialServices.CarrierService_Id 
	inner join rstSpecialServices (nolock) on CarrierId = rstSpecialServices.Carrier_Id and SpecialServiceId = rstCarrierServicesSpecialServices.SpecialService_Id 
	left join rstSpecialServicesTypes (nolock) on SpecialServiceID = rstSpecialServicesTypes.SpecialService_ID 
where 
	rstCarriers.CarrierAbbreviation = @carrierAbrreviation and 
	rstCarrierServices.ServiceCode = @carrierServiceCode and 
	rstSpecialServices.SpecialServiceName = @specialServiceName
group by 
	CarrierAbbreviation, 
	ServiceCode, 
	ServiceName, 
	SpecialServiceName, 
	rstSpecialServicesTypes.TypeDescription, 
	rstSpecialServicesTypes.TypeValue, 
	rstSpecialServices.SSAmountDesc, 
	rstSpecialServices.SSAmountRule, 
	rstSpecialServices.SSValue1Rule, 
	rstSpecialServices.SSValue1Desc, 
	rstSpecialServices.SSValue2Rule, 
	rstSpecialServices.SSValue2Desc, 
	rstSpecialServices.SSValue3Rule, 
	rstSpecialServices.SSValue3Desc, 
	rstSpecialServices.SSAmountRule, 
	rstSpecialServices.SSValue1Rule, 
	rstSpecialServices.SSValue2Rule, 
	rstSpecialServices.SSValue3Rule, 
	rstSpecialServices.RefAddrRule, 
	rstSpecialServices.RefAddrDesc, 
	rstCarrierServicesSpecialServices.ShipmentPackageFlag
;
if exists(select 1
	from 
		rstSites (nolock)
		inner join rstSiteServices (nolock) on rstSites.SiteId = rstSiteServices.Site_Id 
		inner join rstSiteSpecialServices (nolock) on rstSiteServices.SiteServiceID = rstSiteSpecialServices.SiteService_ID
		inner join rstCarrierServicesSpecialServices (nolock) on CarrierServiceSpecialServiceID = CarrierServiceSpecialService_ID 
		inner join rstSpecialServices (nolock) on SpecialServiceID = SpecialService_ID 
	where 
		SiteName = @activeSiteName and 
		SiteServiceCode = @activeSiteServiceCode and 
		SpecialServiceName = @specialServiceName and 
		rstSiteSpecialServices.Active = 1
) begin select 1 as Active end else begin select 0 as Active end 
;
";
            // The parameter names must match the spellings in the SQL text exactly, including
            // "@carrierAbrreviation", or the batch fails on an undeclared variable.
            StatementParameters sqlCommandData = new StatementParameters();
            sqlCommandData.Add("@carrierAbrreviation", info.CarrierAbbreviation);
            sqlCommandData.Add("@carrierServiceCode", info.ServiceCode);
            sqlCommandData.Add("@specialServiceName", specialServiceName);
            sqlCommandData.Add("@activeSiteName", siteName);
            sqlCommandData.Add("@activeSiteServiceCode", siteServiceCode);

            using (IDataReader reader = new DatabaseClient(DataSources.WeltaZo).ExecuteReader(sqlCommandText, sqlCommandData))
            {
                // The first query filters on a single SpecialServiceName, so at most one
                // SpecialService is built. The list and name tracking below still group rows by
                // name.
                List<SpecialService> list = new List<SpecialService>();
                string currentSpecialService = string.Empty;
                SpecialService specialService = new SpecialService();

                while (reader.Read())
                {
                    // The name check ignores case. A new SpecialService is started only when the
                    // name changes from the previous row, so rows that differ only in type add
                    // options to the same object.
                    if (string.Compare(currentSpecialService, reader["SpecialServiceName"].ToString(), true) != 0)
                    {
                        currentSpecialService = reader["SpecialServiceName"].ToString();
                        specialService = new SpecialService();
                        specialService.SiteName = siteName;
                        specialService.SiteService = new SiteService();
                        specialService.SiteService.CarrierAbbreviation = reader["CarrierAbbreviation"].ToString();
                        specialService.SiteService.CarrierServiceCode = reader["CarrierServiceCode"].ToString();
                        specialService.SiteService.CarrierServiceDescription = reader["CarrierServiceDescription"].ToString();
                        specialService.SiteService.SiteServiceCode = siteServiceCode;
                        specialService.SiteService.SiteServiceDescription = reader["SiteServiceDescription"].ToString();
                        specialService.SpecialServiceName = reader["SpecialServiceName"].ToString();

                        // In this query the charges are the literal 0, so the DBNull checks never
                        // come into play here. They still keep a null column from throwing in
                        // Convert.ToDecimal.
                        specialService.PubCharge = reader["SSPubCharge"] == DBNull.Value ? 0 : Convert.ToDecimal(reader["SSPubCharge"]);
                        specialService.NegCharge = reader["SSNegCharge"] == DBNull.Value ? 0 : Convert.ToDecimal(reader["SSNegCharge"]);
                        // IsActive starts at the literal 1 from the first result set. The second
                        // result set replaces it after the loop.
                        specialService.IsActive = Convert.ToBoolean(reader["IsActive"]);
                        specialService.IsRequired = Convert.ToBoolean(reader["RequiredSpecialService"]);
                        specialService.RequiresParameter = Convert.ToBoolean(reader["RequiresParameter"]);
                        // Any flag other than "S" (case ignored), including empty or null, maps to
                        // Package.
                        specialService.SpecialServiceType = reader["ShipmentPackageFlag"].ToString().ToUpper() == "S" ? Integration.DataObjects.Shipping.SpecialServiceType.Shipment : Integration.DataObjects.Shipping.SpecialServiceType.Package;
                        specialService.ReferenceAddressRule = reader["RefAddrRule"].ToString();
                        specialService.ReferenceAddressDescription = reader["RefAddrDesc"].ToString();
                    }

                    // A rule column only adds a parameter when it is non-empty. 'R' makes the
                    // parameter required, and any other non-empty rule makes it optional. A DBNull
                    // rule reads as an empty string, so it adds nothing.
                    List<SpecialServiceParameter> serviceParameters = new List<SpecialServiceParameter>();
                    if (reader["SSAmountRule"].ToString().Length > 0)
                    {
                        SpecialServiceParameter parameter = new SpecialServiceParameter();
                        parameter.IsRequired = reader["SSAmountRule"].ToString().ToUpper() == "R";
                        parameter.Name = "Amount";
                        parameter.Description = reader["SSAmountDesc"].ToString();
                        parameter.Value = reader["SSAmount"].ToString();
                        serviceParameters.Add(parameter);
                    }

                    if (reader["SSValue1Rule"].ToString().Length > 0)
                    {
                        SpecialServiceParameter parameter = new SpecialServiceParameter();
                        parameter.IsRequired = reader["SSValue1Rule"].ToString().ToUpper() == "R";
                        parameter.Name = "Value1";
                        parameter.Description = reader["SSValue1Desc"].ToString();
                        parameter.Value = reader["SSValue1"].ToString();
                        // The value fields here get a maximum length of 256. GetSpecialServices
                        // uses 1, 128 and 255 for the same three fields.
                        parameter.MaximumLength = "256";
                        serviceParameters.Add(parameter);
                    }

                    if (reader["SSValue2Rule"].ToString().Length > 0)
                    {
                        SpecialServiceParameter parameter = new SpecialServiceParameter();
                        parameter.IsRequired = reader["SSValue2Rule"].ToString().ToUpper() == "R";
                        parameter.Name = "Value2";
                        parameter.Description = reader["SSValue2Desc"].ToString();
                        parameter.Value = reader["SSValue2"].ToString();
                        parameter.MaximumLength = "256";
                        serviceParameters.Add(parameter);
                    }

                    if (reader["SSValue3Rule"].ToString().Length > 0)
                    {
                        SpecialServiceParameter parameter = new SpecialServiceParameter();
                        parameter.IsRequired = reader["SSValue3Rule"].ToString().ToUpper() == "R";
                        parameter.Name = "Value3";
                        parameter.Description = reader["SSValue3Desc"].ToString();
                        parameter.Value = reader["SSValue3"].ToString();
                        parameter.MaximumLength = "256";
                        serviceParameters.Add(parameter);
                    }

                    // Each row becomes one option. With the left join to the types table, a
                    // service that has no types still gives one option, whose Name and Value are
                    // empty strings.
                    SpecialServiceOption option = new SpecialServiceOption();
                    option.Name = reader["TypeDescription"].ToString();
                    option.Value = reader["TypeValue"].ToString();
                    option.SpecialServiceParameters = serviceParameters.ToArray();
                    // The list is searched with a case-sensitive Equals, while the grouping above
                    // ignores case. An option is appended only once this service is already in the
                    // list, which is from its second row onward. The first row replaces the
                    // options array.
                    if (list.FindAll(s => s.SpecialServiceName.Equals(reader["SpecialServiceName"].ToString())).Count > 0)
                    {
                        List<SpecialServiceOption> options = new List<SpecialServiceOption>();
                        foreach (SpecialServiceOption opt in specialService.SpecialServiceOptions)
                        {
                            options.Add(opt);
                        }

                        options.Add(option);
                        specialService.SpecialServiceOptions = options.ToArray();
                    }
                    else
                    {
                        specialService.SpecialServiceOptions = new SpecialServiceOption[] { option };
                    }

                    // List.Contains uses SpecialService's own equality. The object for the current
                    // name is added only once, on its first row.
                    if (!list.Contains(specialService))
                    {
                        list.Add(specialService);
                    }
                }

                if (list.Count > 0)
                {
                    // The second result set holds the site-level Active flag, which replaces the
                    // constant 1 from the first query. If that set cannot be read, IsActive stays
                    // true.
                    if (reader.NextResult() && reader.Read())
                    {
                        list[0].IsActive = reader.GetInt32(0) > 0;
                    }

                    // Only the first service is returned. Because the query filters on one name,
                    // the list holds at most one entry anyway.
                    return list[0];
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Lists special services through the pelreto_ListSpecialServices procedure, filtered by
        /// whatever attributes are found in filter. Rows are grouped into one SpecialService per
        /// site, carrier, carrier service, site service and special service name, and each row adds
        /// one option. Throws when filter is null. An empty array sends empty strings for every
        /// attribute.
        /// </summary>
        public static List<SpecialService> GetSpecialServices(SpecialServiceFilterParameter[] filter, bool requiredOnly, bool includeInactive, SpecialServiceType? specialServiceType)
        {
            if (filter == null)
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "filter");
            }

            // Only the first entry for each attribute is used, so later duplicates are ignored.
            SpecialServiceFilterParameter carrierAbbreviation = filter.FirstOrDefault(x => x.SpecialServiceFilterAttribute == SpecialServiceFilterAttribute.CarrierAbbreviation);
            SpecialServiceFilterParameter carrierServiceCode = filter.FirstOrDefault(x => x.SpecialServiceFilterAttribute == SpecialServiceFilterAttribute.CarrierServiceCode);
            SpecialServiceFilterParameter siteName = filter.FirstOrDefault(x => x.SpecialServiceFilterAttribute == SpecialServiceFilterAttribute.SiteName);
            SpecialServiceFilterParameter siteServiceCode = filter.FirstOrDefault(x => x.SpecialServiceFilterAttribute == SpecialServiceFilterAttribute.SiteServiceCode);
            SpecialServiceFilterParameter specialServiceName = filter.FirstOrDefault(x => x.SpecialServiceFilterAttribute == SpecialServiceFilterAttribute.SpecialServiceName);

            // An empty flag is sent when no type is given. A Shipment type sends "S" and anything
            // else sends "P".
            string shipmentPackageFlag = string.Empty;
            if (specialServiceType.HasValue)
            {
                shipmentPackageFlag = specialServiceType.Value == SpecialServiceType.Shipment ? "S" : "P";
            }

            StatementParameters sqlCommandData = new StatementParameters();
            // Attributes that are missing or null are sent as empty strings, never as DBNull.
            sqlCommandData.Add("@siteName", siteName != null ? siteName.SpecialServiceFilterValue ?? string.Empty : string.Empty);
            sqlCommandData.Add("@carrierAbbreviation", carrierAbbreviation != null ? carrierAbbreviation.SpecialServiceFilterValue ?? string.Empty : string.Empty);
            sqlCommandData.Add("@siteServiceCode", siteServiceCode != null ? siteServiceCode.SpecialServiceFilterValue ?? string.Empty : string.Empty);
            sqlCommandData.Add("@carrierServiceCode", carrierServiceCode != null ? carrierServiceCode.SpecialServiceFilterValue ?? string.Empty : string.Empty);
            sqlCommandData.Add("@specialServiceName", specialServiceName != null ? specialServiceName.SpecialServiceFilterValue ?? string.Empty : string.Empty);
            sqlCommandData.Add("@requiredOnly", requiredOnly);
            sqlCommandData.Add("@shipmentPackageFlag", shipmentPackageFlag);

            using (DatabaseClient dataAccessObject = new DatabaseClient(DataSources.WeltaZo))
            {
                using (IDataReader reader = dataAccessObject.ExecuteReaderProcedure("pelreto_ListSpecialServices", sqlCommandData))
                {
                    Dictionary<string, SpecialService> dictionary = new Dictionary<string, SpecialService>();

                    while (reader.Read())
                    {
                        // Example key: "SiteA.XX.01.S1.Insurance". The parts are joined with dots,
                        // so values that themselves contain dots could produce the same key for
                        // different services.
                        string key = string.Format("{0}.{1}.{2}.{3}.{4}", reader["SiteName"], reader["CarrierAbbreviation"], reader["CarrierServiceCode"], reader["SiteServiceCode"], reader["SpecialServiceName"]);
                        if (!dictionary.ContainsKey(key))
                        {
                            SpecialService specialService = new SpecialService();
                            specialService.SiteName = reader["SiteName"].ToString();
                            specialService.SiteService = new SiteService();
                            specialService.SiteService.CarrierAbbreviation = reader["CarrierAbbreviation"].ToString();
                            specialService.SiteService.CarrierServiceCode = reader["CarrierServiceCode"].ToString();
                            specialService.SiteService.CarrierServiceDescription = reader["CarrierServiceDescription"].ToString();
                            specialService.SiteService.SiteServiceCode = reader["SiteServiceCode"].ToString();
                            specialService.SiteService.SiteServiceDescription = reader["SiteServiceDescription"].ToString();
                            specialService.SpecialServiceName = reader["SpecialServiceName"].ToString();
                            specialService.PubCharge = reader["SSPubCharge"] == DBNull.Value ? 0 : Convert.ToDecimal(reader["SSPubCharge"]);
                            specialService.NegCharge = reader["SSNegCharge"] == DBNull.Value ? 0 : Convert.ToDecimal(reader["SSNegCharge"]);
                            specialService.IsActive = Convert.ToBoolean(reader["IsActive"]);
                            specialService.IsRequired = Convert.ToBoolean(reader["RequiredSpecialService"]);
                            specialService.RequiresParameter = Convert.ToBoolean(reader["RequiresParameter"]);
                            specialService.SpecialServiceType = reader["ShipmentPackageFlag"].ToString().ToUpper() == "S" ? Integration.DataObjects.Shipping.SpecialServiceType.Shipment : Integration.DataObjects.Shipping.SpecialServiceType.Package;
                            specialService.ReferenceAddressRule = reader["RefAddrRule"].ToString();
                            specialService.ReferenceAddressDescription = reader["RefAddrDesc"].ToString();
                            // This starts as an empty array so that the option step below can
                            // AddRange onto it, even on the first row.
                            specialService.SpecialServiceOptions = new SpecialServiceOption[0];

                            // An inactive service is never put in the dictionary. The continue
                            // skips its option step, and every later row for the same key builds
                            // it again and skips it again, so it never appears in the result.
                            if (!includeInactive && !specialService.IsActive)
                            {
                                continue;
                            }

                            dictionary.Add(key, specialService);
                        }

                        List<SpecialServiceParameter> serviceParameters = new List<SpecialServiceParameter>();
                        if (reader["SSAmountRule"].ToString().Length > 0)
                        {
                            SpecialServiceParameter param = new SpecialServiceParameter();
                            param.IsRequired = reader["SSAmountRule"].ToString().ToUpper() == "R";
                            param.Name = "Amount";
                            param.Description = reader["SSAmountDesc"].ToString();
                            param.Value = reader["SSAmount"].ToString();
                            serviceParameters.Add(param);
                        }
                        if (reader["SSValue1Rule"].ToString().Length > 0)
                        {
                            SpecialServiceParameter param = new SpecialServiceParameter();
                            param.IsRequired = reader["SSValue1Rule"].ToString().ToUpper() == "R";
                            param.Name = "Value1";
                            param.Description = reader["SSValue1Desc"].ToString();
                            param.Value = reader["SSValue1"].ToString();
                            // These maximum lengths (1, 128, 255) differ from the 256 used by the
                            // other two lookups.
                            param.MaximumLength = "1";
                            serviceParameters.Add(param);
                        }
                        if (reader["SSValue2Rule"].ToString().Length > 0)
                        {
                            SpecialServiceParameter param = new SpecialServiceParameter();
                            param.IsRequired = reader["SSValue2Rule"].ToString().ToUpper() == "R";
                            param.Name = "Value2";
                            param.Description = reader["SSValue2Desc"].ToString();
                            param.Value = reader["SSValue2"].ToString();
                            param.MaximumLength = "128";
                            serviceParameters.Add(param);
                        }
                        if (reader["SSValue3Rule"].ToString().Length > 0)
                        {
                            SpecialServiceParameter param = new SpecialServiceParameter();
                            param.IsRequired = reader["SSValue3Rule"].ToString().ToUpper() == "R";
                            param.Name = "Value3";
                            param.Description = reader["SSValue3Desc"].ToString();
                            param.Value = reader["SSValue3"].ToString();
                            param.MaximumLength = "255";
                            serviceParameters.Add(param);
                        }

                        // Every row that reaches this point adds one option, including the row
                        // that created the service. The array is copied and rebuilt each time, so
                        // a service with n rows gets n options.
                        SpecialServiceOption opt = new SpecialServiceOption();
                        opt.Name = reader["TypeDescription"].ToString();
                        opt.Value = reader["TypeValue"].ToString();
                        opt.SpecialServiceParameters = serviceParameters.ToArray();

                        SpecialService service = dictionary[key];
                        var options = new List<SpecialServiceOption>();
                        options.AddRange(service.SpecialServiceOptions);
                        options.Add(opt);
                        service.SpecialServiceOptions = options.ToArray();
                    }

                    // Services come back in the order their keys were first added. Dictionary
                    // keeps that order only as long as nothing is ever removed, and nothing is
                    // removed here.
                    return dictionary.Values.ToList();
                }
            }
        }

        /// <summary>
        /// Returns the special services that are both active and required for one site service,
        /// with current published and negotiated charges. The list is empty when none are required,
        /// because the batch then returns a column-compatible result with zero rows.
        /// </summary>
        public static List<SpecialService> GetRequiredSpecialServices(string siteName, string siteServiceCode)
        {
            // The empty-result branch repeats every column name from the main select, so the
            // reader code can look up the same names either way. Each charge is taken from a rate
            // row whose current date falls between EffectiveDate and ExpirationDate, and a null
            // expiration counts as open-ended. The negotiated charge uses the negotiated rate if
            // there is one, or else the corporate rate.
            string sqlCommandText =
                @"if not exists(select 1 from rstSites t1 (nolock) inner join rstSiteServices (nolock) t2 on t1.SiteId = t2.Site_ID inner join rstSiteSpecialServices (nolock) t3 on t2.SiteServiceID = t3.SiteService_ID where t1.SiteName = @siteName and t2.SiteServiceCode = @siteServiceCode and t3.[Required] = 1) begin 
	select top 0 
	    '' SiteName,
	    '' CarrierAbbreviation,
	    '' SiteServiceCode,
	    '' SiteServiceDescription,
	    '' CarrierServiceCode,
	    '' CarrierServiceDescription,
	    '' SpecialServiceName,
	    '' TypeDescription,
        '' TypeValue,
	    Space(0) as SSAmount,
        '' SSAmountDesc,
        '' SSAmountRule,
        null SSNegCharge,
        null SSPubCharge,
        Space(0) as SSValue1,
        '' SSValue1Rule,
        '' SSValue1Desc,
        Space(0) as SSValue2,
        '' SSValue2Rule,
        '' SSValue2Desc,
        Space(0) as SSValue3,
        '' SSValue3Rule,
        '' SSValue3Desc,
        null RequiresParameter,
        '' RefAddrRule,
        '' RefAddrDesc,
        null RequiredSpecialService,
		'' ShipmentPackageFlag,
        null IsActive
end else begin 
	select 
	    SiteName,
	    CarrierAbbreviation,
	    SiteServiceCode,
	    rstSiteServices.Description as SiteServiceDescription,
	    ServiceCode as CarrierServiceCode,
	    ServiceName as CarrierServiceDescription,
	    SpecialServiceName,
	    rstSpecialServicesTypes.TypeDescription,
        rstSpecialServicesTypes.TypeValue,
	    Space(0) as SSAmount,
        rstSpecialServices.SSAmountDesc,
        rstSpecialServices.SSAmountRule,
        coalesce(rstSpecialServicesNegRates.ChargeFee,rstSpecialServicesCorpRates.ChargeFee) as SSNegCharge,
        rstSpecialServicesPubRates.ChargeFee as SSPubCharge,
        Space(0) as SSValue1,
        rstSpecialServices.SSValue1Rule,
        rstSpecialServices.SSValue1Desc,
        Space(0) as SSValue2,
        rstSpecialServices.SSValue2Rule,
        rstSpecialServices.SSValue2Desc,
        Space(0) as SSValue3,
        rstSpecialServices.SSValue3Rule,
        rstSpecialServices.SSValue3Desc,
        case 
            coalesce
            (
                    case when rstSpecialServices.SSAmountRule = 'R' then 'R' else null end,
                    case when rstSpecialServices.SSValue1Rule = 'R' then 'R' else null end,
                    case when rstSpecialServices.SSValue2Rule = 'R' then 'R' else null end,
                    case when rstSpecialServices.SSValue3Rule = 'R' then 'R' else null end,
        'O'
            ) 
        when 'R' then 1 else 0 end as RequiresParameter,
        rstSpecialServices.RefAddrRule,
        rstSpecialServices.RefAddrDesc,
        case when rstSiteSpecialServices.Required is null then 0 else rstSiteSpecialServices.Required end as RequiredSpecialService,
        rstCarrierServicesSpecialServices.ShipmentPackageFlag,
        coalesce(rstSiteSpecialServices.Active, rstCompanySpecialServices.Active) as IsActive
    from 
	    rstCarriers (nolock)
	    inner join rstCarrierServices (nolock) on CarrierId = rstCarrierServices.Carrier_Id 
	    inner join rstCompanyCarriers (nolock) on CarrierId = rstCompanyCarriers.Carrier_Id
	    inner join rstCompanyServices (nolock) on CompanyCarrierId = rstCompanyServices.CompanyCarrier_Id and CarrierServiceId = rstCompanyServices.CarrierService_Id
	    inner join rstSiteServices (nolock) on CompanyServiceId = rstSiteServices.CompanyService_Id 
	    inner join rstSites (nolock) on SiteId = rstSiteServices.Site_Id 
	    inner join rstCarrierServicesSpecialServices (nolock) on CarrierServiceID = rstCarrierServicesSpecialServices.CarrierService_Id 
	    inner join rstSpecialServices (nolock) on CarrierId = rstSpecialServices.Carrier_Id and SpecialServiceId = rstCarrierServicesSpecialServices.SpecialService_Id 
        inner join rstCompanySpecialServices (nolock) on CompanyServiceId = rstCompanySpecialServices.CompanyService_Id and rstCompanySpecialServices.CarrierServiceSpecialService_ID = CarrierServiceSpecialServiceID
	    inner join rstSiteSpecialServices (nolock) on SiteServiceId = rstSiteSpecialServices.SiteService_ID and rstSiteSpecialServices.CarrierServiceSpecialService_Id = CarrierServiceSpecialServiceId 
		left join rstSpecialServicesTypes (nolock) on SpecialServiceID = rstSpecialServicesTypes.SpecialService_ID
	    left join rstSpecialServicesPubRates (nolock) on CarrierServiceSpecialServiceID = rstSpecialServicesPubRates.CarrierServiceSpecialService_ID and (getdate() between rstSpecialServicesPubRates.EffectiveDate and case when rstSpecialServicesPubRates.ExpirationDate is null then getdate() else rstSpecialServicesPubRates.ExpirationDate end)
        left join rstSpecialServicesNegRates (nolock) on CarrierServiceSpecialServiceID = rstSpecialServicesNegRates.CarrierServiceSpecialService_ID and (getdate() between rstSpecialServicesNegRates.EffectiveDate and case when rstSpecialServicesNegRates.ExpirationDate is null then getdate() else rstSpecialServicesNegRates.ExpirationDate end)
        left join rstSpecialServicesCorpRates (nolock) on CarrierServiceSpecialServiceID = rstSpecialServicesCorpRates.CarrierServiceSpecialService_ID and (getdate() between rstSpecialServicesCorpRates.EffectiveDate and case when rstSpecialServicesCorpRates.ExpirationDate is null then getdate() else rstSpecialServicesCorpRates.ExpirationDate end) 
    where 
            rstSites.SiteName  = @siteName and 
            rstSiteServices.SiteServiceCode = @siteServiceCode and
            rstSiteSpecialServices.Active = 1 and
			rstSiteSpecialServices.Required = 1
    group by 
		SiteName,
	    CarrierAbbreviation,
	    SiteServiceCode,
	    rstSiteServices.Description,
	    ServiceCode,
	    ServiceName,
	    SpecialServiceName,
	    rstSpecialServicesTypes.TypeDescription,
        rstSpecialServicesTypes.TypeValue,
        rstSpecialServices.SSAmountDesc,
        rstSpecialServices.SSAmountRule,
        rstSpecialServicesCorpRates.ChargeFee,
        rstSpecialServicesNegRates.ChargeFee,
        rstSpecialServicesPubRates.ChargeFee,
        rstSpecialServices.SSValue1Rule,
        rstSpecialServices.SSValue1Desc,
        rstSpecialServices.SSValue2Rule,
        rstSpecialServices.SSValue2Desc,
        rstSpecialServices.SSValue3Rule,
        rstSpecialServices.SSValue3Desc,
        rstSpecialServices.SSAmountRule,
        rstSpecialServices.SSValue1Rule,
        rstSpecialServices.SSValue2Rule,
        rstSpecialServices.SSValue3Rule,
        rstSpecialServices.RefAddrRule,
        rstSpecialServices.RefAddrDesc,
        rstSiteSpecialServices.Required,
        rstCarrierServicesSpecialServices.ShipmentPackageFlag,
        rstSiteSpecialServices.Active, 
        rstCompanySpecialServices.Active
    order by 
	    SiteName,
	    CarrierAbbreviation,
	    SiteServiceCode,
	    ServiceCode,
	    SpecialServiceName,
        rstSpecialServicesTypes.TypeValue
end
";

            // Null arguments are passed straight to the SQL parameters. What they match depends on
            // how SqlCommandData sends them.
            StatementParameters sqlCommandData = new StatementParameters();
            sqlCommandData.Add("@siteName", siteName);
            sqlCommandData.Add("@siteServiceCode", siteServiceCode);

            using (IDataReader reader = new DatabaseClient(DataSources.WeltaZo).ExecuteReader(sqlCommandText, sqlCommandData))
            {

                // The ORDER BY in the query sets the order of the keys. Dictionary then keeps
                // insertion order as long as nothing is removed, so the returned list follows
                // site, carrier, site service, carrier service and name, with options sorted by
                // TypeValue.
                Dictionary<string, SpecialService> specialServicesOrdered = new Dictionary<string, SpecialService>();

                while (reader.Read())
                {
                    var specialServiceKey = string.Format("{0}.{1}.{2}.{3}.{4}", reader["SiteName"], reader["CarrierAbbreviation"], reader["CarrierServiceCode"], reader["SiteServiceCode"], reader["SpecialServiceName"]);

                    if (!specialServicesOrdered.ContainsKey(specialServiceKey))
                    {
                        var specialService = new SpecialService();
                        specialService.SiteName = reader["SiteName"].ToString();
                        specialService.SiteService = new SiteService();
                        specialService.SiteService.CarrierAbbreviation = reader["CarrierAbbreviation"].ToString();
                        specialService.SiteService.CarrierServiceCode = reader["CarrierServiceCode"].ToString();
                        specialService.SiteService.CarrierServiceDescription = reader["CarrierServiceDescription"].ToString();
                        specialService.SiteService.SiteServiceCode = reader["SiteServiceCode"].ToString();
                        specialService.SiteService.SiteServiceDescription = reader["SiteServiceDescription"].ToString();
                        specialService.SpecialServiceName = reader["SpecialServiceName"].ToString();

                        // Charges can be NULL here when no current rate row exists. In that case
                        // they become 0 rather than throwing.
                        specialService.PubCharge = reader["SSPubCharge"] == DBNull.Value ? 0 : Convert.ToDecimal(reader["SSPubCharge"]);
                        specialService.NegCharge = reader["SSNegCharge"] == DBNull.Value ? 0 : Convert.ToDecimal(reader["SSNegCharge"]);
                        // Convert.ToBoolean would throw on DBNull, but the where clause forces
                        // site Active = 1 and Required = 1, so these columns always hold values.
                        specialService.IsActive = Convert.ToBoolean(reader["IsActive"]);
                        specialService.IsRequired = Convert.ToBoolean(reader["RequiredSpecialService"]);
                        specialService.RequiresParameter = Convert.ToBoolean(reader["RequiresParameter"]);
                        specialService.SpecialServiceType = reader["ShipmentPackageFlag"].ToString().ToUpper() == "S" ? Integration.DataObjects.Shipping.SpecialServiceType.Shipment : Integration.DataObjects.Shipping.SpecialServiceType.Package;
                        specialService.ReferenceAddressRule = reader["RefAddrRule"].ToString();
                        specialService.ReferenceAddressDescription = reader["RefAddrDesc"].ToString();
                        specialService.SpecialServiceOptions = new SpecialServiceOption[0];

                        specialServicesOrdered.Add(specialServiceKey, specialService);
                    }

                    List<SpecialServiceParameter> serviceParameters = new List<SpecialServiceParameter>();
                    if (reader["SSAmountRule"].ToString().Length > 0)
                    {
                        SpecialServiceParameter param = new SpecialServiceParameter();
                        param.IsRequired = reader["SSAmountRule"].ToString().ToUpper() == "R";
                        param.Name = "Amount";
                        param.Description = reader["SSAmountDesc"].ToString();
                        param.Value = reader["SSAmount"].ToString();
                        serviceParameters.Add(param);
                    }
                    if (reader["SSValue1Rule"].ToString().Length > 0)
                    {
                        SpecialServiceParameter param = new SpecialServiceParameter();
                        param.IsRequired = reader["SSValue1Rule"].ToString().ToUpper() == "R";
                        param.Name = "Value1";
                        param.Description = reader["SSValue1Desc"].ToString();
                        param.Value = reader["SSValue1"].ToString();
                        param.MaximumLength = "256";
                        serviceParameters.Add(param);
                    }
                    if (reader["SSValue2Rule"].ToString().Length > 0)
                    {
                        SpecialServiceParameter param = new SpecialServiceParameter();
                        param.IsRequired = reader["SSValue2Rule"].ToString().ToUpper() == "R";
                        param.Name = "Value2";
                        param.Description = reader["SSValue2Desc"].ToString();
                        param.Value = reader["SSValue2"].ToString();
                        param.MaximumLength = "256";
                        serviceParameters.Add(param);
                    }
                    if (reader["SSValue3Rule"].ToString().Length > 0)
                    {
                        SpecialServiceParameter param = new SpecialServiceParameter();
                        param.IsRequired = reader["SSValue3Rule"].ToString().ToUpper() == "R";
                        param.Name = "Value3";
                        param.Description = reader["SSValue3Desc"].ToString();
                        param.Value = reader["SSValue3"].ToString();
                        param.MaximumLength = "256";
                        serviceParameters.Add(param);
                    }

                    SpecialServiceOption opt = new SpecialServiceOption();
                    opt.Name = reader["TypeDescription"].ToString();
                    opt.Value = reader["TypeValue"].ToString();
                    opt.SpecialServiceParameters = serviceParameters.ToArray();

                    // Each row adds one option to the service for its key. The array starts empty,
                    // so the first row gives one option.
                    var keyedService = specialServicesOrdered[specialServiceKey];
                    var options = new List<SpecialServiceOption>();
                    options.AddRange(keyedService.SpecialServiceOptions);
                    options.Add(opt);
                    keyedService.SpecialServiceOptions = options.ToArray();
                }

                return specialServicesOrdered.Values.ToList();
            }
        }

        /// <summary>
        /// True when the named site and site service have an active link to the carrier's named
        /// special service. IsNull makes a null Active count as inactive.
        /// </summary>
        internal static bool AreSpecialServicesVisible(string siteName, string carrierAbbreviation, string siteServiceCode, string specialServiceName)
        {
            string sqlCommandText =
                @"
                select 
                    COUNT(1)
                from 
                    rstSites (nolock)
                    inner join rstSiteServices (nolock) on SiteID = Site_ID and SiteName = @siteName
                    inner join rstSiteSpecialServices (nolock) on SiteServiceID = SiteService_ID and SiteServiceCode = @siteServiceCode and IsNull(rstSiteSpecialServices.Active,0) = 1
                    inner join rstCarrierServicesSpecialServices (nolock) on CarrierServiceSpecialServiceID = CarrierServiceSpecialService_ID
                    inner join rstSpecialServices (nolock) on SpecialServiceId = rstCarrierServicesSpecialServices.SpecialService_Id  and SpecialServiceName = @specialServiceName 
                    inner join rstCarriers (nolock) on CarrierID = Carrier_ID and CarrierAbbreviation = @carrierAbbreviation
	            ";

            StatementParameters sqlCommandData = new StatementParameters();
            sqlCommandData.Add("@siteName", siteName);
            sqlCommandData.Add("@siteServiceCode", siteServiceCode);
            sqlCommandData.Add("@specialServiceName", specialServiceName);
            sqlCommandData.Add("@carrierAbbreviation", carrierAbbreviation);

            using (DatabaseClient dataAccessObject = new DatabaseClient(DataSources.WeltaZo))
            {
                var result = dataAccessObject.ExecuteScalar(sqlCommandText, sqlCommandData);
                // COUNT always returns a row with an int value, so the DBNull branch only applies
                // if the scalar comes back empty. Casting with (int) relies on COUNT giving an
                // Int32 rather than a bigint.
                if (DatabaseClient.IsNull(result))
                {
                    return false;
                }
                else
                {
                    return (int)result > 0;
                }
            }
        }

        /// <summary>
        /// True when the site service has at least one special service that is both required and
        /// active. Null flags count as 0 through IsNull. The batch always selects exactly one int,
        /// 1 or 0.
        /// </summary>
        internal static bool RequiredSpecialServicesConfigured(string siteName, string siteServiceCode)
        {
            string sqlCommandText = @"if exists(select 1 from rstSites (nolock) inner join rstSiteServices (nolock) on SiteID = Site_ID and SiteName = @siteName and SiteServiceCode = @siteServiceCode  inner join rstSiteSpecialServices (nolock) on SiteServiceID = SiteService_ID and IsNull(rstSiteSpecialServices.Required,0) = 1 and IsNull(rstSiteSpecialServices.Active,0) = 1) begin select 1 HR end else begin select 0 HR end";

            StatementParameters sqlCommandData = new StatementParameters();
            sqlCommandData.Add("@siteName", siteName);
            sqlCommandData.Add("@siteServiceCode", siteServiceCode);


            using (DatabaseClient dataAccessObject = new DatabaseClient(DataSources.WeltaZo))
            {
                var result = dataAccessObject.ExecuteScalar(sqlCommandText, sqlCommandData);
                if (DatabaseClient.IsNull(result))
                {
                    return false;
                }
                else
                {
                    return (int)result > 0;
                }
            }
        }

        /// <summary>
        /// Loads every concurrence pair for all carriers. Both special services must belong to the
        /// same carrier, because the carrier join requires both X and Y to match one CarrierId.
        /// </summary>
        internal static HashSet<SpecialServiceConcurrence> GetConcurrences()
        {
            var ret = new HashSet<SpecialServiceConcurrence>();
            var q = @"
                       select 
	                        CarrierAbbreviation,
	                        x.SpecialServiceName as X,
	                        y.SpecialServiceName as Y,
	                        Code,
	                        [Description]
                        from 
	                        rstSpecialServiceConcurrences
	                        inner join rstSpecialServices x on X_SpecialService_Id = x.SpecialServiceId
	                        inner join rstSpecialServices y on Y_SpecialService_Id = y.SpecialServiceId
	                        inner join rstSpecialServiceConcurrenceTypes on ConcurrenceType_Id = ConcurrenceTypeId
	                        inner join rstCarriers on x.Carrier_Id = CarrierId and y.Carrier_Id = CarrierId
                        ";

            using (var reader = new DatabaseClient(DataSources.WeltaZo).ExecuteReader(q, null))
            {
                while (reader.Read())
                {
                    // GetString throws if any of these columns is NULL, so the columns must be
                    // non-null strings.
                    var i = new SpecialServiceConcurrence { CarrierAbbreviation = reader.GetString(0), X = reader.GetString(1), Y = reader.GetString(2) };
                    // Only the code "MT" (case-sensitive) maps to MutuallyExclusive. Every other
                    // code, including unknown ones, maps to MutuallyInclusive.
                    i.Type = reader.GetString(3) == "MT" ? SpecialServiceConcurrenceType.MutuallyExclusive : SpecialServiceConcurrenceType.MutuallyInclusive;
                    // Duplicates are dropped by the HashSet, according to
                    // SpecialServiceConcurrence's own equality.
                    ret.Add(i);
                }
            }

            return ret;
        }
    }
}
