/*
 * Builds the carrier ProcessShipmentRequest for one package of a shipment. The constructor wraps
 * the requested service and the package's accessorials. BuildRequest fills in authentication,
 * transaction, client, master tracking and total weight details itself, then passes the same
 * request to a fixed list of section objects that each write their own part. Every section
 * receives the same site, credentials, account properties, service, shipment, package and
 * accessorials. Weight units come from the ReferenceS4 value when the FDX certification entry is
 * enabled, and otherwise from the site's country.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using WeltaZo.Core;
using WeltaZo.Core.Extensions;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Integration;
using WeltaZo.Integration.Resources;
using WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship;
using Newtonsoft.Json;

using GalleMex.Common;
using GalleMex.Common.Accessorials;
using GalleMex.Common.Services;
using GalleMex.Common.Sites;

namespace GalleMex.FedEx
{
    /// <summary>
    /// An instance of this class is responsible for formatting an outbound ProcessShipmentRequest
    /// </summary>
    class FdxProcessShipment
    {
        #region Private member variables

        private readonly Shipment m_Shipment;
        private readonly Package m_Package;
        private readonly ShippingService m_Service;
        private readonly FwsCredentials m_FwsCredentials;
        private readonly FdxAccountProperties m_AccountProperties;
        private readonly ServiceAccessorials m_Accessorials;
        /// <summary>
        /// When this is null or empty, the request carries no MasterTrackingId.
        /// </summary>
        private readonly String m_MasterTrackingNumber;
        /// <summary>
        /// Optional total weight from the caller; a "Total Shipment Weight" accessorial overrides
        /// it in BuildRequest.
        /// </summary>
        private readonly Decimal? m_TotalWeight;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new copy of an FdxProcessShipment instance using the specified parameters
        /// </summary>
        /// <param name="fwsCredentials"></param>
        /// <param name="accountProperties"></param>
        /// <param name="shipment"></param>
        /// <param name="package"></param>
        public FdxProcessShipment(FwsCredentials fwsCredentials, FdxAccountProperties accountProperties, Shipment shipment, Package package, string masterTrackingNumber, decimal? totalWeight)
        {
            m_FwsCredentials = fwsCredentials;
            m_AccountProperties = accountProperties;
            // The `as` cast yields null when the requested service item is not a SiteService, so
            // ShippingService then receives null.
            m_Service = new ShippingService(shipment.SiteName, shipment.ShipmentInfo.RequestedService.Item as SiteService);
            // Built once from this package and shared by reference with every section, so all
            // sections see the same accessorial set.
            m_Accessorials = new ServiceAccessorials(shipment.ShipmentInfo, package);
            m_Shipment = shipment;
            m_Package = package;
            m_MasterTrackingNumber = masterTrackingNumber;
            m_TotalWeight = totalWeight;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Builds a process shipment request
        /// </summary>
        /// <returns>A fully populated ProcessShipmentRequest</returns>
        public ProcessShipmentRequest BuildRequest()
        {
            ProcessShipmentRequest request = new ProcessShipmentRequest
            {
                RequestedShipment = new RequestedShipment()
            };
            #region Web Auth

            // The parent credential comes from the FWS credentials and the user credential from
            // the account properties; both are sent on every request.
            request.WebAuthenticationDetail = new WebAuthenticationDetail
            {
                ParentCredential = new WebAuthenticationCredential
                {
                    Key = m_FwsCredentials.ParentApiKey,
                    Password = m_FwsCredentials.ParentSecurityKey
                },
                UserCredential = new WebAuthenticationCredential
                {
                    Key = m_AccountProperties.FwsUserKey,
                    Password = m_AccountProperties.FwsUserPwd
                }
            };

            #endregion
            request.TransactionDetail = new TransactionDetail
            {
                CustomerTransactionId = m_Shipment.OrderNumber
            };

            request.ClientDetail = new ClientDetail
            {
                AccountNumber = m_AccountProperties.FwsAccountNumber,                                                       // Customer Account number
                MeterNumber = m_AccountProperties.MeterNumber                                                               // Meter Number
            };
            
            request.Version = new VersionId();
          
            #region Master Tracking Number

            if (!String.IsNullOrEmpty(m_MasterTrackingNumber))
            {
                // The tracking id type is derived from the service's carrier through FdxMapper.
                request.RequestedShipment.MasterTrackingId = new TrackingId
                {
                    TrackingNumber = m_MasterTrackingNumber,
                    TrackingIdType = FdxMapper.GetTrackingIdType(m_Service.Carrier).Name,
                    TrackingIdTypeSpecified = true
                };
            }
            #endregion

            // The site is looked up by the shipment's site name; its country drives the weight
            // units and it is handed to every section.
            Site site = SiteProvider.RdSite.GetSiteByName(m_Shipment.SiteName);
            if (m_TotalWeight.HasValue)
            {
                request.RequestedShipment.TotalWeight = new Weight
                {
                    Units = GetWeightUnits(site.Country.CountryName),
                    Value=m_TotalWeight.Value
                };
            }

            // Runs after the caller's total weight, so it wins. For example, totalWeight 12 and an
            // accessorial charge of 15 send a TotalWeight of 15.
            ServiceAccessorial saTotalWeight = m_Accessorials.Get("Total Shipment Weight");
            if (saTotalWeight != null)
            {
                request.RequestedShipment.TotalWeight = new Weight
                {
                    Value = Convert.ToDecimal(saTotalWeight.AccessorialCharge),
                    Units = GetWeightUnits(site.Country.CountryName)
                };
            }


            // The sections are visited in list order, so if a later section assigns a field that
            // an earlier one already set, the later value is what gets sent.
            List<ProcessShipmentRequestSection> sections = new List<ProcessShipmentRequestSection>
            {
                new FdxProcessShipmentShipperSection(site, m_FwsCredentials, m_AccountProperties, m_Service, m_Shipment, m_Package, m_Accessorials),
                new FdxProcessShipmentRecipientSection(site, m_FwsCredentials, m_AccountProperties, m_Service, m_Shipment, m_Package, m_Accessorials),
                new FdxProcessShipmentPackagingSection(site, m_FwsCredentials, m_AccountProperties, m_Service, m_Shipment, m_Package, m_Accessorials),
                new FdxProcessShipmentLineItemSection(site, m_FwsCredentials, m_AccountProperties, m_Service, m_Shipment, m_Package, m_Accessorials),
                new FdxProcessShipmentPaymentSection(site, m_FwsCredentials, m_AccountProperties, m_Service, m_Shipment, m_Package, m_Accessorials),
                new FdxProcessShipmentSpecialServicesSection(site, m_FwsCredentials, m_AccountProperties, m_Service, m_Shipment, m_Package, m_Accessorials),
                new FdxProcessShipmentPackageDetailsSection(site, m_FwsCredentials, m_AccountProperties, m_Service, m_Shipment, m_Package, m_Accessorials),
                new FdxProcessShipmentLabelSpecification(site, m_FwsCredentials, m_AccountProperties, m_Service, m_Shipment, m_Package, m_Accessorials),
                new FdxProcessShipmentRequestedPackageDetailsSection(site, m_FwsCredentials, m_AccountProperties, m_Service, m_Shipment, m_Package, m_Accessorials)
            };

            foreach (ProcessShipmentRequestSection section in sections)
            {
                section.AcceptVisitor(request);
            }

            return request;
        }
        /// <summary>
        /// Checks for "LB" before "KG", so a reference value containing both gives LB. When
        /// certification is off or neither code appears, the choice falls to the country: a country
        /// whose ISO alpha-2 code is "CA" gives KG, and any other gives LB.
        /// </summary>
        private WeightUnits GetWeightUnits(string countryName)
        {
            if (AreWeUsingFresh())
            {
                string weightUnit = CommonUtils.GetWeightUnits(m_Shipment.ShipmentInfo, m_Package, "ReferenceS4");
                if (!string.IsNullOrEmpty(weightUnit))
                {
                    if (weightUnit.Contains("LB"))
                    {
                        return WeightUnits.LB;
                    }
                    else if (weightUnit.Contains("KG"))
                    {
                        return WeightUnits.KG;
                    }
                }
            }

            // default(CountryIsoType) is passed as the fallback value for the lookup.
            var isoType = SiteProvider.BaseCountryIso.GetCountryIso(countryName, default(CountryIsoType));
            if (isoType.IsoAlpha2.Equals("CA", StringComparison.InvariantCultureIgnoreCase))
            {
                // CA
                return WeightUnits.KG;
            }
            return WeightUnits.LB;
        }

        /// <summary>
        /// Returns true only when the first certification entry whose abbreviation matches "FDX"
        /// (ignoring case, current culture) exists and is enabled. A missing entry or a disabled
        /// one yields false.
        /// </summary>
        public static bool AreWeUsingFresh()
        {
            CertificationInfo certInfo = WeltaZoConfig.GetCertificationInfo().
                FirstOrDefault(c => c.Abbreviation.Equals("FDX", StringComparison.CurrentCultureIgnoreCase));
            if (certInfo != null && certInfo.Enabled)
            {
                return true;
            }
            return false;
        }

        #endregion
    }
}
