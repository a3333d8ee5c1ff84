/*
 * Holds the outcome of rating a shipment as one consolidation: flags, rates and fee charges that a
 * shipper fills in and then hands on to be applied to the shipment. The constructor fixes the
 * shipment identifier and starts the rate type at PerPound. Every other value is set through its
 * property afterwards. The two fee totals are not stored; they are summed from the
 * ConsolidatingFees list on each read, so they always reflect the list's current contents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Core;

namespace at
{
   internal class ConsolidationResult
   {
      /// <summary>
      /// Basis on which the consolidation is charged; a new result starts at PerPound until a
      /// caller changes it.
      /// </summary>
      public enum ConsolidateRateType
      {
         PerPound,
         PerPiece
      }

      private ConsolidateRateType consolidateRateType;
      private bool makeManifest;
      private bool printManifest;
      private SiteService siteService;
      private string manifestMethodType;
      private bool endOfDayMounted;
      private bool autoFinalizingMounted;
      private decimal totalRateAmount;
      private decimal consolidatingFee;
      /// <summary>
      /// Assigned only in the constructor and exposed through Identifier, which has no setter, so a
      /// result stays tied to one shipment.
      /// </summary>
      readonly ShipmentIdentifier shipmentIdentifier;
      /// <summary>
      /// Starts as an empty list, so the totals read zero before any fee is added; the property
      /// setter can still replace it, including with null.
      /// </summary>
      private List<WeltaZo.Integration.SpecialServiceCharge> consolidatingFees = new List<WeltaZo.Integration.SpecialServiceCharge>();

      internal ConsolidationResult(ShipmentIdentifier identifier)
      {
         this.shipmentIdentifier = identifier;
         this.consolidateRateType = ConsolidateRateType.PerPound;
      }

      public ShipmentIdentifier Identifier
      {
         get { return this.shipmentIdentifier; }
      }

      public ConsolidateRateType RateType
      {
         get { return this.consolidateRateType; }
         set { this.consolidateRateType = value; }
      }

      public bool MakeManifest
      {
         get { return this.makeManifest; }
         set { this.makeManifest = value; }
      }

      public bool PrintManifest
      {
         get { return this.printManifest; }
         set { this.printManifest = value; }
      }

      public SiteService SiteService
      {
         get { return this.siteService; }
         set { this.siteService = value; }
      }

      public string ManifestMethodType
      {
         get { return this.manifestMethodType; }
         set { this.manifestMethodType = value; }
      }

      public bool EndOfDayMounted
      {
         get { return this.endOfDayMounted; }
         set { this.endOfDayMounted = value; }
      }

      public bool AutoFinalizingMounted
      {
         get { return this.autoFinalizingMounted; }
         set { this.autoFinalizingMounted = value; }
      }

      public decimal TotalRateAmount
      {
         get { return this.totalRateAmount; }
         set { this.totalRateAmount = value; }
      }

      public decimal ConsolidatingFee
      {
         get { return this.consolidatingFee; }
         set { this.consolidatingFee = value; }
      }

      public decimal BaseConsolidatingFees
      {
         get
         {
            // A list set to null returns zero here instead of failing in Sum; an empty list would
            // also total zero.
            if (this.ConsolidatingFees == null || this.ConsolidatingFees.Count() == 0) return decimal.Zero;

            // Adds the PubCharge of every fee, e.g. fees with 2.50 and 1.25 give 3.75.
            return this.ConsolidatingFees.Sum(x => x.PubCharge);
         }
      }

      public decimal TaxConsolidatingFees
      {
         get
         {
            if (this.ConsolidatingFees == null || this.ConsolidatingFees.Count() == 0) return decimal.Zero;

            // Same null guard as above, but totals each fee's NegCharge instead of PubCharge.
            return this.ConsolidatingFees.Sum(x => x.NegCharge);
         }
      }

      /// <summary>
      /// The setter accepts null; the two sum properties above guard for that case.
      /// </summary>
      /// <summary>
      /// Set by a carrier that rated the shipment as one consolidation; the rates below then
      /// replace the package rates.
      /// </summary>
      public bool IsConsolidated { get; set; }

      public bool IsSuccessful { get; set; }

      /// <summary>
      /// The consolidation's tracking number; it replaces the shipment's master tracking number
      /// when ApplyMasterTracking is set, and the packages' when ApplyPackageTracking is set.
      /// </summary>
      public string MasterTrackingNumber { get; set; }

      public bool ApplyMasterTracking { get; set; }

      public bool ApplyPackageTracking { get; set; }

      public decimal ShipPubRate { get; set; }

      public decimal ShipNegRate { get; set; }

      public decimal SpecialServicePubRate { get; set; }

      public decimal SpecialServiceNegRate { get; set; }

      public List<WeltaZo.Integration.SpecialServiceCharge> ConsolidatingFees
      {
         get { return this.consolidatingFees; }
         set { this.consolidatingFees = value; }
      }
   }
}
