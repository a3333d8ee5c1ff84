using System;
using System.Collections.Generic;
using System.Linq;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Plugins.Dispatch;
using WeltaZo.Plugins.Core;
#endif
using System.ComponentModel;

namespace WeltaZo.Plugins.dsBaseClass
{
    [Serializable]
    public class FreightDetails
    {
        private string bolNumber;

        private FreightTerms freightTerms;

        private string deliveryInstructions;

        private string hazmatContact;

        private string hazmatPhone;

        private int totalHandlingUnits;

        private string handlingUnitsUnitOfMeasure;

        private decimal additionalWeight;

        private string loadId;

        private string quoteId;

        private string shipperReference;

        private string consigneeReference;		

		/// <summary>
		/// The collections start empty rather than null, so callers can enumerate them without
		/// checking.
		/// </summary>
		public FreightDetails() {
			// Setting the collections directly in the constructor leaves IsModified false for a
			// new object.
			this.FreightUnits = new FreightUnit[0];
			this.FreightItems = new FreightItem[0];
			this.FakMap = new FreightFakMap[0];
			this.FreightOptions = new FreightOptions();
		}

		public void AddFreightUnit(FreightUnit item) {
			// Each add copies into a new list and replaces the property, so any sequence a caller
			// retrieved earlier is not changed under them.
			List<FreightUnit> newItems = new List<FreightUnit>(this.FreightUnits);
			newItems.Add(item);
			this.FreightUnits = newItems;
			this.IsModified = true;
		}

		/// <summary>
		/// A null newItems makes AddRange throw, and FreightUnits is left as it was.
		/// </summary>
		public void AddFreightUnits(IEnumerable<FreightUnit> newItems) {
			List<FreightUnit> allItems = new List<FreightUnit>(this.FreightUnits);
			allItems.AddRange(newItems);
			this.FreightUnits = allItems;
			this.IsModified = true;
		}

		/// <summary>
		/// Clearing does not set IsModified, unlike the add methods.
		/// </summary>
		public void ClearFreightUnits() {
			this.FreightUnits = new FreightUnit[0];
		}

		public void AddFreightItem(FreightItem item) {
			List<FreightItem> newItems = new List<FreightItem>(this.FreightItems);
			newItems.Add(item);
			this.FreightItems = newItems;
			this.IsModified = true;
		}

		public void AddFreightItems(IEnumerable<FreightItem> newItems) {
			List<FreightItem> allItems = new List<FreightItem>(this.FreightItems);
			allItems.AddRange(newItems);
			this.FreightItems = allItems;
			this.IsModified = true;
		}

		/// <summary>
		/// Clearing does not set IsModified, unlike the add methods.
		/// </summary>
		public void ClearFreightItems() {
			this.FreightItems = new FreightItem[0];
		}

		public string BOLNumber {
            // Null is stored as given but read back as an empty string; the other string
            // properties that use ?? behave the same way.
            get { return this.bolNumber ?? String.Empty; }
            set { this.bolNumber = value; this.IsModified = true; }
        }

        public FreightTerms FreightTerms {
            get { return this.freightTerms; }
            set { this.freightTerms = value; this.IsModified = true; }
        }

        public string DeliveryInstructions {
            get { return this.deliveryInstructions ?? String.Empty; }
            set { this.deliveryInstructions = value; this.IsModified = true; }
        }

        public string HazmatContact {
            get { return this.hazmatContact ?? String.Empty; }
            set { this.hazmatContact = value; this.IsModified = true; }
        }

        public string HazmatPhone {
            get { return this.hazmatPhone ?? String.Empty; }
            set { this.hazmatPhone = value; this.IsModified = true; }
        }

		public int TotalHandlingUnits {
			get { return this.totalHandlingUnits; }
			set { this.totalHandlingUnits = value; this.IsModified = true; }
		}

		/// <summary>
		/// Unlike the other string properties, this one can return null.
		/// </summary>
		public string TotalHandlingUnitsUOM {
			get { return this.handlingUnitsUnitOfMeasure; }
			set { this.handlingUnitsUnitOfMeasure = value; this.IsModified = true; }
		}

        public decimal AdditionalWeight {
            get { return this.additionalWeight; }
            set { this.additionalWeight = value; this.IsModified = true; }
        }

        public string LoadId {
            get { return this.loadId ?? String.Empty; }
            set { this.loadId = value; this.IsModified = true; }
        }

		public string QuoteId {
			get { return this.quoteId ?? String.Empty; }
			set { this.quoteId = value; this.IsModified = true; }
		}

        public string ShipperReference {
            get { return this.shipperReference ?? String.Empty; }
            set { this.shipperReference = value; this.IsModified = true; }
        }

        public string ConsigneeReference {
            get { return this.consigneeReference ?? String.Empty; }
            set { this.consigneeReference = value; this.IsModified = true; }
        }

		/// <summary>
		/// Represents the units.  Once retrieved, these units may not be modified.  To add to these units, execute the "AddFreightUnit" or "AddFreightUnits" methods.
		/// </summary>
		public IEnumerable<FreightUnit> FreightUnits { get; private set; }

		/// <summary>
		/// Represents the items.  Once retrieved, these items may not be modified.  To add to these items, execute the "AddFreightItem" or "AddFreightItems" methods.
		/// </summary>
		public IEnumerable<FreightItem> FreightItems { get; private set; }

		/// <summary>
		/// Starts empty and can only be set inside this class.
		/// </summary>
		public IEnumerable<FreightFakMap> FakMap { get; private set; }

		/// <summary>
		/// This setter does not set IsModified, and neither do changes made to the options object
		/// itself.
		/// </summary>
		public FreightOptions FreightOptions { get; set; }

		/// <summary>
		/// Gets if a client has modified this freight details.
		/// </summary>
		public bool IsModified { get; private set; }
	}

	[Serializable]
	public class FreightFakMap {
		public string ActualFreightClass { get; set; }

		public string FAKClass { get; set; }
	}

    [Serializable]
    public class FreightItem
    {
        public string ItemId { get; set; }

        public string NmfcItem { get; set; }

        public string FreightClass { get; set; }

        public decimal Weight { get; set; }

        public string DescriptionOfGoods { get; set; }

        public int HandlingUnits { get; set; }

        public string HandlingUnitsUOM { get; set; }

        public int SubUnits { get; set; }

        public string SubUnitsUOM { get; set; }

        public string ItemReference { get; set; }

        public bool IsHazmat { get; set; }

        public string UnitID { get; set; }
    }

    [Serializable]
    public class FreightUnit
    {
        public string UnitId { get; set; }

        public string UnitUOM { get; set; }

        public decimal DimLength { get; set; }

        public decimal DimWidth { get; set; }

        public decimal DimHeight { get; set; }

        private string dimUOMField;

        public string DimUOM {
            get {
                // A null or empty unit falls back to inches when read, while the stored field
                // keeps what was assigned.
                if (!String.IsNullOrEmpty(this.dimUOMField)) {
                    return this.dimUOMField;
                }
                return "IN";
            }
            set {
                this.dimUOMField = value;
            }
        }

        /// <summary>
        /// Sets the alternate weight of a Unit item.  This value can be specified to supplement
        /// or override weights specified for individual FreightItems.
        /// </summary>		
        public decimal Weight { get; set; }

        private string weightUOMField;

        public string WeightUOM {
            get {
                // A null or empty unit falls back to pounds when read.
                if (!String.IsNullOrEmpty(this.weightUOMField)) {
                    return this.weightUOMField;
                }
                return "LB";
            }
            set {
                this.weightUOMField = value;
            }
        }

        public string Ref1 { get; set; }

        public string Ref2 { get; set; }
    }

    [Serializable]
	public class FreightOptions {
		public FreightOptions() { }

		/// <summary>
		/// The Description text matches the property name, so code that reads the attribute gets
		/// the same names back.
		/// </summary>
		[Description("ResidentialDelivery")]
		public bool ResidentialDelivery { get; set; }

		[Description("SaturdayDelivery")]
		public bool SaturdayDelivery { get; set; }

		[Description("AppointmentDelivery")]
		public bool AppointmentDelivery { get; set; }

		[Description("CallBeforeDelivery")]
		public bool CallBeforeDelivery { get; set; }

		[Description("ExtremeLength")]
		public bool ExtremeLength { get; set; }

		[Description("HolidayDelivery")]
		public bool HolidayDelivery { get; set; }

		[Description("InsideDelivery")]
		public bool InsideDelivery { get; set; }

		[Description("LiftgateServiceDelivery")]
		public bool LiftgateServiceDelivery { get; set; }

		[Description("LimitedAccessDelivery")]
		public bool LimitedAccessDelivery { get; set; }

		[Description("SortingAndSegregating")]
		public bool SortingAndSegregating { get; set; }

		[Description("WeekendDelivery")]
		public bool WeekendDelivery { get; set; }
	}

	public static class HazmatDataTableExtension {
		/// <summary>
		/// Finds a single row in the table by GHItemLookupId.
		/// </summary>
		public static HazmatDataSet.HazmatTableRow FindByGHItemLookupID(this HazmatDataSet.HazmatTableDataTable t, string ghItemLookupId) {
			// A null, empty or rowless table returns null instead of throwing.
			if (t == null || t.Rows == null || t.Rows.Count == 0) {
				return null;
			}

			if (ghItemLookupId == null) {
				return null;
			}

			// The comparison ignores case, so "ab1" matches "AB1". When several rows match, the
			// first one wins.
			return t.FirstOrDefault(x => String.Compare(x.GHItemLookupID, ghItemLookupId, true) == 0);
		}
	}
}
