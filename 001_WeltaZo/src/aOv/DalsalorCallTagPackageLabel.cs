/*
 * Builds the printable text of a call-tag package label. The constructor copies the shipment,
 * package and label type into fields. It then fills a CallTagLabelFields object from the
 * shipment's addresses and the package's ship result. ToString later asks that object for a header
 * and a body in the chosen printer format and joins them. Because the fields are filled during
 * construction, a missing account-properties object or a short tracking number throws when the
 * label object is created, before any text is produced.
 */
using System;
using System.Text;
using at;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using Newtonsoft.Json;

namespace aOv
{
    /// <summary>
    /// DALSALOR PackageLabel Revolution for Ship Shipment by Package
    /// </summary>
    class DalsalorCallTagPackageLabel : SddLabel
    {
        private WeltaZo.Core.Shipment mShipment;
        private WeltaZo.Integration.DataObjects.Shipping.Package mPackage;        
        private readonly WeltaZo.Integration.DataObjects.Shipping.LabelType mLabelType;
        /// <summary>
        /// Holds every value the label prints. SetPackageLabelProperties fills it once, and
        /// ToString only reads it.
        /// </summary>
        private CallTagLabelFields mLabelFields = new CallTagLabelFields();
        public DalsalorCallTagPackageLabel(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, WeltaZo.Integration.DataObjects.Shipping.LabelType labelType)
               : base(shipment, package, labelType)
        {
            this.mShipment = shipment;
            this.mPackage = package;            
            this.mLabelType = labelType;

            // Must run after the three fields above are assigned, because it reads mShipment and
            // mPackage.
            SetPackageLabelProperties();
        }

        public override string ToString()
        {

            StringBuilder zppl = new StringBuilder();

            // The header is always appended before the body. A LabelType other than EPL, ZPL or
            // PNG throws CarrierModuleException, so no partial label text is returned.
            switch (this.mLabelType)
            {
                case LabelType.EPL:
                    zppl.Append(this.mLabelFields.GetEplHeader());
                    zppl.Append(this.mLabelFields.GetEplBody() );
                    return zppl.ToString();

                case LabelType.ZPL:
                    zppl.Append(this.mLabelFields.GetZplHeader());
                    zppl.Append(this.mLabelFields.GetZplBody());
                    return zppl.ToString();

                case LabelType.PNG:
                    zppl.Append(this.mLabelFields.GetPngHeader());
                    zppl.Append(this.mLabelFields.GetPngBody());
                    return zppl.ToString();

                default:
                    throw new CarrierModuleException("Label Type not supported.");
            }

           
         }


        private void SetPackageLabelProperties()
         {
          
            // The site account must carry SddAccountProperties. Any other type, or a null Item,
            // makes the as-cast yield null, and the next check throws ManagementException before
            // any label field is set.
            SddAccountProperties accountProperties =  at.dD.dK.eA(mShipment.SiteName).GetAccount(this.mShipment.ShipmentInfo.SiteAccount).AccountProperties.Item as SddAccountProperties;
            if(null == accountProperties)
                 throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.FdxAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
       
            mLabelFields.ShipFromCompany = this.mShipment.ShipmentInfo.ShipFromAddress.CompanyName;  
            mLabelFields.ShipFromAddress1= this.mShipment.ShipmentInfo.ShipFromAddress.AddressLine1;
            mLabelFields.ShipFromCity = this.mShipment.ShipmentInfo.ShipFromAddress.City;
            // State and postal code are joined by one space, for example "ST" and "12345" give "ST
            // 12345".
            mLabelFields.ShipFromStateZip = this.mShipment.ShipmentInfo.ShipFromAddress.State + " " + this.mShipment.ShipmentInfo.ShipFromAddress.PostalCode;
            mLabelFields.ShipToCompany = this.mShipment.ShipmentInfo.ShipToAddress.CompanyName;
            mLabelFields.ShipToContact = this.mShipment.ShipmentInfo.ShipToAddress.ContactName;
            mLabelFields.ShipToAddress1 = this.mShipment.ShipmentInfo.ShipToAddress.AddressLine1;

            mLabelFields.ShipToAddress2 = this.mShipment.ShipmentInfo.ShipToAddress.AddressLine2;
            mLabelFields.ShipToAddress3 = this.mShipment.ShipmentInfo.ShipToAddress.AddressLine3;
            mLabelFields.ShipToPhone = this.mShipment.ShipmentInfo.ShipToAddress.PhoneNumber;
            // The ship-to line reads City, State Zip, for example "Town, ST 12345".
            mLabelFields.ShipToCityStateZip = this.mShipment.ShipmentInfo.ShipToAddress.City + ", " + this.mShipment.ShipmentInfo.ShipToAddress.State + " " + this.mShipment.ShipmentInfo.ShipToAddress.PostalCode;

            // Combines the package number with the shipment's label package count, so package 2 of
            // a 5-package shipment gives "2 OF 5".
            mLabelFields.PackageOf = this.mPackage.PackageIdentifier.PackageNumber + " OF " + this.mShipment.ShipmentInfo.PackageCountForLabels;
            // The "d" format prints the current culture's short date pattern, so the printed
            // layout depends on the culture the process runs under.
            mLabelFields.ShipDate = this.mPackage.ShipDateTime.Date.ToString("d");
            mLabelFields.Weight = this.mPackage.ShipResult.ShipWeight.ToString();
            mLabelFields.RouteCode = this.mShipment.ShipmentInfo.ShipResult.RouteCode;
            mLabelFields.TrackingNumber = this.mPackage.ShipResult.TrackingNumber;
            // Splits the tracking number into groups of 2, 6, 2 and the rest, separated by spaces;
            // a 14-character value ABCDEFGHIJKLMN prints as "AB CDEFGH IJ KLMN". The number needs
            // at least 10 characters, or Substring throws ArgumentOutOfRangeException. With
            // exactly 10 characters, the last group is empty and the text ends in a space.
            mLabelFields.TrackingNumberText = this.mPackage.ShipResult.TrackingNumber.Substring(0, 2) + " " + this.mPackage.ShipResult.TrackingNumber.Substring(2, 6) + " " + this.mPackage.ShipResult.TrackingNumber.Substring(8, 2) + " " + this.mPackage.ShipResult.TrackingNumber.Substring(10, this.mPackage.ShipResult.TrackingNumber.Length - 10);

         }
    }
}
