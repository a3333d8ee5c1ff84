/*
 * Plugs the GSO carrier into the shipping framework. ShipBase and RatingService are factories the
 * framework calls to get GSO label, rating, tracking, void and weight objects, and every one of
 * their methods returns a new object, so no state is shared between calls. Cancelling a package
 * goes through GsoTracking: it looks up the site account, asks the GSO API client to cancel by
 * tracking number, and then runs the base cancel step. RatingOperations swaps service codes for
 * Saturday delivery, and Constants turns optional file logging on or off through an app setting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;

using WeltaZo.Carriers.Gso.Responses;
using WeltaZo.Carriers.Gso.Requests;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Extensibility.Rating;
using WeltaZo.Integration.Extensibility.Tracking;
using WeltaZo.Core;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Extensibility;
using WeltaZo.Integration.DataObjects.Management;

namespace WeltaZo.Carriers.Gso
{
    #region Internal Sub Class

    /// <summary>
    /// Holds a GSO tracking number together with the date after which it is no longer valid.
    /// </summary>
    class GsoPackageLabel
    {
        public string TrackingNumber;
        public DateTime ExpirationDate;
    }

    #endregion

    #region BL.shipbase

    /// <summary>
    /// Entry point the framework uses to reach GSO behaviour, one factory method per concern.
    /// </summary>
    class ShipBase : Integration.Extensibility.Shipbase
    {
        public override Integration.DataObjects.Shipping.PackageLabel CreateLabel(Core.Shipment shipment, Integration.DataObjects.Shipping.Package package, LabelType labelType)
        {
            // Label creation goes to a GsoShippingService built for this one call from the
            // shipment, the package and the requested label type.
            var gsoShippingService = new GsoShippingService(shipment, package, labelType);
            return gsoShippingService.VendorCreateLabel();
        }

        public override Integration.Extensibility.Rating.Maps CreateRatingMaps()
        {
            return new RateMaps();
        }

        public override Integration.Extensibility.Rating.Operations CreateRatingOperations(Core.Shipment shipment, Integration.DataObjects.Shipping.Package package)
        {
            return new GsoRatingOperations(shipment, package);
        }
        public override Integration.Extensibility.Rating.Services CreateRatingServices()
        {
            return new RateServices();
        }
        public override Integration.Extensibility.Tracking.Operations CreateTrackingOperations()
        {
            return new GsoTracking();
        }
        public override Integration.Extensibility.Tracking.VoidOperationsBase CreateVoidOperations()
        {
            return new VoidOperations();
        }
    }
    #endregion

    #region BL.RatingService

    /// <summary>
    /// Builds rating components for GSO. The first CreateRatingService overload takes flat address
    /// and package values and builds its own weight calculator through CreateShipWeightCalculator
    /// with the same site, service and account. The second takes grouped address and package
    /// objects and uses the calculator the caller passes in.
    /// </summary>
    class RatingService : Integration.Extensibility.Rating.RatingServiceFactory
    {
        public override IShipWeightCalculator CreateShipWeightCalculator(string siteName, string siteServiceCode, string siteAccountNumber)
        {
            GsoShipWeightCalculator shipWeightCalculator = new GsoShipWeightCalculator(siteName, siteServiceCode, siteAccountNumber);
            return shipWeightCalculator;
        }

        public override IRatingService CreateRatingService(string siteName, string carrierAbbreviation, string siteServiceCode, string siteAccountName, string siteAccountNumber, string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip, string shipToCountry, Integration.DataObjects.Rating.CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, DateTime shipDate, string freightClass, string freightCompany, decimal freightDiscount, decimal freightTotalWeight, decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
        {
            RetriveRates retrieveRatesService = new RetriveRates(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, shipToCountry, countryIsoType, actualWeight, length, width, height, shipDate, CreateShipWeightCalculator(siteName, siteServiceCode, siteAccountNumber), declaredValue, isResidential, isSaturdayDelivery);
            return retrieveRatesService;
        }

        public override IRatingService CreateRatingService(string siteName, string carrierAbbreviation, string serviceCode, WeltaZo.Integration.DataObjects.Rating.AddressInfo shipFrom, WeltaZo.Integration.DataObjects.Rating.AddressInfo shipTo, WeltaZo.Integration.DataObjects.Rating.PackageInfo package, DateTime shipDate, IShipWeightCalculator shipWeightCalculator)
        {
            return new GsoRetrieveRates(siteName, carrierAbbreviation, serviceCode, shipFrom, shipTo, package, shipDate, shipWeightCalculator);
        }
    }

    #endregion

    #region BL.Rating

    /// <summary>
    /// Shipping operations bound to the carrier abbreviation GSO and the given site service code;
    /// mServiceCode comes from the base class.
    /// </summary>
    class RatingOperations : Integration.Extensibility.Shipping.Operations
    {
        public RatingOperations(string siteName, string siteServiceCode)
            : base(siteName, "GSO", siteServiceCode)
        { }

        /// <summary>
        /// Returns the Saturday variant of the service code where one exists. When isSaturday is
        /// true, PDS in any casing becomes SDS and EPS becomes ESS. Any other code, and every code
        /// when isSaturday is false, is returned exactly as stored. Example: stored "eps" with
        /// isSaturday true gives "ESS"; with isSaturday false it gives "eps".
        /// </summary>
        public string GetShippingServiceCodeForShipping(bool isSaturday)
        {
            if (isSaturday)
            {
                if ((mServiceCode.Equals("PDS", StringComparison.InvariantCultureIgnoreCase)))
                    return "SDS";
                else if ((mServiceCode.Equals("EPS", StringComparison.InvariantCultureIgnoreCase)))
                    return "ESS";
            }
            return mServiceCode;
        }

        /// <summary>
        /// Builds a one-item list holding a Fuel Surcharge adjustment made by CreateAdjustment; a
        /// subclass can override it to add or replace services.
        /// </summary>
        public virtual List<SpecialService> GetSpecialServices(Shipment shipment, Package package)
        {
            return new List<SpecialService>()
            {
                CreateAdjustment("Fuel Surcharge")
            };
        }
    }

    #endregion

    #region BL.Void

    /// <summary>
    /// VoidShipmentCore always throws an instruction exception with code 900, so a whole-shipment
    /// void never succeeds through this class.
    /// </summary>
    class VoidOperations : Integration.Extensibility.Tracking.VoidOperations
    {
        public VoidOperations()
        { }

        public override void VoidShipmentCore(Shipment shipment)
        {
            throw new WeltaZoInstructionException("Shipment level void is not supported for GSO.", 900);
        }
    }

    #endregion

    #region GsoTracking

    /// <summary>
    /// Cancels one package with GSO, then lets the base class finish its own cancel handling.
    /// </summary>
    class GsoTracking : Integration.Extensibility.Tracking.CancelOperations
    {
        public override void CancelTracking(Shipment shipment, int packageNumber)
        {
            // The account lookup runs before the try block. If it throws, the exception reaches
            // the caller unwrapped and the finally block does not run.
            Account account = ServiceLocator.AccountProvider.GetSiteAccounts(shipment.SiteName).GetAccountInfo(shipment.ShipmentInfo.ShipResult.ShippingService.CarrierAbbreviation, shipment.ShipmentInfo.SiteAccount.SiteAccountName, shipment.ShipmentInfo.SiteAccount.SiteAccountNumber);
            Package package = shipment.GetPackage(packageNumber);
            string trackingNumber = string.Empty;
            try
            {
                // If there is no package at that number, or it has no ship result, no GSO call is
                // made, but the finally block still runs the base cancel.
                if (package != null && package.ShipResult != null)
                {
                    trackingNumber = package.ShipResult.TrackingNumber;
                    GsoApiClient.Create(account).CancelShipment(trackingNumber);
                }
            }
            catch (GsoApiException ex)
            {
                // API and framework errors are both rewrapped as an instruction exception with
                // code 900, and the original is kept as the inner exception.
                throw new WeltaZoInstructionException("Cancel request was not completed.", 900, ex);
            }
            catch (WeltaZoException ex)
            {
                throw new WeltaZoInstructionException("Cancel request was not completed.", 900, ex);
            }
            finally
            {
                // Runs on success and on failure, so the base cancel step happens even when GSO
                // rejected the cancel. If this call throws, its exception replaces any exception
                // already thrown above.
                base.CancelTracking(shipment, packageNumber);
            }
        }
    }
    #endregion

    #region Constants
    /// <summary>
    /// Static configuration and logging helpers for GSO message traffic.
    /// </summary>
    class Constants
    {
        public static bool LogGsoMessages
        {
            // A missing setting reads as false. A value other than true or false, in any casing,
            // makes Convert.ToBoolean throw FormatException, and that exception then surfaces from
            // every Log call.
            get { return Convert.ToBoolean(System.Configuration.ConfigurationManager.AppSettings["LogGsoMessages"]); }
        }

        public static DirectoryInfo LogDirectory
        {
            get
            {
                // Every read builds the Log folder path under the application base directory and
                // creates the folder first if it does not exist.
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return new DirectoryInfo(path);
            }
        }

        public static FileInfo LogFile
        {
            // Points to GsoLog.txt inside that folder; reading this property also triggers the
            // folder creation above.
            get { return new FileInfo(Path.Combine(LogDirectory.FullName, "GsoLog.txt")); }
        }

        /// <summary>
        /// Lets only one thread in this process write at a time, so entries do not interleave.
        /// FileShare.ReadWrite still allows other handles to open the file while it is being
        /// written.
        /// </summary>
        private static object _LogLock = new object();

        public static void Log(string message)
        {
            if (LogGsoMessages)
            {
                lock (_LogLock)
                {
                    // The message follows the MM/dd/yyyy HH:mm:ss timestamp on the same line with
                    // no separator. The extra AppendLine plus WriteLine leave blank lines between
                    // entries.
                    StringBuilder lines = new StringBuilder(DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss"));
                    lines.AppendLine(message);
                    lines.AppendLine();
                    // Append mode creates the file if it is missing and writes at its end. The
                    // file is opened and closed again for each entry.
                    using (var fs = new FileStream(Constants.LogFile.FullName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                    using (var sw = new StreamWriter(fs))
                    {
                        sw.WriteLine(lines.ToString());
                    }
                }
            }
        }
    }

    #endregion
}
