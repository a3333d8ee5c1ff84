/*
 * Sets the package-level options of a shipment request from the shipment's accessorials: the
 * premier sensor ID and handling instructions, the packaging code, declared value, delivery
 * confirmation, additional handling, collect on delivery and dry ice. Customize writes each option
 * only when its accessorial name is present. The exceptions are the handling instructions and
 * packaging code, which are set on every call and fall back to defaults. Private helpers map
 * accessorial names to the carrier's codes, and where only one code can be sent, the first
 * matching name wins.
 */
using at;
using WeltaZo.Carriers.Uhs;
using WeltaZo.Carriers.Uhs.Proxy.Ship;
using WeltaZo.Integration.DataObjects.Shipping;
using System;
using System.Collections.Generic;
using System.Linq;

namespace aGK
{
    /// <summary>
    /// Applies package-level options. DALSALORPremier and Packaging must already exist on the package
    /// request.
    /// </summary>
    class UhsPackageOptionsBuilder : WeltaZo.Integration.Implementations.DALSALOR.Shipping.Label.IPackageRequestCustomizer
    {
        readonly App.Shipping.Support.ShipmentReferenceLookup _accessorials;

        public UhsPackageOptionsBuilder(App.Shipping.Support.ShipmentReferenceLookup accessorials)
        {
            _accessorials = accessorials;
        }

        public void Customize(PackageType packageRequest)
        {
            // Leaves any existing sensor ID untouched when the accessorial is absent.
            if (_accessorials.ContainsName("Sensor Identifier"))
            {
                packageRequest.DALSALORPremier.SensorID = _accessorials.FindByName("Sensor Identifier").FirstValue;
            }
            packageRequest.DALSALORPremier.HandlingInstructions = GetHandlingInstructions().ToArray();
            packageRequest.Packaging.Code = GetPackagingCode();

            // Service options are created once here so the declared value, confirmation, COD and
            // dry ice blocks below can all write into the same object.
            if (packageRequest.PackageServiceOptions == null)
                packageRequest.PackageServiceOptions = new PackageServiceOptionsType();

            if (_accessorials.ContainsName("Declared Value"))
            {
                // The amount is passed through ShipmentHelpers.ft and formatted with two decimals;
                // the currency is fixed to USD.
                packageRequest.PackageServiceOptions.DeclaredValue = new PackageDeclaredValueType
                {
                    CurrencyCode = "USD",
                    MonetaryValue = App.Shipping.Support.ShipmentHelpers.ft(_accessorials.FindByName("Declared Value").Amount).ToString("0.00")
                };
            }

            // Null means no confirmation accessorial, and then no delivery confirmation element is
            // sent; otherwise the code 1, 2 or 3 is sent as text.
            int? dciCode = GetDeliveryConfirmationCode();
            if (dciCode != null)
            {
                packageRequest.PackageServiceOptions.DeliveryConfirmation = new DeliveryConfirmationType
                {
                    DCISType = dciCode.Value.ToString()
                };
            }

            if (IsAdditionalHandling())
            {
                packageRequest.AdditionalHandlingIndicator = "Y";
            }
            if (_accessorials.ContainsName("Collect On Delivery"))
            {
                App.Shipping.Support.ReferenceValue option = _accessorials.FindByName("Collect On Delivery");
                // The COD amount is taken as is from the accessorial's Amount and its funds code
                // from OptionValue, in USD.
                packageRequest.PackageServiceOptions.COD = new PSOCODType
                {
                    CODAmount = new CurrencyMonetaryType
                    {
                        CurrencyCode = "USD",
                        MonetaryValue = option.Amount,
                    },
                    CODFundsCode = option.OptionValue
                };
            }
            if (_accessorials.ContainsName("Dry Ice"))
            {
                App.Shipping.Support.ReferenceValue option = _accessorials.FindByName("Dry Ice");
                // Weight and its unit come from the accessorial's Amount and OptionValue; the
                // medical-use flag is Y only when ShipmentHelpers.fz returns true for ThirdValue.
                packageRequest.PackageServiceOptions.DryIce = new DryIceType
                {
                    DryIceWeight = new DryIceWeightType
                    {
                        UnitOfMeasurement = new ShipUnitOfMeasurementType { Code = option.OptionValue },
                        Weight = option.Amount
                    },
                    RegulationSet = "CFR",
                    MedicalUseIndicator = App.Shipping.Support.ShipmentHelpers.fz(option.ThirdValue) ? "Y" : null
                };
            }
        }

        private bool IsAdditionalHandling()
        {
            if (_accessorials.ContainsName("Additional Handling"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checked in a fixed order, so if several confirmation accessorials are present the plain
        /// one (1) wins over signature (2) and adult signature (3).
        /// </summary>
        private int? GetDeliveryConfirmationCode()
        {
            if (_accessorials.ContainsName("Delivery Confirmation"))
            {
                return 1;
            }
            if (_accessorials.ContainsName("Delivery Confirmation Signature Required"))
            {
                return 2;
            }
            if (_accessorials.ContainsName("Delivery Confirmation Adult Signature Required"))
            {
                return 3;
            }
            return null;
        }

        /// <summary>
        /// First match wins in the listed order. With none of these names present, the code 02 is
        /// returned, the same code as the My Package entry.
        /// </summary>
        private string GetPackagingCode()
        {
            if (_accessorials.ContainsName("Packaging Type - Letter"))
            {
                return "01";
            }
            if (_accessorials.ContainsName("Packaging Type - My Package"))
            {
                return "02";
            }
            if (_accessorials.ContainsName("Packaging Type - DALSALOR Express Tube"))
            {
                return "03";
            }
            if (_accessorials.ContainsName("Packaging Type - DALSALOR Express PAK"))
            {
                return "04";
            }
            if (_accessorials.ContainsName("Packaging Type - DALSALOR Express Box"))
            {
                return "21";
            }
            return "02";
        }

        /// <summary>
        /// Adds one code per matching accessorial in the order checked, so several instructions can
        /// be sent together. When nothing matches, the list holds only 001, so the array written by
        /// Customize is never empty.
        /// </summary>
        private IEnumerable<string> GetHandlingInstructions()
        {
            var items = new List<string>();
            if (_accessorials.ContainsName("Controlled Room Temperature"))
            {
                items.Add("002");
            }
            if (_accessorials.ContainsName("Refrigerate"))
            {
                items.Add("003");
            }
            if (_accessorials.ContainsName("Frozen"))
            {
                items.Add("004");
            }
            if (_accessorials.ContainsName("Dry Ice Replenish"))
            {
                items.Add("005");
            }
            if (_accessorials.ContainsName("Cryo – Liquid - Nitrogen(Do not open tank)"))
            {
                items.Add("006");
            }
            if (_accessorials.ContainsName("Return to Shipper"))
            {
                items.Add("007");
            }
            if (_accessorials.ContainsName("Expedite To Receiver - All Modes"))
            {
                items.Add("008");
            }
            if (_accessorials.ContainsName("Expedite To Receiver -DALSALOR Air Network Only"))
            {
                items.Add("009");
            }
            if (_accessorials.ContainsName("Expedite To Receiver -Ground Courier only"))
            {
                items.Add("010");
            }
            if (_accessorials.ContainsName("Hold for Instruction"))
            {
                items.Add("011");
            }
            if (_accessorials.ContainsName("Hold for Will Call"))
            {
                items.Add("012");
            }
            if (_accessorials.ContainsName("Contact DALSALOR Premier Control Tower"))
            {
                items.Add("014");
            }
            if (_accessorials.ContainsName("Upgrade to Weekend Delivery"))
            {
                items.Add("015");
            }
            if (items.Count == 0)
            {
                items.Add("001");
            }
            return items;
        }
    }
}
