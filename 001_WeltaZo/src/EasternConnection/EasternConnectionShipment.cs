/*
 * Turns one package of a shipment into a printable label string. The constructor stores the
 * shipment, package and label type and builds a reference lookup over the shipment. It then
 * records which known accessorial names appear in that lookup and fills an
 * EasternConnectionLabelObject from shipment, package and derived values. ToString picks the
 * renderer matching the label type. The derived values (service code, message lines, accessorial
 * slots) are private properties computed from the lookup, with special handling when a "Collect On
 * Delivery" reference is present.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.DataObjects.Shipping;

namespace EasternConnection
{
    class EasternConnectionShipment
    {
        readonly WeltaZo.Core.Shipment _shipmentDocument;
        readonly Package _package;
        readonly App.Shipping.Support.ShipmentReferenceLookup _utilities;

        readonly LabelType _labelType;

        /// <summary>
        /// The order of this array, not the order of the shipment's references, decides which
        /// accessorial lands in which label slot.
        /// </summary>
        readonly string[] _possibleAccessorials = new string[]{"SATURDAY DELIVERY",
            "SUNDAY/HOLIDAY DELIVERY",
            "EARLY DELIVERY",
            "RESIDENTIAL DELIVERY",
            "SIGNATURE REQUIRED",
            "NO SIGNATURE REQUIRED",
            "DIRECT SIGNATURE REQUIRED",
            "ADULT SIGNATURE REQUIRED"};

        /// <summary>
        /// Filled once in the constructor and then read by position through the accessorial_1 to
        /// accessorial_4 properties.
        /// </summary>
        readonly List<string> _allListedAccessorials = new List<string>();

        EasternConnectionLabelObject _label = new EasternConnectionLabelObject();

        public EasternConnectionShipment(WeltaZo.Core.Shipment shipment, Package package, LabelType labelType)
        {
            _shipmentDocument = shipment;
            _package = package;

            _labelType = labelType;

            // Must be created before the accessorial scan and FillLabel, because both query it.
            _utilities = new App.Shipping.Support.ShipmentReferenceLookup(shipment.ShipmentInfo, package);

            foreach (string str in _possibleAccessorials)
            {
                if (_utilities.ContainsName(str))
                {
                    _allListedAccessorials.Add(str);
                }
            }

            // FillLabel must run last, since the service, message and accessorial getters it reads
            // depend on _utilities and _allListedAccessorials.
            FillLabel();
        }

        /// <summary>
        /// Renders the already filled label on each call. Any label type other than Zpl, Epl or Dpl
        /// throws CarrierModuleException.
        /// </summary>
        public override string ToString()
        {
            if (_labelType == LabelType.Zpl)
            {
                return _label.ToZpl();
            }
            else if (_labelType == LabelType.Epl)
            {
                return _label.ToEpl();
            }
            else if (_labelType == LabelType.Dpl)
            {
                return _label.ToDpl();
            }

            throw new CarrierModuleException("Label Type not supported.");
        }

        void FillLabel()
        {
            _label.Account = _shipmentDocument.ShipmentInfo.SiteAccount.SiteAccountNumber;
            _label.Reference1 = _shipmentDocument.OrderNumber;

            _label.ShipmentPcs = _package.PackageIdentifier.PackageNumber.ToString();
            _label.EndPcs = _shipmentDocument.ShipmentInfo.PackageCountForLabels.ToString();
            // Only the date is kept, so the "G" format in the renderers prints it with a midnight
            // time.
            _label.ShippedDate = _package.ShipResult.ShipDateTime.Date;
            _label.ProNbr = _package.ShipResult.TrackingNumber;
            _label.Weight = _package.ActualWeight.ToString();
            _label.Dlc = _shipmentDocument.ShipmentInfo.ShipResult.RouteCode;
            _label.Svc = service;

            _label.ToAddress1 = _shipmentDocument.ShipmentInfo.ShipToAddress.AddressLine1;
            _label.ToAddress2 = _shipmentDocument.ShipmentInfo.ShipToAddress.AddressLine2;
            _label.ToAddress3 = _shipmentDocument.ShipmentInfo.ShipToAddress.AddressLine3;
            _label.ToCity = _shipmentDocument.ShipmentInfo.ShipToAddress.City;
            _label.ToCompanyName = _shipmentDocument.ShipmentInfo.ShipToAddress.CompanyName;
            _label.ToName = _shipmentDocument.ShipmentInfo.ShipToAddress.ContactName;
            _label.ToPhone = _shipmentDocument.ShipmentInfo.ShipToAddress.PhoneNumber;
            _label.ToState = _shipmentDocument.ShipmentInfo.ShipToAddress.State;
            _label.ToZip = _shipmentDocument.ShipmentInfo.ShipToAddress.PostalCode;

            _label.FromAddress1 = _shipmentDocument.ShipmentInfo.ShipFromAddress.AddressLine1;
            _label.FromCity = _shipmentDocument.ShipmentInfo.ShipFromAddress.City;
            _label.FromCompanyName = _shipmentDocument.ShipmentInfo.ShipFromAddress.CompanyName;
            _label.FromPhone = _shipmentDocument.ShipmentInfo.ShipFromAddress.PhoneNumber;
            _label.FromState = _shipmentDocument.ShipmentInfo.ShipFromAddress.State;
            _label.FromZip = _shipmentDocument.ShipmentInfo.ShipFromAddress.PostalCode;

            _label.Line1 = lineMessage_1;
            _label.Line2 = lineMessage_2;

            _label.Accessorial1 = accessorial_1;
            _label.Accessorial2 = accessorial_2;
            _label.Accessorial3 = accessorial_3;
            _label.Accessorial4 = accessorial_4;
        }

        bool _isCodService => _utilities.ContainsName("Collect On Delivery");

        /// <summary>
        /// Removes the fixed carrier name from the service description, trims it and uppercases it.
        /// Example: "&lt;carrier&gt; Ground" becomes "GROUND", and with a COD reference present the
        /// case-insensitive match turns it into "GCOD". Any other service with COD prints "COD".
        /// </summary>
        string service
        {
            get
            {
                string str = _shipmentDocument.ShipmentInfo.ShipResult.ShippingService.SiteServiceDescription.Replace("Eastern Connection", string.Empty).Trim().ToUpper();
                if (_isCodService == true)
                {
                    if (str.Equals("Ground", StringComparison.CurrentCultureIgnoreCase))
                    {
                        return "GCOD";
                    }
                    else
                    {
                        return "COD";
                    }
                }
                return str;
            }
        }

        /// <summary>
        /// Slot n returns the nth matched accessorial or an empty string. With more than four
        /// matches, the fifth and later are never printed.
        /// </summary>
        string accessorial_1
        {
            get
            {
                if (_allListedAccessorials.Count > 0)
                {
                    return _allListedAccessorials.ElementAt(0);
                }
                return string.Empty;
            }
        }

        string accessorial_2
        {
            get
            {
                if (_allListedAccessorials.Count > 1)
                {
                    return _allListedAccessorials.ElementAt(1);
                }
                return string.Empty;
            }
        }

        string accessorial_3
        {
            get
            {
                if (_allListedAccessorials.Count > 2)
                {
                    return _allListedAccessorials.ElementAt(2);
                }
                return string.Empty;
            }
        }

        string accessorial_4
        {
            get
            {
                if (_allListedAccessorials.Count > 3)
                {
                    return _allListedAccessorials.ElementAt(3);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// For COD it prints the tracking number as "BOL:", adding " PCs=&lt;count&gt;" when the
        /// package count is not 1. Otherwise it prints the first 50 characters of the "Special
        /// Instructions" third value, or an empty string if there is no such reference.
        /// </summary>
        string lineMessage_1
        {
            get
            {
                if (_isCodService == true)
                {
                    if (_shipmentDocument.ShipmentInfo.PackageCountForLabels == 1)
                    {
                        return string.Format("BOL:{0}", _package.ShipResult.TrackingNumber);
                    }
                    else
                    {
                        return string.Format("BOL:{0} PCs={1}", _package.ShipResult.TrackingNumber, _shipmentDocument.ShipmentInfo.PackageCountForLabels);
                    }
                }
                App.Shipping.Support.ReferenceValue instructions = _utilities.FindByName("Special Instructions");

                if (instructions != null)
                {
                    string message = instructions.ThirdValue;

                    if (message.Length <= 50)
                    {
                        return message;
                    }
                    else
                    {
                        return message.Substring(0, 50);
                    }
                }

                return string.Empty;
            }
        }

        string lineMessage_2
        {
            get
            {
                if (_isCodService == true)
                {
                    App.Shipping.Support.ReferenceValue cod = _utilities.FindByName("Collect On Delivery");

                    if (cod != null)
                    {
                        // An empty Amount is treated as "0", so the line reads "COD AMT=$0.00". An
                        // Amount of "12.5" gives "COD AMT=$12.50", parsed in the current culture.
                        return "COD AMT=$" + Convert.ToDouble(cod.Amount == string.Empty ? "0" : cod.Amount).ToString("#0.00");
                    }
                }

                App.Shipping.Support.ReferenceValue instructions = _utilities.FindByName("Special Instructions");

                if (instructions != null)
                {
                    string message = instructions.ThirdValue;
                    if (message.Length > 0 && message.Length <= 50)
                    {
                        return string.Format("PARCEL {0} of {1}", _package.PackageIdentifier.PackageNumber, _shipmentDocument.ShipmentInfo.PackageCountForLabels);
                    }
                    else
                    {
                        // Example: a 70-character message leaves a 20-character remainder, which
                        // is printed whole. A 90-character message leaves 40, of which only the
                        // first 30 are printed. An empty message yields an empty remainder.
                        string remainder = message.Length > 50 ? message.Substring(50) : string.Empty;
                        if (remainder.Length <= 30)
                        {
                            return remainder;
                        }
                        else
                        {
                            return remainder.Substring(0, 30);
                        }
                    }
                }
                return string.Empty;
            }
        }
    }
}
