using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using WeltaZo.Core.Countries;
using WeltaZo.Core.RateShopping;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Core.Validation;
using WeltaZo.Core.Validation.Sites;
#endif
using WeltaZo.QualityGateway;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using App.Shipping.Support;
using AccountIdentifier = WeltaZo.Integration.DataObjects.Shipping.AccountIdentifier;
using Country = WeltaZo.Core.Countries.Country;
using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;

namespace WeltaZo.Core
{
	/// <summary>
	/// Provides the logic that adds shipping functionality to the base 
	/// <see cref="WeltaZo.Integration.DataObjects.Shipping.Shipment"/>.
	/// </summary>
	///	<remarks>
	///	Use <see cref="Create(WeltaZo.Integration.DataObjects.Shipping.Shipment, CreateShipmentBehavior)"/>
	///	to create a shipment (<see cref="Shipment"/>) object and add it to the data store.
	///	Use <see cref="AddPackage(WeltaZo.Integration.DataObjects.Shipping.Package)"/> to add a package 
	///	to a shipment.
	///	Use <see cref="AddPackageHazmat(PackageIdentifier, PackageHazmat)"/> 
	///	to add hazmat to a package for which hazmat is enabled.</remarks>
	[Serializable]
	internal class Shipment
	{
		private int? internalShipmentIdField;
		private WeltaZo.Integration.DataObjects.Shipping.Shipment shipmentInfo = new WeltaZo.Integration.DataObjects.Shipping.Shipment();
		/// <summary>
		/// Default constructor.
		/// </summary>
		public Shipment() { }

		/// <summary>
		/// Initializes the class with the specified <see cref="WeltaZo.Integration.DataObjects.Shipping.Shipment"/> value 
		/// and <see cref="InternalShipmentIdentifier"/> value.
		/// </summary>
		/// <param name="shipmentInfo">The shipment details.</param>
		/// <param name="shipmentId">The internal shipment identifier.</param>
		public Shipment(WeltaZo.Integration.DataObjects.Shipping.Shipment shipmentInfo, int shipmentId) 
		{
			this.shipmentInfo = shipmentInfo;
			internalShipmentIdField = shipmentId;
		}

		/// <summary>
		/// Initializes the class with the specified identifier values.
		/// </summary>
		/// <param name="siteName">The site name.</param>
		/// <param name="orderNumber">The order number.</param>
		/// <param name="shipmentNumber">The shipment number.</param>
		/// <param name="shipmentId">The internal shipment identifier.</param>
		public Shipment(string siteName, string orderNumber, string shipmentNumber, int shipmentId)
		{
			shipmentInfo.ShipmentIdentifier = new ShipmentIdentifier();
			shipmentInfo.ShipmentIdentifier.SiteName = siteName;
			shipmentInfo.ShipmentIdentifier.OrderNumber = orderNumber;
			shipmentInfo.ShipmentIdentifier.ShipmentNumber = shipmentNumber;
			internalShipmentIdField = shipmentId;
		}

		/// <summary>
		/// Gets or sets the internal identifier for the shipment.
		/// </summary>
		/// <remarks>This value indicates whether the current object represents a new shipment 
		/// that is not yet in the data store or an existing shipment that is in the data store.
		/// New preferrred way to access is InternalShipmentIdentifier.</remarks>
		public int? InternalShipmentId
		{
			get { return internalShipmentIdField; }
			set { internalShipmentIdField = value; }
		}

		/// <summary>
		/// Gets the internal identifier for this shipment object.
		/// </summary>
		/// <value>The internal identifier if the shipment is in the data store;
		/// otherwise it will be null.</value>
		public WeltaZo.Core.InternalShipmentIdentifier
			InternalShipmentIdentifier
		{
			get
			{
				if (shipmentInfo != null && shipmentInfo.ShipmentIdentifier != null)
					if (InternalShipmentId != null)
						return new WeltaZo.Core.InternalShipmentIdentifier
							       {
								       SiteName = shipmentInfo.ShipmentIdentifier.SiteName,
								       OrderNumber = shipmentInfo.ShipmentIdentifier.OrderNumber,
								       ShipmentNumber = shipmentInfo.ShipmentIdentifier.ShipmentNumber,
								       InternalShipmentId = (int) InternalShipmentId
							       };
				return null;
			}
		}

		/// <summary>
		/// Adds an array of packages to a shipment. 
		/// </summary>
		/// <param name="packages">The array of packages to add
		/// to the shipment.</param>
		public void AddPackage(Package[] packages)
		{
			if (packages == null) return;

			foreach (Package aPackage in packages) AddPackage(aPackage);
		}

		/// <summary>
		/// Adds a single package to the shipment.
		/// </summary>
		/// <param name="package">The package to add to the shipment.</param>
		public void AddPackage(Package package)
		{
			AddPackage(package, null);
		}

		/// <summary>
		/// Returns the next available sequence number for a new package for 
		/// this shipment.
		/// </summary>
		/// <returns>The next available sequence number for a new package for 
		/// this shipment.</returns>
		public int GetNextPackageSequence()
		{
			// Counts only packages already Shipped, Held or Closed, so New and Voided packages do
			// not advance the sequence. For example, two Shipped packages, one Held and one New
			// give 2 + 1 + 1 = 4 as the next sequence number.
			if (shipmentInfo.Packages != null) return shipmentInfo.Packages.Where(x => x.Status == PackageStatus.Shipped ||
																					  x.Status == PackageStatus.Held ||
																					  x.Status == PackageStatus.Closed).Count() + 1;

			// A shipment with no package array starts its sequence at 1.
			return 1;
		}

		/// <summary>
		/// Adds a package for the current shipment.
		/// </summary>
		/// <param name="package">Information about the package to add.</param>
		/// <param name="attributes">The freight information for the package.</param>
		public void AddPackage(Package package, PackageShippingAttributes attributes)
		{
			// A Voided package is stored as a new record and then replaces only the in-memory
			// Voided entry with the same package number. It skips the edit check, the identifier
			// check and the child lists that a live package gets.
			if (package.Status == PackageStatus.Voided)
			{
				WeltaZo.Integration.Data.PackageDataProvider.AddPackage(InternalShipmentIdentifier, package, attributes);

				shipmentInfo.Packages = shipmentInfo.Packages.FindAndRemove(package,
					(item) => item.PackageIdentifier.PackageNumber == package.PackageIdentifier.PackageNumber &&
							  item.Status == PackageStatus.Voided);
			}
			else
			{
				// FindPackage ignores Voided packages, so a live package with the same number is
				// replaced, and a voided one with that number is left in place.
				Package aPackage = FindPackage(package.PackageIdentifier.PackageNumber);
				if (aPackage != null)
				{
					// A package that is Shipped, Closed or Held cannot be replaced. This throws
					// before anything is removed or written.
					CheckPackageForEdit(aPackage.PackageIdentifier.PackageNumber);
					shipmentInfo.Packages =
						shipmentInfo.Packages.FindAndRemove(aPackage,
															(item) => item.PackageIdentifier.PackageNumber == aPackage.PackageIdentifier.PackageNumber);
				}

				// A package always leaves here with a reference object, even an empty one, so
				// later reads of Reference need no null check.
				if (package.Reference == null)
					package.Reference = new PackageReference();

				// Throws when the package identifier's site, order or shipment number differs from
				// this shipment's. The comparison ignores case and leading or trailing spaces.
				ValidateIdentifiers(shipmentInfo.ShipmentIdentifier, package.PackageIdentifier);
				// The package row is written before its hazmat, commodity, special service and
				// SWOG rows, because those rows are keyed by the package's identifiers.
				WeltaZo.Integration.Data.PackageDataProvider.AddPackage(InternalShipmentIdentifier, package, attributes);
				// The package joins the in-memory list before its children are saved. If a later
				// duplicate check throws, the package and any children already written stay in the
				// data store and in the list.
				shipmentInfo.Packages = shipmentInfo.Packages.Append(package);

				if (package.PackageHazmatList != null)
				{
					foreach (PackageHazmat item in package.PackageHazmatList)
					{
						// Hazmat items are keyed by proper shipping name and technical name joined
						// with a space, with null taken as empty. For example, "Acetone" with no
						// technical name gives the key "Acetone ".
						string itemName = (item.ProperShippingName ?? string.Empty) + " " +
										  (item.TechnicalName ?? string.Empty);
						// ContainsDuplicate runs against the whole list while it is being walked.
						// A repeat therefore throws when the first of the two copies is reached,
						// after the items before it were already saved.
						if (package.PackageHazmatList.ContainsDuplicate(item, ph =>
						{
							var phName = (ph.ProperShippingName ?? string.Empty) + " " + (ph.TechnicalName ?? string.Empty);
							// This comparison is case sensitive, unlike the commodity, special
							// service and SWOG checks below.
							return string.Compare(itemName, phName) == 0;
						}))
						{
							throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Management.ItemAlreadyExists, "Package Hazmat", itemName);
						}

						WeltaZo.Integration.Data.PackageDataProvider.AddPackageHazmat(package.InternalIdentifier, item);
					}
				}

				if (package.PackageCommodityList != null)
				{
					foreach (PackageCommodity item in package.PackageCommodityList)
					{
						// A commodity is the same item when sales order number and part number
						// match ignoring case and the invoice line number is equal.
						if (package.PackageCommodityList.ContainsDuplicate(item, commodity =>
							string.Compare(commodity.SalesOrderNumber, item.SalesOrderNumber, true) == 0 &&
							string.Compare(commodity.PartNumber, item.PartNumber, true) == 0 &&
							commodity.InvoiceLineNumber == item.InvoiceLineNumber))
						{
							throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.PackageCommodityAlreadyExists, item.PartNumber,
								item.InvoiceLineNumber, package.PackageIdentifier.PackageNumber);
						}

						WeltaZo.Integration.Data.PackageDataProvider.AddPackageCommodity(package.InternalIdentifier, item);
					}
				}

				if (package.SpecialServices != null)
				{
					foreach (SpecialService item in package.SpecialServices)
					{
						if (package.SpecialServices.ContainsDuplicate(item, ss => string.Compare(ss.SpecialServiceName, item.SpecialServiceName, true) == 0))
						{
							throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Management.ItemAlreadyExists, "Package Special Service", item.SpecialServiceName);
						}

						// A package special service needs a concrete SiteService on the shipment.
						// A rate-shop group name, held as a string, is rejected here. A null
						// RequestedService is not guarded and fails on the member access.
						SiteService siteService = shipmentInfo.RequestedService.Item as SiteService;
						if (siteService == null)
							throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.ShippingServiceRequiredForSpecialService);

						WeltaZo.Integration.Data.PackageDataProvider.AddPackageSpecialService(package.InternalIdentifier, siteService, 
							package.PackageIdentifier, item);
					}
				}

				if (package.SwogOrders != null)
				{
					foreach (SwogOrder item in package.SwogOrders)
					{
						// SWOG orders are unique by order number and product code, both compared
						// ignoring case.
						if (package.SwogOrders.ContainsDuplicate(item, so => string.Compare(so.OrderNumber, item.OrderNumber, true) == 0
																	&& string.Compare(so.ProductCode, item.ProductCode, true) == 0))
						{
							throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Management.ItemAlreadyExists, "Swog Order", item.OrderNumber);
						}

						WeltaZo.Integration.Data.PackageDataProvider.SaveSwogOrder(package.PackageIdentifier, item);
					}
				}
			}
		}

		/// <summary>
		/// Adds hazmat information to a package so it can become a hazmat package.
		/// </summary>
		/// <param name="identifier">The package identifier of the package to which 
		/// hazmat information is to be added.</param>
		/// <param name="item">Information about the package hazmat to add.</param>
		public void AddPackageHazmat(PackageIdentifier identifier, PackageHazmat item)
		{
			// GetPackage throws when the number is missing or belongs only to a Voided package, so
			// the edit check below always sees a live package.
			Package package = GetPackage(identifier.PackageNumber);
			CheckPackageForEdit(identifier.PackageNumber);

			var itemName = (item.ProperShippingName ?? string.Empty) + " " + (item.TechnicalName ?? string.Empty);
			// An existing hazmat with the same name key, compared case sensitively in the current
			// culture, is replaced rather than duplicated. Only the in-memory copy is removed
			// here. The data store write below receives the new item.
			if (package.PackageHazmatList != null && package.PackageHazmatList.Count() > 0 &&
			    package.PackageHazmatList.Any(x => string.Compare((x.ProperShippingName ?? string.Empty) + " " + (x.TechnicalName ?? string.Empty),
			                                                       itemName, StringComparison.CurrentCulture) == 0))
			{
				package.PackageHazmatList = package.PackageHazmatList
				    .FindAndRemove(hazmat => string.Compare((hazmat.ProperShippingName ?? string.Empty) + " "
				        + (hazmat.TechnicalName ?? string.Empty), itemName, StringComparison.CurrentCulture) == 0);
			}

			WeltaZo.Integration.Data.PackageDataProvider.AddPackageHazmat(package.InternalIdentifier, item);
			package.PackageHazmatList = package.PackageHazmatList.Append(item);
		}

		/// <summary>
		/// Add a commodity to a package.
		/// </summary>
		/// <param name="identifier">The package to which the commodity (item) is to be added.</param>
		/// <param name="item">Information about the package commodity to add.</param>
		public void AddPackageCommodity(PackageIdentifier identifier, PackageCommodity item)
		{
			Package package = GetPackage(identifier.PackageNumber);
			CheckPackageForEdit(identifier.PackageNumber);

			// A matching commodity, by the same key as in AddPackage, is replaced in memory before
			// the new one is stored and appended.
			if (package.PackageCommodityList.Contains(item, commodity => string.Compare(commodity.SalesOrderNumber, item.SalesOrderNumber, true) == 0 &&
																		 string.Compare(commodity.PartNumber, item.PartNumber, true) == 0 &&
																		 commodity.InvoiceLineNumber == item.InvoiceLineNumber))
			{
				package.PackageCommodityList =
					package.PackageCommodityList.FindAndRemove((commodity) => string.Compare(commodity.SalesOrderNumber, item.SalesOrderNumber, true) == 0 &&
																			  string.Compare(commodity.PartNumber, item.PartNumber, true) == 0 &&
																			  commodity.InvoiceLineNumber == item.InvoiceLineNumber);
			}

			WeltaZo.Integration.Data.PackageDataProvider.AddPackageCommodity(package.InternalIdentifier, item);
			package.PackageCommodityList = package.PackageCommodityList.Append(item);
		}

		/// <summary>
		/// Adds SWOG information to a package.
		/// </summary>
		/// <param name="identifier">Package for which the SWOG information should be
		/// added.</param>
		/// <param name="item">Swog information to add to the package.</param>
		public void AddSwog(PackageIdentifier identifier, SwogOrder item)
		{
			Package package = GetPackage(identifier.PackageNumber);

			// Unlike hazmat and commodities, a repeated SWOG order throws instead of replacing the
			// existing one. The duplicate check runs before the edit check.
			if (package.SwogOrders.Contains(item, so => string.Compare(so.OrderNumber, item.OrderNumber, true) == 0 &&
																			 string.Compare(so.ProductCode, item.ProductCode, true) == 0))
			{
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Management.ItemAlreadyExists, "Swog Order", item.OrderNumber);
			}

			CheckPackageForEdit(identifier.PackageNumber);

			WeltaZo.Integration.Data.PackageDataProvider.SaveSwogOrder(identifier, item);
			package.SwogOrders = package.SwogOrders.Append(item);
		}

		/// <summary>
		/// Adds information about an additional shipment address.
		/// </summary>
		/// <remarks>
		/// Use this method to add an additional address to a shipment mainly in order to add 
		/// reference numbers to the shipment that will be sent to the carrier. The address you
		/// add will be sent pretty-much exactly as is. If any of the following are true, the
		/// changes may not be sent to the carrier until the next time ship is called.
		/// (1) Shipment status is not New, Closed or Held 
		///		(a package of this shipment has been shipped and other methods are available for
		///		changing the shipment information.)
		/// (2) You call this method after calling <see cref="Hold"/>
		/// (3) You then call <see cref="Release"/> (the next ship will send this information.)
		///  </remarks>
		/// <param name="address">The reference address to add to this shipment.</param>
		public void AddReferenceAddress(Address address)
		{
			// Reference addresses can be added only while the shipment is New or Voided. CanEdit
			// also reloads the status from the data store.
			CheckShipmentForEdit();
			
			// A missing country name defaults to "United States" without a lookup. A given name
			// must resolve to a known country and is replaced by its stored spelling.
			if (string.IsNullOrEmpty(address.CountryName))
			{
				address.CountryName = "United States";
			}
			else
			{
				// CountryName is known to be non-empty in this branch, so the "US" fallback is
				// never used.
				var country = RatingLookups.CountryLookup.ResolveCountry(address.CountryName ?? "US");
				if (country == null)
					throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Management.ItemDoesNotExist, "Reference Address Country Name", address.CountryName);

				address.CountryName = country.CountryName;
			}

			// A shipment without an internal id is not persisted, so the address is neither stored
			// nor added to the in-memory list.
			if (InternalShipmentId != null)
			{
				rN.xV.yo((int) InternalShipmentId, address);
				shipmentInfo.ReferenceAddresses = shipmentInfo.ReferenceAddresses.Append(address);
			}
		}

		/// <summary>
		/// Adds a package special service to a package.
		/// </summary>
		/// <remarks>
		/// A shipping service must be specified before a special service can be added.
		/// </remarks>
		/// <param name="identifier">The package identifier of the package to add the 
		/// special service.</param>
		/// <param name="item">Information about the special service to add.</param>
		public void AddPackageSpecialService(PackageIdentifier identifier, SpecialService item)
		{

			// A special service requires a concrete service. A string item means only a rate-shop
			// group has been chosen, and no carrier is known yet.
			if (shipmentInfo.RequestedService == null || (shipmentInfo.RequestedService.Item is string))
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.ShippingServiceRequiredForSpecialService,
					shipmentInfo.ShipmentIdentifier.OrderNumber, shipmentInfo.ShipmentIdentifier.ShipmentNumber);

			CheckPackageForEdit(identifier.PackageNumber);

			Package package = GetPackage(identifier.PackageNumber);

			// A special service with the same name, ignoring case, is replaced rather than
			// duplicated.
			if (package.SpecialServices.Contains(item, ss => string.Compare(ss.SpecialServiceName, item.SpecialServiceName, true) == 0))
			{
				package.SpecialServices = package.SpecialServices.FindAndRemove(ss => string.Compare(ss.SpecialServiceName, item.SpecialServiceName, true) == 0);
			}

			SiteService siteService = shipmentInfo.RequestedService.Item as SiteService;

			WeltaZo.Integration.Data.PackageDataProvider.AddPackageSpecialService(package.InternalIdentifier, siteService, package.PackageIdentifier, item);
			package.SpecialServices = package.SpecialServices.Append(item);
		}

		/// <summary>
		/// Adds a package special service to a package without checking for the Shipped or Held status of the package.
		/// </summary>
		/// <remarks>
		/// A shipping service must be specified before a special service can be added.
		/// </remarks>
		/// <param name="identifier">The package identifier of the package to add the 
		/// special service.</param>
		/// <param name="item">Information about the special service to add.</param>
		public void AddPackageSurchargeSpecialService(PackageIdentifier identifier, SpecialService item)
		{
			// Same service rule as AddPackageSpecialService, but this path skips the Shipped and
			// Held edit check and blocks only Closed packages.
			if (shipmentInfo.RequestedService == null || (shipmentInfo.RequestedService.Item is string))
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.ShippingServiceRequiredForSpecialService,
					shipmentInfo.ShipmentIdentifier.OrderNumber, shipmentInfo.ShipmentIdentifier.ShipmentNumber);

			Package package = GetPackage(identifier.PackageNumber);

			// An existing special service with the same name is left untouched. The call returns
			// before the Closed check, so it is a silent no-op even for a Closed package.
			if (package.SpecialServices.Contains(item, ss => string.Compare(ss.SpecialServiceName, item.SpecialServiceName, true) == 0))
				return;
			if (package.Status == PackageStatus.Closed)
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.PackageCannotBeAltered, identifier.OrderNumber, identifier.ShipmentNumber,
					identifier.PackageNumber);

			SiteService siteService = shipmentInfo.RequestedService.Item as SiteService;

			WeltaZo.Integration.Data.PackageDataProvider.AddPackageSpecialService(package.InternalIdentifier, siteService, package.PackageIdentifier, item);
			package.SpecialServices = package.SpecialServices.Append(item);
		}

		/// <summary>
		/// Gets the label for a shipment package.
		/// </summary>
		/// <param name="shipment">The shipment of the package that the label is to be retrieved for.</param>
		/// <param name="identifier">Package identifier for the shipment.</param>
		/// <param name="labelType">Requested label type.</param>
		/// <returns>A package label containing the label if a label is available.</returns>
		/// <remarks>
		/// If no label is available simply the package is returned.
		/// </remarks>
		public PackageLabel GetPackageLabel(Shipment shipment, PackageIdentifier identifier, LabelType labelType)
		{
			Package package = GetPackage(identifier.PackageNumber);

			// A label exists only after a ship call. The package must not be New, and both the
			// package and the shipment need ship results with a shipping service.
			if (package.Status == PackageStatus.New || package.ShipResult == null ||
				shipment.shipmentInfo.ShipResult == null || shipment.shipmentInfo.ShipResult.ShippingService == null)
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.PackageLabelNotAvailable, package.PackageIdentifier.OrderNumber,
					package.PackageIdentifier.ShipmentNumber, package.PackageIdentifier.PackageNumber);

			ValidateDatesForLabelRequest(package);

			// Labels come from the carrier adapter chosen by site and account carrier. The carrier
			// comes from the shipment's site account, not from the requested service.
			PackageLabel label = App.Shipping.Support.CarrierServiceFactory.CreateCarrier(SiteName,
													shipmentInfo.SiteAccount.CarrierAbbreviation).GetPackageLabel(shipment,
																												  package,
																												  labelType);
			// When no label comes back, a label object that holds only the package is returned
			// instead of null.
			if (label == null)
				return new PackageLabel {Package = package};

			if (label.Package == null)
				label.Package = package;

			return label;
		}

		/// <summary>
		/// Validates that the label of a closed package is requested no later than the day the package was closed.
		/// </summary>
		/// <param name="aPackage">The package whose label is requested.</param>
		protected void ValidateDatesForLabelRequest(Package aPackage)
		{
			// A Closed package's label can be fetched only until the end of its close day, unless
			// the EnableLabelForClosedPackage app setting is true.
			if (aPackage.Status == PackageStatus.Closed)
			{
				if (EnableLabelForClosedPackage)
					return;

				// A Closed package that has no close result is never time-limited.
				if (aPackage.ShipResult != null && aPackage.ShipResult.CloseResult != null)
				{
					DateTime dateToday = DateTime.Now;
					// The cutoff is one second before midnight following the close date. A package
					// closed on some day at 14:00 gets a cutoff of 23:59:59 that same day.
					DateTime tomorrow = new DateTime(aPackage.ShipResult.CloseResult.CloseDateTime.Date.AddDays(1.0).Ticks).AddSeconds(-1.0);

					// Once the current local time reaches the cutoff, the label is refused.
					if (tomorrow.CompareTo(dateToday) <= 0)
					{
						throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.PackageLabelNotAvailableAfterClose, aPackage.PackageIdentifier.OrderNumber, aPackage.PackageIdentifier.ShipmentNumber, aPackage.PackageIdentifier.PackageNumber);
					}
				}
			}
		}

		/// <summary>
		/// Adds a shipment special service to a shipment.
		/// </summary>
		/// <remarks>
		/// A shipping service must be specified for the shipment before a shipment
		/// special service can be added.
		/// </remarks>
		/// <param name="specialService">The special service added to the shipment.</param>
		public void AddShipmentSpecialService(SpecialService specialService)
		{
			if (shipmentInfo.RequestedService == null || (shipmentInfo.RequestedService.Item is string))
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.ShippingServiceRequiredForSpecialService,
					shipmentInfo.ShipmentIdentifier.OrderNumber, shipmentInfo.ShipmentIdentifier.ShipmentNumber);

			// A Closed shipment cannot take a shipment special service. This check reads the
			// cached status, not the data store.
			if (shipmentInfo.ShipmentStatus == ShipmentStatus.Closed)
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.IsNotValid, String.Format("Shipment Special Service cannot be added when status is {0}", shipmentInfo.ShipmentStatus));

			// Only Held or Shipped shipments drop a same-named service from memory first. New and
			// Voided shipments append without that check.
			if (shipmentInfo.ShipmentStatus == ShipmentStatus.Held || shipmentInfo.ShipmentStatus == ShipmentStatus.Shipped)
			{
				if (shipmentInfo.SpecialServices.Contains(specialService, ss => string.Compare(ss.SpecialServiceName, specialService.SpecialServiceName, true) == 0))
				{
					shipmentInfo.SpecialServices = shipmentInfo.SpecialServices.FindAndRemove(specialService, ss => string.Compare(ss.SpecialServiceName, specialService.SpecialServiceName, true) == 0);
				}
			}

			// The SiteService cast cannot be null here because string items were rejected above.
			rN.xV.yj(shipmentInfo.RequestedService.Item as SiteService,
												  InternalShipmentIdentifier,
												  specialService);
			shipmentInfo.SpecialServices = shipmentInfo.SpecialServices.Append(specialService);
		}

		/// <summary>
		/// Moves a special service from package level to shipment level. It removes it, ignoring
		/// case, from every package that has it, then adds it to the shipment.
		/// </summary>
		public void MoveSpecialServiceToShipment(SpecialService specialService)
		{
			// Voided packages are included in this loop. A null package array or a null service
			// name in a package list fails here.
			foreach (Package package in ShipmentInfo.Packages)
			{
				if (package.SpecialServices != null && package.SpecialServices.Count() > 0)
				{
					if (package.SpecialServices.Any(x => x.SpecialServiceName.Equals(specialService.SpecialServiceName, StringComparison.InvariantCultureIgnoreCase)))
					{
						WeltaZo.Integration.Data.PackageDataProvider.DeletePackageSpecialService(package.PackageIdentifier, specialService.SpecialServiceName);

						package.SpecialServices = package.SpecialServices
							.FindAndRemove(x => x.SpecialServiceName.Equals(specialService.SpecialServiceName, StringComparison.InvariantCultureIgnoreCase));
					}
				}
			}

			// The package removals are already stored, so if this call throws, the service is left
			// on neither the packages nor the shipment.
			this.AddShipmentSpecialService(specialService);
		}

		/// <summary>
		/// Removes an Swog order from the swog collection.
		/// </summary>
		/// <param name="identifier">Package number for which to remove swog.</param>
		/// <param name="swog">Information about the swog to be removed.</param>
		public void RemoveSwog(PackageIdentifier identifier, SwogOrder swog)
		{

			Package package = FindPackage(identifier.PackageNumber);

			if (package == null)
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.PackageNotFound, OrderNumber, ShipmentNumber, identifier.PackageNumber);

			CheckPackageForEdit(identifier.PackageNumber);
			WeltaZo.Integration.Data.PackageDataProvider.DeleteSwogOrder(identifier, swog);
			package.SwogOrders = package.SwogOrders.FindAndRemove(swog,
				s => s.OrderNumber == swog.OrderNumber && s.PackageNumber == swog.PackageNumber && s.ProductCode == swog.ProductCode);
		}

		/// <summary>
		/// Processes a shipment and then releases it to be processed by a carrier specific
		/// shipping service. The packages that are in 'New' status are shipped.
		/// </summary>
		/// <param name="behavior">The options used for shipping the shipment.</param>
		/// <returns>The labels that were returned from the ship call if any were returned.</returns>
		public IEnumerable<CarrierLabel> Ship(ShipShipmentBehavior behavior)
		{
			var labels = new List<CarrierLabel>();
			// A shipment with no non-voided packages returns an empty label list before the Closed
			// check and before any carrier call.
			if (TotalPackages == 0)
			{
				return labels;
			}

			if (shipmentInfo.ShipmentStatus == ShipmentStatus.Closed)
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.ShipmentCannotBeAltered, OrderNumber, ShipmentNumber);

			// A requested ship date is pushed onto New packages only. It sets a missing date and
			// only moves an existing date later, never earlier.
			if (behavior != null && behavior.ShipDateTime != null)
			{
				if (shipmentInfo.Packages == null)
				{
					// With a ship date given but no package array, the call returns early and
					// never reaches the carrier.
					return labels;
				}
				if(HasOpenPackage)
				{
					foreach (var pkg in shipmentInfo.Packages)
					{
						if (pkg.Status == PackageStatus.New)
						{
							if (pkg.ShipDateTime == null)
							{
								pkg.ShipDateTime = new PackageShipDateTime { Date = behavior.ShipDateTime.Date };
							}
							else if (behavior.ShipDateTime.Date.CompareTo(pkg.ShipDateTime.Date) > 0)
							{
								pkg.ShipDateTime.Date = behavior.ShipDateTime.Date;
							}
						}
					}
				}
				
			}

			// Validation and service selection run before the adapter is fetched, because rate
			// shopping here can change SiteAccount and therefore the carrier.
			PreShipShipment();

			ShippingServices.CarrierModuleService adapter = App.Shipping.Support.CarrierServiceFactory.CreateCarrier(SiteName, shipmentInfo.SiteAccount.CarrierAbbreviation);

			adapter.ShipShipment(this, behavior);
			UpdateAccountForHasShipment();
			// Ship-to-hold runs after the carrier ship, and Hold turns the Shipped packages into
			// Held.
			if (behavior != null && behavior.ShipToHold) Hold();

			// Labels are collected only on request and use the thermal type. Packages are fetched
			// for both Shipped and Held status, so held packages still return labels.
			if (behavior != null && behavior.IncludeLabels)
			{
				if (ShipmentInfo.ReferenceAddresses == null)
					ShipmentInfo.ReferenceAddresses = new Address[0];

				IEnumerable<Package> newShipments = ShipmentInfo.Packages.Where(x => x.Status == PackageStatus.Shipped ||
																			          x.Status == PackageStatus.Held);
				// Any failure while fetching labels is swallowed. The shipment stays shipped, and
				// the labels gathered before the failure are returned.
				try
				{
					foreach (var package in newShipments)
					{
						PackageLabel packageLabel = adapter.GetPackageLabel(this, package, LabelType.Thermal);
						if (packageLabel != null)
						{
							// Empty or missing label data is skipped, so the result can have fewer
							// entries than shipped packages.
							if (packageLabel.Label != null && packageLabel.Label.Length > 0)
							{
								var newLabelInformation = new CarrierLabel
									{
										Encoding = packageLabel.Encoding,
										Label = packageLabel.Label,
										LabelType = packageLabel.LabelType,
										PackageNumber = package.PackageIdentifier.PackageNumber,
										TrackingNumber = package.ShipResult.TrackingNumber
									};

								labels.Add(newLabelInformation);
							}
						}
					}
				}
				catch
				{
					// ignored
				}
			}

			// Marks the shipment as sent after shipping. It also runs when no labels were
			// requested.
			WeltaZo.DataAccess.ShipmentCacheProvider.RemoveShipment(ShipmentInfo.ShipmentIdentifier);

			return labels;
		}

		/// <summary>
		/// Releases a shipment from shipping Held status (reverses the Hold method.)
		/// </summary>
		public void Release()
		{
			// With no packages, or none shipped to a carrier (no ship result), Release does
			// nothing.
			if (shipmentInfo.Packages == null || !shipmentInfo.Packages.Any())
				return;

			if (!shipmentInfo.Packages.Any(x => x.ShipResult != null)) return;

			bool hasClosedPackage = shipmentInfo.Packages.Any(x => x.Status == PackageStatus.Closed);
			bool hasHeldPackage = shipmentInfo.Packages.Any(x => x.Status == PackageStatus.Held);
			bool hasShipmentPackage = shipmentInfo.Packages.Any(x => x.Status == PackageStatus.Shipped);
			bool hasVoidedPackage = shipmentInfo.Packages.Any(x => x.Status == PackageStatus.Voided);

			// The data store decides the final shipment status from the Shipped request and the
			// package status flags. The flags are taken before the in-memory Held packages are
			// changed below.
			shipmentInfo.ShipmentStatus = rN.xV.yt(InternalShipmentIdentifier,
				shipmentInfo.PackageCountForLabels,
				ShipmentStatus.Shipped,
				hasClosedPackage,
				hasHeldPackage,
                hasShipmentPackage,
				hasVoidedPackage);

			// Only the in-memory packages move from Held to Shipped. No per-package status write
			// happens here.
			foreach(var p in shipmentInfo.Packages)
			{
				if(p.Status == PackageStatus.Held)
				{
					p.Status = PackageStatus.Shipped;
				}
			}
		}

		/// <summary>
		/// Holds the entire shipment from being shipped with a carrier.
		/// </summary>
		public void Hold()
		{
			// Mirrors Release. Nothing happens unless at least one package already has a ship
			// result.
			if (shipmentInfo.Packages == null || !shipmentInfo.Packages.Any())
				return;

			if (!shipmentInfo.Packages.Any(x => x.ShipResult != null)) return;
			bool hasClosedPackage = shipmentInfo.Packages.Any(x => x.Status == PackageStatus.Closed);
			bool hasHeldPackage = shipmentInfo.Packages.Any(x => x.Status == PackageStatus.Held);
			bool hasShipmentPackage = shipmentInfo.Packages.Any(x => x.Status == PackageStatus.Shipped);
			bool hasVoidedPackage = shipmentInfo.Packages.Any(x => x.Status == PackageStatus.Voided);

			// The package flags are captured before the loop below, so hasShipmentPackage reflects
			// the packages that are about to become Held.
			shipmentInfo.ShipmentStatus = rN.xV.yt(InternalShipmentIdentifier,
				shipmentInfo.PackageCountForLabels,
				ShipmentStatus.Held,
				hasClosedPackage,
				hasHeldPackage,
				hasShipmentPackage,
				hasVoidedPackage);

			foreach(var p in shipmentInfo.Packages)
			{
				if(p.Status == PackageStatus.Shipped)
				{
					p.Status = PackageStatus.Held;
				}
			}
		}

		/// <summary>
		/// Voids(de-activates) the entire shipment.
		/// </summary>
		public void Void()
		{
            // Only a Closed shipment is refused. Other states go to the adapter, which decides
            // what can be voided.
            if (shipmentInfo.ShipmentStatus == ShipmentStatus.Closed)
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.ShipmentCannotBeAltered, OrderNumber, ShipmentNumber);

            ShippingServices.CarrierModuleService adapter = App.Shipping.Support.CarrierServiceFactory.CreateCarrier(SiteName, shipmentInfo.SiteAccount.CarrierAbbreviation);

			adapter.ProcessShipment(this);
			// Recomputes the shipment status as for a single voided package. It also marks the
			// shipment as sent.
			UpdateShipmentStatusForPackageStatusChange(PackageStatus.Voided);
		}

		/// <summary>
		/// Ships an individual package for the shipment.
		/// </summary>
		/// <param name="packageNumber">The package identifier of the package to be shipped.</param>
		/// <param name="shipDate">The desired ship date for the package. If this date is later
		/// than the package's current ship date, it replaces it.</param>
		/// <param name="packageBehaviour">The settings for shipping an individual package.</param>
		/// <remarks>
		/// Use this method to ship an individual package. If a package could not be shipped
		/// and remains in the <see cref="WeltaZo.Integration.DataObjects.Shipping.PackageStatus.Held">Held</see>
		/// state and you want to continue attempting to ship that package without changing the shipment or 
		/// selecting the package from the data store again, you can use this method to ship that package.
		/// Remember to set Reprocess of the behaviour's FromHold settings
		/// to true and ReprocessWeight to a non-zero positive decimal.
		/// </remarks>
		public void ShipPackage(int packageNumber, ShipPackageRequestShipDateTime shipDate,
								ShipPackageRequestBehaviour packageBehaviour)
		{
			// An empty shipment reports PackageNotFound rather than a shipment error.
			if (shipmentInfo.Packages == null || shipmentInfo.Packages.Length == 0)
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.PackageNotFound, OrderNumber, ShipmentNumber, packageNumber);

			if (shipmentInfo.ShipmentStatus == ShipmentStatus.Closed)
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.ShipmentCannotBeAltered, OrderNumber, ShipmentNumber);

			var package = GetPackage(packageNumber);


            if (shipmentInfo.RequestedService == null)
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.ShippingServiceRequired, shipmentInfo.ShipmentIdentifier.OrderNumber,
																	  shipmentInfo.ShipmentIdentifier.ShipmentNumber);

			// For a Held package this may set it back to Shipped, keep it Held, or reset it to New
			// with a new weight for reprocessing. The branches below depend on the status after
			// that.
			SetPackageStatusBehaviour(package, packageBehaviour);
			// A package that is already Shipped is not sent again. It can only be moved to Held,
			// and then the shipment status is recomputed.
			if (package.Status == PackageStatus.Shipped)
			{
				if (packageBehaviour != null && packageBehaviour.Hold)
				{
					package.Status = PackageStatus.Held;
					WeltaZo.Integration.Data.PackageDataProvider.UpdatePackageStatus(package.PackageIdentifier, package.Status);
					UpdateShipmentStatusForPackageStatusChange(package.Status);
				}

				return;
			}

			// The ship date is set before validation so the pre-ship rules see the final date.
			SetPackageShipDate(package, shipDate);
			PreShipPackage(package);
			App.Shipping.Support.CarrierServiceFactory.CreateCarrier(SiteName, shipmentInfo.SiteAccount.CarrierAbbreviation).ShipPackage(this, package);

			// Passing any behaviour, even with Hold false, runs a shipment Hold afterwards, which
			// turns Shipped packages into Held. Passing null skips this.
			if (packageBehaviour != null)
			{
				package.Status = packageBehaviour.Hold ? PackageStatus.Held : package.Status;
				WeltaZo.Integration.Data.PackageDataProvider.UpdatePackageStatus(package.PackageIdentifier, package.Status);
				Hold();
			}

			UpdateAccountForHasShipment();
		}

		/// <summary>
		/// Flags the account used as having shipped. The flag is written to the data store only the
		/// first time. A string requested service makes siteService null and fails here.
		/// </summary>
		private void UpdateAccountForHasShipment()
		{
			WeltaZo.Integration.Managers.Site site = at.dD.dK.eA(shipmentInfo.ShipmentIdentifier.SiteName);
			SiteService siteService = shipmentInfo.RequestedService.Item as SiteService;

			Account account = site.GetAccount(siteService.SiteServiceCode, shipmentInfo.SiteAccount);
			if (account != null && !account.HasShipment)
			{
				account.HasShipment = true;
				global::DataAccess.ManagementDataManager.UpdateAccountHasShipments(account.SiteName, account.AccountNumber, true);
			}
		}

		private void UpdateShipmentStatusForPackageStatusChange(PackageStatus lastAction)
		{
			// The first non-New action moves a New or Voided shipment to Shipped. The Held and
			// Voided branches below may then narrow that.
			if (ShipmentInfo.ShipmentStatus == ShipmentStatus.New ||
				ShipmentInfo.ShipmentStatus == ShipmentStatus.Voided)
				ShipmentInfo.ShipmentStatus = ShipmentStatus.Shipped;

			if (lastAction == PackageStatus.Held)
			{
				// With one package for labels, the package action decides the shipment status
				// directly.
				if (ShipmentInfo.PackageCountForLabels == 1)
				{
					ShipmentInfo.ShipmentStatus = ShipmentStatus.Held;
				}
				else if (TotalPackages >= ShipmentInfo.PackageCountForLabels)
				{
					// The internal identifier is used when the shipment is stored. Otherwise the
					// lookup falls back to site, order and shipment number.
					if (InternalShipmentIdentifier != null)
					{
						ShipmentInfo.ShipmentStatus =
							rN.xV.xW(InternalShipmentIdentifier);
					}
					else
					{
						ShipmentInfo.ShipmentStatus = rN.xV.xX(SiteName,
																							  OrderNumber,
																							  ShipmentNumber);
					}
				}
			}

			if (lastAction == PackageStatus.Voided)
			{
				if (ShipmentInfo.PackageCountForLabels == 1)
				{
					// With a single label package, voiding it voids the shipment. With more, the
					// data store computes the status, whatever the package count is.
					ShipmentInfo.ShipmentStatus = ShipmentStatus.Voided;
				}
				else
				{
					if (InternalShipmentIdentifier != null)
					{
						ShipmentInfo.ShipmentStatus =
							rN.xV.xW(InternalShipmentIdentifier);
					}
					else
					{
						ShipmentInfo.ShipmentStatus = rN.xV.xX(SiteName,
																							  OrderNumber,
																							  ShipmentNumber);
					}
				}
			}

			WeltaZo.DataAccess.ShipmentCacheProvider.RemoveShipment(ShipmentInfo.ShipmentIdentifier);
		}

		private void SetPackageStatusBehaviour(Package p, ShipPackageRequestBehaviour behaviour)
		{
			if (behaviour == null) return;
			// Behaviour applies only to Held packages. The second null test on behaviour repeats
			// the first.
			if (p.Status != PackageStatus.Held) return;
			if (behaviour == null || behaviour.FromHold == null) return;

			// Without reprocessing, the package changes status only, and the caller then returns
			// early when it is Shipped.
			if (behaviour.FromHold.Reprocess == false)
			{
				p.Status = behaviour.Hold ? PackageStatus.Held : PackageStatus.Shipped;
				WeltaZo.Integration.Data.PackageDataProvider.UpdatePackageStatus(p.PackageIdentifier, p.Status);
				return;
			}

			// Reprocessing needs a weight greater than zero. A missing weight and zero or a
			// negative weight raise the same NotFound error.
			if (!behaviour.FromHold.ReprocessWeight.HasValue)
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.NotFound, "Reprocess weight for ship from hold");
			if (behaviour.FromHold.ReprocessWeight.Value <= 0)
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.NotFound, "Reprocess weight for ship from hold");

			// Returning the package to New makes ShipPackage send it to the carrier again with the
			// new actual weight.
			p.Status = PackageStatus.New;
			p.ActualWeight = behaviour.FromHold.ReprocessWeight.Value;
		}

		private void SetPackageShipDate(Package p, ShipPackageRequestShipDateTime shipDate)
		{
			if (p.ShipDateTime == null)
			{
				// A package with no ship date takes the current local time, so later comparisons
				// always have a value.
				p.ShipDateTime = new PackageShipDateTime { Date = DateTime.Now };
			}
			
			if (shipDate != null)
			{
				// A requested date only replaces an earlier one. For example, a package dated
				// Monday asked to ship Sunday keeps Monday.
				if (shipDate.Date.CompareTo(p.ShipDateTime.Date) > 0)
				{
					p.ShipDateTime.Date = shipDate.Date;
				}
			}
		}

		/// <summary>
		/// Prepares a shipment for shipping.
		/// </summary>
		public virtual void PreShipShipment()
		{
			// An empty array replaces null so adapters can walk reference addresses without a null
			// check.
			if (shipmentInfo.ReferenceAddresses == null)
				shipmentInfo.ReferenceAddresses = new Address[0];

			// Only New packages are validated. Shipped, Held, Closed and Voided ones are left as
			// they are.
			var packages = shipmentInfo.Packages.Where(x => x.Status == PackageStatus.New);

			foreach (Package package in packages)
			{
				PreShipPackage(package);
			}
		}


		private qg.rk SelectPackageShipRuleValidator(Package currentPackage)
		{
			// The first package shipped uses the first-package rules. Once any package is Shipped,
			// Held or Closed, later packages use the follow-up rules.
			if (HasShippedPackage == false)
			{
				return new ShipmentPackageValidator(shipmentInfo, currentPackage);
			}

			return new PackageValidator(shipmentInfo, currentPackage);
		}

		private void PreShipPackage(Package package)
		{
			// The service must be settled first, because the validators below read a concrete
			// SiteService. A string service would give a null siteService and fail here.
			PreShipAssignService();
			SiteService siteService = shipmentInfo.RequestedService.Item as SiteService;
			// The returned validator is not used. Only the call's own side effects, such as
			// throwing for an unknown site or carrier, can matter.
			CarrierServiceFactory.CreateCarrier(shipmentInfo.ShipmentIdentifier.SiteName, siteService.CarrierAbbreviation);
			new PackageValidator(shipmentInfo, package).W();

			SelectPackageShipRuleValidator(package).W();
		}

		private void PreShipAssignService()
		{
			// Only the first shipped package may resolve the service. Later packages keep the
			// service the shipment already shipped with.
			if (HasShippedPackage == false)
			{
				if (shipmentInfo.RequestedService == null || shipmentInfo.RequestedService.Item == null)
					throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "Requested Service");
				// A string service is a rate-shop group name. Rate shopping replaces it with the
				// cheapest returned service and account.
				if (shipmentInfo.RequestedService.Item is string)
					this.RateShopShipment(shipmentInfo.RequestedService.Item.ToString());

				SetRequestedServiceAndAccount();
			}
		}

		/// <summary>
		/// Voids an individual package for the shipment.
		/// </summary>
		/// <param name="packageNumber">The package identifier of the package to be voided.</param>
		public void VoidPackage(int packageNumber)
		{
			if (shipmentInfo.Packages == null || shipmentInfo.Packages.Length == 0)
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.PackageNotFound, OrderNumber, ShipmentNumber, packageNumber);

			// GetPackage throws when the number is missing or only a voided package has it. Closed
			// packages cannot be voided.
			if (GetPackage(packageNumber).Status == PackageStatus.Closed)
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.PackageCannotBeAltered, OrderNumber, ShipmentNumber, packageNumber);

			App.Shipping.Support.CarrierServiceFactory.CreateCarrier(SiteName, shipmentInfo.SiteAccount.CarrierAbbreviation).ProcessPackage(this, packageNumber);
			UpdateShipmentStatusForPackageStatusChange(PackageStatus.Voided);
		}

		/// <summary>
		/// Sets the shipment export values for the shipment.
		/// </summary>
		/// <remarks>
		/// The country names of the ultimate destination and the commodity origin
		/// are validated and normalized.
		/// </remarks>
		/// <param name="exportInfo">Shipment export values for this shipment.</param>
		public void SetShipmentExport(ShipmentExport exportInfo)
		{
			if (shipmentInfo.ShipmentStatus == ShipmentStatus.Closed)
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.ShipmentCannotBeAltered, OrderNumber, ShipmentNumber);

			// Country names are normalized to their stored spelling. An unknown name throws before
			// anything is saved.
			if (!string.IsNullOrEmpty(exportInfo.UltimateDestinationCountryName))
			{
				var country = new Country(exportInfo.UltimateDestinationCountryName);
				if (country.OK)
					exportInfo.UltimateDestinationCountryName = country.Name;
				else
					throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Management.ItemDoesNotExist, "Country of Ultimate Destination", exportInfo.UltimateDestinationCountryName);
			}

			if (exportInfo.CommodityOrigin != null && (!string.IsNullOrEmpty(exportInfo.CommodityOrigin.CountryName)))
			{
				var country = new Country(exportInfo.CommodityOrigin.CountryName);
				if (country.OK)
					exportInfo.CommodityOrigin.CountryName = country.Name;
				else
					throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Management.ItemDoesNotExist, "Commodity Origin Country", exportInfo.CommodityOrigin.CountryName);
			}

			// Unlike most setters, this checks only for Closed, not for New or Voided, so export
			// data can change on a Shipped or Held shipment.
			rN.xV.yn(shipmentInfo.ShipmentIdentifier, exportInfo);
			shipmentInfo.ShipmentExport = exportInfo;
		}

		/// <summary>
		/// Removes shipment export data from a given shipment in the data store.
		/// </summary>
		public void RemoveShipmentExport()
		{
			CheckShipmentForEdit();
			rN.xV.ya(shipmentInfo.ShipmentIdentifier);
			shipmentInfo.ShipmentExport = null;
		}

		/// <summary>
		/// Removes one reference address at a time from a given shipment in the data store.
		/// </summary>
		/// <param name="address">The reference address to remove from this shipment.</param>
		public void RemoveReferenceAddress(Address address)
		{
			CheckShipmentForEdit();
			// The data store removes the given address. The in-memory list drops the entry with
			// the same address type, so one address per type is assumed.
			rN.xV.yb(InternalShipmentIdentifier, address);

			shipmentInfo.ReferenceAddresses =
				shipmentInfo.ReferenceAddresses.FindAndRemove(address, item => item.AddressType == address.AddressType);
		}

		/// <summary>
		/// Removes a shipment special service from a shipment.
		/// </summary>
		/// <param name="item">The special service to remove from the shipment.</param>
		public void RemoveShipmentSpecialService(SpecialService item)
		{
			CheckShipmentForEdit();
			rN.xV.yd(InternalShipmentIdentifier, item.SpecialServiceName);

			shipmentInfo.SpecialServices =
				shipmentInfo.SpecialServices.FindAndRemove(x => x.SpecialServiceName.Equals(item.SpecialServiceName, StringComparison.InvariantCultureIgnoreCase));
		}

		/// <summary>
		/// Removes one package special service at a time from a given package and
		/// all of its associated data records in the data store.
		/// </summary>
		/// <param name="identifier">Package identifier for the package to remove the 
		/// package special service from.</param>
		/// <param name="item">The special service to remove from the package.</param>
		public void RemovePackageSpecialService(PackageIdentifier identifier, SpecialService item)
		{
			RemovePackageSpecialService(identifier, item, false);
		}

		/// <summary>
		/// Removes one package special service at a time from a given package and
		/// all of its associated data records in the data store.
		/// </summary>
		/// <param name="identifier">Package identifier for the package to remove the 
		/// package special service from.</param>
		/// <param name="item">The special service to remove from the package.</param>
		/// <param name="forceRemove">Whether to skip the check that the package can be edited.</param>
		public void RemovePackageSpecialService(PackageIdentifier identifier, SpecialService item, bool forceRemove)
		{
			Package package = FindPackage(identifier.PackageNumber);

			if (package == null)
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.PackageNotFound, OrderNumber, ShipmentNumber, identifier.PackageNumber);

			// forceRemove skips only the edit check. A missing or voided package still throws.
			if (forceRemove == false)
				CheckPackageForEdit(identifier.PackageNumber);

			WeltaZo.Integration.Data.PackageDataProvider.DeletePackageSpecialService(package.PackageIdentifier, item.SpecialServiceName);
			package.SpecialServices =
				package.SpecialServices.FindAndRemove(x => x.SpecialServiceName.Equals(item.SpecialServiceName, StringComparison.InvariantCultureIgnoreCase));
		}

		/// <summary>
		/// Removes hazmat information from a package and thus removes the hazmat from the package.
		/// </summary>
		/// <param name="identifier">The package identifier of the package from which 
		/// hazmat information is to be removed.</param>
		/// <param name="item">Information about the package hazmat to be removed.</param>
		public void RemovePackageHazmat(PackageIdentifier identifier, PackageHazmat item)
		{
			Package package = FindPackage(identifier.PackageNumber);

			if (package == null)
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.PackageNotFound, OrderNumber, ShipmentNumber, identifier.PackageNumber);

			CheckPackageForEdit(identifier.PackageNumber);
			// Hazmat is removed by proper shipping name only, ignoring case, so all entries with
			// that name go even when their technical names differ.
			WeltaZo.Integration.Data.PackageDataProvider.DeletePackageHazmat(identifier, item.ProperShippingName);
			package.PackageHazmatList =
				package.PackageHazmatList.FindAndRemove(
					x => x.ProperShippingName.Equals(item.ProperShippingName, StringComparison.InvariantCultureIgnoreCase));
		}

		/// <summary>
		/// Remove a commodity from a package.
		/// </summary>
		/// <param name="identifier">The package from which the commodity (item) is to be removed.</param>
		/// <param name="item">Information about the package commodity to be removed.</param>
		public void RemovePackageCommodity(PackageIdentifier identifier, PackageCommodity item)
		{
			Package package = FindPackage(identifier.PackageNumber);

			if (package == null)
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.PackageNotFound, OrderNumber, ShipmentNumber, identifier.PackageNumber);

			CheckPackageForEdit(identifier.PackageNumber);
			// Commodities are removed by part number only, so every line with that part number
			// goes, whatever the sales order or invoice line.
			WeltaZo.Integration.Data.PackageDataProvider.DeletePackageCommodity(identifier, item.PartNumber);
			package.PackageCommodityList =
				package.PackageCommodityList.FindAndRemove(
					x => x.PartNumber.Equals(item.PartNumber, StringComparison.InvariantCultureIgnoreCase));
		}

		/// <summary>
		/// Deletes a package from the shipment.
		/// </summary>
		/// <param name="identifier">The package identifier for the package to be deleted.</param>
		public void DeletePackage(PackageIdentifier identifier)
		{
			Package package = FindPackage(identifier.PackageNumber);

			// Deleting a missing or voided package number is a silent no-op.
			if (package == null) return;
			CheckPackageForEdit(identifier.PackageNumber);

			WeltaZo.Integration.Data.PackageDataProvider.DeleteOrderPackage(package.PackageIdentifier);
			shipmentInfo.Packages =
				shipmentInfo.Packages.FindAndRemove(x => x.PackageIdentifier.PackageNumber.Equals(package.PackageIdentifier.PackageNumber));
		}

		/// <summary>
		/// Sets the shipping service for the shipment for a specific account.
		/// </summary>
		/// <param name="service">The shipping service to assign to the shipment.</param>
		/// <param name="accountIdentifier">The account to use.</param>
		public void SetShippingService(RequestedService service, AccountIdentifier accountIdentifier)
		{
			CheckShipmentForEdit();

			// The service cannot change while any shipment or package special service exists,
			// because those are bound to the current SiteService.
			if (HasSpecialServices)
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.ServiceCannotBeAlteredItemExists, "Special Service");

			WeltaZo.Integration.Managers.Site site = at.dD.dK.eA(shipmentInfo.ShipmentIdentifier.SiteName);

			// A string is a rate-shop group name. It is checked and saved, and the in-memory
			// RequestedService and account are not changed.
			if (service.Item is string)
			{
				if (site.CheckRateShopGroupExists(service.Item.ToString()) == false)
					throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Management.ItemDoesNotExist, "RateShopGroup", service.Item);

				rN.xV.ym(shipmentInfo.ShipmentIdentifier, service.Item.ToString());
				return;
			}

			// Resolves the caller's service to the site's full SiteService record.
			SiteService siteService = site.CheckRequestedService(service.Item as SiteService);

			// A given account is resolved against the site. Without one, the carrier's default
			// account is used.
			if (accountIdentifier != null)
			{
				accountIdentifier = ShipmentHelpers.CreateAccountIdentifier(site.GetAccount(accountIdentifier));
			}
			else
			{
				accountIdentifier = ShipmentHelpers.CreateAccountIdentifier(site.GetDefaultSiteAccount(siteService.CarrierAbbreviation));
			}

			// RequestedService must already exist, because only its Item is replaced here.
			shipmentInfo.RequestedService.Item = siteService;
			shipmentInfo.SiteAccount = accountIdentifier;

			rN.xV.yk(shipmentInfo.ShipmentIdentifier, siteService, accountIdentifier);
		}

		/// <summary>
		/// Rate-shops the shipment using the specified rate-shop group name.
		/// </summary>
		/// <param name="rateShopGroupName">The rate-shop group name.</param>
		public void RateShopShipment(string rateShopGroupName)
		{
			// CheckShipmentForEdit also runs here, so rate shopping from PreShipAssignService
			// fails unless the shipment is New or Voided.
			CheckShipmentForEdit();
			WeltaZo.Integration.Managers.Site siteFacility = at.dD.dK.eA(shipmentInfo.ShipmentIdentifier.SiteName);

			if (siteFacility.CheckRateShopGroupExists(rateShopGroupName) == false)
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Management.ItemDoesNotExist, "RateShopGroup", rateShopGroupName);

			var rateShop = new WeltaZo.Platform.Rating.RatingEngine();

			RateShopDates dates = null;
			// Dates are passed only when an in-hand date exists. The ship date comes from the
			// first package, which must exist and have a ship date.
			if(shipmentInfo.InhandDate != null)
			{
				dates = new RateShopDates();
				dates.ShipDate = new RateShopDate();
				dates.ShipDate.Date = shipmentInfo.Packages[0].ShipDateTime.Date;
				dates.InhandDate = new RateShopDate();
				dates.InhandDate.Date = shipmentInfo.InhandDate.Date;
			}
			
			// The group name is read from RequestedService.Item, not from the parameter, so the
			// caller's name is used only for the existence check.
			var listPackageRate = rateShop.GetRates(shipmentInfo.ShipmentIdentifier.SiteName,
												shipmentInfo.RequestedService.Item.ToString(),
												RatingShipTo,
												RatingPackageInfo,
                                                dates,
                                                RateShopType.Standard);

			// No rates throws NotFound. Otherwise the first rate in the returned list is taken as
			// the choice.
			if (listPackageRate.Count == 0)
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.NotFound, String.Format("Rate Shop {0} did not return any rates",
													   shipmentInfo.RequestedService.Item.ToString()));

			shipmentInfo.SiteAccount = new AccountIdentifier()
										   {
											   SiteName = listPackageRate[0].AccountIdentifier.SiteName,
											   CarrierAbbreviation = listPackageRate[0].AccountIdentifier.CarrierAbbreviation,
											   SiteAccountName = listPackageRate[0].AccountIdentifier.SiteAccountName,
											   SiteAccountNumber = listPackageRate[0].AccountIdentifier.SiteAccountNumber
										   };

			SiteService siteService = new SiteService
													 {
														 CarrierAbbreviation =
															 listPackageRate[0].AccountIdentifier.CarrierAbbreviation,
														 SiteServiceCode = listPackageRate[0].SiteServiceCode,
														 CarrierServiceCode = listPackageRate[0].CarrierServiceCode
													 };
			shipmentInfo.RequestedService = new RequestedService()
			                                {
			                                    Item = siteFacility.CheckRequestedService(siteService)
			                                };
            
            // Saves the chosen service and account through the normal path. That path throws if
            // any special service already exists.
            SetShippingService(shipmentInfo.RequestedService, shipmentInfo.SiteAccount);
		}

		/// <summary>
		/// Static rate shop used without a stored shipment. It changes only the passed object, and
		/// nothing is written to the data store.
		/// </summary>
		public static void RateShopShipment(WeltaZo.Integration.DataObjects.Shipping.Shipment shipmentInfo, string rateShopGroupName, RateShopShipmentOptions options)
		{
			WeltaZo.Integration.Managers.Site siteFacility = at.dD.dK.eA(shipmentInfo.ShipmentIdentifier.SiteName);

			if (siteFacility.CheckRateShopGroupExists(rateShopGroupName) == false)
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Management.ItemDoesNotExist, "RateShopGroup", rateShopGroupName);

			var rateShop = new WeltaZo.Platform.Rating.RatingEngine();

			// Unlike the instance overload, dates are always sent, with the ship date taken from
			// the options rather than from a package.
			RateShopDates dates = new RateShopDates() { ShipDate = new RateShopDate() { DateTime = options.ShipDateTime.Date, Date = options.ShipDateTime.Date.Date } };
			if (options.InhandDate != null)
			{
				dates.InhandDate = new RateShopDate();
				dates.InhandDate.DateTime = options.InhandDate.Date;
				dates.InhandDate.Date = options.InhandDate.Date.Date;
			}

			var addressInfo = shipmentInfo.ShipToAddress.CreateAddressInfo();
			addressInfo.IsResidential = options.IsResidentialDelivery;
			addressInfo.IsSaturdayDelivery = options.IsSaturdayDelivery;

			var packageInfo = shipmentInfo.Packages.CreatePackageInfo();

			if (packageInfo.Length > 0)
			{
				if (options.DeclaredValue.HasValue)
				{
					// The declared value is split evenly across the package array and rounded to 2
					// places. For example, 450 over 3 packages gives 150 each.
					var distributedDeclaredValue = Math.Round(options.DeclaredValue.Value / shipmentInfo.Packages.Length, 2);
					// A share of 100 or less is not sent. For example, 250 over 3 packages gives
					// 83.33 each, and no package gets a declared value.
					if (distributedDeclaredValue > 100)
					{
						foreach (var pack in packageInfo)
							pack.DeclaredValue = distributedDeclaredValue;
					}
				}
			}

			var listPackageRate = rateShop.GetRates(shipmentInfo.ShipmentIdentifier.SiteName,
												rateShopGroupName,
												addressInfo,
												packageInfo,
												dates,
                                                RateShopType.Standard);

			if (listPackageRate.Count == 0)
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.NotFound, String.Format("Rate Shop {0} did not return any rates. Rates", rateShopGroupName));

			shipmentInfo.SiteAccount = new AccountIdentifier()
			{
				SiteName = listPackageRate[0].AccountIdentifier.SiteName,
				CarrierAbbreviation = listPackageRate[0].AccountIdentifier.CarrierAbbreviation,
				SiteAccountName = listPackageRate[0].AccountIdentifier.SiteAccountName,
				SiteAccountNumber = listPackageRate[0].AccountIdentifier.SiteAccountNumber
			};

			SiteService siteService = new SiteService
			{
				CarrierAbbreviation =
					listPackageRate[0].AccountIdentifier.CarrierAbbreviation,
				SiteServiceCode = listPackageRate[0].SiteServiceCode,
				CarrierServiceCode = listPackageRate[0].CarrierServiceCode
			};
			shipmentInfo.RequestedService = new RequestedService()
			{
				Item = siteFacility.CheckRequestedService(siteService)
			};
		}

		/// <summary>
		/// Creates a shipment.
		/// </summary>
		/// <param name="shipmentInfo">Information about the shipment to create.</param>
		/// <param name="behaviour">Additional options for creating the shipment.</param>
		/// <returns>A shipment.</returns>
		public static Shipment Create(WeltaZo.Integration.DataObjects.Shipping.Shipment shipmentInfo,
									  CreateShipmentBehavior behaviour)
		{
			if (shipmentInfo == null)
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "Shipment");

			if (behaviour == null)
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CreateShipmentBehaviour");

			// Unless duplicates are allowed, any existing shipment for the same site and order
			// blocks creation, whatever the shipment number.
			if (!behaviour.AllowDuplicateOrder)
			{
				if (rN.xV.xY(shipmentInfo.ShipmentIdentifier.SiteName, shipmentInfo.ShipmentIdentifier.OrderNumber))
					throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.OrderAlreadyExistsDuplicateNotPermitted, shipmentInfo.ShipmentIdentifier.OrderNumber);
			}
			
			if (behaviour.IncludesAllPackagesSetPackageCountForLabels)
			{
				// Counts only New packages. The Packages array must be non-null when this option
				// is set.
				shipmentInfo.PackageCountForLabels = shipmentInfo.Packages.Where(x => x.Status == PackageStatus.New).Count();
			}

			// The count is always at least 1, which the single-package branches in
			// UpdateShipmentStatusForPackageStatusChange rely on.
			if (shipmentInfo.PackageCountForLabels <= 0)
			{
				shipmentInfo.PackageCountForLabels = 1;
			}

			WeltaZo.Integration.Managers.Site site = at.dD.dK.eA(shipmentInfo.ShipmentIdentifier.SiteName);

			// Only a concrete service is resolved and given an account here. A string rate-shop
			// group is left for ship time.
			if (shipmentInfo.RequestedService != null && shipmentInfo.RequestedService.Item is SiteService)
			{
				shipmentInfo.RequestedService.Item = site.CheckRequestedService(shipmentInfo.RequestedService.Item as SiteService);
				SetShipmentSiteAccount(site, shipmentInfo);
			}

			// An unknown workstation is created if it exists nowhere and then linked to the site.
			// Any failure is rethrown as ItemDoesNotExist with the original as the inner
			// exception.
			if (site.CheckSiteWorkstations(shipmentInfo.ShippedAtWorkstation) == false)
			{
				try
				{
					if (at.dD.dK.ea.dwI(shipmentInfo.ShippedAtWorkstation) == null)
					{
						var newWorkstation = new Workstation()
						{
							IsActive = true,
							Peripherals = new Peripheral[] {
								new Peripheral() {
									PeripheralName = "Zebra200dpi",
									PeripheralType = "Label Printer"
								}
							},
							SiteNames = new string[0],
							UserNames = new string[0],
							WorkstationDescription = "Shipped At Workstation",
							WorkstationName = shipmentInfo.ShippedAtWorkstation
						};

						global::DataAccess.ManagementDataManager.InsertWorkstation(newWorkstation);
					}

					site.AddSiteWorkstations(new [] { shipmentInfo.ShippedAtWorkstation });
				}
				catch (Exception ex)
				{
					throw ShipmentHelpers.CreateException(ex, MessageKeys.Exceptions.Management.ItemDoesNotExist, "Workstation", shipmentInfo.ShippedAtWorkstation);
				}
			}

			// The ship-to country must resolve, and its stored spelling replaces the given one
			// before saving.
			var country = new Country(shipmentInfo.ShipToAddress.CountryName);
			if (!country.OK)
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Management.ItemDoesNotExist, "Country Name", shipmentInfo.ShipToAddress.CountryName);

			shipmentInfo.ShipToAddress.CountryName = country.Name;
			// Missing from-address fields are filled from the site's facility address.
			shipmentInfo.ShipFromAddress = PrepareShipmentFromAddress(shipmentInfo.ShipFromAddress, site.SiteAddress);

			// The sent mark comes before the insert, so it happens even if the add below fails.
			WeltaZo.DataAccess.ShipmentCacheProvider.RemoveShipment(shipmentInfo.ShipmentIdentifier);

			// The remaining steps use the new id, because export, freight, reference addresses and
			// packages are stored against the saved shipment.
			int newId = rN.xV.yi(shipmentInfo);
			var newShipment = new Shipment(shipmentInfo, newId);

			if (shipmentInfo.ShipmentExport != null)
			{
				newShipment.SetShipmentExport(shipmentInfo.ShipmentExport);
			}

			if (shipmentInfo.FreightDetail != null)
			{
				// Falls back to 0 when no id is set, though the constructor above always sets one.
				newShipment.SetFreightDetail(newShipment.InternalShipmentId ?? 0, shipmentInfo.FreightDetail);
			}

			if (shipmentInfo.ReferenceAddresses != null)
			{
				foreach (var anAddress in shipmentInfo.ReferenceAddresses)
				{
					// Reference addresses are unique by address type. A duplicate throws partway
					// through, after the addresses before it were saved.
					if (shipmentInfo.ReferenceAddresses.ContainsDuplicate(anAddress, item => item.AddressType == anAddress.AddressType))
						throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Management.ItemAlreadyExists, "Reference Address Type", anAddress.AddressType);

					// A null country name is looked up as "US". Unlike AddReferenceAddress, an
					// empty string is looked up as it is.
					var inCountry = RatingLookups.CountryLookup.ResolveCountry(anAddress.CountryName ?? "US");
					if (inCountry == null)
						throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Management.ItemDoesNotExist, "Reference Address Country Name", anAddress.CountryName);

					anAddress.CountryName = inCountry.CountryName;
					rN.xV.yo(newId, anAddress);
				}
			}

			if (shipmentInfo.SpecialServices != null && shipmentInfo.SpecialServices.Length > 0)
			{
				// Shipment special services need a concrete service. A null RequestedService is
				// not guarded here.
				var siteService = shipmentInfo.RequestedService.Item as SiteService;
				if (siteService == null)
					throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.ShippingServiceRequiredForSpecialService, shipmentInfo.ShipmentIdentifier.OrderNumber, shipmentInfo.ShipmentIdentifier.ShipmentNumber);

				foreach (var specialService in shipmentInfo.SpecialServices)
					rN.xV.yj(siteService, newShipment.InternalShipmentIdentifier, specialService);
			}

			// Packages are added last, so AddPackage sees the saved shipment and its requested
			// service.
			if (shipmentInfo.Packages != null)
				newShipment.AddPackage(shipmentInfo.Packages);

			return newShipment;
		}

		/// <summary>
		/// Deletes a shipment from the data store.
		/// </summary>
		/// <param name="identifier">The identifier of the shipment.</param>
		public static void Delete(ShipmentIdentifier identifier)
		{
			// A missing shipment is a silent no-op. Deletion is refused once any package is
			// Shipped, Held or Closed, or the shipment is not New or Voided.
			var shipment = at.ShipmentService.GetShipment(identifier, false);
			if (shipment == null) return;
			shipment.CheckShipmentForDelete();

			rN.xV.yg(shipment.SiteName, shipment.OrderNumber, shipment.ShipmentNumber);
		}

		/// <summary>
		/// Deletes a shipment from the data store.
		/// </summary>
		/// <param name="siteName">The site name.</param>
		/// <param name="orderNumber">The order number.</param>
		/// <param name="shipmentNumber">The shipment number.</param>
		public static void Delete(string siteName, string orderNumber, string shipmentNumber)
		{
			var shipmentInfo = new WeltaZo.Integration.DataObjects.Shipping.ShipmentIdentifier
									{
										SiteName = siteName,
										OrderNumber = orderNumber,
										ShipmentNumber = shipmentNumber
									};

			Delete(shipmentInfo);
		}

        private static Address PrepareShipmentFromAddress(Address incomingFromAddress, Address siteAddress)
        {
            var theAddress = new Address { AddressType = AddressType.From };
            // With no from address, every field is copied from the site address.
            if (incomingFromAddress == null)
            {
                theAddress.AddressLine1 = siteAddress.AddressLine1;
                theAddress.AddressLine2 = siteAddress.AddressLine2;
                theAddress.AddressLine3 = siteAddress.AddressLine3;
                theAddress.City = siteAddress.City;
                theAddress.CompanyName = siteAddress.CompanyName;
                theAddress.ContactName = siteAddress.ContactName;
                theAddress.CountryName = siteAddress.CountryName;
                theAddress.CustomerName = siteAddress.CustomerName;
                theAddress.EmailAddress = siteAddress.EmailAddress;
                theAddress.FaxNumber = siteAddress.FaxNumber;
                theAddress.PhoneNumber = siteAddress.PhoneNumber;
                theAddress.PostalCode = siteAddress.PostalCode;
                theAddress.ReferenceNumber = siteAddress.ReferenceNumber;
                theAddress.State = siteAddress.State;

                return theAddress;
            }

            // Without a company name, both company and contact fall back to the site, so a contact
            // name is never paired with a foreign company. With a company, both fields come from
            // the input as they are.
            if (string.IsNullOrEmpty(incomingFromAddress.CompanyName))
            {
                theAddress.CompanyName = siteAddress.CompanyName;
                theAddress.ContactName = ShipmentHelpers.MatchFirst(incomingFromAddress.ContactName, siteAddress.ContactName);
            }
            else
            {
                theAddress.CompanyName = incomingFromAddress.CompanyName;
                theAddress.ContactName = incomingFromAddress.ContactName;
            }

            theAddress.EmailAddress = ShipmentHelpers.MatchFirst(incomingFromAddress.EmailAddress, siteAddress.EmailAddress);
            theAddress.PhoneNumber = ShipmentHelpers.MatchFirst(incomingFromAddress.PhoneNumber, siteAddress.PhoneNumber);
            theAddress.ReferenceNumber = ShipmentHelpers.MatchFirst(incomingFromAddress.ReferenceNumber, siteAddress.ReferenceNumber);

            // A null country falls back to the site country before lookup. An unknown name also
            // falls back to the site country.
            var addr = RatingLookups.CountryLookup.ResolveCountry(incomingFromAddress.CountryName ?? siteAddress.CountryName);
            if (addr != null)
            {
                theAddress.CountryName = addr.CountryName;
            }
            else
            {
                theAddress.CountryName = siteAddress.CountryName;
            }

            // The street block is taken as a whole. If every street field is null, all come from
            // the site. Otherwise all come from the input, so fields that were not given stay
            // empty. AddressLine3 is copied only when the input is null.
            if (ShipmentHelpers.MatchFirst(incomingFromAddress.AddressLine1, incomingFromAddress.AddressLine2,
                                              incomingFromAddress.City, incomingFromAddress.PostalCode, incomingFromAddress.State) == null)
            {
                theAddress.AddressLine1 = siteAddress.AddressLine1;
                theAddress.AddressLine2 = siteAddress.AddressLine2;
                theAddress.City = siteAddress.City;
                theAddress.PostalCode = siteAddress.PostalCode;
                theAddress.State = siteAddress.State;
            }
            else
            {
                theAddress.AddressLine1 = incomingFromAddress.AddressLine1;
                theAddress.AddressLine2 = incomingFromAddress.AddressLine2;
                theAddress.City = incomingFromAddress.City;
                theAddress.PostalCode = incomingFromAddress.PostalCode;
                theAddress.State = incomingFromAddress.State;
            }

            return theAddress;
        }

		/// <summary>
		/// Finds the package with the associated package number.
		/// </summary>
		/// <param name="packageNumber">The package number to search for.</param>
		/// <returns>
		/// The package with the package number or null (Nothing in vb.net)
		/// if no package can be found with the package number.
		/// </returns>
		private Package FindPackage(int packageNumber)
		{
			Package found = null;

			if (shipmentInfo.Packages == null) return null;
			if (shipmentInfo.Packages.Length == 0) return null;

			// Voided packages are never found, so a number used by a voided package and a live one
			// always resolves to the live one.
			found = shipmentInfo.Packages.FirstOrDefault(x => x.PackageIdentifier.PackageNumber == packageNumber && x.Status != PackageStatus.Voided);

			if (found != null)
				return found;

			return null;
		}

		/// <summary>
		/// Gets the package for the associated package number.
		/// </summary>
		/// <param name="packageNumber">The package number to search for.</param>
		/// <returns>The package for the package number.</returns>
		public Package GetPackage(int packageNumber)
		{
			Package found = FindPackage(packageNumber);
			if (found == null)
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.PackageNotFound, OrderNumber, ShipmentNumber, packageNumber);

			return found;
		}

		private void SetRequestedServiceAndAccount()
		{
			// After a successful ship, a non-New, non-Voided shipment reuses the service it
			// actually shipped with, and account checks are skipped.
			if (shipmentInfo.ShipResult != null && shipmentInfo.ShipResult.ShippingService != null
				&& shipmentInfo.ShipmentStatus != ShipmentStatus.Voided
				&& shipmentInfo.ShipmentStatus != ShipmentStatus.New)
			{
				shipmentInfo.RequestedService.Item = shipmentInfo.ShipResult.ShippingService;
				return;
			}

			SiteService siteService = shipmentInfo.RequestedService.Item as SiteService;

			WeltaZo.Integration.Managers.Site site = at.dD.dK.eA(shipmentInfo.ShipmentIdentifier.SiteName);
			if (site.CheckWSService(siteService) == false)
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Management.ItemDoesNotExist, "SiteService", siteService.SiteServiceCode);

			SetShipmentSiteAccount(site, shipmentInfo);
		}

		private static void SetShipmentSiteAccount(WeltaZo.Integration.DataObjects.Shipping.Shipment shipment)
		{
			SetShipmentSiteAccount(at.dD.dK.eA(shipment.ShipmentIdentifier.SiteName), shipment);
		}

		private static void SetShipmentSiteAccount(WeltaZo.Integration.Managers.Site site, WeltaZo.Integration.DataObjects.Shipping.Shipment shipment)
		{
			// A missing service or a string rate-shop group needs no account yet.
			if (shipment.RequestedService == null || shipment.RequestedService.Item is string)
				return;

			SiteService siteService = shipment.RequestedService.Item as SiteService;

			if (site.CheckWSService(siteService) == false)
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Management.ItemDoesNotExist, "SiteService", siteService.SiteServiceCode);

			// Without a usable account, meaning none at all, no carrier, or neither number nor
			// name, the carrier's default account is used. It must exist and be active.
			if (shipment.SiteAccount == null)
			{
				Account account = site.GetDefaultSiteAccount(siteService.CarrierAbbreviation);
				if (account == null)
					throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.NotFound, "Default account for " + siteService.CarrierAbbreviation);
                //make sure the account chosen, is actually active.
				if (!account.IsActive)
					throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.IsNotActive, "Account", account.AccountName);

				shipment.SiteAccount = ShipmentHelpers.CreateAccountIdentifier(account);
			}
			else
			{
				if (string.IsNullOrEmpty(shipment.SiteAccount.CarrierAbbreviation))
				{
					Account account = site.GetDefaultSiteAccount(siteService.CarrierAbbreviation);
					if (account == null)
						throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.NotFound, "Default account for " + siteService.CarrierAbbreviation);
					//make sure the account chosen, is actually active.
					if (!account.IsActive)
						throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.IsNotActive, "Account", account.AccountName);

					shipment.SiteAccount = ShipmentHelpers.CreateAccountIdentifier(account);
				}
				else
				{
					// Non-short-circuit & still gives the same result here. Both strings are
					// checked.
					if (String.IsNullOrEmpty(shipment.SiteAccount.SiteAccountNumber) & String.IsNullOrEmpty(shipment.SiteAccount.SiteAccountName))
					{
						Account account = site.GetDefaultSiteAccount(siteService.CarrierAbbreviation);
						if (account == null)
							throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.NotFound, "Default account for " + siteService.CarrierAbbreviation);
						//make sure the account chosen, is actually active.
						if (!account.IsActive)
							throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.IsNotActive, "Account", account.AccountName);

						shipment.SiteAccount = ShipmentHelpers.CreateAccountIdentifier(account);
					}
					else
					{

						// A specific account is looked up for the service code. It must exist and
						// be active, and it is then normalized through CreateAccountIdentifier.
						Account account = site.GetAccount(siteService.SiteServiceCode, shipment.SiteAccount);
						if (account == null)
							throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.NotFound, "Site account for " + siteService.CarrierAbbreviation);
						//make sure the account chosen, is actually active.
						if (!account.IsActive)
							throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.IsNotActive, "Account", account.AccountName);

						shipment.SiteAccount = ShipmentHelpers.CreateAccountIdentifier(account);
					}
				}
			}
		}

		/// <summary>
		/// Returns a value indicating whether a package can be edited.
		/// A package cannot be edited if it is in the Shipped, Closed or Held state.
		/// </summary>
		/// <param name="packageNumber">The package number for the Package to check.</param>
		public bool CanEditPackage(int packageNumber)
		{
			Package package = GetPackage(packageNumber);
			if (package.Status == PackageStatus.Shipped)
				return false;
			if (package.Status == PackageStatus.Closed)
				return false;
			if (package.Status == PackageStatus.Held)
				return false;

			return true;
		}

		/// <summary>
		/// Throws an exception if a shipment cannot be modified.
		/// A shipment can be edited if it is in the <see cref="WeltaZo.Integration.DataObjects.Shipping.ShipmentStatus.New">New</see> or 
		/// <see cref="WeltaZo.Integration.DataObjects.Shipping.ShipmentStatus.Voided">Voided</see> state.
		/// </summary>
		public void CheckShipmentForEdit()
		{
			if (CanEdit == false)
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.ShipmentCannotBeAltered, OrderNumber, ShipmentNumber);
		}

		public void CheckShipmentForDelete()
		{
			if (HasShippedPackage)
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.ShipmentCannotBeAltered, OrderNumber, ShipmentNumber);
			CheckShipmentForEdit();
		}

		/// <summary>
		/// Returns a value indicating whether the shipment has a specified special service.
		/// </summary>
		/// <param name="specialServiceName">The special service name to search for.</param>
		public bool HasShipmentSpecialService(string specialServiceName)
		{
			if (shipmentInfo.SpecialServices == null) return false;
			if (shipmentInfo.SpecialServices.Length == 0) return false;

			List<SpecialService> list = new List<SpecialService>(shipmentInfo.SpecialServices);
			// Special service names match ignoring case.
			return list.Exists(accessorial => string.Compare(accessorial.SpecialServiceName, specialServiceName, true) == 0);
		}

		/// <summary>
		/// Returns a value indicating whether any package has a specified special service.
		/// </summary>
		/// <param name="specialServiceName">The special service name to search for.</param>
		/// <returns><c>true</c> if any package has the special service; otherwise, <c>false</c>.</returns>
		public bool HasPackageSpecialService(string specialServiceName)
		{
			if (shipmentInfo.Packages == null) return false;
			if (shipmentInfo.Packages.Length == 0) return false;

			foreach (var package in shipmentInfo.Packages)
			{
				if (package.SpecialServices == null) continue;
				if (package.SpecialServices.Length == 0) continue;

				var list = new List<SpecialService>(package.SpecialServices);
				if (list.Exists(accessorial => string.Compare(accessorial.SpecialServiceName, specialServiceName, true) == 0))
					return true;
			}

			return false;
		}

		/// <summary>
		/// Returns a value indicating whether a package has a specified special service.
		/// </summary>
		/// <param name="packageNumber">The package number of the package to check.</param>
		/// <param name="specialServiceName">The special service name to search for.</param>
		/// <returns><c>true</c> if the package has the special service; otherwise, <c>false</c>.</returns>
		public bool HasPackageSpecialService(int packageNumber, string specialServiceName)
		{
			Package package = GetPackage(packageNumber);

			if (package.SpecialServices == null) return false;
			if (package.SpecialServices.Length == 0) return false;

			List<SpecialService> list = new List<SpecialService>(package.SpecialServices);
			return list.Exists(accessorial => string.Compare(accessorial.SpecialServiceName, specialServiceName, true) == 0);
		}

		/// <summary>
		/// Throws an exception if the specified package cannot be edited.
		/// A package cannot be edited if it is in the Shipped, Closed or Held state.
		/// </summary>
		public void CheckPackageForEdit(int packageNumber)
		{
			if (CanEditPackage(packageNumber) == false)
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.PackageCannotBeAltered, OrderNumber, ShipmentNumber, packageNumber);
		}

		/// <summary>
		/// Sets the shipment information
		/// </summary>
		/// <param name="shipmentInfo">The new shipment info.</param>
		public void SetShipmentInfo(WeltaZo.Integration.DataObjects.Shipping.Shipment shipmentInfo)
		{
			if (shipmentInfo != null) this.shipmentInfo = shipmentInfo;
		}

		public string SiteName { get { return shipmentInfo.ShipmentIdentifier.SiteName; } }

		/// <summary>
		/// Gets the order number of the shipment.
		/// </summary>
		public string OrderNumber { get { return shipmentInfo.ShipmentIdentifier.OrderNumber; } }

		/// <summary>
		/// Gets the shipment number of the shipment.
		/// </summary>
		public string ShipmentNumber { get { return shipmentInfo.ShipmentIdentifier.ShipmentNumber; } }

		public WeltaZo.Integration.DataObjects.Shipping.Shipment ShipmentInfo { get { return shipmentInfo; } }

		public int TotalPackages
		{
			// Voided packages are excluded from this count, which HasShippedPackage,
			// HasOpenPackage and Ship depend on.
			get { return shipmentInfo.Packages != null ? shipmentInfo.Packages.Where(x => x.Status != PackageStatus.Voided).Count() : 0; }
		}

		public bool HasSpecialServices
		{
			get
			{
				// True when any special service exists at shipment or package level. Package lists
				// are walked only when at least one non-voided package exists, and voided packages
				// are included in that walk.
				if (shipmentInfo.SpecialServices != null && shipmentInfo.SpecialServices.Length > 0) return true;
				if (TotalPackages > 0)
				{
					foreach (var package in shipmentInfo.Packages)
					{
						if (package.SpecialServices != null && package.SpecialServices.Length > 0)
							return true;
					}
				}

				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether any of the packages have been shipped.
		/// </summary>
		/// <value><c>true</c> if any of the packages have been shipped; otherwise, <c>false</c>.</value>
		public bool HasShippedPackage
		{
			get
			{
				if (TotalPackages == 0) return false;
				if (shipmentInfo.Packages == null) return false;

				var list = new List<Package>(shipmentInfo.Packages);
				// Held and Closed count as shipped, because both follow a carrier ship.
				return list.Exists(pkg => pkg.Status == PackageStatus.Shipped || pkg.Status == PackageStatus.Held || pkg.Status == PackageStatus.Closed);
			}
		}

		/// <summary>
		/// Gets a value indicating whether any of the packages is still open for shipping.
		/// </summary>
		/// <value><c>true</c> if any of the packages is still open; otherwise, <c>false</c>.</value>
		public bool HasOpenPackage
		{
			get
			{
				if(TotalPackages == 0) return false;
				if (shipmentInfo.Packages == null) return false;

				var list = new List<Package>(shipmentInfo.Packages);
				// Open means New, or the separate Void status. The Voided status is not treated as
				// open.
				return list.Exists(pkg => pkg.Status == PackageStatus.New || pkg.Status == PackageStatus.Void);
			}
		}

		/// <summary>
		/// Returns the number of voided packages not reshipped for this shipment.
		/// </summary>
		/// <returns>The number of voided packages not reshipped.</returns>
		public int CountOfVoidedPackagesNotReShipped()
		{
			return WeltaZo.Integration.Data.PackageDataProvider.HasAllPackages(shipmentInfo.ShipmentIdentifier);
		}

		public WeltaZo.Integration.DataObjects.Rating.AddressInfo RatingShipTo
		{
			get
			{
				return new WeltaZo.Integration.DataObjects.Rating.AddressInfo()
					{
						City = shipmentInfo.ShipToAddress.City,
						State = shipmentInfo.ShipToAddress.State,
						Zip = shipmentInfo.ShipToAddress.PostalCode,
						Country = shipmentInfo.ShipToAddress.CountryName,
						CountryIsoType = CountryIsoType.Name
					};
			}
		}

		public WeltaZo.Integration.DataObjects.Rating.PackageInfo[] RatingPackageInfo
		{
			get
			{
				var list = new List<WeltaZo.Integration.DataObjects.Rating.PackageInfo>();

				// Voided packages are left out of rating. A null package array throws here.
				foreach (var item in shipmentInfo.Packages)
				{
					if (item.Status != PackageStatus.Voided)
					{
						var packageInfo = new WeltaZo.Integration.DataObjects.Rating.PackageInfo();
						packageInfo.ActualWeight = item.ActualWeight;
						packageInfo.DimHeight = item.Height;
						packageInfo.DimLength = item.Length;
						packageInfo.DimWidth = item.Width;
						list.Add(packageInfo);
					}
				}

				return list.ToArray();
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance can edit the shipment.
		/// A shipment can be edited if it is in the <see cref="WeltaZo.Integration.DataObjects.Shipping.ShipmentStatus.New">New</see> or 
		/// <see cref="WeltaZo.Integration.DataObjects.Shipping.ShipmentStatus.Voided">Voided</see> state.
		/// </summary>
		/// <value><c>true</c> if this instance can edit the shipment; otherwise, <c>false</c>.</value>
		public bool CanEdit
		{
			get
			{
				// Every read reloads the status from the data store and overwrites the cached
				// status, so this getter has a side effect.
				shipmentInfo.ShipmentStatus = rN.xV.xX(shipmentInfo.ShipmentIdentifier.SiteName, 
																 shipmentInfo.ShipmentIdentifier.OrderNumber,
																 shipmentInfo.ShipmentIdentifier.ShipmentNumber);

				return shipmentInfo.ShipmentStatus == ShipmentStatus.New ||
					   shipmentInfo.ShipmentStatus == ShipmentStatus.Voided;
			}
		}

		/// <summary>
		/// Explicitly set the freight detail information for this shipment.
		/// </summary>
		/// <param name="id">The internal shipment identifier.</param>
		/// <param name="freightDetail">The freight detail information.</param>
		public void SetFreightDetail(int id, ShipmentFreightDetail freightDetail)
		{
			// The freight detail is stored first, then cached. A failed write leaves the cached
			// value unchanged.
			rN.xV.yw(id, freightDetail);
			shipmentInfo.FreightDetail = freightDetail;
		}

		/// <summary>
		/// Holds an individual package in a shipment.
		/// </summary>
		/// <param name="identifier">The identifier of the package whose status is to be changed to <see cref="PackageStatus.Held">held</see>. </param>
		public void HoldPackage(PackageIdentifier identifier)
		{
			var p = GetPackage(identifier.PackageNumber);

			// Only Closed packages are refused. New packages can be held without a ship call.
			if (p.Status == PackageStatus.Closed)
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.PackageCannotBeAltered, OrderNumber, ShipmentNumber, identifier.PackageNumber);

			WeltaZo.Integration.Data.PackageDataProvider.UpdatePackageStatus(identifier, PackageStatus.Held);
			p.Status = PackageStatus.Held;
			UpdateShipmentStatusForPackageStatusChange(p.Status);
		}

		private static void ValidateIdentifiers(ShipmentIdentifier sid, PackageIdentifier pid)
		{
			if (sid == null)
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "ShipmentIdentifier");

			if (pid == null)
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "PackageIdentifier");

			// The site, order and shipment number must each match ignoring case and surrounding
			// spaces. A null on either side is a mismatch.
			if (!IdentifierValueIsMatch(sid.SiteName, pid.SiteName, true))
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.IsNotValid, "PackageIdentifier");
			if (!IdentifierValueIsMatch(sid.OrderNumber, pid.OrderNumber, true))
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.IsNotValid, "PackageIdentifier");
			if (!IdentifierValueIsMatch(sid.ShipmentNumber, pid.ShipmentNumber, true))
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.IsNotValid, "PackageIdentifier");
		}

		private static bool IdentifierValueIsMatch(string xid, string yid, bool allowExtraWhiteSpace)
		{
			if (xid == null || yid == null) return false;

			if (allowExtraWhiteSpace)
			{
				if (string.Compare(xid.Trim(), yid.Trim(), true) == 0) return true;
			}
			else
			{
				if (string.Compare(xid, yid, true) == 0) return true;
			}

			return false;
		}

		private static bool EnableLabelForClosedPackage
		{
			get
			{
				// A missing, empty or unparseable setting means false. The setting is read on
				// every call, so changes take effect without a restart when the config reloads.
				var value = ConfigurationManager.AppSettings["EnableLabelForClosedPackage"];
				bool bValue;
				if (!String.IsNullOrEmpty(value) && Boolean.TryParse(value, out bValue))
					return bValue;
				else
					return false;
			}
		}
	}
}
