/*
 * Wraps a ShippingService built in the constructor and forwards every IShippingService call to it,
 * changing results only for calls that return labels. When a caller wants PDF or PNG labels,
 * RateShopShipment, Ship, GetShipmentLabels and GetPackageLabel get carrier-format labels from the
 * inner service. For some carriers they clean the ZPL and estimate the label size with
 * PrepareLabelContent, then convert the labels in place through ConvertLabel, ToPdf and ToPng.
 * Conversion failures are logged and appended to the response's ShippingResponse as error 850
 * messages rather than thrown. GetPackageLabel can also turn a stored PDF back into ZPL, and
 * disposing the facade disposes the inner service.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources.Logging;

namespace WeltaZo.Services
{
    public class ShippingServiceFacade : IShippingService, IDisposable
    {
        /// <summary>
        /// Fallback cap on how many labels GetShipmentLabels will convert in one call;
        /// MaxPackagesForLabelConvert returns it when the MaxPackagesForLabelConvert app setting is
        /// missing, empty or not an integer.
        /// </summary>
        const int MAX_SHPMT_LBL_CONVERT_COUNT = 9;
        /// <summary>
        /// Inner service that every forwarded call reaches; it is created once in the constructor,
        /// shared by all calls on this instance, and disposed with the facade through
        /// Dispose(bool).
        /// </summary>
        readonly IShippingService actualService;

        public ShippingServiceFacade()
        {
            // Each facade builds and owns its own inner instance, and the readonly field means
            // nothing can replace it later.
            actualService = new ShippingService();
        }

        /// <summary>
        /// Passes the request straight through; this and the other one-line members add no checks,
        /// conversion or message handling of their own, so their behavior is exactly the inner
        /// service's.
        /// </summary>
        public ShippingResponse AddPackage(PackageRequest request)
        {
            return actualService.AddPackage(request);
        }

        public ShippingResponse CreateShipment(CreateShipmentRequest request)
        {
            return actualService.CreateShipment(request);
        }

        public ShippingResponse SetShippingService(SetShippingServiceRequest request)
        {
            return actualService.SetShippingService(request);
        }

        public RateShopShipmentResponse RateShopShipment(RateShopShipmentRequest request)
        {
            // The inner service runs first, and every later step only edits this same response
            // object, so the caller always gets the inner response, possibly with converted labels
            // and extra messages.
            RateShopShipmentResponse response = actualService.RateShopShipment(request);
            // Failed responses, or ones with no ShippingResponse, are returned untouched;
            // conversion is tried only after the inner call reports Result == true.
            if (response.ShippingResponse != null && response.ShippingResponse.Result == true)
            {
                // Only return-mode rate shopping with LabelsAsPdf set converts labels, and the
                // target here is always PDF, never PNG; other modes keep the carrier's native
                // format.
                if (request.RateShopShipmentOptions.Mode == RateShopShipmentMode.Return
                    && request.RateShopShipmentOptions.LabelsAsPdf == true)
                {
                    // Carriers rejected by CarrierSupportsConversion, which returns false only for
                    // STP unless a subclass overrides it, get their labels back unconverted. A
                    // null ShippingService skips this check, so conversion still runs, just
                    // without the carrier-specific cleanup below.
                    if (response.ShippingService != null && !CarrierSupportsConversion(response.ShippingService.CarrierAbbreviation))
                    {
                        return response;
                    }

                    if (response.CarrierLabel != null && response.CarrierLabel.Length > 0)
                    {
                        foreach (CarrierLabel carrierLabel in response.CarrierLabel)
                        {
                            // Starts empty. Unless PrepareLabelContent replaces it, ToPdf's switch
                            // falls to its default and the label is rendered as 4x6. The
                            // CarrierLabel overload may also set it to null, which ToPdf also maps
                            // to 4x6.
                            string estimatedLabelSize = "";
                            // Labels of any other type are left alone; ConvertLabel would ignore
                            // them anyway, since it converts only Carrier labels with Z64 or
                            // ZPL_Z64 encoding.
                            if (carrierLabel.LabelType == LabelType.Carrier)
                            {
                                if (response.ShippingService != null)
                                {
                                    //add to remove zpl content that could break convertor
                                    if (response.ShippingService.CarrierAbbreviation == "FDX" ||
                                        response.ShippingService.CarrierAbbreviation == "FXF")
                                    {
                                        // For FDX and FXF this strips the first ^LH, the first
                                        // ^POI, and the CR, LF and NUL bytes from the ZPL. When
                                        // the EstimateLabelSize setting is true, it also picks
                                        // 4x6, 4x8 or 4x12 from the largest field Y position.
                                        PrepareLabelContent(carrierLabel, out estimatedLabelSize);
                                    }
                                }

                                try
                                {
                                    // Rewrites carrierLabel in place, so its Label bytes become
                                    // PDF and its LabelType and Encoding switch to PDF. Labels
                                    // whose encoding is not Z64 or ZPL_Z64 pass through unchanged,
                                    // with no error.
                                    ConvertLabel(LabelType.PDF, carrierLabel, estimatedLabelSize);
                                }
                                catch (Exception convertEx)
                                {
                                    // Conversion errors are not rethrown. The exception is wrapped
                                    // with number 850, logged and added as an Error message, while
                                    // ShippingResponse.Result keeps its true value.
                                    WeltaZoInstructionException inspectionEx = new WeltaZoInstructionException("Unable to convert label format",
                                                                                   850, convertEx);
                                    new SimpleLogging().Log(inspectionEx);
                                    this.AddAsMessage(response.ShippingResponse, inspectionEx);
                                    // The first failure stops the loop, so labels before it stay
                                    // converted and labels after it stay in carrier format; a
                                    // caller with several labels can receive a mix of PDF and ZPL.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return response;
        }

        public ShippingResponse AddSwog(SwogRequest request)
        {
            return actualService.AddSwog(request);
        }

        public ShippingResponse DeletePackage(DeletePackageRequest request)
        {
            return actualService.DeletePackage(request);
        }

        public ShippingResponse DeleteShipment(DeleteShipmentRequest request)
        {
            return actualService.DeleteShipment(request);
        }

        public ShippingResponse RemoveSwog(SwogRequest request)
        {
            return actualService.RemoveSwog(request);
        }

        public ShipResponse Ship(ShipRequest request)
        {
            // Same pattern as RateShopShipment: ship first, then convert the returned labels in
            // place, but only on success.
            ShipResponse response = actualService.Ship(request);

            if (response.ShippingResponse != null && response.ShippingResponse.Result == true)
            {
                // Conversion needs a ShipBehavior with both IncludeLabels and LabelsAsPdf true,
                // and a null ShipBehavior means no conversion. PDF is the only target here.
                if (request.ShipBehavior != null && request.ShipBehavior.IncludeLabels && request.ShipBehavior.LabelsAsPdf)
                {
                    // Here a missing carrier service means no conversion at all, because the
                    // carrier abbreviation is read both by CarrierSupportsConversion and by the
                    // cleanup check below.
                    if (response.Shipment == null || response.Shipment.ShipResult == null || response.Shipment.ShipResult.ShippingService == null)
                    {
                        return response;
                    }

                    if (!CarrierSupportsConversion(response.Shipment.ShipResult.ShippingService.CarrierAbbreviation))
                    {
                        return response;
                    }

                    if (response.CarrierLabel != null && response.CarrierLabel.Length > 0)
                    {
                        foreach (CarrierLabel carrierLabel in response.CarrierLabel)
                        {
                            string estimatedLabelSize = "";
                            if (carrierLabel.LabelType == LabelType.Carrier)
                            {
                                //add to remove zpl content that could break convertor
                                if (response.Shipment.ShipResult.ShippingService.CarrierAbbreviation == "FDX" ||
                                    response.Shipment.ShipResult.ShippingService.CarrierAbbreviation == "FXF")
                                {
                                    // Only FDX and FXF get cleanup and size estimation; other
                                    // carriers have their raw ZPL converted at the default 4x6
                                    // size.
                                    PrepareLabelContent(carrierLabel, out estimatedLabelSize);
                                }


                                try
                                {
                                    ConvertLabel(LabelType.PDF, carrierLabel, estimatedLabelSize);
                                }
                                catch (Exception convertEx)
                                {
                                    WeltaZoInstructionException inspectionEx = new WeltaZoInstructionException("Unable to convert label format",
                                                                                   850, convertEx);
                                    new SimpleLogging().Log(inspectionEx);
                                    this.AddAsMessage(response.ShippingResponse, inspectionEx);
                                    // Same stop-on-first-failure rule as RateShopShipment: labels
                                    // converted so far are kept and the 850 error is appended.
                                    break;
                                }

                            }
                        }
                    }
                }
            }

            return response;
        }

        public InspectResponse Inspect(ShipRequest request)
        {
            return actualService.Inspect(request);
        }

        public ShipPackageResponse ShipPackage(ShipPackageRequest request)
        {
            return actualService.ShipPackage(request);
        }

        public ShipShipmentResponse ShipShipment(ShipShipmentRequest request)
        {
            return actualService.ShipShipment(request);
        }

        public ShippingResponse VoidPackage(VoidPackageRequest request)
        {
            return actualService.VoidPackage(request);
        }

        public ShippingResponse VoidShipment(VoidShipmentRequest request)
        {
            return actualService.VoidShipment(request);
        }

        public ShippingResponse HoldShipment(HoldShipmentRequest request)
        {
            return actualService.HoldShipment(request);
        }

        public ShippingResponse ReleaseShipment(ReleaseShipmentRequest request)
        {
            return actualService.ReleaseShipment(request);
        }

        public GetShipmentResponse GetShipment(GetShipmentRequest request)
        {
            return actualService.GetShipment(request);
        }

        public ListShipmentSummariesResponse ListShipmentSummariesByCloseNumber(ListShipmentSummariesByCloseRequest request)
        {
            return actualService.ListShipmentSummariesByCloseNumber(request);
        }

        public ListShipmentSummariesResponse ListShipmentSummariesByDate(ListShipmentSummariesByDateRequest request)
        {
            return actualService.ListShipmentSummariesByDate(request);
        }

        public ListShipmentsResponse ListShipments(ListShipmentsRequest request)
        {
            return actualService.ListShipments(request);
        }

        public GetShipmentLabelsResponse GetShipmentLabels(GetShipmentLabelsRequest request)
        {
            // PDF and PNG requests take the conversion path; a null request or any other label
            // type goes straight to the inner service at the end.
            if (request != null && (request.LabelType == LabelType.PDF || request.LabelType == LabelType.PNG))
            {
                // pre-fetch as label type carrier
                GetShipmentLabelsRequest request0 = new GetShipmentLabelsRequest()
                {
                    LabelType = LabelType.Carrier,
                    ShipmentIdentifier = request.ShipmentIdentifier
                };
                // The inner service is always asked for Carrier labels here, whatever was
                // requested, so that conversion can happen locally. Only ShipmentIdentifier is
                // copied from the caller's request.
                GetShipmentLabelsResponse response = actualService.GetShipmentLabels(request0);

                // If the fetch failed or returned no labels, this Carrier-type response is
                // returned as fetched, so a caller who asked for PDF or PNG gets no converted
                // labels.
                if (response != null && response.ShippingResponse != null && response.ShippingResponse.Result == true && response.PackageLabel != null && response.PackageLabel.Length > 0)
                {
                    // STP shipments come back in carrier format even though PDF or PNG was
                    // requested, and no message is added to say so.
                    if (response.ShippingService != null && !CarrierSupportsConversion(response.ShippingService.CarrierAbbreviation))
                    {
                        return response;
                    }

                    // Conversion and the count limit apply only when at least one label is of
                    // Carrier type; otherwise the labels are returned as fetched.
                    if (response.PackageLabel.Any<PackageLabel>(x => x.LabelType == LabelType.Carrier))
                    {
                        // The limit counts every returned label, not just Carrier ones. With the
                        // default of 9, ten labels fail with message 801 and none is converted; a
                        // setting of 0 rejects any shipment that has a label.
                        if (response.PackageLabel.Length > this.MaxPackagesForLabelConvert)
                        {
                            AddMessage(response.ShippingResponse, new Message() { Type = MessageType.Error, Number = 801, Description = "Shipment contains too many packages for label converstion." });
                            return response;
                        }

                        foreach (PackageLabel pkgLbl in response.PackageLabel)
                        {
                            // Skips labels that are already PDF or PNG or already of the requested
                            // type. ConvertLabel then converts only Carrier labels with Z64 or
                            // ZPL_Z64 encoding, so other labels that reach it stay unchanged.
                            if (pkgLbl.LabelType != LabelType.PDF && pkgLbl.LabelType != LabelType.PNG && pkgLbl.LabelType != request.LabelType)
                            {
                                // An empty size falls to the default branch of ToPdf and ToPng, so
                                // labels from carriers without cleanup render as 4x6.
                                string estimatedLabelSize = "";
                                if (response.ShippingService != null)
                                {
                                    //add to remove zpl content that could break convertor
                                    if (response.ShippingService.CarrierAbbreviation == "FDX" ||
                                        response.ShippingService.CarrierAbbreviation == "FXF" ||
                                        response.ShippingService.CarrierAbbreviation == "STP")
                                    {
                                        // Cleans the ZPL in place before conversion and replaces
                                        // estimatedLabelSize with 4x6 or, when EstimateLabelSize
                                        // is on, with a size read from the ZPL.
                                        PrepareLabelContent(pkgLbl, out estimatedLabelSize);
                                    }
                                }

                                try
                                {
                                    // Converts to whichever of PDF or PNG the caller asked for,
                                    // using the size chosen above.
                                    ConvertLabel(request.LabelType, pkgLbl, estimatedLabelSize);
                                }
                                catch (Exception convertEx)
                                {
                                    WeltaZoInstructionException inspectionEx = new WeltaZoInstructionException("Unable to convert label format",
                                                                                   850, convertEx);
                                    new SimpleLogging().Log(inspectionEx);
                                    this.AddAsMessage(response.ShippingResponse, inspectionEx);
                                    // Stops at the first failing label; earlier labels keep their
                                    // converted form and the 850 error is appended to the
                                    // messages.
                                    break;
                                }
                            }
                        }

                    }
                }

                // The requested LabelType never reaches the inner service on this path; the labels
                // were fetched as Carrier and converted here where possible.
                return response;
            }


            // return as requested by typical call
            return actualService.GetShipmentLabels(request);
        }

        public GetPackageLabelResponse GetPackageLabel(GetPackageLabelRequest request)
        {
            // Same idea for a single package: PDF or PNG requests fetch the Carrier label and
            // convert it here, and every other request falls through to the plain call below.
            if (request != null && (request.LabelType == LabelType.PDF || request.LabelType == LabelType.PNG))
            {
                GetPackageLabelRequest request0 = new GetPackageLabelRequest()
                {
                    LabelType = LabelType.Carrier,
                    PackageIdentifier = request.PackageIdentifier
                };
                GetPackageLabelResponse response0 = actualService.GetPackageLabel(request0);

                // Conversion is attempted only for a successful fetch that holds a label whose
                // type differs from the requested one; otherwise response0 is returned as fetched.
                if (response0 != null && response0.ShippingResponse != null && response0.ShippingResponse.Result == true &&
                                        response0.PackageLabel != null           && response0.PackageLabel != null &&
                                        response0.PackageLabel.LabelType != request.LabelType)
                {
                    // A label already in PDF or PNG is returned even when it is the other of the
                    // two; for example, a PNG request whose stored label is PDF gets the PDF.
                    if (response0.PackageLabel.LabelType == LabelType.PDF || response0.PackageLabel.LabelType == LabelType.PNG)
                    {
                        //no conversion needed
                        return response0;
                    }

                    // STP labels are returned in carrier format, with no message added.
                    if (!CarrierSupportsConversion(response0.ShippingService.CarrierAbbreviation))
                    {
                        return response0;
                    }

                    // The outer catch records a WeltaZoInstructionException raised in the
                    // preparation steps before conversion as a message. The inner catch handles
                    // any exception from ConvertLabel itself.
                    try
                    {

                        string estimatedLabelSize = "";
                        if (response0.ShippingService != null)
                        {
                            //add to remove zpl content that could break convertor
                            if (response0.ShippingService.CarrierAbbreviation == "FDX" ||
                                response0.ShippingService.CarrierAbbreviation == "FXF" ||
                                response0.ShippingService.CarrierAbbreviation == "STP")
                            {
                                PrepareLabelContent(response0.PackageLabel, out estimatedLabelSize);
                            }
                        }

                        try
                        {
                            ConvertLabel(request.LabelType, response0.PackageLabel, estimatedLabelSize);
                        }
                        catch (Exception convertEx)
                        {
                            // Logged and recorded as error 850, as in the list methods; there is
                            // no loop to break here, so execution goes on to the return.
                            WeltaZoInstructionException inspectionEx = new WeltaZoInstructionException("Unable to convert label format",
                                                                           850, convertEx);

                            new SimpleLogging().Log(inspectionEx);
                            this.AddAsMessage(response0.ShippingResponse, inspectionEx);
                        }
                    }
                    catch (WeltaZoInstructionException diex)
                    {
                        this.AddAsMessage(response0.ShippingResponse, diex);
                    }
                }

                return response0;
            }

            // Requests for other label types, and a null request, go straight to the inner
            // service; the only post-processing is the POS case below.
            GetPackageLabelResponse response = actualService.GetPackageLabel(request);
            if (response != null)
            {
                if (request != null && response.ShippingService != null)
                {
                    // Reverse conversion: when a Carrier label was asked for but the stored label
                    // is PDF, a POS label can be turned back into ZPL.
                    if (request.LabelType == LabelType.Carrier && response.PackageLabel.LabelType == LabelType.PDF)
                    {
                        ShippingService service = new ShippingService();
                        // Reads a per-carrier boolean named AllowInternationalLabelConvertToZPL
                        // from a new ShippingService for whatever carrier the response names; the
                        // POS check is applied after the lookup.
                        bool flag = service.GetRegionalCarrierProperty<bool>(response.ShippingService.CarrierAbbreviation, "AllowInternationalLabelConvertToZPL");
                        if (response.ShippingService.CarrierAbbreviation == "POS"
                            && flag)
                        {
                            // Rasterizes the PDF into Z64-encoded ZPL using the fixed parameters
                            // shown and a 90-degree rotation. Nothing here catches its exceptions,
                            // so they reach the caller.
                            response.PackageLabel.Label = Services.Labels.DSPdfToZPLConverter.ConvertPDFToZ64(
                                response.PackageLabel.Label,
                                203,
                                1218,
                                812,
                                150,
                                Labels.PdfRotation.Rotate90);               
                            // Marks the label as Carrier with ZPL_Z64 encoding, so the caller sees
                            // the format it asked for.
                            response.PackageLabel.LabelType = LabelType.Carrier;
                            response.PackageLabel.Encoding = LabelEncoding.ZPL_Z64;
                        }
                    }
                }
            }
            return response;
        }

        public ShippingResponse AddPackageCommodity(PackageCommodityRequest request)
        {
            return actualService.AddPackageCommodity(request);
        }

        public ShippingResponse SetShipmentExport(ShipmentExportRequest request)
        {
            return actualService.SetShipmentExport(request);
        }

        public ShippingResponse RemovePackageCommodity(PackageCommodityRequest request)
        {
            return actualService.RemovePackageCommodity(request);
        }

        public ShippingResponse RemoveShipmentExport(RemoveShipmentExportRequest request)
        {
            return actualService.RemoveShipmentExport(request);
        }

        public ShippingResponse AddPackageHazmat(PackageHazmatRequest request)
        {
            return actualService.AddPackageHazmat(request);
        }

        public ShippingResponse AddReferenceAddress(ReferenceAddressRequest request)
        {
            return actualService.AddReferenceAddress(request);
        }

        public ShippingResponse AddShipmentSpecialService(ShipmentSpecialServiceRequest request)
        {
            return actualService.AddShipmentSpecialService(request);
        }

        public ShippingResponse AddPackageSpecialService(PackageSpecialServiceRequest request)
        {
            return actualService.AddPackageSpecialService(request);
        }

        public ShippingResponse RemovePackageHazmat(PackageHazmatRequest request)
        {
            return actualService.RemovePackageHazmat(request);
        }

        public ShippingResponse RemoveReferenceAddress(ReferenceAddressRequest request)
        {
            return actualService.RemoveReferenceAddress(request);
        }

        public ShippingResponse RemoveShipmentSpecialService(ShipmentSpecialServiceRequest request)
        {
            return actualService.RemoveShipmentSpecialService(request);
        }

        public ShippingResponse RemovePackageSpecialService(PackageSpecialServiceRequest request)
        {
            return actualService.RemovePackageSpecialService(request);
        }

        public GetSpecialServiceResponse GetSpecialService(GetSpecialServiceRequest request)
        {
            return actualService.GetSpecialService(request);
        }

        public ListSpecialServicesResponse ListSpecialServices(ListSpecialServicesRequest request)
        {
            return actualService.ListSpecialServices(request);
        }

        /// <summary>
        /// All four label-converting callers use this to opt out of local conversion. STP in any
        /// letter case returns false, while null, empty and every other abbreviation return true.
        /// It is virtual, so a subclass can change the list.
        /// </summary>
        protected virtual bool CarrierSupportsConversion(string carrierAbbreviation)
        {
            if (!string.IsNullOrEmpty(carrierAbbreviation) && carrierAbbreviation.Equals("STP", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Overload without a size; it converts at 4x6.
        /// </summary>
        protected virtual void ConvertLabel(LabelType requested, PackageLabel response)
        {
            this.ConvertLabel(requested, response, "4x6");
        }

        /// <summary>
        /// Converts a PackageLabel in place when it holds Carrier-type Z64 or ZPL_Z64 data and PDF
        /// or PNG is requested. Every other combination, and a null label or null Label bytes,
        /// returns with no change and no error.
        /// </summary>
        protected virtual void ConvertLabel(LabelType requested, PackageLabel response, string estimatedLabelSize)
        {
            if (response == null || response.Label == null)
            {
                return;
            }

            // Both branches require LabelType.Carrier, so a label that is already PDF, PNG or any
            // other type is never converted again.
            if ((response.LabelType == LabelType.Carrier && requested == LabelType.PDF) ||
                (response.LabelType == LabelType.Carrier && requested == LabelType.PNG))
            {
                if (response.Encoding == LabelEncoding.Z64 || response.Encoding == LabelEncoding.ZPL_Z64)
                {
                    switch (requested)
                    {
                        case LabelType.PDF:
                            // LabelType and Encoding change only after ToPdf returns, so if it
                            // throws, the label keeps its original bytes, type and encoding.
                            response.Label = ToPdf(response.Label, estimatedLabelSize);
                            response.LabelType = requested;
                            response.Encoding = LabelEncoding.PDF;
                            break;
                        case LabelType.PNG:
                            response.Label = ToPng(response.Label, estimatedLabelSize);
                            response.LabelType = requested;
                            response.Encoding = LabelEncoding.PNG;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// CarrierLabel counterpart of the PackageLabel overloads above, with the same rules; the
        /// shipment-level callers use it.
        /// </summary>
        protected virtual void ConvertLabel(LabelType requested, CarrierLabel response)
        {
            this.ConvertLabel(requested, response, "4x6");
        }

        /// <summary>
        /// Same in-place conversion as the PackageLabel overload: only Carrier labels in Z64 or
        /// ZPL_Z64 change, and a null label or null bytes return quietly.
        /// </summary>
        protected virtual void ConvertLabel(LabelType requested, CarrierLabel response, string labelSize)
        {
            if (response == null || response.Label == null)
            {
                return;
            }

            if ((response.LabelType == LabelType.Carrier && requested == LabelType.PDF) ||
                (response.LabelType == LabelType.Carrier && requested == LabelType.PNG))
            {
                if (response.Encoding == LabelEncoding.Z64 || response.Encoding == LabelEncoding.ZPL_Z64)
                {
                    switch (requested)
                    {
                        case LabelType.PDF:
                            response.Label = ToPdf(response.Label, labelSize);
                            response.LabelType = requested;
                            response.Encoding = LabelEncoding.PDF;
                            break;
                        case LabelType.PNG:
                            response.Label = ToPng(response.Label, labelSize);
                            response.LabelType = requested;
                            response.Encoding = LabelEncoding.PNG;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Chooses a 203 dpi converter by label size. 4x12 and 4x8 have their own methods, while
        /// 4x6, null, empty and any unrecognized string use the 4x6 one; the match is
        /// case-sensitive, so "4X8" renders as 4x6. The converter is disposed when the method
        /// returns.
        /// </summary>
        byte[] ToPdf(byte[] zpl, string size)
        {
            using (Labels.DSZplConverter converter = new Labels.DSZplConverter())
            {
                string s = size ?? "4x6";
                switch (s)
                {
                    case "4x12":
                        return converter.FourByTwelve203dpiConvertToPdf(zpl);
                    case "4x8":
                        return converter.FourByEight203dpiConvertToPdf(zpl);
                    default:
                    case "4x6":
                        return converter.FourBySix203dpiConvertToPdf(zpl);
                }
            }
        }

        /// <summary>
        /// PNG counterpart of ToPdf with the same size mapping and disposal.
        /// </summary>
        byte[] ToPng(byte[] zpl, string size)
        {
            using (Labels.DSZplConverter converter = new Labels.DSZplConverter())
            {
                string s = size ?? "4x6";
                switch (s)
                {
                    case "4x12":
                        return converter.FourByTwelve203dpiConvertToPng(zpl);
                    case "4x8":
                        return converter.FourByEight203dpiConvertToPng(zpl);
                    default:
                    case "4x6":
                        return converter.FourBySix203dpiConvertToPng(zpl);
                }
            }
        }

        /// <summary>
        /// Cleans a Carrier label's ZPL in place and reports the size to convert at. The size
        /// defaults to 4x6 and changes only when the label is of Carrier type, has bytes, and
        /// EstimateLabelSize is true.
        /// </summary>
        private void PrepareLabelContent(PackageLabel packageLabel, out string estimatedLabelSize)
        {
            estimatedLabelSize = "4x6";

            if (packageLabel != null && packageLabel.Label != null && packageLabel.LabelType == LabelType.Carrier)
            {
                //clean up zpl content
                packageLabel.Label = RemoveUndesirableZplContent(packageLabel.Label, true, true, true, true);

                if (EstimateLabelSize)
                {
                    //estimating true size is too difficult with all the possible variations/parameters that are passed in ZPL. 
                    //so we estimate the label size by reading the largest vertical (Y) position
                    estimatedLabelSize = ReadAndEstimateLabelSize(packageLabel.Label);
                }
            }
        }

        /// <summary>
        /// Same as the PackageLabel overload except that the default size is null rather than 4x6;
        /// ToPdf and ToPng treat null as 4x6, so the rendered size is the same.
        /// </summary>
        private void PrepareLabelContent(CarrierLabel carrierLabel, out string estimatedLabelSize)
        {
            estimatedLabelSize = null;

            if (carrierLabel != null && carrierLabel.Label != null && carrierLabel.LabelType == LabelType.Carrier)
            {
                //clean up zpl content
                carrierLabel.Label = RemoveUndesirableZplContent(carrierLabel.Label, true, true, true, true);

                if (EstimateLabelSize)
                {
                    //estimating true size is too difficult with all the possible variations/parameters that are passed in ZPL. 
                    //so we estimate the label size by reading the largest vertical (Y) position
                    estimatedLabelSize = ReadAndEstimateLabelSize(carrierLabel.Label);
                }
            }
        }

        /// <summary>
        /// Reads the EstimateLabelSize app setting on every access. Only text that bool.TryParse
        /// accepts, such as true or False, is honored; a missing, unparseable or unreadable setting
        /// gives false, so size estimation is off by default.
        /// </summary>
        private static bool EstimateLabelSize
        {
            get
            {
                try
                {
                    // Any exception raised while reading configuration is swallowed by the empty
                    // catch below and treated as false.
                    string defaultEstimateLabelSize = System.Configuration.ConfigurationManager.AppSettings["EstimateLabelSize"];
                    bool bVal;
                    if (defaultEstimateLabelSize != null && bool.TryParse(defaultEstimateLabelSize, out bVal))
                    {
                        return bVal;
                    }
                    return false;
                }
                catch { }

                //default value
                return false;
            }
        }


        /// <summary>
        /// Scans the ZPL once for commands starting with ^F or ^T and reads the second number after
        /// each as a Y position in dots, keeping the largest. For example, ^FO50,1450 gives Y 1450,
        /// which is at least 1200 but under 1600, so the result is 4x8, while ^FO50,1700 would give
        /// 4x12.
        /// </summary>
        private static string ReadAndEstimateLabelSize(byte[] zplBytes)
        {
            int maxMagnitude = 0;
            string estimatedSize;

            // The loop stops one byte early so zplBytes[i + 1] is always in range. An empty array
            // leaves the maximum at 0, which gives 4x6.
            for (int i = 0; i < zplBytes.Length - 1/* decrement to avoid index overage*/; i++)
            {
                /*
                 * ZPL specification says that ALL commands start with ^ (some have an alt value tilda - ~)
                */
                if (zplBytes[i] == '^')
                {
                    /*
                     * Field position commands such as ^FO{X},{Y} and ^FT{X},{Y} carry the horizontal (X)
                     * and vertical (Y) location in dots. Only the Y value is needed to estimate whether
                     * the label is 4x6, 4x8, or 4x12.
                    */
                    if (zplBytes[i + 1] == 'F' || zplBytes[i + 1] == 'T')
                    {
                        // Jumps over the ^, the command letter and one more byte (for ^FO, the O),
                        // leaving i at the first byte of the X value.
                        i = i + 3; //skip forward
                        //skip past X (horizontal) value (and the comma)
                        ReadNumber(zplBytes, ref i);
                        while (i < zplBytes.Length && zplBytes[i] != ',') { i++; } i++;
                        //read Y (vertical) value
                        int titularSignificance = ReadNumber(zplBytes, ref i);
                        // A command with no digits where Y should be reads as 0 and never raises
                        // the maximum.
                        maxMagnitude = Math.Max(maxMagnitude, titularSignificance);
                    }
                }
            }

            //Determine 4x6 vs 4x8 vs 4x12
            if (maxMagnitude >= 1600)
            {
                estimatedSize = "4x12";
            }
            else if (maxMagnitude >= 1200)
            {
                // Values from 1200 to 1599 land here; anything below 1200, including the case
                // where no positions were found, becomes 4x6.
                estimatedSize = "4x8";
            }
            else
            {
                estimatedSize = "4x6";
            }

            return estimatedSize;
        }

        /// <summary>
        /// Reads consecutive ASCII digits from index as a non-negative decimal and leaves index on
        /// the first non-digit or at the end. With no digits it returns 0 and leaves index
        /// unchanged; for example, the bytes 1450, starting at the 1 return 1450 and stop at the
        /// comma.
        /// </summary>
        private static int ReadNumber(byte[] zplBytes, ref int index)
        {
            //read digits
            int sum = 0;
            while (index < zplBytes.Length && Char.IsDigit((char)zplBytes[index]))
            {
                sum = (sum * 10) + (zplBytes[index] - 48/*ascii for zero*/);
                index++;
            }
            return sum;
        }

        /// <summary>
        /// Copies source into a new array, dropping the first ^LH with its digit and comma
        /// parameters, the first ^POI, every NUL byte, and CR and LF bytes when their flags are
        /// set. For example, ^LH10,20^FO50,60 followed by CRLF becomes ^FO50,60. Later ^LH or ^POI
        /// commands are kept, because each search stops after its first match.
        /// </summary>
        static byte[] RemoveUndesirableZplContent(byte[] source, bool removePrintOrientationCmd, bool removeLabelHomeCmd, bool removeCarriageReturn, bool removeLineFeed)
        {
            byte byteShURdoCartodeAcrescenteIndesenjada = (byte)'^';
            List<byte> clnBytes = new List<byte>(source.Length);

            // A command whose removal is turned off starts out complete. Once both are complete,
            // the ^ matching is skipped and only the byte filter runs.
            bool isCompleteLH = (removeLabelHomeCmd == false);
            bool isCompletePOI = (removePrintOrientationCmd == false);

            //checking them all in one loop instead of over and over loops, for efficiency.
            for (var i = 0; i < source.Length; i++)
            {
                /*
                 * ZPL parameters typically come a as pair (^AB or ^CD), so only perform this command 
                 * matching logic when a '^' (circumflex?) is found..
                 */
                if ((!isCompleteLH || !isCompletePOI) && source[i] == byteShURdoCartodeAcrescenteIndesenjada)
                {
                    // Needs two bytes after the ^ to compare against ^LH.
                    if (!isCompleteLH && removeLabelHomeCmd && (i + 2) < source.Length)
                    {
                        //if the parameters are the "LH (Label Home) value
                        string combined = "^" + Convert.ToChar(source[i + 1]) + Convert.ToChar(source[i + 2]);
                        if (combined == "^LH")
                        {
                            // Moves i past the ^, L and H. After the next increment and the loop,
                            // i sits on the first byte after the parameters, and that byte goes on
                            // to the POI check and the byte filter instead of being skipped.
                            i = i + 2; //i increments 1, more increments handled in inner while

                            //increment indexer until a non numeral chars or commas (per "^LH" definition)
                            i++;
                            while (i < source.Length && (Char.IsDigit(Convert.ToChar(source[i])) || Convert.ToChar(source[i]) == ','))
                            {
                                i++;
                            }

                            isCompleteLH = true; //Do not look for "^LH" params anymore

                            // If the parameters ran to the end of the data, nothing is left to
                            // copy, and the break avoids reading source[i] out of range below.
                            if (i >= source.Length)
                            {
                                break;
                            }
                        }
                    }

                    // Needs three bytes after the current position to compare against ^POI.
                    if (!isCompletePOI && removePrintOrientationCmd && (i + 3) < source.Length)
                    {
                        //if the parameters are the "POI (Print Orientation Inverted) value
                        string combined = "^" + Convert.ToChar(source[i + 1]) + Convert.ToChar(source[i + 2]) + Convert.ToChar(source[i + 3]);
                        
                        //"^POI" prints the label upside down (inverted), which is not wanted when converting the label.
                        if (combined == "^POI") 
                        {
                            isCompletePOI = true; /*Do not look for "^POI" params anymore*/
                            
                            //preceding only (not inner while) needed, 'i' gets incremented in outer loop
                            i = i + 3;
                            // The continue skips the byte filter, and together with the loop's own
                            // increment it drops all four bytes of ^POI; any parameter bytes after
                            // it are still copied.
                            continue;
                        }

                    }
                }


                //Always check for these characters to remove them from source bytes
                if (source[i] != 0x0
                    && (!removeCarriageReturn || (source[i] != (byte)0x0D)) // 'Return' - often paired with Line Feed (i.e. CRLF)
                    && (!removeLineFeed || (source[i] != (byte)0x0A)))      // 'Line Feed'
                {
                    // Every byte not removed above is kept, in its original order.
                    clnBytes.Add(source[i]);
                }
            }
            return clnBytes.ToArray();
        }

        /// <summary>
        /// Reads the MaxPackagesForLabelConvert app setting on each access. An empty, missing or
        /// non-integer value falls back to MAX_SHPMT_LBL_CONVERT_COUNT (9). Unlike
        /// EstimateLabelSize, it has no try/catch, so configuration exceptions reach
        /// GetShipmentLabels. It is virtual, so a subclass can supply its own cap.
        /// </summary>
        protected virtual int MaxPackagesForLabelConvert
        {
            get 
            {
                string defaultCount = System.Configuration.ConfigurationManager.AppSettings["MaxPackagesForLabelConvert"];
                int defaultVal;
                if (!string.IsNullOrEmpty(defaultCount) && int.TryParse(defaultCount, out defaultVal) == true)
                {
                    return defaultVal;
                }
                return MAX_SHPMT_LBL_CONVERT_COUNT;
            }
        }

        /// <summary>
        /// Appends msg by copying the existing messages into a list and replacing the Messages
        /// array. A null Messages counts as empty, a null response is ignored, and Result is never
        /// changed.
        /// </summary>
        private void AddMessage(ShippingResponse response, Message msg)
        {
            if (response != null)
            {
                List<Message> msgs = new List<Message>();
                if (response.Messages != null)
                {
                    msgs.AddRange(response.Messages);
                }
                msgs.Add(msg);
                response.Messages = msgs.ToArray();
            }
        }

        /// <summary>
        /// Uses the same append rule as AddMessage, turning the exception into an Error message
        /// with its Message text and Number, for example 850 from the conversion catches.
        /// </summary>
        private void AddAsMessage(ShippingResponse response, WeltaZoInstructionException dex)
        {
            if (response != null)
            {
                List<Message> msgs = new List<Message>();
                if (response.Messages != null)
                {
                    msgs.AddRange(response.Messages);
                }

                Message msg = new Message()
                {
                    Description = dex.Message,
                    Number = dex.Number,
                    Type = MessageType.Error
                };


                msgs.Add(msg);
                response.Messages = msgs.ToArray();
            }
        }

        /// <summary>
        /// Releases the inner service and tells the garbage collector that the finalizer no longer
        /// needs to run.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Set after the first Dispose call, so repeated calls do not dispose the inner service
        /// again.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Only an explicit Dispose (disposing true) touches actualService, and the empty using
        /// block disposes it when the block ends. The finalizer passes false and leaves
        /// actualService alone, because it may already have been finalized.
        /// </summary>
        public void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    using (actualService)
                    {
                    }
                }
            }
            this.disposed = true;
        }
        /// <summary>
        /// Runs only if Dispose was never called, and disposes nothing managed.
        /// </summary>
        ~ShippingServiceFacade()
        {
            this.Dispose(false);
        }
    }
}
