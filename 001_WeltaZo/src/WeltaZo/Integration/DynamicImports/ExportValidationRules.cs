using WeltaZo.Business.Validation;
using WeltaZo.Integration.DataObjects.Shipping;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.DynamicModel;
using WeltaZo.Integration.Rules;
using WeltaZo.Integration.Siter;
#endif
using App.Shipping.Support;
using ExecutionContext = qg.qZ;
using SiteServiceInfo = ase.SiteServiceInspector;
using System;
using System.Linq;

namespace WeltaZo.Integration.DynamicImports
{
    internal sealed class ExportValidationRules
    {
        private ExportValidationRules() { }

        static ExportValidationRules() { }



		//Export detail is required outside the United States, and inside it for services with unique shipping requirements to restricted states other than PR and VI
		public static bool ValidateExportDetail(ExecutionContext context)
		{
			if (context == null || context.Shipment == null)
				return true;
			
			// ToLower uses the current culture, and a null country name throws here rather than
			// passing.
			if (context.Shipment.ShipToAddress.CountryName.ToLower() != "united states")
			{
				// Every destination outside the United States needs export detail, whatever the
				// service.
				return context.Shipment.ShipmentExport != null;
			}

			SiteService serviceResult = context.Shipment.RequestedService.Item as SiteService;
			if (serviceResult == null)
				return true;
			SiteServiceInfo site = new SiteServiceInfo(context.Shipment.ShipmentIdentifier.SiteName, serviceResult.SiteServiceCode);
			// Inside the United States only services with unique shipping requirements are checked
			// further.
			if (site.UniqueShippingRequirementMultipleAllowed)
			{
				if (LocationValidation.USDrateRenServiceCodeNotAllowedForState(context.Shipment.ShipToAddress.State))
				{

					// Puerto Rico and the Virgin Islands pass even when the state check flags
					// them.
					if (context.Shipment.ShipToAddress.State.Equals("PR", StringComparison.InvariantCultureIgnoreCase))
						return true; // Puerto Rico is not a US state

					if (context.Shipment.ShipToAddress.State.Equals("VI", StringComparison.InvariantCultureIgnoreCase))
						return true; // Virgin Island is not a US state

					return context.Shipment.ShipmentExport != null; //True if ok (export value present)
				}
			}
			return true; //Default not required for validation True if ok
		}
 

		//Currency type is required if any commodity values
		public static bool ValidateExportCurrency(ExecutionContext context)
		{
			// No context means valid
			if (context == null || context.Shipment == null || context.Package == null)
				return true;

			//Check if we have Shipment Export Value Details
			if (context.Shipment.ShipmentExport == null)
				return true; //Not required

			//Shipment Export Detail is required - check if we have a Commodity list
			if (context.Package.PackageCommodityList == null)
				return true; //Not required

			//Total all commodity Values
			decimal totalCommodityValues = 0;
			// Values are summed across all commodities, so a negative value can cancel a positive
			// one; for example 10 and -10 give 0 and no currency is required.
			foreach (PackageCommodity packageCommodity in context.Package.PackageCommodityList)
			{
				totalCommodityValues += packageCommodity.CommodityValue;
			}

			//Do we cover it?
			if (totalCommodityValues <= 0)
				return true;

			// A currency made only of spaces counts as missing.
			return (!string.IsNullOrWhiteSpace(context.Shipment.ShipmentExport.CurrencyType));
		}

		//Document type is required for documents only exports
		public static bool ValidateDocumentType(ExecutionContext context)
		{
			if (context == null || context.Shipment == null || context.Shipment.ShipmentExport == null)
				return true;  //True if ok (export value not present)
			
			// Fails only when the export is documents only and has no document type.
			return (!context.Shipment.ShipmentExport.IsDocumentsOnly || !string.IsNullOrEmpty(context.Shipment.ShipmentExport.DocumentType));
		}


		//Invoice Type is required for exports that are not documents only, except for services with unique shipping requirements to restricted states
		public static bool ValidateInvoiceType(ExecutionContext context)
		{
			if (context == null || context.Shipment == null || context.Shipment.ShipmentExport == null)
				return true;  //True if ok (export value not present)

			SiteService serviceResult = context.Shipment.RequestedService.Item as SiteService;
			if (serviceResult != null)
			{
				SiteServiceInfo site = new SiteServiceInfo(context.Shipment.ShipmentIdentifier.SiteName, serviceResult.SiteServiceCode);
				// The same service and state exemption as the export detail rule skips the invoice
				// type check.
				if (site.UniqueShippingRequirementMultipleAllowed)
				{
					if (LocationValidation.USDrateRenServiceCodeNotAllowedForState(context.Shipment.ShipToAddress.State))
					{
						return true;
					}
				}
			}

			if (!context.Shipment.ShipmentExport.IsDocumentsOnly)
			{
				// Non-document exports need a commercial invoice whose invoice type has a value.
				return context.Shipment.ShipmentExport.CommercialInvoice != null
				       && context.Shipment.ShipmentExport.CommercialInvoice.InvoiceType.HasValue;
			}
			return true;
		}

		//Export information code must be one of the listed codes for the given filing statuses
		public static bool ValidateExportInformationCode(ExecutionContext context)
		{
			if (context == null || context.Shipment == null || context.Shipment.ShipmentExport == null)
				return true;  //True if ok (export value not present)
			
			if (context.Shipment.ShipmentExport.AESFilingStatus == WeltaZo.Integration.DataObjects.Shipping.AESFilingStatus.Incomplete 
			    || context.Shipment.ShipmentExport.AESFilingStatus == WeltaZo.Integration.DataObjects.Shipping.AESFilingStatus.FilingRequired 
			    || context.Shipment.ShipmentExport.AESFilingStatus == WeltaZo.Integration.DataObjects.Shipping.AESFilingStatus.Exempt)
			{
				// Codes are matched case-insensitively against the enum value's name; the
				// two-space entry is one of the allowed codes.
				return context.Shipment.ShipmentExport.ExportInformationCode != null && new string[] {
					"  ",
					"CH",
					"CR",
					"DD",
					"DP",
					"FS",
					"GP",
					"GS",
					"HH",
					"HR",
					"IC",
					"IP",
					"IR",
					"IS",
					"LC",
					"LV",
					"MS",
					"OS",
					"RJ",
					"SC",
					"SR",
					"TE",
					"TL",
					"TP",
					"UG"
				}.FirstOrDefault(x => string.Compare(context.Shipment.ShipmentExport.ExportInformationCode.Value.ToString(), x, true) == 0) != null;
			}
			// Other filing statuses, including none, do not check the code.
			return true;
		}
		
        //Exporter ID is required for United States and Puerto Rico
        public static bool ValidateExporterId(ExecutionContext context)
        {
            // No context means valid
            if (context == null || context.Shipment == null || context.Shipment.ShipmentExport == null)
                return true;

            // This uses the ship-from country, unlike the destination rules above; ToUpper is
            // culture-sensitive.
            var countryName = context.Shipment.ShipFromAddress.CountryName.ToUpper();
            if ((countryName == "UNITED STATES") || countryName == "PUERTO RICO")
			{	
                return context.Shipment.ShipmentExport.ExporterIdentificationNumber != null;
			}

            return true; //Not required
        }


        //Destination control statement is required if Commodities Detail exists
        public static bool ValidateDestinationControlStatement(ExecutionContext context)
        {
            // No context means valid
            if (context == null || context.Shipment == null || context.Shipment.ShipmentExport == null ||
                context.Package == null)
                return true;

            //Commodities Detail is required if Commodities Detail exists
            if (context.Package.PackageCommodityList != null && context.Package.PackageCommodityList.Length > 0)
            {
                // Documents only exports need no destination control statement even when
                // commodities are listed.
                if (!context.Shipment.ShipmentExport.IsDocumentsOnly)
                {
                    if (context.Shipment.ShipmentExport.CommercialInvoice == null ||
                        string.IsNullOrEmpty(context.Shipment.ShipmentExport.CommercialInvoice.DestControlStatement))
                        return false;
                }
            }

            return true;
        }

        //Movement Reference Number(AES/ITN) is required for exports from the United States or Puerto Rico with an exempt filing status
        public static bool ValidateAesTransactionNumberPresent(ExecutionContext context)
        {
            // No context means valid
            if (context == null || context.Shipment == null || context.Shipment.ShipmentExport == null)
                return true;

            var countryName = context.Shipment.ShipFromAddress.CountryName.ToUpper();
            if (countryName == "UNITED STATES" || countryName == "PUERTO RICO")
            {
                // With no filing status the transaction number is not required.
                if (!context.Shipment.ShipmentExport.AESFilingStatus.HasValue)
                    return true;
                // Only the Exempt status needs the number present; its length is checked by the
                // next rule.
                if (context.Shipment.ShipmentExport.AESFilingStatus == WeltaZo.Integration.DataObjects.Shipping.AESFilingStatus.Exempt)
                    if (string.IsNullOrEmpty(context.Shipment.ShipmentExport.AESTransNumber))
                        return false;
            }
            return true;
        }

        //ITN is required with a length of 2 to 28 characters for exports from the United States or Puerto Rico with an exempt or post departure filing status
        public static bool ValidateAesTransactionNumberLength(ExecutionContext context)
        {
            // No context means valid
            if (context == null || context.Shipment == null || context.Shipment.ShipmentExport == null)
                return true;

            var countryName = context.Shipment.ShipFromAddress.CountryName.ToUpper();
            if (countryName == "UNITED STATES" || countryName == "PUERTO RICO")
            {
                if (!context.Shipment.ShipmentExport.AESFilingStatus.HasValue)
                    return true;
                // Exempt and PostDeparture are the only statuses that need the number here.
                if (context.Shipment.ShipmentExport.AESFilingStatus != WeltaZo.Integration.DataObjects.Shipping.AESFilingStatus.Exempt
                    && context.Shipment.ShipmentExport.AESFilingStatus != WeltaZo.Integration.DataObjects.Shipping.AESFilingStatus.PostDeparture)
                    return true;

                if (string.IsNullOrEmpty(context.Shipment.ShipmentExport.AESTransNumber))
					return false;

                // Both bounds are inclusive: 2 and 28 characters pass, 1 and 29 fail.
                return
					context.Shipment.ShipmentExport.AESTransNumber.Length >= 2 
					&& context.Shipment.ShipmentExport.AESTransNumber.Length <= 28;
            }

            return true;
        }

        /// <summary>
        /// A category code, when given, must be exactly "01" or "02"; the comparison is
        /// case-sensitive and an empty code passes.
        /// </summary>
        public static bool ValidatePowerOfAttorneyCategoryCode(ExecutionContext context)
        {
            // No context means valid
            if (context == null || context.Shipment == null || context.Shipment.ShipmentExport == null)
                return true;

            if (!string.IsNullOrEmpty(context.Shipment.ShipmentExport.AcSmtPowerOfAttorneyCategoryCd))
            {
                // No trimming is done, so " 01" fails.
                if (context.Shipment.ShipmentExport.AcSmtPowerOfAttorneyCategoryCd == "01" || context.Shipment.ShipmentExport.AcSmtPowerOfAttorneyCategoryCd == "02")
                {
                    return true;
                }
                else
                    return false;
            }

            return true;
        }

        /// <summary>
        /// The code is required only when the filing status is FilingRequired.
        /// </summary>
        public static bool ValidatePowerOfAttorneyCategoryRequired(ExecutionContext context)
        {
            // No context means valid
            if (context == null || context.Shipment == null || context.Shipment.ShipmentExport == null)
                return true;

            if (context.Shipment.ShipmentExport.AESFilingStatus == WeltaZo.Integration.DataObjects.Shipping.AESFilingStatus.FilingRequired && string.IsNullOrEmpty(context.Shipment.ShipmentExport.AcSmtPowerOfAttorneyCategoryCd))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// A NoPFIC filing status needs an exemption legend.
        /// </summary>
        public static bool ValidateExemptionLegend(ExecutionContext context)
        {
            // No context means valid
            if (context == null || context.Shipment == null || context.Shipment.ShipmentExport == null)
                return true;

            if (context.Shipment.ShipmentExport.AESFilingStatus == WeltaZo.Integration.DataObjects.Shipping.AESFilingStatus.NoPFIC && string.IsNullOrEmpty(context.Shipment.ShipmentExport.AESExemptionLegend))
            {
                return false;
            }
            return true;

        }

        //Ultimate Consignee Type, when given, must be D, G, O or R
        public static bool ValidateUltimateConsigneeTypeValue(ExecutionContext context)
        {
            // No context means valid
            if (context == null || context.Shipment == null || context.Shipment.ShipmentExport == null)
                return true;

            if (string.IsNullOrEmpty(context.Shipment.ShipmentExport.UltimateConsigneeType))
                return true;



			// The match is case-insensitive, so "d" passes as well as "D".
			if (new string[] {
				"D",
				"G",
				"O", 
				"R"
			}.FirstOrDefault(x => string.Compare(context.Shipment.ShipmentExport.UltimateConsigneeType, x, true) == 0) != null)
                return true;//must match..

            return false;
        }

        //Ultimate Consignee Type is required if Filing Status is Exempt, FilingRequired or PostDeparture
        public static bool ValidateUltimateConsigneeTypeRequired(ExecutionContext context)
        {
            // No context means valid
            if (context == null || context.Shipment == null || context.Shipment.ShipmentExport == null)
                return true;

            if (context.Shipment.ShipmentExport.AESFilingStatus == WeltaZo.Integration.DataObjects.Shipping.AESFilingStatus.Exempt
				|| context.Shipment.ShipmentExport.AESFilingStatus == WeltaZo.Integration.DataObjects.Shipping.AESFilingStatus.FilingRequired
				|| context.Shipment.ShipmentExport.AESFilingStatus == WeltaZo.Integration.DataObjects.Shipping.AESFilingStatus.PostDeparture)
            {
                if (string.IsNullOrEmpty(context.Shipment.ShipmentExport.UltimateConsigneeType))
                    return false;
            }
                
            return true;
        }

        //USState is required if  Filing Status is FilingRequired and FTZ Number is empty.
        public static bool ValidateStateOfOriginRequired(ExecutionContext context)
        {
            // No context means valid
            if (context == null || context.Shipment == null || context.Shipment.ShipmentExport == null)
                return true;

            // The second condition is true when the state of origin code is empty, so this fails
            // for FilingRequired with neither a state nor a foreign trade zone.
            if (context.Shipment.ShipmentExport.AESFilingStatus.HasValue
                && !string.IsNullOrEmpty(context.Shipment.ShipmentExport.USStateofOriginCode) == false
                && context.Shipment.ShipmentExport.AESFilingStatus == WeltaZo.Integration.DataObjects.Shipping.AESFilingStatus.FilingRequired
                && string.IsNullOrEmpty(context.Shipment.ShipmentExport.FTZIdentifier))
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// An in-bond code, when given, must be exactly "67", "68" or "70".
        /// </summary>
        public static bool ValidateInbondCode(ExecutionContext context)
        {
            // No context means valid
            if (context == null || context.Shipment == null || context.Shipment.ShipmentExport == null)
                return true;

            if (string.IsNullOrEmpty(context.Shipment.ShipmentExport.InbondCode)
                || context.Shipment.ShipmentExport.InbondCode == "67"
                || context.Shipment.ShipmentExport.InbondCode == "68"
                || context.Shipment.ShipmentExport.InbondCode == "70")
                return true;

            return false; //invalid
        }

        public static bool ValidateForeignTradeZoneInbondCode(ExecutionContext context)
        {
            // No context means valid
            if (context == null || context.Shipment == null || context.Shipment.ShipmentExport == null)
                return true;
            // With a foreign trade zone the in-bond code must be "67" or "68"; "70" or an empty
            // code fails.
            if (!string.IsNullOrEmpty(context.Shipment.ShipmentExport.FTZIdentifier))
            {
                if (context.Shipment.ShipmentExport.InbondCode != "67" && context.Shipment.ShipmentExport.InbondCode != "68")
                {
                    return false;
                }
            }
            return true;
        }


        public static bool ValidateInbondNumber(ExecutionContext context)
        {
            // No context means valid
            if (context == null || context.Shipment == null || context.Shipment.ShipmentExport == null)
                return true;

            // Codes "67" and "68" need an in-bond number; "70" does not.
            if (context.Shipment.ShipmentExport.InbondCode == "67" || context.Shipment.ShipmentExport.InbondCode == "68")
            {
                if (string.IsNullOrEmpty(context.Shipment.ShipmentExport.InbondNumber))
                    return false;
            }
            return true;
        }

        public static bool ValidateStateOfOriginOrForeignTradeZone(ExecutionContext context)
        {
            // No context means valid
            if (context == null || context.Shipment == null || context.Shipment.ShipmentExport == null)
                return true;

            // FilingRequired needs either a state of origin or a foreign trade zone; either one
            // alone is enough.
            if (context.Shipment.ShipmentExport.AESFilingStatus == WeltaZo.Integration.DataObjects.Shipping.AESFilingStatus.FilingRequired && string.IsNullOrEmpty(context.Shipment.ShipmentExport.USStateofOriginCode) && string.IsNullOrEmpty(context.Shipment.ShipmentExport.FTZIdentifier))
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// The remaining rules do not check context for null, so a null context throws.
        /// </summary>
        public static bool ValidateDdtcUsmlCategoryCode(ExecutionContext context)
        {
            if (context.Shipment == null || context.Shipment.ShipmentExport == null)
                return true;

            if (context.Shipment.SpecialServices == null || context.Shipment.SpecialServices.Length == 0)
                return true;

            // The licence special service is matched by exact, case-sensitive name.
            var control = context.Shipment.SpecialServices.FirstOrDefault(x => x.SpecialServiceName == "State Department License");
            if (control != null)
            {
                if (string.IsNullOrEmpty(context.Shipment.ShipmentExport.DDTCUSMLCategoryCode))
                    return false;
            }
            return true;
        }

        public static bool ValidateDdtcEligiblePartyCertification(ExecutionContext context)
        {
            if (context.Shipment == null || context.Shipment.ShipmentExport == null)
                return true;

            if (context.Shipment.SpecialServices == null || context.Shipment.SpecialServices.Length == 0)
                return true;

            var control = context.Shipment.SpecialServices.FirstOrDefault(x => x.SpecialServiceName == "State Department License");
            if (control != null)
            {
                if (string.IsNullOrEmpty(context.Shipment.ShipmentExport.DDTCEligiblePartyCertificationInd))
                    return false;
            }
            return true;
        }


        public static bool ValidateDdtcRegistrationNumber(ExecutionContext context)
        {
            if (context.Shipment == null || context.Shipment.ShipmentExport == null)
                return true;

            if (context.Shipment.SpecialServices == null || context.Shipment.SpecialServices.Length == 0)
                return true;

            var control = context.Shipment.SpecialServices.FirstOrDefault(x => x.SpecialServiceName == "State Department License");
            if (control != null)
            {
                if (string.IsNullOrEmpty(context.Shipment.ShipmentExport.DDTCRegistrationNum))
                    return false;
            }
            return true;
        }



        public static bool ValidateForeignDomesticOriginValue(ExecutionContext context)
        {
            if (context.Shipment == null || context.Shipment.ShipmentExport == null)
                return true;

            if (string.IsNullOrEmpty(context.Shipment.ShipmentExport.ForeignDomesticOriginInd) == false)
            {
                // Case-insensitive: "f" and "d" also pass.
                if (context.Shipment.ShipmentExport.ForeignDomesticOriginInd.ToUpper() == "F" || context.Shipment.ShipmentExport.ForeignDomesticOriginInd.ToUpper() == "D")
                {
                    return true;
                }
                else
                    return false;
            }
            return true;
        }


        public static bool ValidateForeignDomesticOriginRequired(ExecutionContext context)
        {
            if (context.Shipment == null || context.Shipment.ShipmentExport == null)
                return true;

            // Any filing status makes the foreign or domestic origin indicator required.
            if (context.Shipment.ShipmentExport.AESFilingStatus.HasValue && string.IsNullOrEmpty(context.Shipment.ShipmentExport.ForeignDomesticOriginInd))
            {
                return false;
            }
            return true;
        }


        public static bool ValidateDdtcQuantity(ExecutionContext context)
        {
            if (context.Shipment == null || context.Shipment.ShipmentExport == null)
                return true;

            if (context.Shipment.SpecialServices == null || context.Shipment.SpecialServices.Length == 0)
                return true;

            var control = context.Shipment.SpecialServices.FirstOrDefault(x => x.SpecialServiceName == "State Department License");
            if (control != null)
            {
                // Only zero fails; a negative quantity passes.
                if (context.Shipment.ShipmentExport.DDTCQuantity == 0)
                    return false;
            }
            return true;
        }


        public static bool ValidateDdtcUnitOfMeasure(ExecutionContext context)
        {
            if (context.Shipment == null || context.Shipment.ShipmentExport == null)
                return true;

            if (context.Shipment.SpecialServices == null || context.Shipment.SpecialServices.Length == 0)
                return true;

            var control = context.Shipment.SpecialServices.FirstOrDefault(x => x.SpecialServiceName == "State Department License");
            if (control != null)
            {
                if (string.IsNullOrEmpty(context.Shipment.ShipmentExport.DDTCUnitofMeasureCode))
                    return false;
            }
            return true;
        }


        public static bool ValidateSignificantMilitaryEquipmentValue(ExecutionContext context)
        {
            if (context.Shipment == null || context.Shipment.ShipmentExport == null)
                return true;

            // Every branch returns true, so this rule never fails.
            if (string.IsNullOrEmpty(context.Shipment.ShipmentExport.DDTCSignificantMilitaryEquipmentSMEInd) == false)
            {
                if (context.Shipment.ShipmentExport.DDTCSignificantMilitaryEquipmentSMEInd.ToUpper() == "Y" || context.Shipment.ShipmentExport.DDTCSignificantMilitaryEquipmentSMEInd.ToUpper() == "N")
                {
                    return true;
                }
                else
                    return true;
            }
            return true;
        }


        public static bool ValidateSignificantMilitaryEquipmentRequired(ExecutionContext context)
        {
            if (context.Shipment == null || context.Shipment.ShipmentExport == null)
                return true;

            if (context.Shipment.SpecialServices == null || context.Shipment.SpecialServices.Length == 0)
                return true;

            var control = context.Shipment.SpecialServices.FirstOrDefault(x => x.SpecialServiceName == "State Department License");
            if (control != null)
            {
                // && binds tighter than ||, so this fails when the indicator is empty or is
                // neither "N" nor "Y"; the match is case-sensitive here, unlike the rule above.
                if (string.IsNullOrEmpty(context.Shipment.ShipmentExport.DDTCSignificantMilitaryEquipmentSMEInd)
                || context.Shipment.ShipmentExport.DDTCSignificantMilitaryEquipmentSMEInd != "N"
                && context.Shipment.ShipmentExport.DDTCSignificantMilitaryEquipmentSMEInd != "Y")
                    return false;
            }
            return true;
        }


        public static bool ValidateLicenseType(ExecutionContext context)
        {
            // No context means valid
            if (context == null || context.Shipment == null || context.Shipment.ShipmentExport == null)
                return true;

            // A license type is required for FilingRequired and Exempt filing statuses.
            if (context.Shipment.ShipmentExport.AESFilingStatus == WeltaZo.Integration.DataObjects.Shipping.AESFilingStatus.FilingRequired
                || context.Shipment.ShipmentExport.AESFilingStatus == WeltaZo.Integration.DataObjects.Shipping.AESFilingStatus.Exempt)
            {
                if (string.IsNullOrEmpty(context.Shipment.ShipmentExport.LicenseType))
                    return false;
            }
            return true;
        }



        public static bool ValidateCommodityOrigin(ExecutionContext context)
        {
            // No context means valid
            if (context == null || context.Shipment == null || context.Shipment.ShipmentExport == null || context.Package == null)
                return true;

            //Check if Commodities Shipment Detail exists
            if (context.Package.PackageCommodityList == null)
                return true;

            // check if it's required
            if ((context.Shipment.ShipFromAddress.CountryName.ToLower() == "united states" || context.Shipment.ShipFromAddress.CountryName.ToLower()=="canada")  && !context.Shipment.ShipmentExport.IsDocumentsOnly)
            {
                decimal totalCommodityValues = 0;
                foreach (PackageCommodity packageCommodity in context.Package.PackageCommodityList)
                {
                    totalCommodityValues += packageCommodity.CommodityValue;
                }

                // Origin is required only when the commodity values sum to exactly zero.
                if (totalCommodityValues == 0)
                {
                    if  (context.Shipment.ShipmentExport.CommodityOrigin != null && !string.IsNullOrEmpty(context.Shipment.ShipmentExport.CommodityOrigin.CountryName))
						return true;

                    return false;
                }
            }

            return true;
        }
        public static bool ValidateMovementReferenceNumber(ExecutionContext context)
        {

            if (context == null)
                return true;

            // No context or commodities means valid
            if (context.Shipment == null|| context.Package == null)
                return true;

            //DS Request?
            SiteService serviceResult = context.Shipment.RequestedService.Item as SiteService;
            if (serviceResult == null)
                return true;

            if (context.Shipment.SpecialServices == null || context.Shipment.SpecialServices.Length == 0)
                return true;

            //Only international services are checked
            if (new SiteServiceInfo(context.SiteName, serviceResult.SiteServiceCode).IsInternational)
            {

                //check the special service 'Movement Reference Number'
                var mrnspeservice = new ShipmentReferenceLookup(context.Shipment, context.Package);
                var mrnservice = mrnspeservice.FindByName("Movement Reference Number");
                if (mrnservice != null)
                {
                    if (string.IsNullOrEmpty(mrnservice.FirstValue))
                    {
                        return false; //must have value
                    }

                    // For example, a value starting "24US" passes in a year ending in 24 only if
                    // it is exactly 18 characters long.
                    if (mrnservice.FirstValue.Length != 18)
                    {
                        return false; // Must be 18 char
                    }

                    //check starts with the current two-digit year and US
                    string thisyearus = DateTime.Today.ToString("yy") + "US";
                    if (!mrnservice.FirstValue.StartsWith(thisyearus))
                    {
                        return false; //must start with year and US
                    }
                }
            }




            return true; //Default not required for validation True if ok 
        }
    }
}
