using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Data;
using System.Xml.Serialization;
using System.ComponentModel;

using WeltaZo.Plugins;
using WeltaZo.Plugins.dsBaseClass;

namespace WeltaZo.Web.Components
{
	#region Empty Plug-In Classes

	public class EmptyLoginPlugin: EmptyPlugin, WeltaZo.Plugins.ILoginPlugin
	{
        #region ILoginPlugin Members

        public void Login(string username, string password, out string authId, out bool mustChangePassword, out string appUser, out WeltaZo.Plugins.LoginRole role, out string defaultSite, out string defaultWorkstation)
        {
            throw new System.NotImplementedException();
        }

        public void GetUserSites(string authId, string appUser, WeltaZo.Plugins.LoginRole role, string[] activeSites, out string[] sites)
        {
            throw new System.NotImplementedException();
        }

        public void Logout(string authId)
        {
            throw new System.NotImplementedException();
        }

        public void ChangePassword(string authId, string username, string oldPassword, string newPassword)
        {
            throw new System.NotImplementedException();
        }

        #endregion
    }

	/// <summary>
	/// Each bool overload returns true and each dsBaseClass overload returns its argument
	/// unchanged. The label data therefore reaches the caller as it was passed in.
	/// </summary>
	public class EmptyLabelPlugin : EmptyPlugin, WeltaZo.Plugins.ILabelPlugin
	{
        #region ILabelPlugin Members

        public bool After_PrintLabel(StringDictionary sd)
        {
            return true;
        }

        public dsBaseClass After_PrintLabel(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public bool Before_PrintLabel(StringDictionary sd)
        {
            return true;
        }

        public dsBaseClass Before_PrintLabel(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public bool OnPrintLabel(StringDictionary sd)
        {
            return true;
        }

        public dsBaseClass OnPrintLabel(dsBaseClass dsBase)
        {
            return dsBase;
        }

        #endregion
    }

	/// <summary>
	/// All three hooks are empty, so the package commodity data is neither checked nor changed.
	/// SimplePackageContentsPlugin below is the version that validates it.
	/// </summary>
	public class EmptyPackageContentsPlugin : EmptyPlugin, IPackageContentsPlugin
	{
        #region IPackageContentsPlugin Members

        public void After_PackageContents(WeltaZo.Plugins.dsBaseClass.dsBaseClass dsBase)
		{
		}

		public void Before_PackageContents(WeltaZo.Plugins.dsBaseClass.dsBaseClass dsBase)
		{
		}

		public void On_PackageContents(WeltaZo.Plugins.dsBaseClass.dsBaseClass dsBase)
		{
		}

        #endregion
    }	

	/// <summary>
	/// Every Create method ignores its arguments and returns 0, and IdocPluginName returns an empty
	/// string rather than null.
	/// </summary>
	public class EmptyIdocPlugin : EmptyPlugin, WeltaZo.Plugins.IIdocPlugin
	{
        #region IIdocPlugin Members

        public int CreateDocHeader(string DocNumber)
        {
            return 0;
        }

        public int CreateFrom(int DocHeaderId, string DocNumber, string FromCust, string FromCompany, string FromContact, string FromAddr1, string FromAddr2, string FromAddr3, string FromCity, string FromState, string FromPostal, string FromCountry, string FromPhone, string FromFax, string FromEmail, string FromEin, string FromEinType, string FromRefDesc, string FromRefNo, string FromAcct)
        {
            return 0;
        }

        public int CreateGeneral(string DocNumber, string ShipDate, string ExpireDate, bool PartyToTrans, int TotalPackages, decimal TotActualWeight, decimal TotShipWeight, decimal TotVolume, string Scac, string InlandCarrier, string InlandPro, string OriginPoint, string OriginCountry, string TranShipCtry, string TransMode, string LoadingPier, string ExportPort, string UnloadPort, string GblNumber, bool Container, string ContainerNo, string ContainerType, string SealNo, string Marks, string EntryNo, string InbondCode, bool Hazmat, bool RoutedTrans)
        {
            return 0;
        }

        public int CreateGeneral2(string DocNumber, string SaleTerms, string TradeTerms, string CreditTerms, string PayTerms, string FundsType, decimal HandlingFee, decimal OceanAirCost, decimal DecValue, decimal InlandFgt, bool InsFlag, decimal InsAmt, decimal InsCost, string OtherDesc1, decimal OtherChg1, string OtherDesc2, decimal OtherChg2, string OtherDesc3, decimal OtherChg3)
        {
            return 0;
        }

        public int CreateGeneral3(string DocNumber, string Shipper, string ShipperTitle, string ShipperPhone, string ShipperFax, string ShipperEmail, string DelNotes, string DocEnclosed, string SpclNotes, string Comments, string DescGoods, string DutyDesc, string ReasonForExport, string DestControlStatement, string DeclarationStatement)
        {
            return 0;
        }

        public int CreateShipTo(int DocHeaderId, string DocNumber, string ShipToCust, string ShipToCompany, string ShipToContact, string ShipToAddr1, string ShipToAddr2, string ShipToAddr3, string ShipToCity, string ShipToState, string ShipToPostal, string ShipToCountry, string ShipToPhone, string ShipToFax, string ShipToEmail, string ShipToEin, string ShipToEinType, string ShipToRefDesc, string ShipToRefNo, string ShipToAcct)
        {
            return 0;
        }

        public int CreateShipping(string DocNumber, string OrderNumber, string ShipmentNumber, string Carrier, string CarrierService, string AccountNumber, string AccountName, string TrackNo)
        {
            return 0;
        }

        public int CreateSoldTo(int DocHeaderId, string DocNumber, string SoldToCust, string SoldToCompany, string SoldToContact, string SoldToAddr1, string SoldToAddr2, string SoldToAddr3, string SoldToCity, string SoldToState, string SoldToPostal, string SoldToCountry, string SoldToPhone, string SoldToFax, string SoldToEmail, string SoldToEin, string SoldToEinType, string SoldToRefDesc, string SoldToRefNo, string SoldToAcct)
        {
            return 0;
        }

        public string IdocPluginName()
        {
            return string.Empty;
        }

        /// <summary>
        /// Both detail methods return a new DataSet with no tables, not null. Callers that read a
        /// table by index or name will find nothing there.
        /// </summary>
        public DataSet LineItemDetail(string DocNumber, string OrderNumber, string ShipmentNumber)
        {
            return new DataSet();
        }

        public DataSet PartDetail(string DocNumber, string OrderNumber, string ShipmentNumber, string MasterItemPartNo)
        {
            return new DataSet();
        }

        #endregion
    }
	
	/// <summary>
	/// Implements the first shipments interface, whose hooks take only the dataset. Value-returning
	/// hooks pass dsBase straight through, and the void and reset hooks do nothing.
	/// </summary>
	public class EmptyShipmentsPlugin1 : EmptyPlugin, WeltaZo.Plugins.IShipmentsPlugin
	{
        #region IShipmentsPlugin Members

        public WeltaZo.Plugins.dsBaseClass.dsBaseClass After_International(WeltaZo.Plugins.dsBaseClass.dsBaseClass dsBase)
        {
            return dsBase;
        }

        public WeltaZo.Plugins.dsBaseClass.dsBaseClass After_Last_Package(WeltaZo.Plugins.dsBaseClass.dsBaseClass dsBase)
        {
            return dsBase;
        }

        public WeltaZo.Plugins.dsBaseClass.dsBaseClass After_Lookup(WeltaZo.Plugins.dsBaseClass.dsBaseClass dsBase)
        {
            return dsBase;
        }

        public WeltaZo.Plugins.dsBaseClass.dsBaseClass After_Peripherals(WeltaZo.Plugins.dsBaseClass.dsBaseClass dsBase)
        {
            return dsBase;
        }

        public WeltaZo.Plugins.dsBaseClass.dsBaseClass After_RateShop(WeltaZo.Plugins.dsBaseClass.dsBaseClass dsBase)
        {
            return dsBase;
        }

        public WeltaZo.Plugins.dsBaseClass.dsBaseClass After_SWOG_Add(WeltaZo.Plugins.dsBaseClass.dsBaseClass dsBase)
        {
            return dsBase;
        }

        public WeltaZo.Plugins.dsBaseClass.dsBaseClass After_Ship(WeltaZo.Plugins.dsBaseClass.dsBaseClass dsBase)
        {
            return dsBase;
        }

        public WeltaZo.Plugins.dsBaseClass.dsBaseClass Before_International(WeltaZo.Plugins.dsBaseClass.dsBaseClass dsBase)
        {
            return dsBase;
        }

        public dsBaseClass Before_Lookup(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public dsBaseClass Before_RateShop(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public dsBaseClass Before_SWOG_Add(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public dsBaseClass Before_Ship(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public dsBaseClass GetDropDownListValues(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public dsBaseClass GetShippingNotes(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public dsBaseClass On_Lookup(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public dsBaseClass On_Shipment_Totals(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public void On_VoidPackage(dsBaseClass dsBase)
        {
        }

        public void On_VoidShipment(dsBaseClass dsBase)
        {
        }

        public void ResetPage()
        {
        }

        public dsBaseClass SetDropDownListValues(dsBaseClass dsBase)
        {
            return dsBase;
        }

        #endregion
    }

	/// <summary>
	/// Matches EmptyShipmentsPlugin1 but for IShipmentsPlugin2. Several of its hooks also take
	/// lookup input or package and shipment output objects, and those extra arguments are ignored.
	/// </summary>
	public class EmptyShipmentsPlugin : EmptyPlugin, IShipmentsPlugin2
	{
        #region IShipmentsPlugin2 Members

        public void ResetPage()
        {
        }

        public void On_Lookup(dsBaseClass dsBase, WeltaZo.Plugins.DataIn.LookupDataIn dataIn)
        {
        }

        public dsBaseClass Before_Lookup(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public dsBaseClass After_Lookup(dsBaseClass dsBase)
        {
            return dsBase;
        }


        public dsBaseClass Before_Ship(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public dsBaseClass After_Ship(dsBaseClass dsBase, WeltaZo.Plugins.DataOut.PackageDataOut package)
        {
            return dsBase;
        }



        public dsBaseClass On_Shipment_Totals(dsBaseClass dsBase, WeltaZo.Plugins.DataOut.PackageDataOut package, WeltaZo.Plugins.DataOut.ShipmentDataOut shipment)
        {
            return dsBase;
        }



        public dsBaseClass After_Last_Package(dsBaseClass dsBase, WeltaZo.Plugins.DataOut.PackageDataOut package, WeltaZo.Plugins.DataOut.ShipmentDataOut shipment)
        {
            return dsBase;
        }

        public dsBaseClass After_Peripherals(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public void On_VoidShipment(dsBaseClass dsBase, WeltaZo.Plugins.DataOut.ShipmentDataOut shipment)
        {
        }

        public void On_VoidPackage(dsBaseClass dsBase, WeltaZo.Plugins.DataOut.PackageDataOut package)
        {
        }


        public dsBaseClass GetShippingNotes(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public dsBaseClass GetDropDownListValues(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public dsBaseClass SetDropDownListValues(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public dsBaseClass Before_SWOG_Add(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public dsBaseClass After_SWOG_Add(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public dsBaseClass Before_International(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public dsBaseClass After_International(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public dsBaseClass Before_RateShop(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public dsBaseClass After_RateShop(dsBaseClass dsBase)
        {
            return dsBase;
        }

        #endregion
    }

	/// <summary>
	/// All five shipment history hooks are empty, so voiding, holding, releasing or label printing
	/// gets no extra plugin behaviour.
	/// </summary>
	public class EmptyShipmentHistoryPlugin: EmptyPlugin, IShipmentHistoryPlugin
	{
        #region IShipmentHistoryPlugin Members

        public void On_VoidPackage(dsBaseClass dsBase)
        {
        }

        public void On_VoidShipment(dsBaseClass dsBase)
        {
        }

        public void On_HoldShipment(dsBaseClass dsBase)
        {
        }

        public void On_ReleaseShipment(dsBaseClass dsBase)
        {
        }

        public void On_LabelPrint(dsBaseClass dsBase)
        {
        }

        #endregion
    }
	
	/// <summary>
	/// Describes itself with empty carrier and name strings but fixed enum values. It returns no
	/// parameters, and no report or validator.
	/// </summary>
	public class EmptyReportPlugin : EmptyPlugin, IReportPlugin
	{
        #region IReportPlugin Members

        /// <summary>
        /// The enum values are set explicitly, so the identifier always reports the Reporting
        /// location, the Service group and the Plugin type.
        /// </summary>
        public WeltaZo.Plugins.ReportIdentifier GetIdentifier()
        {
            return new WeltaZo.Plugins.ReportIdentifier()
            {
                CarrierAbbreviation = string.Empty,
                Name = string.Empty,
                ReportAccessLocation = WeltaZo.Plugins.ReportAccessLocation.Reporting,
                ReportGroup = WeltaZo.Plugins.ReportGroup.Service,
                ReportType = WeltaZo.Plugins.ReportType.Plugin
            };
        }

        public System.Collections.Generic.HashSet<WeltaZo.Plugins.InputParameter> GetParameters()
        {
            return new System.Collections.Generic.HashSet<WeltaZo.Plugins.InputParameter>();
        }

        /// <summary>
        /// Returns null rather than an empty ReportData, as does GetValidator below. Callers must
        /// test for null before using either result.
        /// </summary>
        public WeltaZo.Plugins.ReportData GetReport(System.Collections.Generic.IEnumerable<WeltaZo.Plugins.InputParameter> parameters)
        {
            return null;
        }

        public WeltaZo.Plugins.Validator<WeltaZo.Plugins.InputParameter> GetValidator()
        {
            return null;
        }

        /// <summary>
        /// The add and remove accessors wrap each handler in a new NoDataReturnedDelegate and
        /// attach it to, or detach it from, the public noDataEvent field below.
        /// </summary>
        public virtual event NoDataReturnedDelegate NoDataReturned
        {
            add
            {
                noDataEvent += new NoDataReturnedDelegate(value);
            }
            remove
            {
                noDataEvent -= new NoDataReturnedDelegate(value);
            }
        }

        /// <summary>
        /// The null test means the event is raised only when at least one handler is attached. With
        /// no subscribers the call does nothing.
        /// </summary>
        protected virtual void OnNoDataReturned()
        {
            if (noDataEvent != null) noDataEvent();
        }

        public event WeltaZo.Plugins.NoDataReturnedDelegate noDataEvent;

        #endregion
    }

	/// <summary>
	/// Every recording hook, from PreShip through VoidPackage, has an empty body, so no shipment or
	/// package event is recorded.
	/// </summary>
	public class EmptyShipmentRecorderPlugin : EmptyPlugin, IShipmentRecorderPlugin
	{
		#region IShipmentRecorderPlugin Members

		public void PreShip(WeltaZo.Plugins.dsBaseClass.dsBaseClass dsBase)
		{
		}

		public void ShipPackage(WeltaZo.Plugins.dsBaseClass.dsBaseClass dsBase)
		{
		}

		public void ShipShipment(WeltaZo.Plugins.dsBaseClass.dsBaseClass dsBase)
		{ }

		public void HoldShipment(WeltaZo.Plugins.dsBaseClass.dsBaseClass dsBase)
		{ }

		public void ReleaseShipment(WeltaZo.Plugins.dsBaseClass.dsBaseClass dsBase)
		{ }

		public void VoidShipment(WeltaZo.Plugins.dsBaseClass.dsBaseClass dsBase)
		{ }

		public void VoidPackage(WeltaZo.Plugins.dsBaseClass.dsBaseClass dsBase)
		{ }
		#endregion
	}

	/// <summary>
	/// SetSpecialServices leaves the dataset as it is, so no special services are added or removed.
	/// </summary>
	public class EmptySpecialServicePlugin : EmptyPlugin, WeltaZo.Plugins.ISpecialServicePlugin
	{ 
		public void SetSpecialServices(WeltaZo.Plugins.dsBaseClass.dsBaseClass dsBase)
		{
		}
	}

	/// <summary>
	/// Unlike the Empty classes, this class implements IPackageContentsPlugin directly and does not
	/// derive from EmptyPlugin. It validates and adjusts the PackageCommoditiesTable rows that
	/// belong to dsBase.CurrentPackage.
	/// </summary>
	public class SimplePackageContentsPlugin : IPackageContentsPlugin
	{

		#region IPackageContentsPlugin Members

		public void Before_PackageContents(dsBaseClass dsBase)
		{
		}

		/// <summary>
		/// Works in two passes. It first rejects any negative quantity in the current package. It
		/// then walks the rows edited since the last AcceptChanges, checks each against its ordered
		/// quantity and commits it.
		/// </summary>
		public void On_PackageContents(dsBaseClass dsBase)
		{
			// This pre-check covers every row of the current package, whether edited or not.
			if (dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable
				.Where(x => x.PackageNumber == dsBase.CurrentPackage)
				.Any(x => x.CommodityQuantity < 0))
			{
				// RejectChanges is called on the whole DataSet, so every uncommitted edit in all
				// of its tables is rolled back before the exception is thrown.
				dsBase.PackageCommoditiesDataSet.RejectChanges();
				throw new PluginException(typeof(IPackageContentsPlugin), "Quantity must be greater than zero.");
			}

			// The ModifiedCurrent state limits the view to rows changed since their last
			// AcceptChanges. Rows that are unchanged, newly added or deleted are left out. The row
			// filter is built by joining CurrentPackage into the expression text.
			DataView modifiedView = new DataView(dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable,
				"PackageNumber = " + dsBase.CurrentPackage, "", DataViewRowState.ModifiedCurrent);

			for (int i = 0; i < modifiedView.Count; i++)
			{
				int orderQuantity;
				int assignQuantity;
				int totalQuantity;

				// The assigned quantity comes from CommodityQuantity, and the ordered quantity
				// from SalesOrderQuantity on the same row.
				assignQuantity = modifiedView[i].Row.Field<int>("CommodityQuantity");
				orderQuantity = modifiedView[i].Row.Field<int>("SalesOrderQuantity");

				// Adds this row's assignment to the CommodityQuantity of every row with the same
				// order and part whose PackageNumber differs from dsBase.PackageNumber. For
				// example, with 10 ordered, 6 placed elsewhere and 3 assigned here, the total is 9
				// and the remaining quantity becomes 1.
				totalQuantity = assignQuantity +
					dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable
					.Where(x => x.OrderNumber == modifiedView[i].Row.Field<string>("OrderNumber")
						&& x.PartNumber == modifiedView[i].Row.Field<string>("PartNumber")
						&& x.PackageNumber != dsBase.PackageNumber)
					.Sum(x => x.CommodityQuantity);

				// The over-order test runs before the negative test. In the example above,
				// assigning 5 gives a total of 11, which exceeds 10, so this row is reverted and
				// the error reports the over-assignment.
				if (totalQuantity > orderQuantity)
				{
					// Only this row is rolled back here. Rows handled earlier in the loop have
					// already been committed, so their new quantities stay.
					modifiedView[i].Row.RejectChanges();
					throw new PluginException(typeof(IPackageContentsPlugin), "Assigned quantity cannot be more than the ordered quantity.");
				}
				else if (assignQuantity < 0)
				{
					modifiedView[i].Row.RejectChanges();
					throw new PluginException(typeof(IPackageContentsPlugin), "Assigned quantity cannot be less than 0.");
				}

				((PackageCommoditiesDataSet.PackageCommoditiesTableRow)modifiedView[i].Row).RemainingQuantity = Math.Max(orderQuantity - totalQuantity, 0);
				// Commits the row together with its new RemainingQuantity, so a later
				// RejectChanges on the row or the DataSet no longer undoes it. Because the check
				// passed, orderQuantity minus totalQuantity is not negative, and Math.Max keeps
				// the result at 0 or above.
				modifiedView[i].Row.AcceptChanges();
			}
		}

		/// <summary>
		/// Expected to run after On_PackageContents. It commits the table, then removes rows of the
		/// current package whose CommodityQuantity is zero or below.
		/// </summary>
		public void After_PackageContents(dsBaseClass dsBase)
		{
			// Commits the pending edits first, so the removal below starts from committed rows and
			// the edits cannot be rolled back together with it.
			dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.AcceptChanges();
			var deleteRows = dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable
				.Where(x => x.CommodityQuantity <= 0 && x.PackageNumber == dsBase.CurrentPackage);

			// Returns early when no row of the current package has a quantity of zero or less.
			if (deleteRows == null || deleteRows.Count() < 1) return;

			// ToList copies the matching rows before any are removed. Removing rows while the lazy
			// Where query is still reading the table would change the collection being enumerated.
			var list = deleteRows.ToList();
			for (int i = 0; i < list.Count; i++)
			{
				dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.RemovePackageCommoditiesTableRow(list[i]);
			}
			// A final AcceptChanges commits the removals, so the table holds no rows in a pending
			// or deleted state.
			dsBase.PackageCommoditiesDataSet.AcceptChanges();
		}

		#endregion
	}

	/// <summary>
	/// After_Ship does nothing. On_QuickRate returns an empty array, never null, so callers can
	/// enumerate the result safely even when no external rates exist.
	/// </summary>
	public class EmptyExternalRatePlugin : EmptyPlugin, IExternalRatePlugin
	{
		public void After_Ship(dsBaseClass dsBase)
		{
		}

		public IEnumerable<ExternalRateResult> On_QuickRate(dsBaseClass dsBase, IEnumerable<SiteServiceInfo> siteServiceInfo)
		{
			return new ExternalRateResult[] { };
		}
	}

	/// <summary>
	/// Both pickup hooks ignore the time settings and return dsBase unchanged.
	/// </summary>
	public class EmptyDailyPickupPlugin : EmptyPlugin, IDailyPickupPlugin
	{		
		public dsBaseClass On_Lookup(dsBaseClass dsBase, IEnumerable<PickupTimeSetting> settings)
		{
			return dsBase;
		}

		public dsBaseClass On_Ship(dsBaseClass dsBase, IEnumerable<PickupTimeSetting> settings)
		{
			return dsBase;
		}
	}

	#endregion
}
