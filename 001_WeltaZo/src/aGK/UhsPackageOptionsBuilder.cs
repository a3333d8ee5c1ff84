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
    class UhsPackageOptionsBuilder : aKb
    {
        readonly aR _accessorials;

        public UhsPackageOptionsBuilder(aR accessorials)
        {
            _accessorials = accessorials;
        }

        public void hp(PackageType packageRequest)
        {
            if (_accessorials.aS("Sensor Identifier"))
            {
                packageRequest.DALSALORPremier.SensorID = _accessorials.aU("Sensor Identifier").aE;
            }
            // This always runs. When no handling option is chosen, the list falls back to the
            // single code "001".
            packageRequest.DALSALORPremier.HandlingInstructions = GetHandlingInstructions().ToArray();
            // Packaging is always overwritten, and the default is "02".
            packageRequest.Packaging.Code = GetPackagingCode();

            // The service options block is created before any option is checked, so it exists even
            // when no option below applies.
            if (packageRequest.PackageServiceOptions == null)
                packageRequest.PackageServiceOptions = new PackageServiceOptionsType();

            if (_accessorials.aS("Declared Value"))
            {
                // Declared value is always sent in USD and formatted with two decimals. For
                // example, 12.5 becomes "12.50".
                packageRequest.PackageServiceOptions.DeclaredValue = new PackageDeclaredValueType
                {
                    CurrencyCode = "USD",
                    MonetaryValue = eW.ft(_accessorials.aU("Declared Value").aC).ToString("0.00")
                };
            }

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
            if (_accessorials.aS("Collect On Delivery"))
            {
                au option = _accessorials.aU("Collect On Delivery");
                // COD is sent in USD, and the amount string is passed on unformatted.
                packageRequest.PackageServiceOptions.COD = new PSOCODType
                {
                    CODAmount = new CurrencyMonetaryType
                    {
                        CurrencyCode = "USD",
                        MonetaryValue = option.aC,
                    },
                    CODFundsCode = option.aM
                };
            }
            if (_accessorials.aS("Dry Ice"))
            {
                au option = _accessorials.aU("Dry Ice");
                packageRequest.PackageServiceOptions.DryIce = new DryIceType
                {
                    DryIceWeight = new DryIceWeightType
                    {
                        UnitOfMeasurement = new ShipUnitOfMeasurementType { Code = option.aM },
                        Weight = option.aC
                    },
                    RegulationSet = "CFR",
                    MedicalUseIndicator = eW.fz(option.aI) ? "Y" : null
                };
            }
        }

        private bool IsAdditionalHandling()
        {
            if (_accessorials.aS("Additional Handling"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The checks are in priority order. If plain confirmation is chosen, it wins over the
        /// signature options even when those are also chosen.
        /// </summary>
        private int? GetDeliveryConfirmationCode()
        {
            if (_accessorials.aS("Delivery Confirmation"))
            {
                return 1;
            }
            if (_accessorials.aS("Delivery Confirmation Signature Required"))
            {
                return 2;
            }
            if (_accessorials.aS("Delivery Confirmation Adult Signature Required"))
            {
                return 3;
            }
            return null;
        }

        /// <summary>
        /// The first matching packaging option wins. With no match, the result is "02".
        /// </summary>
        private string GetPackagingCode()
        {
            if (_accessorials.aS("Packaging Type - Letter"))
            {
                return "01";
            }
            if (_accessorials.aS("Packaging Type - My Package"))
            {
                return "02";
            }
            if (_accessorials.aS("Packaging Type - DALSALOR Express Tube"))
            {
                return "03";
            }
            if (_accessorials.aS("Packaging Type - DALSALOR Express PAK"))
            {
                return "04";
            }
            if (_accessorials.aS("Packaging Type - DALSALOR Express Box"))
            {
                return "21";
            }
            return "02";
        }

        /// <summary>
        /// Codes are added in a fixed order, and several can apply at once.
        /// </summary>
        private IEnumerable<string> GetHandlingInstructions()
        {
            var items = new List<string>();
            if (_accessorials.aS("Controlled Room Temperature"))
            {
                items.Add("002");
            }
            if (_accessorials.aS("Refrigerate"))
            {
                items.Add("003");
            }
            if (_accessorials.aS("Frozen"))
            {
                items.Add("004");
            }
            if (_accessorials.aS("Dry Ice Replenish"))
            {
                items.Add("005");
            }
            if (_accessorials.aS("Cryo – Liquid - Nitrogen(Do not open tank)"))
            {
                items.Add("006");
            }
            if (_accessorials.aS("Return to Shipper"))
            {
                items.Add("007");
            }
            if (_accessorials.aS("Expedite To Receiver - All Modes"))
            {
                items.Add("008");
            }
            if (_accessorials.aS("Expedite To Receiver -DALSALOR Air Network Only"))
            {
                items.Add("009");
            }
            if (_accessorials.aS("Expedite To Receiver -Ground Courier only"))
            {
                items.Add("010");
            }
            if (_accessorials.aS("Hold for Instruction"))
            {
                items.Add("011");
            }
            if (_accessorials.aS("Hold for Will Call"))
            {
                items.Add("012");
            }
            if (_accessorials.aS("Contact DALSALOR Premier Control Tower"))
            {
                items.Add("014");
            }
            if (_accessorials.aS("Upgrade to Weekend Delivery"))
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
