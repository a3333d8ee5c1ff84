/*
 * Rates and ships packages through the server client cyZ.czb, in three classes. FdxFsmsRater plugs
 * into PL with pass-through hooks and hands per-package rating to ctd. FdxFsmsPackageRater
 * resolves site, service and account once in its constructor, then lazily requests one PackageRate
 * that Og, OD and gZ share. FdxFsmsShipper, built on at.gx, rates in ha and ships in gY. gY picks
 * the server call through ProcessShipment, copies tracking, delivery and service-level results,
 * filters special-service charges, and then either hands tracking numbers to csU or stores a label
 * through crZ.
 */
using WeltaZo.Carriers.Fdx;
using WeltaZo.Carriers.Fdx.Fsms;
using WeltaZo.Core.Rating.Rates;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using LN;
using MK;
using NE;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;

namespace crw
{
    /// <summary>
    /// All constructor arguments go unchanged to PL; this class only overrides the hooks below.
    /// </summary>
    internal class FdxFsmsRater : PL
    {

        #region Constructors
        public FdxFsmsRater(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber, DateTime shipDate, AddressInfo shipTo, IEnumerable<PackageInfo> items, string freightCompany, Decimal freightDiscount, Decimal freightTotalWeight, Decimal freightShipmentMinimumRate)
            : base(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipDate, shipTo, items, freightCompany, freightDiscount, freightTotalWeight, freightShipmentMinimumRate)
        { }
        #endregion
        /// <summary>
        /// The special-service and service hooks leave the rate untouched, and Ok returns the
        /// aggregate as given, so totals come only from what ctd produces.
        /// </summary>
        protected override void On(PackageInfo item,ref PackageRate rate, SpecialServiceScope scope)
        {
        }
        protected override void Ol(ServiceInfo service, PackageRate rate)
        { }
        protected override PackageRate Ok(PackageRate aggregate)
        {
            return aggregate;
        }

        protected override PJ Hl(string shipToCity, string shipToState, string shipToZip, string shipToCountry, CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, string freightClass, string freightCompany, decimal freightDiscount, decimal totalWeight, decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
        {
            // The address passed on is taken from NH's fields; the weight, dimensions, freight
            // values, declared value and delivery flags come from the parameters.
            return new ctd().Hl(MM, xH, MN, MO, MP, NH.StreetAddress, NH.City, NH.State, NH.Zip, NH.Country, NH.CountryIsoType, actualWeight, length, width, height, MQ, freightClass, freightCompany, freightDiscount, totalWeight, declaredValue, isResidential, isSaturdayDelivery);
        }
    }
    /// <summary>
    /// Rates one package; everything it needs is resolved in the constructor, which throws when the
    /// site service or Fdx account properties cannot be found.
    /// </summary>
    internal class FdxFsmsPackageRater : PH, NE.PJ, MK.MJ
    {
        /// <summary>
        /// Null until Og or OD first runs, then reused, so one server request serves all later
        /// calls.
        /// </summary>
        protected PackageRate packageRate;
        protected readonly DateTime rateShipDate;
        protected readonly AddressInfo shipToAddress;
        protected readonly AddressInfo shipFromAddress;
        protected readonly SiteService siteService;
        protected readonly cto serviceHelper;
        protected readonly PackageInfo packageInfo;
        protected readonly AccountIdentifier accountIdentifier;
        protected readonly FdxAccountProperties accountProperties;

        protected readonly LN.Mw dimensionHelper;
        #region Constructors
        public FdxFsmsPackageRater(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber, string  shipToStreetAddress, string shipToCity, string shipToState, string shipToZip, string shipToCountry, string originCountry,CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, DateTime shipDate, decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
        {
            rateShipDate = shipDate;
            shipToAddress = new AddressInfo()
            {
                City = shipToCity,
                State = shipToState,
                StreetAddress = shipToStreetAddress,
                Zip = shipToZip,
                Country = shipToCountry,
                CountryIsoType = countryIsoType,
                IsResidential = isResidential,
                IsSaturdayDelivery = isSaturdayDelivery
            };

            packageInfo = new PackageInfo() { ActualWeight=actualWeight,DimHeight=height,DimLength=length,DimWidth=width,DeclaredValue=declaredValue};
            WeltaZo.Integration.Managers.Site siteServer = at.dD.dK.eA(siteName);
            

            // The origin is the site's own address, with CountryIsoType always set to US.
            shipFromAddress = new AddressInfo() {City =siteServer.lA.City,State=siteServer.lA.State ,StreetAddress = siteServer.lA.AddressLine1,Zip=siteServer.lA.PostalCode,Country=siteServer.lA.CountryName,CountryIsoType=CountryIsoType.US};
            
            WeltaZo.Integration.DataObjects.Management.SiteService service = siteServer.ma(siteServiceCode);
            if (service == null)
            {
                // An unknown siteServiceCode fails here, before any account lookup.
                throw App.Shipping.Support.ShipmentHelpers.CreateException(MessageKeys.Exceptions.NotFound, "Site Service");
            }
            siteService = App.Shipping.Support.ShipmentHelpers.fW(service);
           
            Account account = siteServer.mm(carrierAbbreviation,siteAccountName,siteAccountNumber);
            accountIdentifier = new AccountIdentifier()
            {
                SiteName = siteName,
                CarrierAbbreviation = account.CarrierAbbreviation,
                SiteAccountName=account.AccountName,
                SiteAccountNumber = account.AccountNumber
            };
            // Account properties of any other type leave this null and trigger the RatingException
            // below.
            accountProperties = account.AccountProperties.Item as FdxAccountProperties;
            if (accountProperties == null)
            {
                throw new RatingException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.FdxAccountProperties"),
                       MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }
            serviceHelper = new cto(siteName, siteService);
            dimensionHelper = new ctV(siteName, siteServiceCode, accountIdentifier.SiteAccountNumber);

            // Runs with the IsUnboxed value present at construction, which is false unless
            // PackageInfo defaults otherwise, since PI can only be called afterwards.
            dimensionHelper.Mv(shipDate, packageInfo.ActualWeight, packageInfo.DimLength, packageInfo.DimWidth, packageInfo.DimHeight, 0, packageInfo.IsUnboxed);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Changes what the next Mv call sees; OD passes the current value, but the constructor
        /// call has already run.
        /// </summary>
        public void PI(bool isUnboxed)
        {
            if (packageInfo != null)
            {
                packageInfo.IsUnboxed = isUnboxed;
            }
        }

        /// <summary>
        /// The weight check runs on every call, cached rate or not. Example: a rate with
        /// ActualWeight 1.5 for service FDXSPPSL throws PackageWeightExceedsMaximum with 1.0, while
        /// exactly 1.0 passes.
        /// </summary>
        public PackageRate Og()
        {
            if (packageRate == null)
            {
                packageRate = RequestRate();
            }

            if (packageRate.PackageWeight.ActualWeight > 1.0m
                && serviceHelper.kq.Equals("FDXSPPSL"))
            {
                throw App.Shipping.Support.ShipmentHelpers.CreateException(MessageKeys.Exceptions.Rating.PackageWeightExceedsMaximum, 1.0m);
            }
            return packageRate;
        }

        public PackageWeight OD()
        {
            if (packageRate == null)
            {
                packageRate = RequestRate();

            }
            // Reruns Mv with current package values on each call, after the rate is ensured.
            dimensionHelper.Mv(rateShipDate, packageInfo.ActualWeight, packageInfo.DimLength, packageInfo.DimWidth, packageInfo.DimHeight, 0, packageInfo.IsUnboxed);
            return packageRate.PackageWeight;
        }

        /// <summary>
        /// Reads packageRate without requesting it, so Og or OD must have run first unless ctM or
        /// ctG short-circuits to an empty string.
        /// </summary>
        public string gZ()
        {
            if (serviceHelper.ctM || serviceHelper.ctG)
                return string.Empty;
            else
            {
                return packageRate.RouteCode;
            }
        }
        #endregion

        #region Protected Methods
        protected PackageRate RequestRate()
        {
            // A new client is built per request from the account's server version and meter
            // number; the result is a TotalAmount rate for the date from GetRateDate.
            cyZ.czb server = new cyZ.czb(accountProperties.ServerVersion, accountProperties.MeterNumber);
            PackageRate reply = server.aEs(accountIdentifier, shipFromAddress, siteService, shipToAddress, packageInfo, GetRateDate(), RateResultType.TotalAmount);

            return reply;
        }
        /// <summary>
        /// Only Saturday-delivery shipments whose serviceHelper.ctC is set are moved. Code kw "20"
        /// moves to Wednesday, "03" and "49" to Thursday, and "01" to Friday, when the ship day
        /// falls on or before that weekday. Sunday counts as the earliest day, Saturday is never
        /// moved, and any other code keeps the ship date.
        /// </summary>
        protected DateTime GetRateDate()
        {
            if (shipToAddress.IsSaturdayDelivery !=null)
            {
                if (shipToAddress.IsSaturdayDelivery.Value == true && serviceHelper.ctC)
                {
                    if (serviceHelper.kw == "20")
                    {
                        if (rateShipDate.DayOfWeek <= DayOfWeek.Wednesday)
                        {
                            return GetNextDayOfWeek(rateShipDate, DayOfWeek.Wednesday);
                        }
                    }
                    else if (serviceHelper.kw == "03" || serviceHelper.kw == "49")
                    {
                        if (rateShipDate.DayOfWeek <= DayOfWeek.Thursday)
                        {
                            return GetNextDayOfWeek(rateShipDate, DayOfWeek.Thursday);
                        }
                    }
                    else if (serviceHelper.kw == "01" || serviceHelper.kw == "01")
                    {
                        if (rateShipDate.DayOfWeek <= DayOfWeek.Friday)
                        {
                            return GetNextDayOfWeek(rateShipDate, DayOfWeek.Friday);
                        }
                    }
                }
            }
            return rateShipDate;
        }
        protected DateTime GetNextDayOfWeek(DateTime shipDate, DayOfWeek target)
        {
            // Adding 7 keeps the difference non-negative before the modulo. Example: Monday (1) to
            // Wednesday (3) gives (3 - 1 + 7) % 7 = 2 days; a Wednesday ship date gives 0 and
            // stays the same.
            int daysToAdd = ((int)target - (int)shipDate.DayOfWeek + 7) % 7;
            return shipDate.AddDays(daysToAdd);
        }
        #endregion
    }
    /// <summary>
    /// Ships one package (gE) of a shipment (gC) through cyZ.czb.
    /// </summary>
    internal class FdxFsmsShipper : at.gx
    {
        #region Protected Fields
        protected readonly App.Shipping.Support.ShipmentReferenceLookup specialServiceCharges;
        #endregion
        #region Private Fields
        private readonly cyZ.czb fsmsServer;
        private readonly cto serviceHelper;
        #endregion
        #region Constructors
        public FdxFsmsShipper(WeltaZo.Core.Shipment shipment, Package package) : base(shipment, package)
        {
            // FdxProperties is read once here; null stops construction with a ManagementException.
            FdxAccountProperties properties = FdxProperties;

            if (properties == null)
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.FdxAccountProperties"),
                    MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }
            fsmsServer = new cyZ.czb(properties.ServerVersion, properties.MeterNumber);
            SiteService service = gC.ShipmentInfo.RequestedService.Item as SiteService;
            // A requested service that is not a SiteService reaches cto as null.
            serviceHelper = new cto(gC.SiteName, service);

            // Backs the residential, Saturday and insurance lookups below.
            specialServiceCharges = new App.Shipping.Support.ShipmentReferenceLookup(gC.ShipmentInfo, gE);
        }
        #endregion
        #region Protected Methods
        protected override string gZ()
        {
            if (serviceHelper.ctM || serviceHelper.ctG)
                return string.Empty;
            else
            {
                // Services flagged ctM or ctG carry no route code; all others take it from cte.
                return new cte(gC.ShipmentInfo).gZ();
            }
        }

        /// <summary>
        /// Returns the special services from serviceHelper.aeX that the package does not already
        /// carry, matched by name under gE's package number.
        /// </summary>
        protected override List<SpecialService> gR()
        {
            List<SpecialService> reply = new List<SpecialService>();
            List<SpecialService> entries= serviceHelper.aeX(gC.ShipmentInfo, gE);
            foreach(SpecialService service in entries)
            {
                if(!gC.HasPackageSpecialService(gE.PackageIdentifier.PackageNumber, service.SpecialServiceName))
                {
                    reply.Add(service);
                }
            }
            return reply;
        }

        /// <summary>
        /// Calls cvG.cwg.cwh with the shipment identifier, then returns an empty list whatever the
        /// rate.
        /// </summary>
        protected override List<WeltaZo.Integration.SpecialServiceCharge> hc(PackageRate rate)
        {
            cvG.cwg.cwh(gC.ShipmentInfo.ShipmentIdentifier);
            List<WeltaZo.Integration.SpecialServiceCharge> results = new List<WeltaZo.Integration.SpecialServiceCharge>();
            return results;

        }

        /// <summary>
        /// Every branch asks for BaseFreight. ctG services are priced by cyZ.czy.OI. FDXI125KG and
        /// FDXI110KG with Print Return Label are rated with the shipment's ship-to as origin and
        /// its ship-from as destination. All others rate from the site's address with insurance and
        /// residential flags.
        /// </summary>
        protected override PackageRate ha()
        {
            AccountIdentifier accountIdentifier = new AccountIdentifier()
            {
                CarrierAbbreviation = "FDX",
                SiteName = gC.ShipmentInfo.SiteAccount.SiteName,
                SiteAccountName = gC.ShipmentInfo.SiteAccount.SiteAccountName,
                SiteAccountNumber = gC.ShipmentInfo.SiteAccount.SiteAccountNumber,
            };
            if(serviceHelper.ctG)
            {
                return cyZ.czy.OI(accountIdentifier,
                 gC.ShipmentInfo.RequestedService.Item as SiteService,
                 App.Shipping.Support.ShipmentHelpers.fT(gE),
                 gE.ShipDateTime.Date,
                 new cyZ.cPk(),
                 RateResultType.BaseFreight
                 );
            }
            Address shipFromAddress = at.dD.dK.eA(gC.ShipmentInfo.ShipmentIdentifier.SiteName).lA;
            if (serviceHelper.kq == "FDXI125KG" || serviceHelper.kq == "FDXI110KG")
            {
                if (gC.HasShipmentSpecialService("Print Return Label"))
                { 
                    return fsmsServer.aEs(accountIdentifier, gC.ShipmentInfo.ShipToAddress,
                       gC.ShipmentInfo.RequestedService.Item as SiteService,
                       gC.ShipmentInfo.ShipFromAddress,
                       gE,
                       gE.ShipDateTime.Date,
                       RateResultType.BaseFreight
                       );
                }
            }
            // Mv runs with the package's current weight and dimensions and unboxed false before
            // the default request.
            ctV newWd = new ctV(gC.ShipmentInfo.ShipmentIdentifier.SiteName, serviceHelper.cg, accountIdentifier.SiteAccountNumber);
            newWd.Mv(gE.ShipDateTime.Date, gE.ActualWeight, gE.Length, gE.Width, gE.Height, 0,false);
            RateResultType rateResultType = RateResultType.BaseFreight;

            return fsmsServer.aEs(accountIdentifier, shipFromAddress,
                 gC.ShipmentInfo.RequestedService.Item as SiteService,
                 gC.ShipmentInfo.ShipToAddress,
                 gE,
                 gE.ShipDateTime.Date,
                 rateResultType,
                 InsuranceValue,
                 IsResidentialDelivery
                 );
        }
        protected override void gY(WeltaZo.Integration.ShipmentAuditData shipmentResults, at.mG packageResults)
        {
            // The server call that actually creates the shipment; its reply feeds every field
            // below.
            cyZ.cMt reply = ProcessShipment();
            if (serviceHelper.ctM)
            {
                packageResults.mO.ReturnTrackingNumber = reply.buY;
            }

            // A zero cNd zeroes both published and negotiated rates before the other fields are
            // copied.
            if (reply.cNd == 0)
            {
                packageResults.mO.ShipPubRate = 0.0m;
                packageResults.mO.ShipNegRate = 0.0m;
            }

            packageResults.mO.TrackingNumber = reply.VZ;
            if (reply.cNj.HasValue)
            {
                packageResults.mO.DeliveryDateTime = new PackageShipResultDeliveryDateTime();
                packageResults.mO.DeliveryDateTime.Date = reply.cNj.Value;
            }
            if (reply.cNl != null)
            {
                shipmentResults.ni.ShippingService.ServiceLevel = reply.cNl.Value.ToString();
                shipmentResults.np.IL = reply.cNl.Value;
            }
            // For non-ctM services the return tracking number comes from cMF; after that, any
            // non-empty return tracking number is replaced by cMJ.
            if (!serviceHelper.ctM)
            {
                packageResults.mO.ReturnTrackingNumber = reply.cMF;
            }
            if (!string.IsNullOrEmpty(packageResults.mO.ReturnTrackingNumber))
            {
                packageResults.mO.ReturnTrackingNumber = reply.cMJ;
            }
            shipmentResults.ni.MasterTrackingNumber = reply.ij;
            // packageResults.iC is rewritten in place from the reply.
            ApplySpecialServiceCharges(reply, packageResults.iC);

            // When ctE and ky are both set, the label steps below are skipped. Tracking numbers go
            // to csU only when cML has entries; otherwise nothing more is done.
            if (serviceHelper.ctE && 
                serviceHelper.ky)
            {
                IEnumerable<string> trackingNumbers = reply.cML;

                if (trackingNumbers != null && trackingNumbers.Count() > 0)
                {
                    csU.csW(new ShipmentExtraInfo()
                    {
                        ServiceCode = serviceHelper.kq,
                        SiteName = shipmentResults.hH.SiteName,
                        OrderNumber = shipmentResults.hH.OrderNumber,
                        ShipmentNumber = shipmentResults.hH.ShipmentNumber,
                        TrackingNumbers = trackingNumbers.ToList()
                    });
                    return;
                }
            }
            else
            {
                // Label storage order: a ctM reply with cMx uses cMx through crZ.cln. Otherwise
                // crZ.csd runs when crZ.csb accepts the package. Failing that, a temporary label
                // URL from crZ.csr is used, but only when the setting enables it.
                if (serviceHelper.ctM && !string.IsNullOrEmpty(reply.cMx))
                {
                    crZ.cln(gE, reply.cMz, reply.cMx);
                }
                else
                {
                    if (crZ.csb(gE, crZ.csq(fsmsServer.czh)))
                    {
                        crZ.csd(gE, crZ.cls(gC.ShipmentInfo), crZ.csq(fsmsServer.czh), new string[] { reply.cMF });
                    }
                    else if (TemporaryLabelsEnabled)
                    {
                        string url = crZ.csr(gC.ShipmentInfo, gE);
                        crZ.cln(gE, reply.cMz, url);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Read again on each access; without stored properties the account goes to cvG.YS.crL, and
        /// properties of another type give null.
        /// </summary>
        protected virtual FdxAccountProperties FdxProperties
        {
            get
            {
                Account account = at.dD.dK.eA(gC.SiteName).mh(gC.ShipmentInfo.SiteAccount);
                if (account.AccountProperties == null || account.AccountProperties.Item == null)
                {
                    return cvG.YS.crL(account);
                }
                return account.AccountProperties.Item as FdxAccountProperties;
            }
        }

        #region Private Methods
        /// <summary>
        /// Branch order decides the call: ctG uses czp, ctO uses czo, and an Email Return Label
        /// service uses czq. Otherwise create (czl) or update (czm), with the other one as
        /// fallback. gC.InternalShipmentId must have a value, or reading Value throws.
        /// </summary>
        private cyZ.cMt ProcessShipment()
        {
            SiteService service = gC.ShipmentInfo.RequestedService.Item as SiteService;
            cto siteServiceHelper = new cto(gC.SiteName, service);
            if (siteServiceHelper.ctG)
            {
                return fsmsServer.czp(gC.InternalShipmentId.Value, gC.ShipmentInfo, gE);
            }
            else if (siteServiceHelper.ctO)
            {
                return fsmsServer.czo(gC.InternalShipmentId.Value, gC.ShipmentInfo, gE);
            }
            else if (gC.HasShipmentSpecialService("Email Return Label"))
            {
                return fsmsServer.czq(gC.InternalShipmentId.Value, gC.ShipmentInfo, gE);
            }
            else if (ShouldCreateNewShipment())
            {
                try
                {
                    return fsmsServer.czl(gC.InternalShipmentId.Value, gC.ShipmentInfo, gE);
                }
                catch (FsmsShippingException x)
                {
                    // A create that fails with error code "2059" is retried once as czm; any other
                    // code is rethrown.
                    if (x.ErrorCode.Equals("2059"))
                    {
                        return fsmsServer.czm(gC.InternalShipmentId.Value, gC.ShipmentInfo, gE);
                    }
                    throw x;
                }
            }
            else
            {
                try
                {
                    return fsmsServer.czm(gC.InternalShipmentId.Value, gC.ShipmentInfo, gE);
                }
                catch (FsmsShippingException x)
                {
                    // An update that fails with error code "2121" is retried once as czl; any
                    // other code is rethrown.
                    if (x.ErrorCode.Equals("2121"))
                    {
                        return fsmsServer.czl(gC.InternalShipmentId.Value, gC.ShipmentInfo, gE);
                    }
                    throw x;
                }
            }
        }
        #endregion
        #region Private Properties
        protected virtual bool IsResidentialDelivery
        {
            get
            {
                // True when specialServiceCharges.aS reports Residential Delivery; passed to the
                // default rate request in ha.
                return specialServiceCharges.aS("Residential Delivery");
            }
        }
        protected virtual bool IsSaturdayDelivery
        {
            get
            {
                return specialServiceCharges.aS("Saturday Delivery");
            }
        }
        protected virtual decimal InsuranceValue
        {
            get
            {
                // Without an Insurance reference the insured value is 0; otherwise its aC value is
                // converted by ShipmentHelpers.ft.
                App.Shipping.Support.ReferenceValue charge = specialServiceCharges.aU("Insurance");
                if (charge != null)
                {
                    return App.Shipping.Support.ShipmentHelpers.ft(charge.aC);
                }
                return 0.0m;
            }
        }
        #endregion
        #region Private Properties
        /// <summary>
        /// Unprocessed and PackageShipped shipments always create. Otherwise the rules below apply
        /// in order, and any other status updates.
        /// </summary>
        private bool ShouldCreateNewShipment()
        {
            if (gC.ShipmentInfo.ShipmentStatus == ShipmentStatus.Unprocessed)
            {
                return true;
            }
            if (gC.ShipmentInfo.ShipmentStatus == ShipmentStatus.PackageShipped)
            {
                return true;
            }
            // Example: with PackageCountForLabels 3 and 3 voided packages not reshipped, a new
            // shipment is created whatever the status.
            if (gC.CountOfVoidedPackagesNotReShipped() >= gC.ShipmentInfo.PackageCountForLabels)
            {
                return true;
            }
            if (gC.ShipmentInfo.ShipmentStatus == ShipmentStatus.ShipmentShipped)
            {
                // A shipped shipment still holding a non-void package with a tracking number is
                // updated rather than recreated.
                if (gC.ShipmentInfo.Packages.Any(x => x.ShipResult != null && !string.IsNullOrEmpty(x.ShipResult.TrackingNumber) && x.Status != PackageStatus.Void))
                {
                    return false;
                }
                return true;
            }
            return false;
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// A zero cNb keeps the existing charges but zeroes both their amounts. Otherwise the list
        /// is rebuilt from cuU's reply. The entry matching cto.dxO.dFr is dropped when ky is set,
        /// and any entry whose service is unknown or not a Charge is dropped too.
        /// </summary>
        private void ApplySpecialServiceCharges(cyZ.cMt reply, List<WeltaZo.Integration.SpecialServiceCharge> charges)
        {
            if (reply.cNb == 0)
            {
                charges.ForEach(delegate (WeltaZo.Integration.SpecialServiceCharge item)
                {
                    item.mx = 0.0m;
                    item.mA = 0.0m;
                });
                return;
            }
            using (cuU newSsm = new cuU(reply, serviceHelper))
            {
                List<SpecialService> packageSpecialServices = newSsm.cuZ(gE.SpecialServices, SpecialServiceType.Charge);
                // Cleared before cva runs, so a null reply leaves the package with no charges.
                charges.Clear();
                List<WeltaZo.Integration.SpecialServiceCharge> replied = newSsm.cva(gC.ShipmentInfo.ShipmentIdentifier, gE.SpecialServices);
                if (replied == null)
                {
                    return;
                }
                foreach (WeltaZo.Integration.SpecialServiceCharge item in replied)
                {
                    // string.Compare here is case-sensitive and culture-aware; only an exact match
                    // is skipped.
                    if (serviceHelper.ky && string.Compare(item.lk, cto.dxO.dFr) == 0)
                    {
                        continue;
                    }
                    SpecialService service = serviceHelper.kA(item.lk);
                    if (service == null || 
                        service.SpecialServiceType != SpecialServiceType.Charge)
                    {
                        continue;
                    }
                    charges.Add(item);
                }
                // Package Charge services that the reply priced above zero are passed to hi; hi is
                // called, possibly with an empty list, whenever the reply has entries.
                if (replied.Count > 0 && packageSpecialServices != null)
                {
                    List<SpecialService> additionals = new List<SpecialService>();
                    foreach (SpecialService item in packageSpecialServices)
                    {
                        if (item.SpecialServiceType !=SpecialServiceType.Charge)
                        {
                            continue;
                        }
                        if (!replied.Exists((WeltaZo.Integration.SpecialServiceCharge x) => x.lk == item.SpecialServiceName && x.mx > decimal.Zero))
                        {
                            continue;
                        }
                        additionals.Add(item);
                    }
                    hi(additionals);
                }
            }
        }

        #endregion

        #region Private Properties
        private bool TemporaryLabelsEnabled
        {
            get
            {
                // A missing or non-boolean EnableFdxTemporaryLabels setting counts as disabled;
                // parsing ignores case, so "True" and "true" both enable it.
                bool flag=bool.TryParse(ConfigurationManager.AppSettings["EnableFdxTemporaryLabels"],out bool isValue);
                if(!flag)
                {
                    return false;
                }
                return isValue;
            }
        }
        #endregion

    }
}
