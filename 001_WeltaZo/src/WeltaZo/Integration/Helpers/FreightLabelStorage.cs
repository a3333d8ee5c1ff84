/*
 * Saves, reads and deletes per-package labels and other shipping documents, keyed by site, order,
 * shipment and package number. Labels go through zq.ShippingDocumentTBL, and other documents go
 * through ShippingDocumentStore with an integer document index; each store is opened and disposed
 * within a single call. Saves stamp a ship date taken from GetShipDate. GetLabelType chooses a
 * label format from the label printer configured on the workstation that shipped the shipment.
 */
using System;
using System.Linq;
using System.Text;
using WeltaZo.Integration.DataObjects.Shipping;

namespace WeltaZo.Integration.Helpers
{
	internal sealed class FreightLabelStorage
	{
		static FreightLabelStorage()
		{
		}

		private FreightLabelStorage()
		{
		}

		/// <summary>
		/// Returns a new PackageLabel whose Encoding is LabelEncoding.CI and whose Label is the
		/// document getDocument returns for the package's site, order, shipment and package number.
		/// </summary>
		public static PackageLabel GetPackageLabel(PackageIdentifier packageIndentifier, LabelType labelType)
		{
			PackageLabel packageLabel2;
			using (zq.ShippingDocumentTBL fileSystemSlot = new zq.ShippingDocumentTBL())
			{
				packageLabel2 = new PackageLabel();
				packageLabel2.Encoding = LabelEncoding.CI;
				packageLabel2.Label = fileSystemSlot.getDocument(packageIndentifier.SiteName, packageIndentifier.OrderNumber, packageIndentifier.ShipmentNumber, packageIndentifier.PackageNumber);
			}
			return packageLabel2;
		}

		public static void SavePackageLabel(Package p, LabelType labelType, string label)
		{
			// A null or empty label has nothing to save, so the method returns without opening
			// storage.
			if (string.IsNullOrEmpty(label))
			{
				return;
			}
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(label);
			if (stringBuilder == null || stringBuilder.Length == 0)
			{
				return;
			}
			DateTime dateTime = GetShipDate(p);
			using (zq.ShippingDocumentTBL fileSystemSlot = new zq.ShippingDocumentTBL())
			{
				// The label text is stored as ASCII bytes, so any character outside ASCII is
				// replaced during encoding.
				byte[] bytes = Encoding.ASCII.GetBytes(stringBuilder.ToString());
				fileSystemSlot.SaveDocument(p.PackageIdentifier.SiteName, p.PackageIdentifier.OrderNumber, p.PackageIdentifier.ShipmentNumber, p.PackageIdentifier.PackageNumber, bytes, labelType, dateTime);
			}
		}

		public static void DeletePackageLabel(Package p)
		{
			using (zq.ShippingDocumentTBL fileSystemSlot = new zq.ShippingDocumentTBL())
			{
				fileSystemSlot.RemoveDocument(p.PackageIdentifier.SiteName, p.PackageIdentifier.OrderNumber, p.PackageIdentifier.ShipmentNumber, p.PackageIdentifier.PackageNumber);
			}
		}

		public static void SaveShippingDocument(Package p, FwsShippingDocumentIndexType indexType, LabelType labelType, byte[] documentData)
		{
			// Null or empty document data is skipped. Otherwise indexType is stored as its integer
			// value; for example, CommercialInvoice is stored as 2.
			if (documentData == null || documentData.Length == 0)
			{
				return;
			}
			using (WeltaZo.Integration.DataAccess.ShippingDocumentStore fileSystemDocs = new WeltaZo.Integration.DataAccess.ShippingDocumentStore())
			{
				DateTime dateTime = GetShipDate(p);
				fileSystemDocs.SaveDocument(p.PackageIdentifier.SiteName, p.PackageIdentifier.OrderNumber, p.PackageIdentifier.ShipmentNumber, p.PackageIdentifier.PackageNumber, (int)indexType, documentData, labelType, dateTime);
			}
		}

		public static void DeleteShippingDocuments(Package p)
		{
			using (WeltaZo.Integration.DataAccess.ShippingDocumentStore fileSystemDocs = new WeltaZo.Integration.DataAccess.ShippingDocumentStore())
			{
				GetShipDate(p);
				// The literals 2, 4 and 5 equal the FwsShippingDocumentIndexType values
				// CommercialInvoice, NAFTACertificationofOrigin and OP900, so documents saved
				// under indexes 1, 3 or 6 are not deleted by these calls.
				fileSystemDocs.DeleteDocument(p.PackageIdentifier.SiteName, p.PackageIdentifier.OrderNumber, p.PackageIdentifier.ShipmentNumber, p.PackageIdentifier.PackageNumber, 2);
				fileSystemDocs.DeleteDocument(p.PackageIdentifier.SiteName, p.PackageIdentifier.OrderNumber, p.PackageIdentifier.ShipmentNumber, p.PackageIdentifier.PackageNumber, 4);
				fileSystemDocs.DeleteDocument(p.PackageIdentifier.SiteName, p.PackageIdentifier.OrderNumber, p.PackageIdentifier.ShipmentNumber, p.PackageIdentifier.PackageNumber, 5);
			}
		}

		public static void ClearSiteDocuments(string siteName)
		{
			using (WeltaZo.Integration.DataAccess.ShippingDocumentStore fileSystemDocs = new WeltaZo.Integration.DataAccess.ShippingDocumentStore())
			{
				// Which documents count as expired for the site is decided by
				// DeleteExpiredDocuments.
				fileSystemDocs.DeleteExpiredDocuments(siteName);
			}
		}

		/// <summary>
		/// Uses the ship result's ShipDateTime when both are present, otherwise the package's own
		/// ShipDateTime, taking .Date of either so the time is midnight. Only when these checks
		/// fail, for example for a null package, does it return DateTime.Now, which keeps the time
		/// of day.
		/// </summary>
		private static DateTime GetShipDate(Package p)
		{
			if (p != null)
			{
				if (p.ShipResult != null && p.ShipResult.ShipDateTime != null)
				{
					return p.ShipResult.ShipDateTime.Date;
				}
				if (p.ShipDateTime != null)
				{
					return p.ShipDateTime.Date;
				}
			}
			return DateTime.Now;
		}

		public static LabelType GetLabelType(Shipment shipment)
		{
			// Takes the workstation that at.dD.dK.ea.dwI returns for ShippedAtWorkstation. A null
			// workstation, a null peripheral list, or no peripheral whose PeripheralType equals
			// "Label Printer" (ignoring case) yields Avery4x6. Otherwise the first such printer's
			// name picks the format.
			WeltaZo.Integration.DataObjects.Management.Workstation workstation = at.dD.dK.ea.dwI(shipment.ShippedAtWorkstation);
			if (workstation == null || workstation.Peripherals == null)
			{
				return LabelType.Avery4x6;
			}
			WeltaZo.Integration.DataObjects.Management.Peripheral peripheral = Enumerable.FirstOrDefault<WeltaZo.Integration.DataObjects.Management.Peripheral>(workstation.Peripherals, (WeltaZo.Integration.DataObjects.Management.Peripheral x) => string.Compare(x.PeripheralType, "Label Printer", true) == 0);
			if (peripheral == null)
			{
				return LabelType.Avery4x6;
			}
			return GetLabelTypeForPeripheral(peripheral.WorkstationPeripheralName);
		}

		/// <summary>
		/// Names are compared ignoring case. "Zebra200dpi Epl" and "Eltron200dpi" give ZebraEpl,
		/// while "Zebra200dpi", any other name, and null or empty give Avery4x6; for example,
		/// "eltron200DPI" gives ZebraEpl.
		/// </summary>
		private static LabelType GetLabelTypeForPeripheral(string workstaionPeripheralName)
		{
			if (string.IsNullOrEmpty(workstaionPeripheralName))
			{
				return LabelType.Avery4x6;
			}
			if (workstaionPeripheralName.Equals("Zebra200dpi", StringComparison.InvariantCultureIgnoreCase))
			{
				return LabelType.Avery4x6;
			}
			if (workstaionPeripheralName.Equals("Zebra200dpi Epl", StringComparison.InvariantCultureIgnoreCase))
			{
				return LabelType.ZebraEpl;
			}
			if (workstaionPeripheralName.Equals("Eltron200dpi", StringComparison.InvariantCultureIgnoreCase))
			{
				return LabelType.ZebraEpl;
			}
			return LabelType.Avery4x6;
		}

		/// <summary>
		/// Values are numbered from 1, so ShippersDeclarationForDangerousGoods is 1 and ProForma is
		/// 6. SaveShippingDocument stores these integers and DeleteShippingDocuments uses literal
		/// ones, so renumbering changes which stored documents they reach.
		/// </summary>
		public enum FwsShippingDocumentIndexType
		{
			ShippersDeclarationForDangerousGoods = 1,
			CommercialInvoice,
			CertificateOfOrigin,
			NAFTACertificationofOrigin,
			OP900,
			ProForma
		}
	}
}
