using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources.BusinessLogicLayers;
using at;
using Shipment = WeltaZo.Core.Shipment;

namespace WeltaZo.Services
{
    /// <summary>
    /// The shipping operations over the core shipment (WeltaZo.Core.Shipment): each call loads the
    /// shipment the request names, runs the operation and answers with a success response; a
    /// failure gives the same response type holding the fault.
    /// </summary>
    public class ShippingService : IShippingService
    {
        public ShippingResponse AddPackage(PackageRequest request)
        {
            return Answer(() =>
            {
                ShipmentService.GetShipment(request.Package.PackageIdentifier).AddPackage(request.Package, request.PackageShippingAttributes);
                return ShippingResponseBuilder.GetSuccess();
            });
        }

        /// <summary>
        /// With ReplaceExistingShipment an existing shipment of the same identifier is deleted first.
        /// </summary>
        public ShippingResponse CreateShipment(CreateShipmentRequest request)
        {
            return Answer(() =>
            {
                if (request.CreateShipmentBehavior != null && request.CreateShipmentBehavior.ReplaceExistingShipment)
                {
                    Shipment.Delete(request.Shipment.ShipmentIdentifier);
                }

                Shipment.Create(request.Shipment, request.CreateShipmentBehavior);
                return ShippingResponseBuilder.GetSuccess();
            });
        }

        public ShippingResponse SetShippingService(SetShippingServiceRequest request)
        {
            return Answer(() =>
            {
                ShipmentService.GetShipment(request.ShipmentIdentifier).SetShippingService(request.RequestedService, request.AccountIdentifier);
                return ShippingResponseBuilder.GetSuccess();
            });
        }

        /// <summary>
        /// Rate-shops a shipment that is not stored yet in the rate-shop group its requested service
        /// names, then creates it with the cheapest service and ships it, returning its labels.
        /// </summary>
        public RateShopShipmentResponse RateShopShipment(RateShopShipmentRequest request)
        {
            return Answer(() =>
            {
                Shipment.RateShopShipment(request.Shipment, request.Shipment.RequestedService.Item as string, request.RateShopShipmentOptions);

                var shipment = Shipment.Create(request.Shipment, new CreateShipmentBehavior { AllowDuplicateOrder = true });
                var labels = shipment.Ship(new ShipShipmentBehavior
                {
                    ShipDateTime = new ShipShipmentBehaviorShipDateTime { Date = request.RateShopShipmentOptions.ShipDateTime.Date },
                    IncludeLabels = true,
                    LabelsAsPdf = request.RateShopShipmentOptions.LabelsAsPdf == true
                });

                return new RateShopShipmentResponse
                {
                    ShippingResponse = ShippingResponseBuilder.GetSuccess(),
                    ShippingService = shipment.ShipmentInfo.RequestedService.Item as SiteService,
                    CarrierLabel = labels.ToArray()
                };
            });
        }

        public ShippingResponse AddSwog(SwogRequest request)
        {
            return Answer(() =>
            {
                ShipmentService.GetShipment(request.PackageIdentifier).AddSwog(request.PackageIdentifier, request.SwogOrder);
                return ShippingResponseBuilder.GetSuccess();
            });
        }

        public ShippingResponse DeletePackage(DeletePackageRequest request)
        {
            return Answer(() =>
            {
                ShipmentService.GetShipment(request.PackageIdentifier).DeletePackage(request.PackageIdentifier);
                return ShippingResponseBuilder.GetSuccess();
            });
        }

        public ShippingResponse DeleteShipment(DeleteShipmentRequest request)
        {
            return Answer(() =>
            {
                Shipment.Delete(request.ShipmentIdentifier);
                return ShippingResponseBuilder.GetSuccess();
            });
        }

        public ShippingResponse RemoveSwog(SwogRequest request)
        {
            return Answer(() =>
            {
                ShipmentService.GetShipment(request.PackageIdentifier).RemoveSwog(request.PackageIdentifier, request.SwogOrder);
                return ShippingResponseBuilder.GetSuccess();
            });
        }

        /// <summary>
        /// Creates the shipment of the request in one call, replacing one of the same identifier, and
        /// ships it with the request's behavior.
        /// </summary>
        public ShipResponse Ship(ShipRequest request)
        {
            return Answer(() =>
            {
                Shipment.Delete(request.Shipment.ShipmentIdentifier);
                var shipment = Shipment.Create(request.Shipment, new CreateShipmentBehavior { AllowDuplicateOrder = true });
                var labels = shipment.Ship(request.ShipBehavior);

                return new ShipResponse
                {
                    ShippingResponse = ShippingResponseBuilder.GetSuccess(),
                    Shipment = ShipmentService.GetShipment(request.Shipment.ShipmentIdentifier).ShipmentInfo,
                    CarrierLabel = labels.ToArray()
                };
            });
        }

        /// <summary>
        /// Runs the shipment and package rules on the shipment of the request without storing it.
        /// </summary>
        public InspectResponse Inspect(ShipRequest request)
        {
            return Answer(() =>
            {
                new WeltaZo.QualityGateway.ShipmentValidator(request.Shipment).W();
                return new InspectResponse { ShippingResponse = ShippingResponseBuilder.GetSuccess() };
            });
        }

        public ShipPackageResponse ShipPackage(ShipPackageRequest request)
        {
            return Answer(() =>
            {
                var shipment = ShipmentService.GetShipment(request.PackageIdentifier);
                shipment.ShipPackage(request.PackageIdentifier.PackageNumber, request.ShipDateTime, request.ShipPackageRequestBehaviour);

                return new ShipPackageResponse
                {
                    ShippingResponse = ShippingResponseBuilder.GetSuccess(),
                    Shipment = ShipmentService.GetShipment(request.PackageIdentifier).ShipmentInfo
                };
            });
        }

        public ShipShipmentResponse ShipShipment(ShipShipmentRequest request)
        {
            return Answer(() =>
            {
                var labels = ShipmentService.GetShipment(request.ShipmentIdentifier).Ship(request.ShipShipmentBehavior);

                return new ShipShipmentResponse
                {
                    ShippingResponse = ShippingResponseBuilder.GetSuccess(),
                    Shipment = ShipmentService.GetShipment(request.ShipmentIdentifier).ShipmentInfo,
                    CarrierLabel = labels.ToArray()
                };
            });
        }

        public ShippingResponse VoidPackage(VoidPackageRequest request)
        {
            return Answer(() =>
            {
                ShipmentService.GetShipment(request.PackageIdentifier).VoidPackage(request.PackageIdentifier.PackageNumber);
                return ShippingResponseBuilder.GetSuccess();
            });
        }

        public ShippingResponse VoidShipment(VoidShipmentRequest request)
        {
            return Answer(() =>
            {
                ShipmentService.GetShipment(request.ShipmentIdentifier).Void();
                return ShippingResponseBuilder.GetSuccess();
            });
        }

        public ShippingResponse HoldShipment(HoldShipmentRequest request)
        {
            return Answer(() =>
            {
                ShipmentService.GetShipment(request.ShipmentIdentifier).Hold();
                return ShippingResponseBuilder.GetSuccess();
            });
        }

        public ShippingResponse ReleaseShipment(ReleaseShipmentRequest request)
        {
            return Answer(() =>
            {
                ShipmentService.GetShipment(request.ShipmentIdentifier).Release();
                return ShippingResponseBuilder.GetSuccess();
            });
        }

        public GetShipmentResponse GetShipment(GetShipmentRequest request)
        {
            return Answer(() =>
            {
                return new GetShipmentResponse
                {
                    ShippingResponse = ShippingResponseBuilder.GetSuccess(),
                    Shipment = ShipmentService.GetShipment(request.ShipmentIdentifier).ShipmentInfo
                };
            });
        }

        /// <summary>
        /// StartPage is the page (from 1) of MaxRows summaries; the data access takes its first row.
        /// </summary>
        public ListShipmentSummariesResponse ListShipmentSummariesByCloseNumber(ListShipmentSummariesByCloseRequest request)
        {
            return Answer(() =>
            {
                return new ListShipmentSummariesResponse
                {
                    ShippingResponse = ShippingResponseBuilder.GetSuccess(),
                    ShipmentSummaryResult = ShipmentService.GetShipments(request.SiteName, request.CloseNumber, FirstRow(request.StartPage, request.MaxRows), request.MaxRows, request.CarrierAbbreviation)
                };
            });
        }

        public ListShipmentSummariesResponse ListShipmentSummariesByDate(ListShipmentSummariesByDateRequest request)
        {
            return Answer(() =>
            {
                return new ListShipmentSummariesResponse
                {
                    ShippingResponse = ShippingResponseBuilder.GetSuccess(),
                    ShipmentSummaryResult = ShipmentService.GetCloseShipment(request.SiteName, request.ShippingDay.Year, request.ShippingDay.DayOfYear, FirstRow(request.StartPage, request.MaxRows), request.MaxRows, request.CarrierAbbreviation)
                };
            });
        }

        /// <summary>
        /// The shipments of the site with a package in the close.
        /// </summary>
        public ListShipmentsResponse ListShipments(ListShipmentsRequest request)
        {
            return Answer(() =>
            {
                return new ListShipmentsResponse
                {
                    ShippingResponse = ShippingResponseBuilder.GetSuccess(),
                    Shipments = ShipmentService.GetOpenShipments(request.SiteName, request.CloseNumber).ToArray()
                };
            });
        }

        /// <summary>
        /// The labels of every package that went to the carrier (shipped, held or closed).
        /// </summary>
        public GetShipmentLabelsResponse GetShipmentLabels(GetShipmentLabelsRequest request)
        {
            return Answer(() =>
            {
                var shipment = ShipmentService.GetShipment(request.ShipmentIdentifier);
                var labels = new List<PackageLabel>();
                foreach (var package in shipment.ShipmentInfo.Packages ?? new Package[0])
                {
                    if (package.Status == PackageStatus.Shipped || package.Status == PackageStatus.Held || package.Status == PackageStatus.Closed)
                    {
                        labels.Add(shipment.GetPackageLabel(shipment, package.PackageIdentifier, request.LabelType));
                    }
                }

                return new GetShipmentLabelsResponse
                {
                    ShippingResponse = ShippingResponseBuilder.GetSuccess(),
                    PackageLabel = labels.ToArray(),
                    ShippingService = ShippedService(shipment)
                };
            });
        }

        public GetPackageLabelResponse GetPackageLabel(GetPackageLabelRequest request)
        {
            return Answer(() =>
            {
                var shipment = ShipmentService.GetShipment(request.PackageIdentifier);

                return new GetPackageLabelResponse
                {
                    ShippingResponse = ShippingResponseBuilder.GetSuccess(),
                    PackageLabel = shipment.GetPackageLabel(shipment, request.PackageIdentifier, request.LabelType),
                    ShippingService = ShippedService(shipment)
                };
            });
        }

        public ShippingResponse AddPackageCommodity(PackageCommodityRequest request)
        {
            return Answer(() =>
            {
                ShipmentService.GetShipment(request.PackageIdentifier).AddPackageCommodity(request.PackageIdentifier, request.PackageCommodity);
                return ShippingResponseBuilder.GetSuccess();
            });
        }

        public ShippingResponse SetShipmentExport(ShipmentExportRequest request)
        {
            return Answer(() =>
            {
                ShipmentService.GetShipment(request.ShipmentIdentifier).SetShipmentExport(request.ShipmentExport);
                return ShippingResponseBuilder.GetSuccess();
            });
        }

        public ShippingResponse RemovePackageCommodity(PackageCommodityRequest request)
        {
            return Answer(() =>
            {
                ShipmentService.GetShipment(request.PackageIdentifier).RemovePackageCommodity(request.PackageIdentifier, request.PackageCommodity);
                return ShippingResponseBuilder.GetSuccess();
            });
        }

        public ShippingResponse RemoveShipmentExport(RemoveShipmentExportRequest request)
        {
            return Answer(() =>
            {
                ShipmentService.GetShipment(request.ShipmentIdentifier).RemoveShipmentExport();
                return ShippingResponseBuilder.GetSuccess();
            });
        }

        public ShippingResponse AddPackageHazmat(PackageHazmatRequest request)
        {
            return Answer(() =>
            {
                ShipmentService.GetShipment(request.PackageIdentifier).AddPackageHazmat(request.PackageIdentifier, request.PackageHazmat);
                return ShippingResponseBuilder.GetSuccess();
            });
        }

        public ShippingResponse AddReferenceAddress(ReferenceAddressRequest request)
        {
            return Answer(() =>
            {
                ShipmentService.GetShipment(request.ShipmentIdentifier).AddReferenceAddress(request.Address);
                return ShippingResponseBuilder.GetSuccess();
            });
        }

        public ShippingResponse AddShipmentSpecialService(ShipmentSpecialServiceRequest request)
        {
            return Answer(() =>
            {
                ShipmentService.GetShipment(request.ShipmentIdentifier).AddShipmentSpecialService(request.SpecialService);
                return ShippingResponseBuilder.GetSuccess();
            });
        }

        public ShippingResponse AddPackageSpecialService(PackageSpecialServiceRequest request)
        {
            return Answer(() =>
            {
                ShipmentService.GetShipment(request.PackageIdentifier).AddPackageSpecialService(request.PackageIdentifier, request.SpecialService);
                return ShippingResponseBuilder.GetSuccess();
            });
        }

        public ShippingResponse RemovePackageHazmat(PackageHazmatRequest request)
        {
            return Answer(() =>
            {
                ShipmentService.GetShipment(request.PackageIdentifier).RemovePackageHazmat(request.PackageIdentifier, request.PackageHazmat);
                return ShippingResponseBuilder.GetSuccess();
            });
        }

        public ShippingResponse RemoveReferenceAddress(ReferenceAddressRequest request)
        {
            return Answer(() =>
            {
                ShipmentService.GetShipment(request.ShipmentIdentifier).RemoveReferenceAddress(request.Address);
                return ShippingResponseBuilder.GetSuccess();
            });
        }

        public ShippingResponse RemoveShipmentSpecialService(ShipmentSpecialServiceRequest request)
        {
            return Answer(() =>
            {
                ShipmentService.GetShipment(request.ShipmentIdentifier).RemoveShipmentSpecialService(request.SpecialService);
                return ShippingResponseBuilder.GetSuccess();
            });
        }

        public ShippingResponse RemovePackageSpecialService(PackageSpecialServiceRequest request)
        {
            return Answer(() =>
            {
                ShipmentService.GetShipment(request.PackageIdentifier).RemovePackageSpecialService(request.PackageIdentifier, request.SpecialService);
                return ShippingResponseBuilder.GetSuccess();
            });
        }

        public GetSpecialServiceResponse GetSpecialService(GetSpecialServiceRequest request)
        {
            return Answer(() =>
            {
                return new GetSpecialServiceResponse
                {
                    ShippingResponse = ShippingResponseBuilder.GetSuccess(),
                    SpecialService = SpecialServiceGateway.GetSpecialService(Fz.CarrierServiceInfo.GetCarrierService(request.SiteName, request.SiteServiceCode), request.SiteName, request.SiteServiceCode, request.SpecialServiceName)
                };
            });
        }

        public ListSpecialServicesResponse ListSpecialServices(ListSpecialServicesRequest request)
        {
            return Answer(() =>
            {
                return new ListSpecialServicesResponse
                {
                    ShippingResponse = ShippingResponseBuilder.GetSuccess(),
                    SpecialServices = SpecialServiceGateway.GetSpecialServices(request.SpecialServiceFilter, request.ListRequiredOnly, request.IncludeInactiveSpecialServices, request.SpecialServiceType).ToArray()
                };
            });
        }

        /// <summary>
        /// A regional carrier property (pelreto_SelectRegionalCarrierProperty) as T; a missing one
        /// gives default(T), and a flag reads "true", "1", "yes" or "y" as true.
        /// </summary>
        public T GetRegionalCarrierProperty<T>(string carrierAbbreviation, string propertyName)
        {
            var value = new CarrierData.RegionalCarrierProperties(carrierAbbreviation).GetProperty(propertyName);
            if (typeof(T) == typeof(bool))
            {
                return (T)(object)App.Shipping.Support.ShipmentHelpers.fz(value);
            }

            return string.IsNullOrEmpty(value) ? default(T) : (T)Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// The answer of the operation, or on a failure the same response type holding the fault.
        /// </summary>
        private static T Answer<T>(Func<T> operation)
        {
            try
            {
                return operation();
            }
            catch (Exception ex)
            {
                return ShippingResponseBuilder.CreateFaultResponse<T>(ex);
            }
        }

        private static int FirstRow(int page, int rows)
        {
            return (Math.Max(page, 1) - 1) * rows + 1;
        }

        /// <summary>
        /// The service the shipment shipped with, else the one it asks for.
        /// </summary>
        private static SiteService ShippedService(Shipment shipment)
        {
            if (shipment.ShipmentInfo.ShipResult != null && shipment.ShipmentInfo.ShipResult.ShippingService != null)
            {
                return shipment.ShipmentInfo.ShipResult.ShippingService;
            }

            return shipment.ShipmentInfo.RequestedService == null ? null : shipment.ShipmentInfo.RequestedService.Item as SiteService;
        }
    }
}
