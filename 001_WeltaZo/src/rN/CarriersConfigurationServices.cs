using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using mos;
#endif
using App.Shipping.Support;
using Bx;
using WeltaZo.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace rN
{
    /// <summary>Manage carriers configuration at system, company and site level.</summary>
    internal static class CarriersConfigurationServices
    {
        /// <summary>
        /// Get carriers information for the system configuration
        /// If carrierAbbreviation, carrierName or serviceCode are not provided, then method returns all available values
        /// </summary>
        /// <param name="filter">
        /// Multiple options filter for  carrier level:
        /// Item1: Carrier Abbreviation
        /// Item2: Carrier Name
        /// Item3: Service Code
        /// </param>
        /// <returns>List of Carrier objects containing the CarrierServiceConfiguration and CarrierSpecialServiceConfiguration</returns>
        public static List<Carrier> GetCarriers(params CarrierFilterParameter[] filter)
        {
            // A null array can arrive when a caller passes null explicitly to the params argument.
            // Replacing it with an empty array lets the lookups below run and send empty filters.
            if (filter == null) filter = new CarrierFilterParameter[0];
            // Only the first filter of each kind is used. A missing filter becomes an empty
            // string, and the procedure is expected to treat that as "no restriction".
            var carrierAbbreviation = filter.FirstOrDefault(x => x.CarrierFilterAttribute == CarrierFilterAttribute.CarrierAbbreviation)?.CarrierFilterValue ?? string.Empty;
            var carrierName = filter.FirstOrDefault(x => x.CarrierFilterAttribute == CarrierFilterAttribute.CarrierName)?.CarrierFilterValue ?? string.Empty;
            var carrierServiceCode = filter.FirstOrDefault(x => x.CarrierFilterAttribute == CarrierFilterAttribute.CarrierServiceCode)?.CarrierFilterValue ?? string.Empty;

            // Parameter names must match what pelreto_ListSystemCarriers declares. The company and
            // site variants use different names for the service code.
            var parameters = new StatementParameters();
            parameters.Add("@carrierAbbreviation", carrierAbbreviation);
            parameters.Add("@carrierName", carrierName);
            parameters.Add("@carrierServiceCode", carrierServiceCode);

            using(var conexion = new DatabaseClient(DataSources.WeltaZo))
            using (var reader = conexion.ExecuteReaderProcedure("pelreto_ListSystemCarriers", parameters))
            {
                // The procedure returns one flat row per carrier, service and special service
                // combination. The tree is rebuilt by watching for key changes, so rows must
                // arrive grouped by carrier and then by service.
                Carrier carrier = new Carrier();
                List<CarrierService> CarrierServices = new List<CarrierService>();
                // These hold the keys of the group being filled. Starting them empty makes the
                // first row always open a new carrier.
                string previousAbbreviation = string.Empty;
                string previosService = string.Empty;
                List<Carrier> carriers = new List<Carrier>();
                CarrierService CarrierService = new CarrierService();
                List<CarrierSpecialService> CarrierSpecialServices = new List<CarrierSpecialService>();

                while (reader.Read())
                {
                    // A new abbreviation closes the previous carrier. Its collected services, and
                    // the special services of its last service, are attached before the working
                    // lists are cleared.
                    if (previousAbbreviation != reader["CarrierAbbreviation"].ToString())
                    {
                        if (CarrierServices.Count > 0)
                        {
                            if (CarrierSpecialServices.Count > 0)
                            {
                                // Special services are collected until the service changes. The
                                // pending set therefore belongs to the last service added, not to
                                // the one on the current row.
                                CarrierServices[CarrierServices.Count - 1].CarrierSpecialServices = CarrierSpecialServices.ToArray();
                            }
                            // ToArray copies the list, so the Clear calls below do not empty what
                            // was stored on the carrier.
                            carrier.CarrierServices = CarrierServices.ToArray();
                        }
                        previousAbbreviation = reader["CarrierAbbreviation"].ToString();
                        CarrierServices.Clear();
                        carrier = new Carrier();
                        carrier.CarrierAbbreviation = previousAbbreviation;
                        carrier.CarrierName = reader["CarrierName"].ToString();
                        carrier.IsActive = Convert.ToBoolean(reader["CarrierIsActive"]);
                        carrier.IsGenericCarrier = Convert.ToBoolean(reader["IsGenericCarrier"]);
                        // The carrier is added to the result when it opens, not when it closes.
                        // Its services are filled in later, at the next carrier change or after
                        // the loop.
                        carriers.Add(carrier);
                    }

                    // A row with an empty ServiceCode stands for a carrier with no services. It
                    // adds only the carrier header.
                    if (reader["ServiceCode"].ToString().Length != 0)
                    {
                        // A change of service code starts a new service. Repeated codes on later
                        // rows only add special services to the current one.
                        if (previosService != reader["ServiceCode"].ToString())
                        {
                            if (CarrierSpecialServices.Count > 0)
                            {
                                // This closes the previous service by attaching the special
                                // services gathered for it. That must happen before the list is
                                // cleared two lines below.
                                CarrierService.CarrierSpecialServices = CarrierSpecialServices.ToArray();
                            }
                            previosService = reader["ServiceCode"].ToString();
                            CarrierService = new CarrierService();
                            CarrierSpecialServices.Clear();
                            CarrierService.CarrierAbbreviation = previousAbbreviation;
                            CarrierService.CarrierServiceCode = reader["CarrierServiceCode"].ToString();
                            CarrierService.CarrierServiceDescription = reader["CarrierServiceDescription"].ToString();
                            CarrierService.ServiceCode = reader["ServiceCode"].ToString();
                            CarrierService.ServiceDescription = reader["ServiceDescription"].ToString();
                            CarrierService.IsActive = Convert.ToBoolean(reader["ServiceIsActive"]);
                            CarrierService.ServiceLevel = reader["ServiceLevel"].ToString();
                            CarrierService.ServiceTypeCode = reader["ServiceTypeCode"].ToString();
                            var serviceType = reader["ServiceType"].ToString();
                            // Enum member names cannot start with a digit, so the "10K" and "25K"
                            // values map to the Item-prefixed members. Any other value is parsed
                            // case-insensitively, and an unknown name makes Enum.Parse throw.
                            if (serviceType == "10K") serviceType = "Item10K";
                            if (serviceType == "25K") serviceType = "Item25K";
                            CarrierService.ServiceType = (CarrierServiceType)Enum.Parse(typeof(CarrierServiceType), serviceType, true);
                            // Only "I", in either case, marks the service as international.
                            // Anything else, including empty, counts as domestic.
                            CarrierService.IsInternational = reader["ServiceIndicator"].ToString().ToUpper() == "I";
                            // EffectiveDate must be present and parseable in the current culture.
                            // ExpirationDate may be empty and is then left at its default.
                            CarrierService.EffectiveDate = Convert.ToDateTime(reader["EffectiveDate"].ToString());
                            if (reader["ExpirationDate"].ToString().Length > 0)
                            {
                                CarrierService.ExpirationDate = Convert.ToDateTime(reader["ExpirationDate"].ToString());
                            }
                            // Every service gets all fifteen limit entries in this fixed order.
                            // Each entry holds an empty string when the column is null or empty.
                            var CarrierServiceConfig = new List<CarrierServiceParameter>();
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.MaxWeight, reader["MaxWeight"]));
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.MaxLength, reader["MaxLength"]));
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.MaxWidth, reader["MaxWidth"]));
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.MaxHeight, reader["MaxHeight"]));
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.MaxLengthGirth, reader["MaxLengthGirth"]));
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.DefDimWeightFactor, reader["DefDimWeightFactor"]));
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.DefDimMinVolume, reader["DefDimMinVolume"]));
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.DefDimMinWeight, reader["DefDimMinWeight"]));
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.DefCWTMinShipmentRate, reader["DefCWTMinShipmentRate"]));
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.DefCWTMinShipmentWeight, reader["DefCWTMinShipmentWeight"]));
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.DefCWTMaxShipmentWeight, reader["DefCWTMaxShipmentWeight"]));
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.DefCWTMinPackageRate, reader["DefCWTMinPackageRate"]));
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.DefCWTMinPackageWeight, reader["DefCWTMinPackageWeight"]));
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.DefCWTWeightFactor, reader["DefCWTWeightFactor"]));
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.CWTAvailable, reader["CWTAvailable"]));
                            CarrierService.CarrierServiceConfiguration = CarrierServiceConfig.ToArray();
                            CarrierServices.Add(CarrierService);
                        }

                        // An empty SpecialServiceName means the row carries only service data and
                        // no extra service.
                        if (reader["SpecialServiceName"].ToString().Length != 0)
                        {
                            var CarrierSpecialService = new CarrierSpecialService();
                            CarrierSpecialService.Name = reader["SpecialServiceName"].ToString();
                            CarrierSpecialService.Type = reader["TypeValue"].ToString();
                            CarrierSpecialService.Description = reader["TypeDescription"].ToString();
                            // Only "P", in either case, marks a package-level special service.
                            // Anything else is treated as shipment level.
                            CarrierSpecialService.IsPackageLevel = reader["ShipmentPackageFlag"].ToString().ToUpper() == "P";
                            CarrierSpecialService.IsActive = Convert.ToBoolean(reader["SpecialServiceIsActive"]);
                            CarrierSpecialService.IsRequired = Convert.ToBoolean(reader["RequiredSpecialService"]);
                            // SSPubCharge must always parse as a decimal. SSNegCharge is optional
                            // and is skipped when empty.
                            CarrierSpecialService.PubCharge = Convert.ToDecimal(reader["SSPubCharge"].ToString());
                            if (reader["SSNegCharge"].ToString().Length > 0)
                            {
                                CarrierSpecialService.NegCharge = Convert.ToDecimal(reader["SSNegCharge"].ToString());
                            }
                            CarrierSpecialService.RequiresParameter = Convert.ToBoolean(reader["RequiresParameter"]);

                            // Each optional parameter is added only when its rule or its
                            // description is filled in. A rule of "R", in either case, makes the
                            // parameter required.
                            var CSSparameters = new List<CarrierSpecialServiceParameter>();
                            if (reader["SSAmountRule"].ToString().Length > 0 || reader["SSAmountDesc"].ToString().Length > 0)
                            {
                                var parameter1 = new CarrierSpecialServiceParameter();
                                parameter1.Name = CarrierSpecialServiceAttribute.SSAmount;
                                parameter1.Rule = reader["SSAmountRule"].ToString();
                                parameter1.Description = reader["SSAmountDesc"].ToString();
                                parameter1.IsRequired = reader["SSAmountRule"].ToString().ToUpper() == "R";
                                parameter1.MaximumLength = null;
                                CSSparameters.Add(parameter1);
                            }

                            if (reader["SSValue1Rule"].ToString().Length > 0 || reader["SSValue1Desc"].ToString().Length > 0)
                            {
                                var parameter1 = new CarrierSpecialServiceParameter();
                                parameter1.Name = CarrierSpecialServiceAttribute.SSAmount;
                                parameter1.Rule = reader["SSValue1Rule"].ToString();
                                parameter1.Description = reader["SSValue1Desc"].ToString();
                                parameter1.IsRequired = reader["SSValue1Rule"].ToString().ToUpper() == "R";
                                // The maximum lengths are fixed per slot: 1 for the first value,
                                // 30 for the second and 255 for the third. The amount and address
                                // slots have no limit.
                                parameter1.MaximumLength = "1";
                                CSSparameters.Add(parameter1);
                            }

                            if (reader["SSValue2Rule"].ToString().Length > 0 || reader["SSValue2Desc"].ToString().Length > 0)
                            {
                                var parameter1 = new CarrierSpecialServiceParameter();
                                parameter1.Name = CarrierSpecialServiceAttribute.SSAmount;
                                parameter1.Rule = reader["SSValue2Rule"].ToString();
                                parameter1.Description = reader["SSValue2Desc"].ToString();
                                parameter1.IsRequired = reader["SSValue2Rule"].ToString().ToUpper() == "R";
                                parameter1.MaximumLength = "30";
                                CSSparameters.Add(parameter1);
                            }

                            if (reader["SSValue3Rule"].ToString().Length > 0 || reader["SSValue3Desc"].ToString().Length > 0)
                            {
                                var parameter1 = new CarrierSpecialServiceParameter();
                                parameter1.Name = CarrierSpecialServiceAttribute.SSAmount;
                                parameter1.Rule = reader["SSValue3Rule"].ToString();
                                parameter1.Description = reader["SSValue3Desc"].ToString();
                                parameter1.IsRequired = reader["SSValue3Rule"].ToString().ToUpper() == "R";
                                parameter1.MaximumLength = "255";
                                CSSparameters.Add(parameter1);
                            }

                            if (reader["RefAddrRule"].ToString().Length > 0 || reader["RefAddrDesc"].ToString().Length > 0)
                            {
                                var parameter1 = new CarrierSpecialServiceParameter();
                                parameter1.Name = CarrierSpecialServiceAttribute.SSAmount;
                                parameter1.Rule = reader["RefAddrRule"].ToString();
                                parameter1.Description = reader["RefAddrDesc"].ToString();
                                parameter1.IsRequired = reader["RefAddrRule"].ToString().ToUpper() == "R";
                                parameter1.MaximumLength = null;
                                CSSparameters.Add(parameter1);
                            }

                            CarrierSpecialService.CarrierSpecialServiceParameters = CSSparameters.ToArray();
                            CarrierSpecialServices.Add(CarrierSpecialService);
                        }
                    }
                }

                // The last carrier and its last service never see a following key change. They are
                // closed here instead. With no rows, or no services, nothing is attached.
                if (carriers.Count > 0 && CarrierServices.Count > 0)
                {
                    if (CarrierSpecialServices.Count > 0)
                    {
                        CarrierServices[CarrierServices.Count - 1].CarrierSpecialServices = CarrierSpecialServices.ToArray();
                    }
                    carriers[carriers.Count - 1].CarrierServices = CarrierServices.ToArray();
                }

                return carriers;
            }
        }

        /// <summary>
        /// Get carriers information for a company configuration
        /// If carrierAbbreviation or serviceCode are not provided, then method returns all available values
        /// </summary>
        /// <param name="filter">
        /// Multiple options filter for  carrier level:
        /// Item1: Carrier Abbreviation
        /// Item2: Carrier Name
        /// Item3: Service Code
        /// </param>
        /// <returns>List of Carrier objects containing the CarrierServiceConfiguration and CarrierSpecialServiceConfiguration</returns>
        public static List<Carrier> GetCompanyCarriers(params CarrierFilterParameter[] filter)
        {
            // The filter handling matches GetCarriers. Here the service code is sent as
            // @companyServiceCode to pelreto_ListCompanyCarriers.
            if (filter == null) filter = new CarrierFilterParameter[0];
            var carrierAbbreviation = filter.FirstOrDefault(x => x.CarrierFilterAttribute == CarrierFilterAttribute.CarrierAbbreviation)?.CarrierFilterValue ?? string.Empty;
            var carrierName = filter.FirstOrDefault(x => x.CarrierFilterAttribute == CarrierFilterAttribute.CarrierName)?.CarrierFilterValue ?? string.Empty;
            var carrierServiceCode = filter.FirstOrDefault(x => x.CarrierFilterAttribute == CarrierFilterAttribute.CarrierServiceCode)?.CarrierFilterValue ?? string.Empty;

            var parameters = new StatementParameters();
            parameters.Add("@carrierAbbreviation", carrierAbbreviation);
            parameters.Add("@carrierName", carrierName);
            parameters.Add("@companyServiceCode", carrierServiceCode);

            using (var conexion = new DatabaseClient(DataSources.WeltaZo))
            using (var reader = conexion.ExecuteReaderProcedure("pelreto_ListCompanyCarriers", parameters))
            {
                // The grouping is the same as in GetCarriers. It relies on rows arriving ordered
                // by carrier and then by service.
                Carrier carrier = new Carrier();
                List<CarrierService> CarrierServices = new List<CarrierService>();
                string previousAbbreviation = string.Empty;
                string previosService = string.Empty;
                List<Carrier> carriers = new List<Carrier>();
                CarrierService CarrierService = new CarrierService();
                List<CarrierSpecialService> CarrierSpecialServices = new List<CarrierSpecialService>();

                while (reader.Read())
                {
                    // A new abbreviation closes the previous carrier's services before a new
                    // carrier is opened.
                    if (previousAbbreviation != reader["CarrierAbbreviation"].ToString())
                    {
                        if (CarrierServices.Count > 0)
                        {
                            if (CarrierSpecialServices.Count > 0)
                            {
                                CarrierServices[CarrierServices.Count - 1].CarrierSpecialServices = CarrierSpecialServices.ToArray();
                            }
                            carrier.CarrierServices = CarrierServices.ToArray();
                        }
                        previousAbbreviation = reader["CarrierAbbreviation"].ToString();
                        CarrierServices.Clear();
                        carrier = new Carrier();
                        carrier.CarrierAbbreviation = previousAbbreviation;
                        carrier.CarrierName = reader["CarrierName"].ToString();
                        carrier.IsActive = Convert.ToBoolean(reader["CarrierIsActive"]);
                        carrier.IsGenericCarrier = Convert.ToBoolean(reader["IsGenericCarrier"]);
                        carriers.Add(carrier);
                    }

                    if (reader["ServiceCode"].ToString().Length != 0)
                    {
                        // A new service code closes the pending special services of the previous
                        // service.
                        if (previosService != reader["ServiceCode"].ToString())
                        {
                            if (CarrierSpecialServices.Count > 0)
                            {
                                CarrierService.CarrierSpecialServices = CarrierSpecialServices.ToArray();
                            }
                            previosService = reader["ServiceCode"].ToString();
                            CarrierService = new CarrierService();
                            CarrierSpecialServices.Clear();
                            CarrierService.CarrierAbbreviation = previousAbbreviation;
                            CarrierService.CarrierServiceCode = reader["CarrierServiceCode"].ToString();
                            CarrierService.CarrierServiceDescription = reader["CarrierServiceDescription"].ToString();
                            CarrierService.ServiceCode = reader["ServiceCode"].ToString();
                            CarrierService.ServiceDescription = reader["ServiceDescription"].ToString();
                            CarrierService.IsActive = Convert.ToBoolean(reader["ServiceIsActive"]);
                            CarrierService.ServiceLevel = reader["ServiceLevel"].ToString();
                            CarrierService.ServiceTypeCode = reader["ServiceTypeCode"].ToString();
                            var serviceType = reader["ServiceType"].ToString();
                            // The "10K" and "25K" values map to the Item-prefixed enum members,
                            // because member names cannot start with a digit.
                            if (serviceType == "10K") serviceType = "Item10K";
                            if (serviceType == "25K") serviceType = "Item25K";
                            CarrierService.ServiceType = (CarrierServiceType)Enum.Parse(typeof(CarrierServiceType), serviceType, true);
                            CarrierService.IsInternational = reader["ServiceIndicator"].ToString().ToUpper() == "I";
                            CarrierService.EffectiveDate = Convert.ToDateTime(reader["EffectiveDate"].ToString());
                            if (reader["ExpirationDate"].ToString().Length > 0)
                            {
                                CarrierService.ExpirationDate = Convert.ToDateTime(reader["ExpirationDate"].ToString());
                            }
                            var CarrierServiceConfig = new List<CarrierServiceParameter>();
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.MaxWeight, reader["MaxWeight"]));
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.MaxLength, reader["MaxLength"]));
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.MaxWidth, reader["MaxWidth"]));
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.MaxHeight, reader["MaxHeight"]));
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.MaxLengthGirth, reader["MaxLengthGirth"]));
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.DefDimWeightFactor, reader["DefDimWeightFactor"]));
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.DefDimMinVolume, reader["DefDimMinVolume"]));
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.DefDimMinWeight, reader["DefDimMinWeight"]));
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.DefCWTMinShipmentRate, reader["DefCWTMinShipmentRate"]));
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.DefCWTMinShipmentWeight, reader["DefCWTMinShipmentWeight"]));
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.DefCWTMaxShipmentWeight, reader["DefCWTMaxShipmentWeight"]));
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.DefCWTMinPackageRate, reader["DefCWTMinPackageRate"]));
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.DefCWTMinPackageWeight, reader["DefCWTMinPackageWeight"]));
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.DefCWTWeightFactor, reader["DefCWTWeightFactor"]));
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.CWTAvailable, reader["CWTAvailable"]));
                            CarrierService.CarrierServiceConfiguration = CarrierServiceConfig.ToArray();
                            CarrierServices.Add(CarrierService);
                        }

                        if (reader["SpecialServiceName"].ToString().Length != 0)
                        {
                            var CarrierSpecialService = new CarrierSpecialService();
                            CarrierSpecialService.Name = reader["SpecialServiceName"].ToString();
                            CarrierSpecialService.Type = reader["TypeValue"].ToString();
                            CarrierSpecialService.Description = reader["TypeDescription"].ToString();
                            CarrierSpecialService.IsPackageLevel = reader["ShipmentPackageFlag"].ToString().ToUpper() == "P";
                            CarrierSpecialService.IsActive = Convert.ToBoolean(reader["SpecialServiceIsActive"]);
                            CarrierSpecialService.IsRequired = Convert.ToBoolean(reader["RequiredSpecialService"]);
                            CarrierSpecialService.PubCharge = Convert.ToDecimal(reader["SSPubCharge"].ToString());
                            if (reader["SSNegCharge"].ToString().Length > 0)
                            {
                                CarrierSpecialService.NegCharge = Convert.ToDecimal(reader["SSNegCharge"].ToString());
                            }
                            CarrierSpecialService.RequiresParameter = Convert.ToBoolean(reader["RequiresParameter"]);

                            var CSSparameters = new List<CarrierSpecialServiceParameter>();
                            if (reader["SSAmountRule"].ToString().Length > 0 || reader["SSAmountDesc"].ToString().Length > 0)
                            {
                                var parameter1 = new CarrierSpecialServiceParameter();
                                parameter1.Name = CarrierSpecialServiceAttribute.SSAmount;
                                parameter1.Rule = reader["SSAmountRule"].ToString();
                                parameter1.Description = reader["SSAmountDesc"].ToString();
                                parameter1.IsRequired = reader["SSAmountRule"].ToString().ToUpper() == "R";
                                parameter1.MaximumLength = null;
                                CSSparameters.Add(parameter1);
                            }

                            if (reader["SSValue1Rule"].ToString().Length > 0 || reader["SSValue1Desc"].ToString().Length > 0)
                            {
                                var parameter1 = new CarrierSpecialServiceParameter();
                                parameter1.Name = CarrierSpecialServiceAttribute.SSAmount;
                                parameter1.Rule = reader["SSValue1Rule"].ToString();
                                parameter1.Description = reader["SSValue1Desc"].ToString();
                                parameter1.IsRequired = reader["SSValue1Rule"].ToString().ToUpper() == "R";
                                parameter1.MaximumLength = "1";
                                CSSparameters.Add(parameter1);
                            }

                            if (reader["SSValue2Rule"].ToString().Length > 0 || reader["SSValue2Desc"].ToString().Length > 0)
                            {
                                var parameter1 = new CarrierSpecialServiceParameter();
                                parameter1.Name = CarrierSpecialServiceAttribute.SSAmount;
                                parameter1.Rule = reader["SSValue2Rule"].ToString();
                                parameter1.Description = reader["SSValue2Desc"].ToString();
                                parameter1.IsRequired = reader["SSValue2Rule"].ToString().ToUpper() == "R";
                                parameter1.MaximumLength = "30";
                                CSSparameters.Add(parameter1);
                            }

                            if (reader["SSValue3Rule"].ToString().Length > 0 || reader["SSValue3Desc"].ToString().Length > 0)
                            {
                                var parameter1 = new CarrierSpecialServiceParameter();
                                parameter1.Name = CarrierSpecialServiceAttribute.SSAmount;
                                parameter1.Rule = reader["SSValue3Rule"].ToString();
                                parameter1.Description = reader["SSValue3Desc"].ToString();
                                parameter1.IsRequired = reader["SSValue3Rule"].ToString().ToUpper() == "R";
                                parameter1.MaximumLength = "255";
                                CSSparameters.Add(parameter1);
                            }

                            if (reader["RefAddrRule"].ToString().Length > 0 || reader["RefAddrDesc"].ToString().Length > 0)
                            {
                                var parameter1 = new CarrierSpecialServiceParameter();
                                parameter1.Name = CarrierSpecialServiceAttribute.SSAmount;
                                parameter1.Rule = reader["RefAddrRule"].ToString();
                                parameter1.Description = reader["RefAddrDesc"].ToString();
                                parameter1.IsRequired = reader["RefAddrRule"].ToString().ToUpper() == "R";
                                parameter1.MaximumLength = null;
                                CSSparameters.Add(parameter1);
                            }

                            CarrierSpecialService.CarrierSpecialServiceParameters = CSSparameters.ToArray();
                            CarrierSpecialServices.Add(CarrierSpecialService);
                        }
                    }
                }
                // This closes the last carrier and service, since no later row triggers the change
                // logic.
                if (carriers.Count > 0 && CarrierServices.Count > 0)
                {
                    if (CarrierSpecialServices.Count > 0)
                    {
                        CarrierServices[CarrierServices.Count - 1].CarrierSpecialServices = CarrierSpecialServices.ToArray();
                    }
                    carriers[carriers.Count - 1].CarrierServices = CarrierServices.ToArray();
                }

                return carriers;
            }
        }

        /// <summary>
        /// Get carriers information for a site configuration
        /// If siteName, carrierAbbreviation or serviceCode are not provided, then method returns all available values
        /// </summary>
        /// <param name="siteName">Site Name</param>
        /// <param name="filter">
        /// Multiple options filter for carrier level:
        /// Item1: Carrier Abbreviation
        /// Item2: Carrier Name
        /// Item3: Service Code
        /// </param>
        /// <returns>List of SiteCarriers objects containing the CarrierServiceConfiguration and CarrierSpecialServiceConfiguration</returns>
        public static List<SiteCarriers> GetSiteCarriers(string siteName, params CarrierFilterParameter[] filter)
        {
            // A null site name is sent as empty. The summary says empty means all sites.
            if (filter == null) filter = new CarrierFilterParameter[0];
            var carrierAbbreviation = filter.FirstOrDefault(x => x.CarrierFilterAttribute == CarrierFilterAttribute.CarrierAbbreviation)?.CarrierFilterValue ?? string.Empty;
            var carrierName = filter.FirstOrDefault(x => x.CarrierFilterAttribute == CarrierFilterAttribute.CarrierName)?.CarrierFilterValue ?? string.Empty;
            var carrierServiceCode = filter.FirstOrDefault(x => x.CarrierFilterAttribute == CarrierFilterAttribute.CarrierServiceCode)?.CarrierFilterValue ?? string.Empty;

            var parameters = new StatementParameters();
            parameters.Add("@siteName", siteName ?? string.Empty);
            parameters.Add("@carrierAbbreviation", carrierAbbreviation);
            parameters.Add("@carrierName", carrierName);
            parameters.Add("@siteServiceCode", carrierServiceCode);

            using (var conexion = new DatabaseClient(DataSources.WeltaZo))
            using (var reader = conexion.ExecuteReaderProcedure("pelreto_ListSiteCarriers", parameters))
            {
                // Rows are grouped by site, then carrier, then service. The result tree is only
                // correct if the procedure sorts in that order.
                var siteCarriers = new List<SiteCarriers>();
                var site = new SiteCarriers();
                string previousSite = string.Empty;
                Carrier carrier = new Carrier();
                string previousAbbreviation = string.Empty;
                List<CarrierService> CarrierServices = new List<CarrierService>();
                string previosService = string.Empty;
                List<Carrier> carriers = new List<Carrier>();
                CarrierService CarrierService = new CarrierService();
                List<CarrierSpecialService> CarrierSpecialServices = new List<CarrierSpecialService>();

                while (reader.Read())
                {
                    // A new site closes the last carrier of the previous site, then stores that
                    // site's carriers as a copied array.
                    if (previousSite != reader["SiteName"].ToString())
                    {
                        if (carriers.Count > 0)
                        {
                            if (CarrierServices.Count > 0)
                            {
                                if (CarrierSpecialServices.Count > 0)
                                {
                                    CarrierServices[CarrierServices.Count - 1].CarrierSpecialServices = CarrierSpecialServices.ToArray();
                                }
                                carriers[carriers.Count - 1].CarrierServices = CarrierServices.ToArray();
                            }
                            site.Carriers = carriers.ToArray();
                        }
                        previousSite = reader["SiteName"].ToString();
                        // The carrier and service keys are reset so the first row of the new site
                        // always opens a new carrier and service, even when it repeats the
                        // previous site's abbreviation or code.
                        carriers.Clear();
                        previousAbbreviation = string.Empty;
                        previosService = string.Empty;
                        site = new SiteCarriers();
                        site.SiteName = previousSite;
                        siteCarriers.Add(site);
                    }
                    if (previousAbbreviation != reader["CarrierAbbreviation"].ToString())
                    {
                        if (CarrierServices.Count > 0)
                        {
                            if (CarrierSpecialServices.Count > 0)
                            {
                                CarrierServices[CarrierServices.Count - 1].CarrierSpecialServices = CarrierSpecialServices.ToArray();
                            }
                            carrier.CarrierServices = CarrierServices.ToArray();
                        }
                        previousAbbreviation = reader["CarrierAbbreviation"].ToString();
                        CarrierServices.Clear();
                        carrier = new Carrier();
                        carrier.CarrierAbbreviation = previousAbbreviation;
                        carrier.CarrierName = reader["CarrierName"].ToString();
                        carrier.IsActive = Convert.ToBoolean(reader["CarrierIsActive"]);
                        carrier.IsGenericCarrier = Convert.ToBoolean(reader["IsGenericCarrier"]);
                        carriers.Add(carrier);
                    }

                    // Rows with an empty ServiceCode carry a carrier without services.
                    if (reader["ServiceCode"].ToString().Length != 0)
                    {
                        if (previosService != reader["ServiceCode"].ToString())
                        {
                            if (CarrierSpecialServices.Count > 0)
                            {
                                CarrierService.CarrierSpecialServices = CarrierSpecialServices.ToArray();
                            }
                            previosService = reader["ServiceCode"].ToString();
                            CarrierService = new CarrierService();
                            CarrierSpecialServices.Clear();
                            CarrierService.CarrierAbbreviation = previousAbbreviation;
                            CarrierService.CarrierServiceCode = reader["CarrierServiceCode"].ToString();
                            CarrierService.CarrierServiceDescription = reader["CarrierServiceDescription"].ToString();
                            CarrierService.ServiceCode = reader["ServiceCode"].ToString();
                            CarrierService.ServiceDescription = reader["ServiceDescription"].ToString();
                            CarrierService.IsActive = Convert.ToBoolean(reader["ServiceIsActive"]);
                            CarrierService.ServiceLevel = reader["ServiceLevel"].ToString();
                            CarrierService.ServiceTypeCode = reader["ServiceTypeCode"].ToString();
                            var serviceType = reader["ServiceType"].ToString();
                            // The "10K" and "25K" values map to the Item-prefixed enum members.
                            // Any other unknown value makes Enum.Parse throw.
                            if (serviceType == "10K") serviceType = "Item10K";
                            if (serviceType == "25K") serviceType = "Item25K";
                            CarrierService.ServiceType = (CarrierServiceType)Enum.Parse(typeof(CarrierServiceType), serviceType, true);
                            CarrierService.IsInternational = reader["ServiceIndicator"].ToString().ToUpper() == "I";
                            CarrierService.EffectiveDate = Convert.ToDateTime(reader["EffectiveDate"].ToString());
                            if (reader["ExpirationDate"].ToString().Length > 0)
                            {
                                CarrierService.ExpirationDate = Convert.ToDateTime(reader["ExpirationDate"].ToString());
                            }
                            var CarrierServiceConfig = new List<CarrierServiceParameter>();
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.MaxWeight, reader["MaxWeight"]));
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.MaxLength, reader["MaxLength"]));
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.MaxWidth, reader["MaxWidth"]));
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.MaxHeight, reader["MaxHeight"]));
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.MaxLengthGirth, reader["MaxLengthGirth"]));
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.DefDimWeightFactor, reader["DefDimWeightFactor"]));
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.DefDimMinVolume, reader["DefDimMinVolume"]));
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.DefDimMinWeight, reader["DefDimMinWeight"]));
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.DefCWTMinShipmentRate, reader["DefCWTMinShipmentRate"]));
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.DefCWTMinShipmentWeight, reader["DefCWTMinShipmentWeight"]));
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.DefCWTMaxShipmentWeight, reader["DefCWTMaxShipmentWeight"]));
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.DefCWTMinPackageRate, reader["DefCWTMinPackageRate"]));
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.DefCWTMinPackageWeight, reader["DefCWTMinPackageWeight"]));
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.DefCWTWeightFactor, reader["DefCWTWeightFactor"]));
                            CarrierServiceConfig.Add(getServiceParameter(CarrierServiceAttribute.CWTAvailable, reader["CWTAvailable"]));
                            CarrierService.CarrierServiceConfiguration = CarrierServiceConfig.ToArray();
                            CarrierServices.Add(CarrierService);
                        }

                        if (reader["SpecialServiceName"].ToString().Length != 0)
                        {
                            var CarrierSpecialService = new CarrierSpecialService();
                            CarrierSpecialService.Name = reader["SpecialServiceName"].ToString();
                            CarrierSpecialService.Type = reader["TypeValue"].ToString();
                            CarrierSpecialService.Description = reader["TypeDescription"].ToString();
                            CarrierSpecialService.IsPackageLevel = reader["ShipmentPackageFlag"].ToString().ToUpper() == "P";
                            CarrierSpecialService.IsActive = Convert.ToBoolean(reader["SpecialServiceIsActive"]);
                            CarrierSpecialService.IsRequired = Convert.ToBoolean(reader["RequiredSpecialService"]);
                            CarrierSpecialService.PubCharge = Convert.ToDecimal(reader["SSPubCharge"].ToString());
                            if (reader["SSNegCharge"].ToString().Length > 0)
                            {
                                CarrierSpecialService.NegCharge = Convert.ToDecimal(reader["SSNegCharge"].ToString());
                            }
                            CarrierSpecialService.RequiresParameter = Convert.ToBoolean(reader["RequiresParameter"]);

                            var CSSparameters = new List<CarrierSpecialServiceParameter>();
                            if (reader["SSAmountRule"].ToString().Length > 0 || reader["SSAmountDesc"].ToString().Length > 0)
                            {
                                var parameter1 = new CarrierSpecialServiceParameter();
                                parameter1.Name = CarrierSpecialServiceAttribute.SSAmount;
                                parameter1.Rule = reader["SSAmountRule"].ToString();
                                parameter1.Description = reader["SSAmountDesc"].ToString();
                                parameter1.IsRequired = reader["SSAmountRule"].ToString().ToUpper() == "R";
                                parameter1.MaximumLength = null;
                                CSSparameters.Add(parameter1);
                            }

                            if (reader["SSValue1Rule"].ToString().Length > 0 || reader["SSValue1Desc"].ToString().Length > 0)
                            {
                                var parameter1 = new CarrierSpecialServiceParameter();
                                parameter1.Name = CarrierSpecialServiceAttribute.SSAmount;
                                parameter1.Rule = reader["SSValue1Rule"].ToString();
                                parameter1.Description = reader["SSValue1Desc"].ToString();
                                parameter1.IsRequired = reader["SSValue1Rule"].ToString().ToUpper() == "R";
                                parameter1.MaximumLength = "1";
                                CSSparameters.Add(parameter1);
                            }

                            if (reader["SSValue2Rule"].ToString().Length > 0 || reader["SSValue2Desc"].ToString().Length > 0)
                            {
                                var parameter1 = new CarrierSpecialServiceParameter();
                                parameter1.Name = CarrierSpecialServiceAttribute.SSAmount;
                                parameter1.Rule = reader["SSValue2Rule"].ToString();
                                parameter1.Description = reader["SSValue2Desc"].ToString();
                                parameter1.IsRequired = reader["SSValue2Rule"].ToString().ToUpper() == "R";
                                parameter1.MaximumLength = "30";
                                CSSparameters.Add(parameter1);
                            }

                            if (reader["SSValue3Rule"].ToString().Length > 0 || reader["SSValue3Desc"].ToString().Length > 0)
                            {
                                var parameter1 = new CarrierSpecialServiceParameter();
                                parameter1.Name = CarrierSpecialServiceAttribute.SSAmount;
                                parameter1.Rule = reader["SSValue3Rule"].ToString();
                                parameter1.Description = reader["SSValue3Desc"].ToString();
                                parameter1.IsRequired = reader["SSValue3Rule"].ToString().ToUpper() == "R";
                                parameter1.MaximumLength = "255";
                                CSSparameters.Add(parameter1);
                            }

                            if (reader["RefAddrRule"].ToString().Length > 0 || reader["RefAddrDesc"].ToString().Length > 0)
                            {
                                var parameter1 = new CarrierSpecialServiceParameter();
                                parameter1.Name = CarrierSpecialServiceAttribute.SSAmount;
                                parameter1.Rule = reader["RefAddrRule"].ToString();
                                parameter1.Description = reader["RefAddrDesc"].ToString();
                                parameter1.IsRequired = reader["RefAddrRule"].ToString().ToUpper() == "R";
                                parameter1.MaximumLength = null;
                                CSSparameters.Add(parameter1);
                            }

                            CarrierSpecialService.CarrierSpecialServiceParameters = CSSparameters.ToArray();
                            CarrierSpecialServices.Add(CarrierSpecialService);
                        }
                    }
                }

                // This closes the last site: it attaches its last service's extras, its last
                // carrier's services and its carrier list. With no rows, the result is an empty
                // list.
                if (carriers.Count > 0)
                {
                    if (CarrierServices.Count > 0)
                    {
                        if (CarrierSpecialServices.Count > 0)
                        {
                            CarrierServices[CarrierServices.Count - 1].CarrierSpecialServices = CarrierSpecialServices.ToArray();
                        }
                        carriers[carriers.Count - 1].CarrierServices = CarrierServices.ToArray();
                    }
                    siteCarriers[siteCarriers.Count - 1].Carriers = carriers.ToArray();
                }

                return siteCarriers;
            }
        }

        /// <summary>
        /// Set status for carrier configuration at site and company level
        /// If SiteName attribute is empty, then the update applies to all sites and at company level
        /// </summary>
        /// <param name="siteName">Site Name</param>
        /// <param name="carrierAbbreviation">Carrier Abbreviation</param>
        /// <param name="isActive">Carrier Active Status. True : Active / False : Inactive</param>
        public static void UpdateCarrierActiveStatus(string siteName, string carrierAbbreviation, bool isActive)
        {
            // Null is rejected, but an empty string is allowed on purpose. Empty selects every
            // site and also updates the company level.
            if (siteName == null) throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "SiteName");
            if (string.IsNullOrEmpty(carrierAbbreviation)) throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");

            // The placeholders are positional "?" markers, so the parameters must be added in
            // exactly the order they appear in the SQL. The names used in Add are labels only.
            var queryBorrar = @" 
                            update rstSiteCarriers set Active = ? 
                            from 
                                rstSites 
                                inner join rstSiteCarriers on SiteId = Site_Id and SiteName = case when len(?) = 0 then SiteName else ? end 
                                inner join rstCarriers on Carrier_Id = CarrierId and CarrierAbbreviation = ? 
                            ;
                            update rstCompanyCarriers set Active = ?
                            from 
                                rstCompanyCarriers 
                                inner join rstCarriers on Carrier_Id = CarrierId and CarrierAbbreviation = ?
                            where len(?) = 0 
                            ;
                                ";

            // The order here follows the placeholders: active flag, site test, site name,
            // abbreviation, then active flag, abbreviation and the site test for the second
            // statement.
            var parameters = new StatementParameters();
            // The bool is sent as 0 or 1 for the Active column.
            parameters.Add("@SiteActive", Convert.ToInt32(isActive));
            parameters.Add("@SiteNameTest", siteName);
            parameters.Add("@SiteName", siteName);
            parameters.Add("@SiteCarrierAbbreviation", carrierAbbreviation);
            parameters.Add("@CompanyActive", Convert.ToInt32(isActive));
            parameters.Add("@CompanyCarrierAbbreviation", carrierAbbreviation);
            parameters.Add("@CompanySiteNameTest", siteName);

            // Both statements run in one serializable transaction, so the site and company changes
            // apply together or not at all.
            Database.ExecuteNonQuery(DataSources.WeltaZo, queryBorrar, parameters, true, IsolationLevel.Serializable);
        }

        /// <summary>
        /// Set status for special service configuration at site and company level
        /// If SiteName attribute is empty, then the update applies at company level and to all sites using that company service
        /// </summary>
        /// <param name="siteName">Site Name</param>
        /// <param name="carrierAbbreviation">Carrier Abbreviation</param>
        /// <param name="serviceCode">Service Code</param>
        /// <param name="specialServiceName">Special Service Name</param>
        /// <param name="isActive">Special Service Active Status. True : Active / False : Inactive</param>
        /// <param name="isRequired">Specific site required status. True : Required / False : Not Required</param>
        public static void UpdateSpecialServiceActiveStatus(string siteName, string carrierAbbreviation, string serviceCode, string specialServiceName, bool isActive, bool isRequired)
        {
            // An empty site name is valid and selects the company-wide path below. Only null is
            // rejected.
            if (siteName == null) throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "SiteName");
            if (string.IsNullOrEmpty(carrierAbbreviation)) throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            if (string.IsNullOrEmpty(serviceCode)) throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "ServiceCode");
            if (string.IsNullOrEmpty(specialServiceName)) throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "SpecialServiceName");

            // The positional order is Active, Required, service code, carrier abbreviation, site
            // name and special service name. The parameter list in the site branch follows the
            // same order.
            var queryBorrarSite = @" 
                            update rstSiteSpecialServices set Active = ?, Required = ?
                            from 
	                            rstSiteSpecialServices 
	                            inner join rstSiteServices on SiteService_Id = SiteServiceID and SiteServiceCode = ?
	                            inner join rstSiteCarriers on SiteCarrier_Id = SiteCarrierId 
	                            inner join rstCarriers on Carrier_Id = CarrierID and CarrierAbbreviation = ?
	                            inner join rstSites on SiteId = rstSiteServices.Site_Id and SiteName = ? 
	                            inner join rstCarrierServicesSpecialServices on CarrierServiceSpecialService_Id = CarrierServiceSpecialServiceId
	                            inner join rstSpecialServices on SpecialService_ID = SpecialServiceId and SpecialServiceName = ?
                            ;";

            // The first statement changes the company special service. The second applies the same
            // Active and Required values to every site special service that is linked to that
            // company service and carrier special service.
            var queryBorrarEmpresa = @"update rstCompanySpecialServices  set Active = ?
from 
rstCompany t1
	inner join rstCompanyServices t2 on t1.CompanyID = t2.Company_ID and t2.CompanyServiceCode = ?
	inner join rstCompanySpecialServices t3 on t2.CompanyServiceID = t3.CompanyService_ID
	inner join rstCarrierServicesSpecialServices t4 on t3.CarrierServiceSpecialService_ID = t4.CarrierServiceSpecialServiceID 
	inner join rstSpecialServices t5 on t4.SpecialService_ID = t5.SpecialServiceID and t5.SpecialServiceName = ?
	inner join rstCarrierServices t6 on t6.CarrierServiceID = t2.CarrierService_ID and t4.CarrierService_ID = t6.CarrierServiceID 
	inner join rstCarriers t7 on t6.Carrier_ID = t7.CarrierID and t7.CarrierAbbreviation = ?
;
update rstSiteSpecialServices set Active = ?, [Required] = ? 
from 
	rstSites 
	inner join rstSiteServices t1 on SiteID = Site_ID 
	inner join rstSiteSpecialServices t2 on t1.SiteServiceID = t2.SiteService_ID
	inner join 
	(
		select 
			t2.CompanyServiceID, 
			v1.CarrierServiceSpecialServiceID 
		from 
		rstCompany t1 
		inner join rstCompanyServices t2 on t1.CompanyID = t2.Company_Id and t2.CompanyServiceCode = ?
		inner join rstCompanySpecialServices t3 on t2.CompanyServiceID = t3.CompanyService_ID 
		inner join 
		(
			select 
				CarrierServiceID, 
				CarrierServiceSpecialServiceID
			from 
				rstCarriers
				inner join rstCarrierServices on CarrierId = Carrier_ID and CarrierAbbreviation = ? 
				inner join rstCarrierServicesSpecialServices on CarrierServiceID = CarrierService_ID 
				inner join rstSpecialServices on SpecialServiceID = SpecialService_ID and SpecialServiceName = ? 
		) v1 on t3.CarrierServiceSpecialService_ID = v1.CarrierServiceSpecialServiceID and t2.CarrierService_ID = v1.CarrierServiceID 
	) v2 on t1.CompanyService_ID = v2.CompanyServiceID and t2.CarrierServiceSpecialService_ID = v2.CarrierServiceSpecialServiceID 
;";

            // A named site updates only that site's row, and the company setting stays as it is.
            // An empty name updates the company and all linked sites.
            if(!string.IsNullOrEmpty(siteName))
            {
                var parameters = new StatementParameters();
                parameters.Add("@SiteActive", Convert.ToInt32(isActive));
                parameters.Add("@SiteRequired", Convert.ToInt32(isRequired));
                parameters.Add("@SiteServiceCode", serviceCode);
                parameters.Add("@CarrierAbbreviation", carrierAbbreviation);
                parameters.Add("@SiteName", siteName);
                parameters.Add("@SpecialServiceName", specialServiceName);
                Database.ExecuteNonQuery(DataSources.WeltaZo, queryBorrarSite, parameters, true, IsolationLevel.Serializable);
            }
            else
            {
                // Nine positional values are needed. The service code, abbreviation and special
                // service name are each bound twice, once for each statement. The "B" names only
                // keep the labels distinct.
                var parameters = new StatementParameters();
                parameters.Add("@CompanyActive", Convert.ToInt32(isActive));
                parameters.Add("@CompanyServiceCode", serviceCode);
                parameters.Add("@CompanySpecialServiceName", specialServiceName);
                parameters.Add("@CompanyCarrierAbbreviation", carrierAbbreviation);
                parameters.Add("@SiteActive", Convert.ToInt32(isActive));
                parameters.Add("@SiteRequired", Convert.ToInt32(isRequired));
                parameters.Add("@CompanyServiceCodeB", serviceCode);
                parameters.Add("@CarrierAbbreviationB", carrierAbbreviation);
                parameters.Add("@SpecialServiceNameB", specialServiceName);
                // Both statements share one serializable transaction, so the company and site
                // levels cannot drift apart.
                Database.ExecuteNonQuery(DataSources.WeltaZo, queryBorrarEmpresa, parameters, true, IsolationLevel.Serializable);
            }
        }

        /// <summary>
        /// Add a carrier configuration log event
        /// </summary>
        /// <param name="siteName">Site Name</param>
        /// <param name="carrierAbbreviation">Carrier Abbreviation</param>
        /// <param name="accountNumber">Shipper Account Name</param>
        /// <param name="eventDescription">Event Description</param>
        /// <param name="eventMessage">Event Message</param>
        public static void CarrierConfigurationLogEvent(string siteName, string carrierAbbreviation, string accountNumber, string eventDescription, string eventMessage)
        {
            // The insert selects from a join. If the site, account or carrier does not match, no
            // row is written and no error is raised.
            var queryBorrar = @"
                        insert rstCarrierLog 
                            (
                                SiteAccount_ID,
                                CloseNumber,
                                LogDateTime,
                                EventDesc,
                                Status
                            ) 
                            select 
	                            SiteAccountId,
                                null,
                                ?, 
                                left(?,100),
                                left(?,50)
                                from 
	                                rstSites 
	                                inner join rstSiteAccounts on SiteId = rstSiteAccounts.Site_Id and SiteName = ? and AccountNumber = ?
	                                inner join rstSiteCarriers on SiteCarrierId = SiteCarrier_Id and SiteId = rstSiteCarriers.Site_Id 
	                                inner join rstCarriers on CarrierId = Carrier_Id and CarrierAbbreviation = ? 
                            ;";

            // Positional order: time, description, message, site name, account number, carrier
            // abbreviation.
            var parameters = new StatementParameters();
            // The local server time is recorded, not UTC.
            parameters.Add("@EventTime", DateTime.Now);
            parameters.Add("@EventDescription", eventDescription);
            parameters.Add("@EventMessage", eventMessage);
            parameters.Add("@SiteName", siteName);
            parameters.Add("@AccountNumber", accountNumber);
            parameters.Add("@CarrierAbbreviation", carrierAbbreviation);

            Database.ExecuteNonQuery(DataSources.WeltaZo, queryBorrar, parameters, true, IsolationLevel.Serializable);
        }

        /// <summary>
        /// Get Site carrier information using siteName and carrierAbbreviation
        /// </summary>
        /// <param name="siteName">The name of the site configuration</param>
        /// <param name="carrierAbbreviation">Carrier abbreviation</param>
        public static Carrier GetSiteCarrier(string siteName, string carrierAbbreviation)
        {
            // Only the carrier is filtered, so the returned carrier holds all of its services for
            // the site.
            var filter = new CarrierFilterParameter();
            filter.CarrierFilterAttribute = CarrierFilterAttribute.CarrierAbbreviation;
            filter.CarrierFilterValue = carrierAbbreviation;
            return _GetSiteCarrier(siteName, new[] { filter });
        }

        /// <summary>
        /// Get Site carrier information using siteName, carrierAbbreviation and serviceCode
        /// </summary>
        /// <param name="siteName">The name of the site configuration</param>
        /// <param name="carrierAbbreviation">Carrier abbreviation</param>
        /// <param name="serviceCode">Service Code</param>
        public static Carrier GetSiteCarrier(string siteName, string carrierAbbreviation, string serviceCode)
        {
            // Filtering by service code as well returns the carrier with only the matching
            // service.
            var filter = new CarrierFilterParameter();
            filter.CarrierFilterAttribute = CarrierFilterAttribute.CarrierAbbreviation;
            filter.CarrierFilterValue = carrierAbbreviation;
            var filter2 = new CarrierFilterParameter();
            filter2.CarrierFilterAttribute = CarrierFilterAttribute.CarrierServiceCode;
            filter2.CarrierFilterValue = serviceCode;
            return _GetSiteCarrier(siteName, new[] { filter, filter2 });
        }

        /// <summary>
        /// Returns the first carrier of the first site that comes back. A site with no matching
        /// carrier, or no rows at all, raises a not-found error instead of returning null.
        /// </summary>
        static Carrier _GetSiteCarrier(string siteName, CarrierFilterParameter[] filter)
        {
            var list = GetSiteCarriers(siteName, filter);
            // A site row can exist with an empty carrier list, so both levels are checked before
            // indexing.
            if (list == null || list.Count == 0 || list[0].Carriers == null || list[0].Carriers.Length == 0)
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.NotFound, "Carrier");
            }
            return list[0].Carriers[0];
        }

        /// <summary>
        /// Converts a column value to text. Null, DBNull (whose ToString is empty) and empty all
        /// become an empty string, so callers never see null.
        /// </summary>
        static CarrierServiceParameter getServiceParameter(CarrierServiceAttribute attribute, object value)
        {
            return new CarrierServiceParameter
            {
                CarrierServiceAttribute = attribute,
                ServiceValue = value == null || string.IsNullOrEmpty(value.ToString()) ? string.Empty : value.ToString()
            };
        }

        /// <summary>
        /// Get shipping service information for a site configuration
        /// </summary>
        /// <param name="siteName">Valid site name</param>
        /// <param name="carrierAbbreviation">Valid carrier abbreviation</param>
        /// <param name="siteServiceCode">Valid site service code</param>
        /// <returns>ShippingServiceInfo object containing the service and its special services, or null if not found</returns>
        public static ShippingServiceInfo GetShippingServiceByCode(string siteName, string carrierAbbreviation, string siteServiceCode)
        {
            // Unlike the list methods, empty values are not substituted here, and null arguments
            // are passed through as they are.
            var parameters = new StatementParameters();
            parameters.Add("@siteName", siteName);
            parameters.Add("@carrierAbbreviation", carrierAbbreviation);
            parameters.Add("@siteServiceCode", siteServiceCode);

            using (DatabaseClient conexion = new DatabaseClient(DataSources.WeltaZo))
            using (IDataReader reader = conexion.ExecuteReaderProcedure("pelreto_GetShippingServiceInfo", parameters))
            {
                // This stays null until a row is read. When the procedure returns no rows, the
                // method returns null instead of throwing.
                ShippingServiceInfo carrierServices = null;
                var carrierSpecialService = new List<SpecialServiceInfo>();
                while (reader.Read())
                {
                    // The service fields are taken from the first row only. Later rows just add
                    // special services.
                    if (carrierServices == null)
                    {
                        carrierServices = new ShippingServiceInfo()
                        {
                            SiteName = reader["SiteName"].ToString(),
                            CarrierAbbreviation = reader["CarrierAbbreviation"].ToString(),
                            CarrierName = reader["CarrierName"].ToString(),
                            CarrierIsActive = Convert.ToBoolean(reader["CarrierIsActive"]),
                            IsGenericCarrier = Convert.ToBoolean(reader["IsGenericCarrier"]),
                            SiteServiceCode = reader["SiteServiceCode"].ToString(),
                            SiteServiceDescription = reader["SiteServiceDescription"].ToString(),
                            ServiceCode = reader["ServiceCode"].ToString(),
                            SiteServiceName = reader["ServiceName"].ToString(),
                            ServiceTypeCode = reader["ServiceTypeCode"].ToString(),
                            ServiceIsInternational = Convert.ToBoolean(reader["IsInternational"]),
                        };

                        var serviceType = reader["ServiceType"].ToString();
                        // The "10K" and "25K" values map to the Item-prefixed enum members, since
                        // member names cannot start with a digit.
                        if (serviceType == "10K") serviceType = "Item10K";
                        if (serviceType == "25K") serviceType = "Item25K";
                        carrierServices.ServiceType = (CarrierServiceType)Enum.Parse(typeof(CarrierServiceType), serviceType, true);
                    }
                    // Rows without a special service name describe the service alone and add no
                    // entry.
                    if (!string.IsNullOrEmpty(reader["SpecialServiceName"].ToString()))
                    {
                        var serviceInfo = new SpecialServiceInfo()
                        {
                            Name = reader["SpecialServiceName"].ToString(),
                            PackageLevel = reader["ShipmentPackageFlag"].ToString(),
                            Required = Convert.ToBoolean(reader["RequiredSpecialService"]),
                            IsActive = Convert.ToBoolean(reader["SpecialServiceIsActive"])
                        };
                        carrierSpecialService.Add(serviceInfo);
                    }
                }
                // Special services are attached only when a service was found. A found service
                // with none gets an empty list, not null.
                if (carrierServices != null)
                    carrierServices.SpecialServices = carrierSpecialService;

                return carrierServices;
            }
        }

        /// <summary>
        /// The cached form of a site service (see GetShippingServiceByCode): an unknown service
        /// comes back as not supported by the site, with no special services.
        /// </summary>
        public static at.ShippingServiceCache GetShippingServiceCache(string siteName, string carrierAbbreviation, string siteServiceCode)
        {
            var info = GetShippingServiceByCode(siteName, carrierAbbreviation, siteServiceCode);
            if (info == null)
            {
                return new at.ShippingServiceCache { SupportedBySite = false };
            }
            return new at.ShippingServiceCache
            {
                ServiceName = info.SiteServiceName,
                ServiceAbbreviation = info.ServiceCode,
                ServiceDescription = info.SiteServiceDescription,
                SupportedBySite = true,
                ServiceAvailableAtSite = info.CarrierIsActive,
                CarrierName = info.CarrierName,
                ShippingProviderServiceCode = info.ServiceTypeCode,
                CarrierServiceType = info.ServiceType,
                ServiceProvider = info.CarrierAbbreviation,
                IsInternational = info.ServiceIsInternational,
                SpecialServices = info.SpecialServices.Select(x => new at.SpecialServicesCache { ServiceName = x.Name, ServiceAvailableAtSite = x.IsActive }).ToList()
            };
        }
    }
}
