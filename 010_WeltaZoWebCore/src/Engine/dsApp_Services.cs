/*
 * Runs shipping operations for one dsBaseClass request: void, hold and release, package creation,
 * special services, closing carriers, transmitting files and shipping labels. Most writes go
 * through a fresh ManagedObjectHelper per call. Reads go through the shared DataServices field or
 * through direct scalar queries. BaseQuickShip is the main entry. It normalizes hazmat packaging,
 * then either ships a single package in one call or creates or edits the shipment. After that it
 * adds the package and its special services, ships the package, and ships the shipment once every
 * package is done. Validation methods throw ArgumentException to stop the flow before anything is
 * shipped.
 */
using System;
using System.Data;
using WeltaZo.Plugins;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins.Helpers;
using WeltaZo.Integration.Database;

namespace WeltaZo.Web.Core.Engine {

	internal class dsApp_Services {
		/// <summary>
		/// Shared by the special-service validations and the shipment status lookups.
		/// </summary>
		private DataServices dataServices = new DataServices();

		public dsApp_Services() {
		}

		public dsApp_Services(string sSiteName, string sOrderNumber, string sShipmentNumber) {
		}

		public dsApp_Services(string sSiteName, string sOrderNumber, string sShipmentNumber, int CurrentPackage) {

		}

		#region Void

		/// <summary>
		/// Always returns true, and any failure from the helper comes out as an exception.
		/// </summary>
		public bool VoidShipment(dsBaseClass dsBase) {
			VoidShipment(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber);
			return true;
		}

		public bool VoidShipment(string siteName, string orderNumber, string shipmentNumber) {
			ManagedObjectHelper moh = new ManagedObjectHelper();
			moh.VoidShipment(siteName, orderNumber, shipmentNumber);
			return true;
		}

		#endregion Void

		#region Hold/Release

		public bool HoldShipment(string siteName, string orderNumber, string shipmentNumber) {
			ManagedObjectHelper moh = new ManagedObjectHelper();
			moh.HoldShipment(siteName, orderNumber, shipmentNumber);
			return true;
		}

		public bool ReleaseShipment(string siteName, string orderNumber, string shipmentNumber) {
			ManagedObjectHelper moh = new ManagedObjectHelper();
			moh.ReleaseShipment(siteName, orderNumber, shipmentNumber);
			return true;
		}

		/// <summary>
		/// True only when at least one row has Status HOLD and no row has Status SHIP. For example,
		/// rows HOLD and OPEN give true, and rows HOLD and SHIP give false. A null object, dataset
		/// or table gives false.
		/// </summary>
		private bool CanReleaseShipment(dsBaseClass dsBase) {
			if (dsBase == null)
				return false;
			if (dsBase.ShipmentDataSet == null || dsBase.ShipmentDataSet.ShipmentTable == null)
				return false;
			if ((int)dsBase.ShipmentDataSet.ShipmentTable.Compute("Count(Status)", "Status='HOLD'") > 0 && (int)dsBase.ShipmentDataSet.ShipmentTable.Compute("Count(Status)", "Status='SHIP'") == 0) {
				return true;
			}
			return false;
		}

		#endregion Hold/Release

		#region Create/Add

		/// <summary>
		/// The package is added before its commodities and SWOG rows because those calls attach to
		/// the current package number. Each optional part is sent only when its dataset has rows.
		/// </summary>
		public void CreatePackage(dsBaseClass dsBase) {
			ManagedObjectHelper moh = new ManagedObjectHelper();
			moh.AddPackage(dsBase);

			if (dsBase.PackageCommoditiesDataSet != null && dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.Rows.Count > 0) {
				SetPackageCommodities(dsBase);
			}
			if (dsBase.SwogDataSet != null && dsBase.SwogDataSet.SwogTable != null && dsBase.SwogDataSet.SwogTable.Rows.Count > 0) {
				SetPackageSwog(dsBase);
			}
		}

		/// <summary>
		/// Checks the local request, not the database: every service that the site requires for the
		/// requested service must appear in SpecialServicesTable for the current package. It throws
		/// on the first missing one, and a null or empty requirement list skips the check.
		/// </summary>
		private void ValidateSpecialServicesForShipAsOneOfOne(dsBaseClass dsBase) {
			DataSet requiredSpecialServices = dataServices.ListSpecialServicesRequired(dsBase.SiteName, dsBase.RequestedService);
			if (requiredSpecialServices == null || requiredSpecialServices.Tables.Count == 0 || requiredSpecialServices.Tables[0].Rows.Count == 0)
				return;
			foreach (DataRow required in requiredSpecialServices.Tables[0].Rows) {
				var found = dsBase.SpecialServicesDataSet.SpecialServicesTable.FindBySpecialServiceNameCurrentPackage(required["SpecialServiceName"].ToString(), dsBase.CurrentPackage);
				if (found == null) {
					throw new ArgumentException(string.Format("Required special service: {0} is missing", required["SpecialServiceName"].ToString()));
				}
			}
		}

		/// <summary>
		/// Asks the database which required services are still missing for this package. Only the
		/// first missing row is reported, with its type description appended when RequiredTypeValue
		/// is not empty.
		/// </summary>
		private void ValidateSpecialServicesForShip(dsBaseClass dsBase) {
			DataSet missingSpecialServices = dataServices.ListRequiredAndMissingSpecialServices(dsBase.SiteName, dsBase.RequestedService, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage);

			if (missingSpecialServices == null || missingSpecialServices.Tables.Count == 0 || missingSpecialServices.Tables[0].Rows.Count == 0)
				return;
			string requiredService = missingSpecialServices.Tables[0].Rows[0]["SpecialServiceName"].ToString();
			if (missingSpecialServices.Tables[0].Rows[0]["RequiredTypeValue"].ToString().Length > 0) {
				requiredService += " - " + missingSpecialServices.Tables[0].Rows[0]["RequiredTypeDescription"].ToString();
			}

			throw new ArgumentException(string.Format("Required special service: {0} is missing", requiredService));
		}

		/// <summary>
		/// Counts matching shipments for the site and order. The shipment number is bound twice
		/// because each "?" is positional. When it is empty, the CASE compares the column with
		/// itself, so any shipment of the order matches.
		/// </summary>
		private bool ShipmentForOrderExists(dsBaseClass dsBase) {
			string commandText = @"
                    select 
	                    count(1) 
                    from 
	                    rstSites
	                    inner join rstOrders on rstSites.SiteId = rstOrders.Site_Id 
	                    inner join rstShipments on rstOrders.OrderId = rstShipments.Order_ID 
                    where 
	                    rstSites.SiteName = ? and 
	                    rstOrders.OrderNumber = ? and 
                        rstShipments.ShipmentNumber = case when len(?) = 0 then rstShipments.ShipmentNumber else ? end
                    ";

			QueryParameters p = new QueryParameters();
			p.Add("@siteName", dsBase.SiteName);
			p.Add("@orderNumber", dsBase.OrderNumber);
			p.Add("@shipmentNumberTest", dsBase.ShipmentNumber);
			p.Add("@shipmentNumber", dsBase.ShipmentNumber);
			object count = DatabaseClient.ExecuteScalar(Connections.WeltaZo, commandText, p);

			if (count == null || count == DBNull.Value)
				return false;

			return (int)count > 0;
		}

		/// <summary>
		/// Only SHIP, CLOSE and HOLD, in any case, lock a shipment. Every other status, including
		/// OPEN and VOID, is editable. A null status throws NullReferenceException.
		/// </summary>
		public static bool ShipmentIsEditable(string status) {
			if (status.Equals("SHIP", StringComparison.InvariantCultureIgnoreCase))
				return false;
			if (status.Equals("CLOSE", StringComparison.InvariantCultureIgnoreCase))
				return false;
			if (status.Equals("HOLD", StringComparison.InvariantCultureIgnoreCase))
				return false;

			return true;
		}

		/// <summary>
		/// Counts only packages in status SHIP or HOLD, so a package in any other status reads as
		/// not existing. A null or DBNull count is treated as existing.
		/// </summary>
		private bool PackageExists(dsBaseClass dsBase) {
			string commandText = @"
                    select 
	                    count(1) 
                    from 
	                    rstSites
	                    inner join rstOrders on rstSites.SiteId = rstOrders.Site_Id 
	                    inner join rstShipments on rstOrders.OrderId = rstShipments.Order_ID
                        inner join rstPackages on rstShipments.ShipmentId = rstPackages.Shipment_Id 
                    where 
	                    rstSites.SiteName = ? and 
	                    rstOrders.OrderNumber = ? and 
                        rstShipments.ShipmentNumber = ? and 
						rstPackages.PackageNumber = ? and 
                        rstPackages.Status in ('SHIP','HOLD');
                    ";

			QueryParameters p = new QueryParameters();
			p.Add("@siteName", dsBase.SiteName);
			p.Add("@orderNumber", dsBase.OrderNumber);
			p.Add("@shipmentNumber", dsBase.ShipmentNumber);
			p.Add("@packageNumber", dsBase.CurrentPackage);
			object count = DatabaseClient.ExecuteScalar(Connections.WeltaZo, commandText, p);

			if (count == null || count == DBNull.Value)
				return true;

			// If Package is not found then it can be overwritten
			return (int)count > 0;
		}

		#endregion Create/Add

		#region Void Package

		/// <summary>
		/// Parses the package number, so "3" becomes 3 and "3a" throws ArgumentException before
		/// anything is voided.
		/// </summary>
		public int VoidPackage(string siteName, string orderNumber, string shipmentNumber, string packageNumber) {
			int packageId;
			if (!int.TryParse(packageNumber, out packageId))
				throw new ArgumentException("Package Number is not valid");

			return VoidPackage(siteName, orderNumber, shipmentNumber, packageId);
		}

		/// <summary>
		/// Always returns 0 once the helper call finishes.
		/// </summary>
		public int VoidPackage(string siteName, string orderNumber, string shipmentNumber, int packageNumber) {
			ManagedObjectHelper moh = new ManagedObjectHelper();
			moh.VoidPackage(siteName, orderNumber, shipmentNumber, Convert.ToInt32(packageNumber));

			return 0;
		}

		#endregion Void Package

		#region Ship - Package/Shipment

		/// <summary>
		/// Validation runs first, so a missing required special service stops the ship before the
		/// helper is called. The five workstation and user fields are saved and written back after
		/// ShipPackage, replacing whatever that call left in them. If ShipPackage throws, they are
		/// not restored.
		/// </summary>
		public void PackageShip(dsBaseClass dsBase) {
			ValidateSpecialServicesForShip(dsBase);
			string workstationName = dsBase.WorkstationName;
			string peripheralName = dsBase.PeripheralName;
			string peripheralPort = dsBase.PeripheralPort;
			string usertGroup = dsBase.UserGroup;
			string userName = dsBase.UserName;
			ManagedObjectHelper moh = new ManagedObjectHelper();
			moh.ShipPackage(dsBase);
			dsBase.WorkstationName = workstationName;
			dsBase.PeripheralName = peripheralName;
			dsBase.PeripheralPort = peripheralPort;
			dsBase.UserGroup = usertGroup;
			dsBase.UserName = userName;
		}

		/// <summary>
		/// Same save-and-restore pattern as PackageShip, applied to the whole shipment.
		/// </summary>
		public void ShipmentShip(dsBaseClass dsBase) {
			ValidateSpecialServicesForShip(dsBase);
			string workstationName = dsBase.WorkstationName;
			string peripheralName = dsBase.PeripheralName;
			string peripheralPort = dsBase.PeripheralPort;
			string usertGroup = dsBase.UserGroup;
			string userName = dsBase.UserName;
			ManagedObjectHelper moh = new ManagedObjectHelper();
			moh.ShipShipment(dsBase);
			dsBase.WorkstationName = workstationName;
			dsBase.PeripheralName = peripheralName;
			dsBase.PeripheralPort = peripheralPort;
			dsBase.UserGroup = usertGroup;
			dsBase.UserName = userName;
		}

		#endregion Ship - Package/Shipment

		#region Close Carrier

		public string CloseCarrierByAccountNumber(string siteName, string siteCarrier, string accountNumber) {
			ManagedObjectHelper moh = new ManagedObjectHelper();
			return moh.CloseAccount(siteName, siteCarrier, accountNumber);
		}

		/// <summary>
		/// Returns 1 whenever the helper call does not throw.
		/// </summary>
		public int CloseCarrierBySiteCarrier(string siteName, string carrier) {
			ManagedObjectHelper moh = new ManagedObjectHelper();
			moh.CloseCarrier(siteName, carrier);

			return 1;
		}

		#endregion Close Carrier

		#region Email/Transmit Files

		/// <summary>
		/// When closeNumber is null or empty, nothing is transmitted, but 1 is still returned.
		/// </summary>
		public int TransmitFile(string siteName, string carrierAbbreviation, string accountNumber, string closeNumber, bool createFile,
							 bool uploadFile, bool overwrite) {
			if (!string.IsNullOrEmpty(closeNumber)) {
				ManagedObjectHelper moh = new ManagedObjectHelper();
				moh.TransmitFile(siteName, carrierAbbreviation, accountNumber, closeNumber, createFile, uploadFile, overwrite);
			}

			return 1;
		}

		#endregion Email/Transmit Files

		#region Option Codes

		public void CloseCarrierAll(string sSiteName) {
		}

		/// <summary>
		/// Case-insensitive mapping from a one-letter code: "t" gives ThirdParty, "R" gives
		/// Receiver, "c" gives Consignee. Null, empty or any other code gives Unknown.
		/// </summary>
		private BillingTypeOptions MakeBillingTypeOptions(string code) {
			if (string.IsNullOrEmpty(code))
				return BillingTypeOptions.Unknown;
			else if (code.Equals("T", StringComparison.InvariantCultureIgnoreCase))
				return BillingTypeOptions.ThirdParty;
			else if (code.Equals("R", StringComparison.InvariantCultureIgnoreCase))
				return BillingTypeOptions.Receiver;
			else if (code.Equals("C", StringComparison.InvariantCultureIgnoreCase))
				return BillingTypeOptions.Consignee;
			else
				return BillingTypeOptions.Unknown;

		}

		/// <summary>
		/// Only rows for the current package are sent. Flag "S" goes to the shipment and "P" goes
		/// to the package, and any other flag is ignored. A hazmat service name also pushes the
		/// hazmat rows for the package.
		/// </summary>
		public void SetSpecialServices(dsBaseClass dsBase) {
			if (!DataServices.HasRows(dsBase.SpecialServicesDataSet))
				return;

			foreach (var row in dsBase.SpecialServicesDataSet.SpecialServicesTable) {
				if (row.CurrentPackage == dsBase.CurrentPackage) {
					if (row.ShipmentPackageFlag.Equals("S", StringComparison.InvariantCultureIgnoreCase)) {
						SetShipmentSpecialServices(row, dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CarrierAbbrev, dsBase.ActualService, dsBase.RequestedService);
						if (IsHazmat(row.SpecialServiceName))
							SetPackageHazmat(dsBase);
					}
					if (row.ShipmentPackageFlag.Equals("P", StringComparison.InvariantCultureIgnoreCase)) {
						SetPackageSpecialServices(row, dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage, dsBase.CarrierAbbrev, dsBase.ActualService, dsBase.RequestedService);
						if (IsHazmat(row.SpecialServiceName))
							SetPackageHazmat(dsBase);
					}
				}
			}
		}

		/// <summary>
		/// Exact, case-sensitive match against these four names only.
		/// </summary>
		private bool IsHazmat(string specialServiceName) {
			return
			specialServiceName == "Hazardous Materials"
			|| specialServiceName == "Accessible Dangerous Goods"
			|| specialServiceName == "Inaccessible Dangerous Goods"
			|| specialServiceName == "Dangerous Goods";
		}

		public void SetPackageSpecialServices(DataRow t, string siteName, string orderNumber, string shipmentNumber,
			int currentPackage, string carrierAbbreviation, string carrierServiceCode, string siteServiceCode) {
			ManagedObjectHelper moh = new ManagedObjectHelper();
			// The first column of the row is passed as a string alongside the whole row.
			moh.AddPackageSpecialService(siteName, orderNumber, shipmentNumber, currentPackage.ToString(), carrierAbbreviation, carrierServiceCode, siteServiceCode, t[0].ToString(), t);
		}

		private void SetShipmentSpecialServices(DataRow t, string siteName, string orderNumber, string shipmentNumber,
			string carrierAbbreviation, string carrierServiceCode, string siteServiceCode) {
			ManagedObjectHelper moh = new ManagedObjectHelper();
			moh.AddShipmentSpecialService(siteName, orderNumber, shipmentNumber, carrierAbbreviation, carrierServiceCode, siteServiceCode, t[0].ToString(), t);
		}

		/// <summary>
		/// Only the first row of the first table is sent, even if the export table holds more.
		/// </summary>
		public void SetShipmentExportData(dsBaseClass dsBase) {
			if (dsBase.ShipmentExportDataSet != null && dsBase.ShipmentExportDataSet.ShipmentExportTable.Rows.Count > 0) {
				ManagedObjectHelper moh = new ManagedObjectHelper();
				moh.SetShipmentExport(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.ShipmentExportDataSet.Tables[0].Rows[0]);
			}
		}

		public void SetPackageSwog(dsBaseClass dsBase) {
			if (DataServices.HasRows(dsBase.SwogDataSet)) {
				// Only SWOG rows whose PackageNumber equals CurrentPackage are added.
				foreach (var packageSWOG in dsBase.SwogDataSet.SwogTable.Where(x => x.PackageNumber == dsBase.CurrentPackage)) {
					ManagedObjectHelper moh = new ManagedObjectHelper();
					moh.AddPackageSwog(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage.ToString(), packageSWOG);
				}
			}
		}

		public void SetPackageCommodities(dsBaseClass dsBase) {
			if (DataServices.HasRows(dsBase.PackageCommoditiesDataSet)) {
				foreach (DataRow packageCommodities in dsBase.PackageCommoditiesDataSet.Tables[0].Rows) {
					// A row is sent only when it is flagged Added and belongs to the current
					// package.
					if (Convert.ToBoolean(packageCommodities["Added"]) && Convert.ToInt32(packageCommodities["PackageNumber"]) == dsBase.CurrentPackage) {
						ManagedObjectHelper moh = new ManagedObjectHelper();
						moh.AddPackageCommodity(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage.ToString(), packageCommodities);
					}
				}
			}
		}

		public void SetPackageHazmat(dsBaseClass dsBase) {
			if (DataServices.HasRows(dsBase.HazmatDataSet)) {
				// Every row of the hazmat table is added to the current package, with no filter by
				// package number.
				foreach (DataRow row in dsBase.HazmatDataSet.Tables[0].Rows) {
					ManagedObjectHelper moh = new ManagedObjectHelper();
					moh.AddPackageHazmat(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage.ToString(), row);
				}
			}
		}

		public void AddShipmentReferenceAddresses(dsBaseClass dsBase) {
			if (dsBase.ReferenceAddressDataSet.ReferenceAddressTable.Rows.Count == 0)
				return;

			// Rows without a ReferenceType are skipped.
			foreach (ReferenceAddressDataSet.ReferenceAddressTableRow row in dsBase.ReferenceAddressDataSet.ReferenceAddressTable.Rows) {
				if (!string.IsNullOrEmpty(row.ReferenceType)) {
					ManagedObjectHelper moh = new ManagedObjectHelper();
					moh.AddReferenceAddress(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, row.Company, row.Contact, row.Customer,
						row.AddressLine1, row.AddressLine2, row.AddressLine3, row.City, row.State, row.PostalCode, row.PhoneNumber,
						row.FaxNumber, row.EmailAddress, row.CountryName, row.ReferenceType, row.ReferenceNumber);
				}
			}
		}

		/// <summary>
		/// Only for DALSALOR and UHS, case-insensitive. When quantity is zero or less, "1 FIBERBOARD
		/// BOX" becomes quantity 1 and description "FIBERBOARD BOX".
		/// </summary>
		public void SetDalsalorHazmatPackagingType(dsBaseClass dsBase) {
			// DALSALOR wants us to use Quantity and Packaging Type separately. So try to extract the information we need out of the original string.
			if (string.Compare(dsBase.CarrierAbbrev, "DALSALOR", true) == 0 || string.Compare(dsBase.CarrierAbbrev, "UHS", true) == 0) {
				// Only applies when the shipment is marked hazmat and hazmat rows exist.
				if (dsBase.IsHazmat && DataServices.HasRows(dsBase.HazmatDataSet)) {
					foreach (var hz in dsBase.HazmatDataSet.HazmatTable) {
						// Rows that already carry a positive quantity are left untouched. Only
						// rows at zero or less have the combined text split.
						if (InputConverter.GetOptionalIntegerValue(hz["GHPackagingTypeQuantity"]) <= 0) {
							PackagingTypeInfo packInfo = PackagingTypeInfo.Parse(hz["GHPackagingType"].ToString());
							if (!packInfo.IsValid)
								throw new Exception("Unable to set Packaging Type and Quantity for Hazardous Materials. Packaging Type format must be <quantity> followed by <description> i.e. 1 FIBERBOARD BOX");
							hz["GHPackagingTypeQuantity"] = packInfo.Quantity;
							hz["GHPackagingType"] = packInfo.Description;
						}
					}
					// Marks the rewritten rows as unchanged, so change tracking no longer sees the
					// split values as edits.
					dsBase.HazmatDataSet.AcceptChanges();
				}
			}
		}

		/// <summary>
		/// Returns the helper's inspection result directly.
		/// </summary>
		public bool Inspect(dsBaseClass dsBase) {
			ManagedObjectHelper moh = new ManagedObjectHelper();
			return moh.InspectShipment(dsBase);
		}

		#endregion Option Codes

		#region ShipLabel

		/// <summary>
		/// The hazmat split runs first so that both the one-of-one path and the multi-step path see
		/// separate quantity and description values.
		/// </summary>
		public void BaseQuickShip(dsBaseClass dsBase) {
			SetDalsalorHazmatPackagingType(dsBase);

			if (CanShipAsOneOfOneShipment(dsBase)) {
				ShipAsOneOfOneShipment(dsBase);
			}
			else {
				// A new shipment is created together with its export data and reference addresses.
				// An existing shipment is instead edited or checked below.
				if (!ShipmentForOrderExists(dsBase)) {
					ManagedObjectHelper moh = new ManagedObjectHelper();
					moh.CreateShipment(dsBase);
					SetShipmentExportData(dsBase);
					AddShipmentReferenceAddresses(dsBase);
				}
				else {
					string shipmentStatus = dataServices.GetShipmentStatus(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber);

					// On a recall for a generic carrier, an open, held or shipped shipment is
					// voided. Its status then becomes VOID, which ShipmentIsEditable accepts, so
					// the shipment is edited rather than rejected.
					if (dsBase.IsRecall) {
						if (shipmentStatus == "HOLD" || shipmentStatus == "SHIP" || shipmentStatus == "OPEN") {
							if (SimpleCarrierInfoHelper.IsGenericCarrier(dsBase.CarrierAbbrev).GetValueOrDefault()) {
								ManagedObjectHelper moh = new ManagedObjectHelper();
								moh.VoidShipment(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber);
								shipmentStatus = "VOID";
							}
						}
					}
					if (ShipmentIsEditable(shipmentStatus)) {
						ManagedObjectHelper moh = new ManagedObjectHelper();
						moh.EditShipment(dsBase);

						SetShipmentExportData(dsBase);
						AddShipmentReferenceAddresses(dsBase);
					}
					else if (PackageExists(dsBase)) {
						throw new ArgumentException(string.Format("Package #{0} already exists. Status is {1}", dsBase.CurrentPackage, shipmentStatus));
					}
				}

				// Order matters. The package must exist before its special services are attached
				// and before it is shipped, and the shipment is shipped only after its packages.
				CreatePackage(dsBase);
				SetSpecialServices(dsBase);
				PackageShip(dsBase);
				if (DoShipmentShip(dsBase)) {
					ShipmentShip(dsBase);
				}
			}
		}

		/// <summary>
		/// Validates against the local request first, then ships the shipment and its single
		/// package in one helper call.
		/// </summary>
		public void ShipAsOneOfOneShipment(dsBaseClass dsBase) {
			ValidateSpecialServicesForShipAsOneOfOne(dsBase);
			try {
				ManagedObjectHelper moh = new ManagedObjectHelper();
				moh.ShipOneOfOne(dsBase);
			}
			catch (Exception e) {
				// When the helper refuses to alter the shipment and the package is already SHIP or
				// HOLD, a clearer ArgumentException naming the package and status replaces the
				// helper's error. In every other case the original exception is rethrown.
				if (e.Message.StartsWith("Shipment cannot be altered", StringComparison.InvariantCultureIgnoreCase)) {
					string shipmentStatus = dataServices.GetShipmentStatus(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber);

					if (PackageExists(dsBase))
						throw new ArgumentException(string.Format("Package #{0} already exists. Status is {1}", dsBase.CurrentPackage, shipmentStatus));
				}
				throw e;
			}
		}

		/// <summary>
		/// More than one package always rules this path out. A carrier that is not generic,
		/// including an unknown one where IsGenericCarrier gives null, always takes it.
		/// </summary>
		public static bool CanShipAsOneOfOneShipment(dsBaseClass dsBase) {
			if (dsBase.TotalPackages > 1)
				return false;
			// Generic Carrier ProCost Database Columns
			if (SimpleCarrierInfoHelper.IsGenericCarrier(dsBase.CarrierAbbrev).GetValueOrDefault()) {
				// RECALL property not available to us. RECALL creates a new shipment label for the same order
				if (dsBase.IsRecall)
					return false;
				// If there is a tracking number then we are not done processing (connect time per package)
				if (!string.IsNullOrEmpty(dsBase.TrackingNumber))
					return false;
				// Rates are rounded to 2 places with banker's rounding before the test: 0.005
				// becomes 0.00 and does not block, while 0.006 becomes 0.01 and does.
				if (Decimal.Round(dsBase.PubRate, 2) > 0)
					return false;
				if (Decimal.Round(dsBase.NegRate, 2) > 0)
					return false;
				if (Decimal.Round(dsBase.AltPubRate, 2) > 0)
					return false;
				if (Decimal.Round(dsBase.AltNegRate, 2) > 0)
					return false;
			}
			return true;
		}

		/// <summary>
		/// A single-package shipment is always complete. Otherwise the shipment ships only when
		/// every package has reached the state checked for its carrier. The carrier codes here are
		/// compared case-sensitively.
		/// </summary>
		public static bool DoShipmentShip(dsBaseClass dsBase) {
			if (dsBase.TotalPackages == 1) {
				return true;
			}

			// A new DataServices is created because this static method cannot reach the instance
			// field.
			DataServices ds = new DataServices();
			if (dsBase.CarrierAbbrev == "FSD" || dsBase.CarrierAbbrev == "UHS") {
				// FedEx routing code would return this label is not the final label of the shipment and that label should be scanned
				return ds.QueryAllPackagesRecorded(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber);
			}
			else {
				return ds.QueryAllPackagesShipped(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber);
			}
		}

		#endregion ShipLabel
	}
}
