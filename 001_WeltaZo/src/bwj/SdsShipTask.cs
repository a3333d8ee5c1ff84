/*
 * Quotes and ships a single package through the SDS carrier API, then stores what the carrier
 * returns. The constructor builds two pieces of shared state: a service context from the requested
 * site service, and a metadata lookup over the shipment and package reference entries. Nearly
 * every order field is read from that lookup by name. The rate path and the order path both take
 * their delivery date from GetDeliverBy. The order path first loads the account's transaction mode
 * and store number, then allocates a tracking number before the order is sent, because that number
 * goes into the request itself. After the carrier replies, it records the results, fills the
 * Shipment Result special service and archives the first returned label.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using zq;
using WeltaZo.Core;
using WeltaZo.Carriers.Sds.Api;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using SdsPackage = WeltaZo.Carriers.Sds.Api.Package;
using ShipPackage = WeltaZo.Integration.DataObjects.Shipping.Package;

namespace bwj
{
    /// <summary>
    /// Extends <see cref="WeltaZo.Core.Processing.PackageShipper" /> to support SDS carrier task functionality.
    /// </summary>
    internal class SdsShipTask : WeltaZo.Core.Processing.PackageShipper
    {
        /// <summary>
        /// Structure used to send metadata.
        /// </summary>
        protected readonly at.ShippingService ServiceContext;

        /// <summary>
        /// Used to standardize metadata.
        /// </summary>
        protected readonly App.Shipping.Support.ShipmentReferenceLookup MetadataHelper;

        /// <summary>
        /// Constructs an instance of this object.
        /// </summary>
        public SdsShipTask(WeltaZo.Core.Shipment shipment, ShipPackage package)
            : base(shipment, package)
        {
            // create a data structure to make extracting the metadata easier
            WeltaZo.Integration.DataObjects.Shipping.SiteService requestedService = Shipment.ShipmentInfo.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;
            // The requested service is cast to SiteService and its members are read without a
            // check, so this task needs a site service to be chosen; the validation rules require
            // one for shipping requests.
            ServiceContext = new at.ShippingService(Shipment.SiteName, requestedService.CarrierAbbreviation, requestedService.SiteServiceCode);
            // standardize the metadata collections
            MetadataHelper = new App.Shipping.Support.ShipmentReferenceLookup(Shipment.ShipmentInfo, Package);
        }

        /// <summary>
        /// Packages a quote request into an object we the API can understand, sends it and converts
        /// the API response into D[s].
        /// </summary>
        protected override PackageRate GetRate()
        {
            // stage the delivery date
            DateTime dd = DateTime.ParseExact(GetDeliverBy(), "yyyy-MM-dd", CultureInfo.InvariantCulture);
            // make the quote request DTO
            ShiptShippingService quote = new ShiptShippingService(Shipment.SiteName, 
                ServiceContext.ServiceProvider, 
                ServiceContext.SiteServiceCode, 
                Shipment.ShipmentInfo.SiteAccount.SiteAccountName, 
                Shipment.ShipmentInfo.SiteAccount.SiteAccountNumber, 
                Shipment.ShipmentInfo.ShipToAddress.AddressLine1,
                Shipment.ShipmentInfo.ShipToAddress.City, 
                Shipment.ShipmentInfo.ShipToAddress.State, 
                Shipment.ShipmentInfo.ShipToAddress.PostalCode, 
                Shipment.ShipmentInfo.ShipToAddress.CountryName, 
                CountryIsoType.USA, 
                Package.ActualWeight, 
                Package.Length, 
                Package.Width, 
                Package.Height, 
                dd, 
                decimal.Zero, 
                false,
                false);
            // Send the date and return the PackageRate DTO
            return quote.GetRate();
        }

        /// <summary>
        /// Packages an order request into an object we the API can understand, sends it and converts
        /// the API response into D[s].
        /// </summary>
        protected override void ApplyCarrierResults(WeltaZo.Integration.ShipmentAuditData shipmentResults, WeltaZo.Integration.PackageAuditData packageResults)
        {
            // get the account settings
            SdsAccountProperties accountProperties = at.dD.dK
                .eA(Shipment.SiteName)
                .GetAccountByIdentifier(
                    ServiceContext.ServiceProvider, 
                    Shipment.ShipmentInfo.SiteAccount.SiteAccountName, 
                    Shipment.ShipmentInfo.SiteAccount.SiteAccountNumber)
                .AccountProperties.Item as SdsAccountProperties;

            // create driver to communicate with api
            SdsApiClient client = new SdsApiClient(accountProperties.TransactionMode);

            // you need the tracking number before you can ship, but the tracking number requires an api result so we stage it
            string trackingNumber = new App.Shipping.Sds.SdsTrackingNumberAllocator(Shipment, Package).BuildProNumber();
            
            // package the request
            OrderRequest request = CreateOrderRequest(accountProperties.StoreNumber, trackingNumber);
            
            // send the replay the results
            OrderDetail order = client.CreateOrder(request);

            // set the results
            packageResults.ShipResult.TrackingNumber = trackingNumber;
            // The carrier's ExternalId is kept as the return tracking number because SdsVoidTask
            // later passes this value to CancelOrder; when it is empty, the void skips the carrier
            // call.
            packageResults.ShipResult.ReturnTrackingNumber = order.ExternalId;

            // BEGIN ticket DST-529 adding location data to shipment results
            string na = "N/A";
            // An empty or missing distance is shown as N/A so the location string always has the
            // same three fields.
            string dist = string.IsNullOrEmpty(order.EstimatedDeliveryDistance) ? na : order.EstimatedDeliveryDistance;
            // For a distance of "3.2", latitude 40.1 and longitude -75.2, this gives "DIST=3.2
            // LAT=40.1 LONG=-75.2".
            string locationDataStr = "DIST=" + dist + " LAT=" + order.DropoffAddress.Latitude + " LONG=" + order.DropoffAddress.Longitude;
            // The order id, the location string and the carrier's UpdatedAt value go into Value1,
            // Value2 and Value3 of the Shipment Result special service.
            SetShipmentResultValues(order.ExternalId, locationDataStr, order.UpdatedAt);

            // read the first package label
            if (HasLabel(order.Packages))
            {
                // Only the first package label is used, decoded from base64 into the bytes that
                // are archived as ZPLII.
                byte[] label = System.Convert.FromBase64String(order.Packages.ElementAt(0).Label);
                ArchiveLabel(Package, label);
            }
        }

        /// <summary>
        /// Determines whether sufficient information was received to make a label.
        /// </summary>
        protected bool HasLabel(IEnumerable<SdsPackage> packages)
        {
            // A null or empty package list means the carrier returned nothing to print.
            if (packages == null || packages.Count() == 0)
                return false;
            
            // A label made only of whitespace counts as missing, so base64 decoding is never tried
            // on it.
            if (string.IsNullOrWhiteSpace(packages.ElementAt(0).Label))
                return false;

            return true;
        }

        /// <summary>
        /// Archive the receiver's label.
        /// </summary>
        private static void ArchiveLabel(ShipPackage p, byte[] label)
        {
            // An empty decoded label is not saved, so nothing is written to the document archive.
            if (label == null || label.Length == 0)
                return;

            using (zq.ShippingDocumentTBL archive = new zq.ShippingDocumentTBL())
            {
                // The expiry counts from midnight of the ship date, so a package shipped at 10:30
                // on the 3rd expires at the start of the 17th.
                DateTime expires = p.ShipDateTime.Date.AddDays(14d);
                // The document is keyed by site, order, shipment and package number from the
                // package identifier.
                archive.SaveDocument(
                    p.PackageIdentifier.SiteName, 
                    p.PackageIdentifier.OrderNumber, 
                    p.PackageIdentifier.ShipmentNumber,
                    p.PackageIdentifier.PackageNumber, 
                    label, 
                    LabelType.ZPLII, 
                    expires
                );
            }
        }

        /// <summary>
        /// Adds the location data (longitude and latitude) and string ID info to the shipment request for server archival.
        /// </summary>
        protected void SetShipmentResultValues(string id, string locationData, string created)
        {
            // Nothing is stored unless the service context offers a "Shipment Result" special
            // service.
            SpecialService iSpecialService = ServiceContext.GetSpecialServiceByName("Shipment Result");
            if (iSpecialService != null)
            {
                if (iSpecialService.SpecialServiceOptions != null)
                {
                    // Only the first option of that special service is filled; any other options
                    // are left alone.
                    SpecialServiceOption theSpecialServiceOption = iSpecialService.SpecialServiceOptions.FirstOrDefault();
                    if (theSpecialServiceOption != null)
                    {
                        // Parameter names are compared without case, so "value1" and "VALUE1" both
                        // match; a missing parameter is simply skipped.
                        var test = theSpecialServiceOption.SpecialServiceParameters.FirstOrDefault(x => String.Compare(x.Name, "Value1", true) == 0);
                        if (test != null)
                        {
                            test.Value = id.ToString();
                        }

                        var test2 = theSpecialServiceOption.SpecialServiceParameters.FirstOrDefault(x => String.Compare(x.Name, "Value2", true) == 0);
                        if (test2 != null)
                        {
                            test2.Value = locationData.ToString();
                        }

                        var test3 = theSpecialServiceOption.SpecialServiceParameters.FirstOrDefault(x => String.Compare(x.Name, "Value3", true) == 0);
                        if (test3 != null)
                        {
                            test3.Value = created;
                        }

                        // The special service is moved to the shipment only when an option was
                        // found, so the values are kept only in that case.
                        Shipment.MoveSpecialServiceToShipment(iSpecialService);
                    }
                }
            }
        }

        /// <summary>
        /// Maps the received data to SDS's playground.
        /// </summary>
        protected OrderRequest CreateOrderRequest(string storeNumber, string trackingNumber)
        {

            // The tracking number fills both ExternalReferenceId and TrackingNumber, and Tip is
            // always null. Fields whose metadata entry is absent are sent as null.
            return new OrderRequest()
            {
                BagCount = GetBagCount(),
                CaptureSignature = IsSignatureRequired(),
                DeliveryType = GetDeliveryType(),
                DeliverBy = GetDeliverBy(),
                DoorDropoff = IsDoorDropoff(),
                DropoffAddress = CreateDropoffAddress(),
                DropoffCustomer = CreateDropoffCustomer(),
                DropoffDeliveryInstructions = GetDropoffInstructions(),
                ExternalReferenceId = trackingNumber,
                OrderAmount = GetOrderAmount(),
                PickupSpecialInstructions = GetPickupInstructions(),
                PickupStoreNumber = storeNumber,
                Restrictions = GetRestrictions(),
                Tip = null,
                TotalItems = GetTotalItems(),
                TrackingNumber = trackingNumber,
                Packages = CreatePackages(),
                IsHazmat = IsHazmat(),
                IsLithium = IsLithium()
            };
        }

        /// <summary>
        /// SDS packages require height, width and length.
        /// </summary>
        protected List<SdsPackage> CreatePackages()
        {
            // The list always holds exactly one package because each task ships one package. The
            // dimension values are converted with their default ToString.
            return new List<SdsPackage>()
            {
                new SdsPackage()
                {
                    Dimensions = new Dimensions()
                    {
                        Height = Package.Height.ToString(),
                        Length = Package.Length.ToString(),
                        Weight = Package.ActualWeight.ToString(),
                        Width = Package.Width.ToString()
                    }
                }
            };
        }

        /// <summary>
        /// The checks run in a fixed order, so when several delivery-type entries exist, Same Day
        /// wins over Next Day, which wins over On-demand.
        /// </summary>
        protected string GetDeliveryType()
        {
            if (MetadataHelper.ContainsName("Delivery Type - Same Day Delivery"))
            {
                return "SDD";
            }
            else if (MetadataHelper.ContainsName("Delivery Type - Next Day Delivery"))
            {
                return "NDD";
            }
            else if (MetadataHelper.ContainsName("Delivery Type - On-demand Day Delivery"))
            {
                return "ODD";
            }

            // With no delivery-type entry, DeliveryType is sent as null.
            return null;
        }

        protected DropoffAddress CreateDropoffAddress()
        {
            return new DropoffAddress()
            {
                Address = Shipment.ShipmentInfo.ShipToAddress.AddressLine1,
                Address2 = Shipment.ShipmentInfo.ShipToAddress.AddressLine2,
                City = Shipment.ShipmentInfo.ShipToAddress.City,
                State = Shipment.ShipmentInfo.ShipToAddress.State,
                ZipCode = new at.PostalCodeParser(Shipment.ShipmentInfo.ShipToAddress.PostalCode).Zip5
            };
        }

        protected DropoffCustomer CreateDropoffCustomer()
        {
            string phone = at.pr.pQ(Shipment.ShipmentInfo.ShipToAddress.PhoneNumber).pG;

            // try to use the delivery contact section first
            App.Shipping.Support.ReferenceValue dcm = MetadataHelper.FindByName("Delivery Contact");
            // A Delivery Contact entry supplies the customer id in FirstValue and the first and
            // last names in SecondValue and ThirdValue, which matches what HasDeliveryContactName
            // validates.
            if (dcm != null)
            {
                string fn;
                string ln;
                // When both names in the entry are empty, the names come from splitting the
                // ship-to contact name.
                SplitContactName(Shipment.ShipmentInfo.ShipToAddress.ContactName, dcm.SecondValue, dcm.ThirdValue, out fn, out ln);
                return new DropoffCustomer()
                {
                    CustomerId = dcm.FirstValue,
                    FirstName = fn, // in instances where the first and last name are missing, we have to focus on the ContactName attribute
                    LastName = ln,
                    PhoneNumber = phone
                };
            }
            else // revert to the standard attributes otherwise
            {
                string fn;
                string ln;
                // Without a Delivery Contact entry, the customer name becomes the customer id and
                // the names always come from the ship-to contact name.
                SplitContactName(Shipment.ShipmentInfo.ShipToAddress.ContactName, null, null, out fn, out ln);
                return new DropoffCustomer()
                {
                    CustomerId = Shipment.ShipmentInfo.ShipToAddress.CustomerName,
                    FirstName = fn, 
                    LastName = ln,
                    PhoneNumber = phone
                };
            }
        }

        protected string GetOrderAmount()
        {
            string result = null;

            App.Shipping.Support.ReferenceValue d = MetadataHelper.FindByName("Delivery Detail");
            if (d != null)
            {
                // The value from ft is written with exactly two decimals, so 12.5 becomes "12.50".
                result = App.Shipping.Support.ShipmentHelpers.ft(d.Amount).ToString("0.00");
            }

            return result;
        }

        protected string GetTotalItems()
        {
            string result = null;

            App.Shipping.Support.ReferenceValue d = MetadataHelper.FindByName("Delivery Detail");
            if (d != null)
            {
                // The Delivery Detail entry carries the item count in FirstValue;
                // HasDeliveryDetail requires this entry on shipping requests.
                result = d.FirstValue;
            }

            return result;
        }

        protected string GetBagCount()
        {
            string result = null;

            App.Shipping.Support.ReferenceValue d = MetadataHelper.FindByName("Delivery Detail");
            if (d != null)
            {
                // The bag count comes from SecondValue of the same Delivery Detail entry.
                result = d.SecondValue;
            }

            return result;
        }

        /// <summary>
        /// Returns false only when both given names are empty and the contact name has no space; in
        /// that case both outputs stay empty.
        /// </summary>
        protected bool SplitContactName(
            string shipToContact, 
            string firstName, 
            string lastName, 
            out string fn, 
            out string ln
        )
        {
            fn = string.Empty;
            ln = string.Empty;

            // this means the first and last names are missing and need to be used
            if (string.IsNullOrEmpty(firstName) && string.IsNullOrEmpty(lastName))
            {
                // The split is on single spaces: "Ann Lee" gives Ann and Lee, "Ann Marie Lee"
                // gives Ann and Marie, and "Ann  Lee" with two spaces gives Ann and an empty last
                // name.
                if (shipToContact.IndexOf(' ') > -1)
                {
                    string[] names = shipToContact.Split(' ');
                    fn = names[0];
                    ln = names[1];
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // If either given name is present, both are copied as they are, even when one of
                // them is empty.
                fn = firstName;
                ln = lastName;
            }

            return true;
        }

        /// <summary>
        /// Precedence is the Delivery By entry, then the in-hand date, then the package ship date.
        /// fq receives the ship date together with the entry value.
        /// </summary>
        protected string GetDeliverBy()
        {
            DateTime sd;

            App.Shipping.Support.ReferenceValue d = MetadataHelper.FindByName("Delivery By");
            if (d != null)
            {
                sd = App.Shipping.Support.ShipmentHelpers.fq(d.FirstValue, Package.ShipDateTime.Date);
            }
            else if (Shipment.ShipmentInfo.InhandDate != null)
            {
                sd = Shipment.ShipmentInfo.InhandDate.Date;
            }
            else
            {
                sd = Package.ShipDateTime.Date;
            }

            // The result is always yyyy-MM-dd; GetRate parses it back with the same pattern and
            // the invariant culture.
            return sd.ToString("yyyy-MM-dd");
        }

        protected bool IsSignatureRequired()
        {
            return MetadataHelper.ContainsName("Signature Required");
        }

        protected bool IsDoorDropoff()
        {
            return MetadataHelper.ContainsName("Door Drop off");
        }

        protected bool IsHazmat()
        {
            // Either spelling of the hazmat entry is enough to set the flag.
            return MetadataHelper.ContainsAnyName("Delivery Contains Hazmat", "Content - Hazmat");
        }

        protected bool IsLithium()
        {
            return MetadataHelper.ContainsAnyName("Delivery Contains Lithium", "Content - Lithium");
        }

        protected string GetDropoffInstructions()
        {
            string result = null;

            App.Shipping.Support.ReferenceValue d = MetadataHelper.FindByName("Delivery Instructions");
            if (d != null)
            {
                // Only ThirdValue of the Delivery Instructions entry is sent.
                result = d.ThirdValue;
            }

            return result;
        }

        protected string GetPickupInstructions()
        {
            string result = null;

            App.Shipping.Support.ReferenceValue d = MetadataHelper.FindByName("Pickup Instructions");
            if (d != null)
            {
                // Pickup Instructions likewise send only their ThirdValue.
                result = d.ThirdValue;
            }

            return result;
        }

        protected List<string> GetRestrictions()
        {
            // At most two restriction codes can be added, so the capacity is 2. With neither
            // entry, an empty list is sent rather than null.
            List<string> result = new List<string>(2);

            if (this.MetadataHelper.ContainsName("Delivery Contains Rx/Medicine"))
            {
                result.Add("RX");
            }

            if (this.MetadataHelper.ContainsName("Delivery Contains Alcohol"))
            {
                result.Add("ALCOHOL");
            }

            return result;
        }
    }
}
