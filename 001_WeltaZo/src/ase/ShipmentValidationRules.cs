/*
 * Builds a fixed set of validation entries, chosen once in the constructor by comparing context.rc
 * with two qX values. Each entry is passed to the inherited Add as a new qM whose qT holds a qE
 * value, whose qN holds a validator method group and whose qW holds a message key. The validators
 * come from rule classes such as ShipmentValidator, ExportValidationRules,
 * CommodityValidationRules, ShipmentDataRules and RulesOfTheRoad. The qX.qD branch registers 118
 * entries and the qX.qG branch registers 84. No validator is called anywhere in this file, because
 * qN only receives method references.
 */
using DotNetShippingAPI.CustomLogic;
using qg;
using WeltaZo.Integration.DynamicImports;
using WeltaZo.Integration.Resources;
using WeltaZo.Validation;

namespace ase
{
    /// <summary>
    /// Derives from qg.rh and declares nothing but a constructor, so entries are added only while
    /// the object is being built. The constructor does not keep the context. The entry set chosen
    /// here therefore does not follow later changes to context.rc, and a new instance is the only
    /// way to get the set for another rc value.
    /// </summary>
    class ShipmentValidationRules : qg.rh
    {
        /// <summary>
        /// context is read at the first condition without a null check, so a null argument throws
        /// NullReferenceException before any Add call. rc is the only member of the context that is
        /// read, and it alone decides which entries are registered.
        /// </summary>
        public ShipmentValidationRules(qZ context)
        {
            // When rc equals qX.qD, 118 entries are added. By qT they split into 56 qE.qF, 31
            // qE.qH, 21 qE.qK, 9 qE.qJ and 1 qE.qI. The runs are mostly contiguous, with two
            // exceptions: one qF entry sits between the qH and qK runs, and one qK entry sits
            // inside the final qF run.
            if (context.rc == qX.qD)
            {
                // Each Add receives an object built with an object initializer, so qM's
                // parameterless constructor runs first and then qT, qN and qW are assigned in
                // written order. Every method named in a qN slot must convert to qN's type.
                // Changing a validator's parameters or return type therefore breaks compilation at
                // its entry here, not at run time. This entry opens a run of ten qE.qF entries.
                Add(new qM
                {
                    qT = qE.qF,
                    qN = ShipmentValidator.IsShipperNumberValid,
                    qW = MessageKeys.Exceptions.Validation.Account.ShipperNumberRequired
                });

                // This is the only entry in the file whose qW comes from
                // MessageKeys.Exceptions.Rating rather than MessageKeys.Exceptions.Validation. A
                // search limited to the Validation key tree will not find it.
                Add(new qM
                {
                    qT = qE.qF,
                    qN = ShipmentValidator.IsDalsalorOriginNotHawaii,
                    qW = MessageKeys.Exceptions.Rating.CarrierServiceNotAvaialbleFromOrigin
                });

                // This entry and the next three pair ShipmentValidator methods with one key each
                // from MessageKeys.Exceptions.Validation.Shipment. None of those four keys is
                // reused by any other entry in the file.
                Add(new qM
                {
                    qT = qE.qF,
                    qN = ShipmentValidator.IsDestinationStateValid,
                    qW = MessageKeys.Exceptions.Validation.Shipment.ShipToState
                });

                Add(new qM
                {
                    qT = qE.qF,
                    qN = ShipmentValidator.IsDestinationPostalCodeValid,
                    qW = MessageKeys.Exceptions.Validation.Shipment.ShipToPostalCode
                });

                Add(new qM
                {
                    qT = qE.qF,
                    qN = ShipmentValidator.IsPhoneNumberValid,
                    qW = MessageKeys.Exceptions.Validation.Shipment.ShipToPhoneNumber
                });

                // IsPhoneNumberValid and IsPhoneNumberOrEmailValid are separate entries with
                // separate keys. Nothing here ties them together, so removing or reordering one
                // leaves the other registered unchanged.
                Add(new qM
                {
                    qT = qE.qF,
                    qN = ShipmentValidator.IsPhoneNumberOrEmailValid,
                    qW = MessageKeys.Exceptions.Validation.Shipment.ShipToPhoneNumberOrEmail
                });

                // This is the only entry that draws on ServiceDestinationValidationRule. Its key,
                // ServiceDestinationCountryName, appears nowhere else in the file.
                Add(new qM
                {
                    qT = qE.qF,
                    qN = ServiceDestinationValidationRule.ValidateServiceForDestination,
                    qW = MessageKeys.Exceptions.Validation.Shipment.ServiceDestinationCountryName
                });

                // The three CustomsReferenceValidationRules entries starting here each carry a
                // different Shipment key. SpecialServiceDestination, used by the third, is also
                // the qW of ValidateSpecialService_HazmatForAllWorkarounds in the qX.qG set. That
                // key alone therefore does not identify a single entry.
                Add(new qM
                {
                    qT = qE.qF,
                    qN = CustomsReferenceValidationRules.ValidateCustomsReference,
                    qW = MessageKeys.Exceptions.Validation.Shipment.ServiceDestination
                });

                Add(new qM
                {
                    qT = qE.qF,
                    qN = CustomsReferenceValidationRules.ValidateCommercialCustomsReference,
                    qW = MessageKeys.Exceptions.Validation.Shipment.BillingOptionsDestination
                });

                // This is the last of the ten opening qE.qF entries. The next entry switches qT,
                // because qT is set per entry and never inherited from a neighbour.
                Add(new qM
                {
                    qT = qE.qF,
                    qN = CustomsReferenceValidationRules.ValidateCustomsReferenceNumber,
                    qW = MessageKeys.Exceptions.Validation.Shipment.SpecialServiceDestination
                });

                // This starts the nine qE.qJ entries, the only place qE.qJ appears in the file.
                // Each pairs an AddressRules method with a distinct key from
                // MessageKeys.Exceptions.Validation.ReferenceAddress.
                Add(new qM
                {
                    qT = qE.qJ,
                    qN = AddressRules.ShipToAbpCompanyName,
                    qW = MessageKeys.Exceptions.Validation.ReferenceAddress.BillingAddressCompanyNameIsRequired
                });

                Add(new qM
                {
                    qT = qE.qJ,
                    qN = AddressRules.ShipToAbpContactName,
                    qW = MessageKeys.Exceptions.Validation.ReferenceAddress.QuantumViewAddressCompanyNameIsRequired
                });

                Add(new qM
                {
                    qT = qE.qJ,
                    qN = AddressRules.ShipToAbpPhone,
                    qW = MessageKeys.Exceptions.Validation.ReferenceAddress.QuantumViewAddressEmailOrFaxIsRequired
                });

                Add(new qM
                {
                    qT = qE.qJ,
                    qN = AddressRules.ShipToAbpAddressLine1,
                    qW = MessageKeys.Exceptions.Validation.ReferenceAddress.HalCompanyNameRequired
                });

                // ShipToAbpAddressLine and ShipToAbpAddressLine1 are distinct methods registered
                // back to back with different keys. Swapping the two method group names would
                // still compile and would silently exchange which key goes with which check.
                Add(new qM
                {
                    qT = qE.qJ,
                    qN = AddressRules.ShipToAbpAddressLine,
                    qW = MessageKeys.Exceptions.Validation.ReferenceAddress.HalAddressLine1Required
                });

                Add(new qM
                {
                    qT = qE.qJ,
                    qN = AddressRules.ShipToAbpCityName,
                    qW = MessageKeys.Exceptions.Validation.ReferenceAddress.HalCityRequired
                });

                Add(new qM
                {
                    qT = qE.qJ,
                    qN = AddressRules.ShipToAbpStateName,
                    qW = MessageKeys.Exceptions.Validation.ReferenceAddress.HalStateRequired
                });

                // ShipToAbpStateNameAsPerDALSALOR follows ShipToAbpStateName. The pair carries
                // HalStateNotValid and HalStateRequired, so a missing value and an unaccepted
                // value map to different keys.
                Add(new qM
                {
                    qT = qE.qJ,
                    qN = AddressRules.ShipToAbpStateNameAsPerDALSALOR,
                    qW = MessageKeys.Exceptions.Validation.ReferenceAddress.HalStateNotValid
                });

                // This is the last qE.qJ entry. No other qJ entry exists in either branch.
                Add(new qM
                {
                    qT = qE.qJ,
                    qN = AddressRules.ShipToAbpPostalCode,
                    qW = MessageKeys.Exceptions.Validation.ReferenceAddress.HalPostalCodeRequired
                });

                // This is the only qE.qI entry in the qX.qD set. The file's other 28 qI entries
                // also use CommodityValidationRules but are registered only when rc equals qX.qG.
                Add(new qM
                {
                    qT = qE.qI,
                    qN = CommodityValidationRules.HasAnyPackageCommodities,
                    qW = MessageKeys.Exceptions.Validation.PackageCommodity.IsRequired
                });

                // This opens 31 consecutive qE.qH entries. Every one uses an ExportValidationRules
                // method and a key under MessageKeys.Exceptions.Validation.ShipmentExport. qE.qH
                // appears nowhere else, so export checks for the qX.qG branch would have to be
                // added there explicitly.
                Add(new qM
                {
                    qT = qE.qH,
                    qN = ExportValidationRules.ValidateExportDetail,
                    qW = MessageKeys.Exceptions.Validation.ShipmentExport.IsRequired
                });
                // ValidateExportCurrency, ValidateDocumentType and ValidateInvoiceType follow
                // ValidateExportDetail, each with its own ShipmentExport key. No key in the qH run
                // is shared between two entries.
                Add(new qM
                {
                    qT = qE.qH,
                    qN = ExportValidationRules.ValidateExportCurrency,
                    qW = MessageKeys.Exceptions.Validation.ShipmentExport.CurrencyTypeIsRequired
                });
                Add(new qM
                {
                    qT = qE.qH,
                    qN = ExportValidationRules.ValidateDocumentType,
                    qW = MessageKeys.Exceptions.Validation.ShipmentExport.DocumentTypeIsRequired
                });
                Add(new qM
                {
                    qT = qE.qH,
                    qN = ExportValidationRules.ValidateInvoiceType,
                    qW = MessageKeys.Exceptions.Validation.ShipmentExport.CommercialInvoiceTypeIsRequired
                });
                Add(new qM
                {
                    qT = qE.qH,
                    qN = ExportValidationRules.ValidateExportInformationCode,
                    qW = MessageKeys.Exceptions.Validation.ShipmentExport.ExportInformationCodeIsRequired
                });
                Add(new qM
                {
                    qT = qE.qH,
                    qN = ExportValidationRules.ValidateExporterId,
                    qW = MessageKeys.Exceptions.Validation.ShipmentExport.ExporterIdentificationIsRequired
                });
                Add(new qM
                {
                    qT = qE.qH,
                    qN = ExportValidationRules.ValidateDestinationControlStatement,
                    qW = MessageKeys.Exceptions.Validation.ShipmentExport.CommercialInvoiceDestControlStatementIsRequired
                });
                // Presence and length of the AES transaction number are two entries with two keys,
                // AESTransNumberIsRequired and AESTransNumberLengthRange. Each of the two
                // conditions therefore keeps its own key.
                Add(new qM
                {
                    qT = qE.qH,
                    qN = ExportValidationRules.ValidateAesTransactionNumberPresent,
                    qW = MessageKeys.Exceptions.Validation.ShipmentExport.AESTransNumberIsRequired
                });
                Add(new qM
                {
                    qT = qE.qH,
                    qN = ExportValidationRules.ValidateAesTransactionNumberLength,
                    qW = MessageKeys.Exceptions.Validation.ShipmentExport.AESTransNumberLengthRange
                });
                Add(new qM
                {
                    qT = qE.qH,
                    qN = ExportValidationRules.ValidateCommodityOrigin,
                    qW = MessageKeys.Exceptions.Validation.ShipmentExport.CommoditiyOriginCountryIsRequired
                });
                Add(new qM
                {
                    qT = qE.qH,
                    qN = ExportValidationRules.ValidateMovementReferenceNumber,
                    qW = MessageKeys.Exceptions.Validation.ShipmentExport.MovementReferenceNumberFormat
                });
                // Four export checks come as value/required pairs with separate keys: power of
                // attorney category here, ultimate consignee type, foreign/domestic origin and
                // significant military equipment. In each of the four pairs the value entry is
                // listed directly before the required entry.
                Add(new qM
                {
                    qT = qE.qH,
                    qN = ExportValidationRules.ValidatePowerOfAttorneyCategoryCode,
                    qW = MessageKeys.Exceptions.Validation.ShipmentExport.DALSALORPowerOfAttorneyStatusIsValid
                });
                Add(new qM
                {
                    qT = qE.qH,
                    qN = ExportValidationRules.ValidatePowerOfAttorneyCategoryRequired,
                    qW = MessageKeys.Exceptions.Validation.ShipmentExport.DALSALORPowerOfAttorneyStatusIsRequired
                });
                Add(new qM
                {
                    qT = qE.qH,
                    qN = ExportValidationRules.ValidateExemptionLegend,
                    qW = MessageKeys.Exceptions.Validation.ShipmentExport.AESExceptionCode
                });
                Add(new qM
                {
                    qT = qE.qH,
                    qN = ExportValidationRules.ValidateUltimateConsigneeTypeValue,
                    qW = MessageKeys.Exceptions.Validation.ShipmentExport.UtlimateConsigneeTypeIsValid
                });
                Add(new qM
                {
                    qT = qE.qH,
                    qN = ExportValidationRules.ValidateUltimateConsigneeTypeRequired,
                    qW = MessageKeys.Exceptions.Validation.ShipmentExport.UltimateConsigneeTypeRequired
                });
                // ValidateStateOfOriginRequired carries USStateOriginCodeRequired. The related
                // ValidateStateOfOriginOrForeignTradeZone entry further on carries
                // FtzIdentifierIsRequired instead, so the two state-of-origin checks map to
                // different keys.
                Add(new qM
                {
                    qT = qE.qH,
                    qN = ExportValidationRules.ValidateStateOfOriginRequired,
                    qW = MessageKeys.Exceptions.Validation.ShipmentExport.USStateOriginCodeRequired
                });
                // Three inbond entries follow in order: ValidateInbondCode with InbondCodeIsValid,
                // ValidateForeignTradeZoneInbondCode with InbondCodeIsRequired, and
                // ValidateInbondNumber with InbondNumberIsRequired.
                Add(new qM
                {
                    qT = qE.qH,
                    qN = ExportValidationRules.ValidateInbondCode,
                    qW = MessageKeys.Exceptions.Validation.ShipmentExport.InbondCodeIsValid
                });
                Add(new qM
                {
                    qT = qE.qH,
                    qN = ExportValidationRules.ValidateForeignTradeZoneInbondCode,
                    qW = MessageKeys.Exceptions.Validation.ShipmentExport.InbondCodeIsRequired
                });
                Add(new qM
                {
                    qT = qE.qH,
                    qN = ExportValidationRules.ValidateInbondNumber,
                    qW = MessageKeys.Exceptions.Validation.ShipmentExport.InbondNumberIsRequired
                });
                Add(new qM
                {
                    qT = qE.qH,
                    qN = ExportValidationRules.ValidateStateOfOriginOrForeignTradeZone,
                    qW = MessageKeys.Exceptions.Validation.ShipmentExport.FtzIdentifierIsRequired
                });
                // The Ddtc-prefixed methods at this entry and the next two are not contiguous with
                // ValidateDdtcQuantity and ValidateDdtcUnitOfMeasure. The foreign/domestic origin
                // pair sits between them, so reordering by prefix would change the registration
                // order.
                Add(new qM
                {
                    qT = qE.qH,
                    qN = ExportValidationRules.ValidateDdtcUsmlCategoryCode,
                    qW = MessageKeys.Exceptions.Validation.ShipmentExport.DDTCCategoryCodeRequired
                });
                Add(new qM
                {
                    qT = qE.qH,
                    qN = ExportValidationRules.ValidateDdtcEligiblePartyCertification,
                    qW = MessageKeys.Exceptions.Validation.ShipmentExport.DDTCEligiblePartyCertificationIndRequired
                });
                Add(new qM
                {
                    qT = qE.qH,
                    qN = ExportValidationRules.ValidateDdtcRegistrationNumber,
                    qW = MessageKeys.Exceptions.Validation.ShipmentExport.DDTCRegistrationNumRequired
                });
                Add(new qM
                {
                    qT = qE.qH,
                    qN = ExportValidationRules.ValidateForeignDomesticOriginValue,
                    qW = MessageKeys.Exceptions.Validation.ShipmentExport.DomesticForeignIndicatorIsValid
                });
                Add(new qM
                {
                    qT = qE.qH,
                    qN = ExportValidationRules.ValidateForeignDomesticOriginRequired,
                    qW = MessageKeys.Exceptions.Validation.ShipmentExport.DomesticForeignIndicatorRequired
                });
                // ValidateDdtcQuantity and ValidateDdtcUnitOfMeasure carry DDTCQuantityRequired
                // and DDTCUnitOfMeasureRequired. They are followed by the significant military
                // equipment pair, whose keys also begin with DDTC.
                Add(new qM
                {
                    qT = qE.qH,
                    qN = ExportValidationRules.ValidateDdtcQuantity,
                    qW = MessageKeys.Exceptions.Validation.ShipmentExport.DDTCQuantityRequired
                });
                Add(new qM
                {
                    qT = qE.qH,
                    qN = ExportValidationRules.ValidateDdtcUnitOfMeasure,
                    qW = MessageKeys.Exceptions.Validation.ShipmentExport.DDTCUnitOfMeasureRequired
                });
                Add(new qM
                {
                    qT = qE.qH,
                    qN = ExportValidationRules.ValidateSignificantMilitaryEquipmentValue,
                    qW = MessageKeys.Exceptions.Validation.ShipmentExport.DDTCSignificantMilitaryEquipmentIndicatorIsValid
                });
                Add(new qM
                {
                    qT = qE.qH,
                    qN = ExportValidationRules.ValidateSignificantMilitaryEquipmentRequired,
                    qW = MessageKeys.Exceptions.Validation.ShipmentExport.DDTCSignificantMilitaryEquipmentIndicatorRequired
                });
                // ValidateLicenseType with LicenseTypeRequired closes the run of 31 qE.qH entries.
                Add(new qM
                {
                    qT = qE.qH,
                    qN = ExportValidationRules.ValidateLicenseType,
                    qW = MessageKeys.Exceptions.Validation.ShipmentExport.LicenseTypeRequired
                });
                // This lone qE.qF entry sits between the qH and qK runs. Its key comes from the
                // BillOfLading group, which no other entry in the file uses.
                Add(new qM
                {
                    qT = qE.qF,
                    qN = ShipmentValidator.IsFreightPackingListEntered,
                    qW = MessageKeys.Exceptions.Validation.BillOfLading.IsRequired
                });
                // This begins 20 consecutive qE.qK entries, all from ShipmentValidator. With the
                // one at IsDirectToRetailCodCountrySupported the set has 21 qK entries, and the
                // qX.qG set has none. BillToAccountNumberFormatNotValid is shared by four entries:
                // this one, IsValidRequestingUserCreditCard, IsThirdPartyAccountFormatValid and
                // IsInternationalBillingAccountValid.
                Add(new qM
                {
                    qT = qE.qK,
                    qN = ShipmentValidator.IsBillingOptionValueValid,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.BillToAccountNumberFormatNotValid
                });

                // BillToAccountNumberRequired is shared by three entries: this one,
                // IsThirdPartyAccountProvided and IsInternationalBillingAccountProvided. This one
                // uses qE.qK and the other two use qE.qF, so the same key is registered under two
                // qT values.
                Add(new qM
                {
                    qT = qE.qK,
                    qN = ShipmentValidator.IsReceiverAccountNumberProvided,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.BillToAccountNumberRequired
                });
                Add(new qM
                {
                    qT = qE.qK,
                    qN = ShipmentValidator.IsValidRequestingUserCreditCard,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.BillToAccountNumberFormatNotValid
                });

                // The three entries from here carry returns-related keys:
                // BillReceipientNotValidWithReturns, ElectronicReturnLabelReferenceAddressRequired
                // and MutuallyExclusive. MutuallyExclusive is used only by
                // IsAccessPointWithoutReturns.
                Add(new qM
                {
                    qT = qE.qK,
                    qN = ShipmentValidator.IsReceiverBillingWithoutReturns,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.BillReceipientNotValidWithReturns
                });

                Add(new qM
                {
                    qT = qE.qK,
                    qN = ShipmentValidator.IsReturnEmailValid,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.ElectronicReturnLabelReferenceAddressRequired
                });

                Add(new qM
                {
                    qT = qE.qK,
                    qN = ShipmentValidator.IsAccessPointWithoutReturns,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.MutuallyExclusive
                });

                // From here through IsDirectToRetailEmailProvided, six entries each carry a
                // distinct SpecialService key whose name starts with AccessPoint. Key references
                // must match the declared members of MessageKeys exactly, so renaming a key means
                // editing it here too.
                Add(new qM
                {
                    qT = qE.qK,
                    qN = ShipmentValidator.IsHoldForPickupAllowed,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.AccessPointReleaseCodeNotValidWithHFP
                });
                Add(new qM
                {
                    qT = qE.qK,
                    qN = ShipmentValidator.IsRegisteredAccessPointAllowed,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.AccessPointEmailAddressNotValidWithHFP
                });
                Add(new qM
                {
                    qT = qE.qK,
                    qN = ShipmentValidator.IsAccessPointValid,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.AccessPointReleaseCodeFormat
                });
                Add(new qM
                {
                    qT = qE.qK,
                    qN = ShipmentValidator.IsAddresseeOnlyAllowed,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.AccessPointReleaseCodeWithAddresseeOnlyDelivery
                });
                Add(new qM
                {
                    qT = qE.qK,
                    qN = ShipmentValidator.IsDirectToRetailProvided,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.AccessPointReleaseCodeRequiresDirectToRetail
                });
                Add(new qM
                {
                    qT = qE.qK,
                    qN = ShipmentValidator.IsDirectToRetailEmailProvided,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.AccessPointDirectToRetailEmailAddressReqiured
                });
                // Seven consecutive entries, IsIossValid through IsNewZealandIrdValid, all use
                // RegistrationNumberFormatNotValid. Their qT is the same as well, so only qN tells
                // these seven entries apart.
                Add(new qM
                {
                    qT = qE.qK,
                    qN = ShipmentValidator.IsIossValid,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.RegistrationNumberFormatNotValid
                });

                Add(new qM
                {
                    qT = qE.qK,
                    qN = ShipmentValidator.IsPvaValid,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.RegistrationNumberFormatNotValid
                });

                Add(new qM
                {
                    qT = qE.qK,
                    qN = ShipmentValidator.IsVoecValid,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.RegistrationNumberFormatNotValid
                });

                Add(new qM
                {
                    qT = qE.qK,
                    qN = ShipmentValidator.IsVendorCollectValid,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.RegistrationNumberFormatNotValid
                });

                Add(new qM
                {
                    qT = qE.qK,
                    qN = ShipmentValidator.IsSingaporeGstValid,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.RegistrationNumberFormatNotValid
                });

                Add(new qM
                {
                    qT = qE.qK,
                    qN = ShipmentValidator.IsAustralianRegistrationNumberValid,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.RegistrationNumberFormatNotValid
                });

                Add(new qM
                {
                    qT = qE.qK,
                    qN = ShipmentValidator.IsNewZealandIrdValid,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.RegistrationNumberFormatNotValid
                });

                // This is the last entry of the contiguous qK run. ContactNameRequired is used by
                // no other entry.
                Add(new qM
                {
                    qT = qE.qK,
                    qN = ShipmentValidator.IsHoldForPickupContactNameValid,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.ContactNameRequired
                });

                // qT returns to qE.qF for the remaining 46 entries of this set, apart from the
                // single qK at IsDirectToRetailCodCountrySupported.
                // SaturdayDeliveryNotValidForServiceAndDestination is also the qW of
                // IsShipDateSaturdayWithSaturdayDeliveryService in the qX.qG set, where qT is
                // qE.qL.
                Add(new qM
                {
                    qT = qE.qF,
                    qN = ShipmentValidator.IsSaturdayDeliveryAllowed,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.SaturdayDeliveryNotValidForServiceAndDestination
                });
                // The reference address entries from here cover, in order, presence of the
                // address, third-party account, address line, city and postal code. The state and
                // province entries come later, after the destination-country entries.
                Add(new qM
                {
                    qT = qE.qF,
                    qN = ShipmentValidator.IsReferenceAddressProvided,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.BillToAddressRequired
                });
                Add(new qM
                {
                    qT = qE.qF,
                    qN = ShipmentValidator.IsThirdPartyAccountProvided,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.BillToAccountNumberRequired
                });
                Add(new qM
                {
                    qT = qE.qF,
                    qN = ShipmentValidator.IsThirdPartyAccountFormatValid,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.BillToAccountNumberFormatNotValid
                });
                Add(new qM
                {
                    qT = qE.qF,
                    qN = ShipmentValidator.IsReferenceAddressLineProvided,
                    qW = MessageKeys.Exceptions.Validation.ReferenceAddress.BillToAddressLine1Required
                });
                Add(new qM
                {
                    qT = qE.qF,
                    qN = ShipmentValidator.IsReferenceAddressCityValid,
                    qW = MessageKeys.Exceptions.Validation.ReferenceAddress.BillToCityRequired
                });
                Add(new qM
                {
                    qT = qE.qF,
                    qN = ShipmentValidator.IsReferenceAddressPostalCodeValid,
                    qW = MessageKeys.Exceptions.Validation.ReferenceAddress.BillToPostalCodeRequired
                });
                // IsSiteServiceSupported pairs with BillToAddressCountryNotValidForShipment. This
                // is the only entry in the file that uses that key.
                Add(new qM
                {
                    qT = qE.qF,
                    qN = ShipmentValidator.IsSiteServiceSupported,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.BillToAddressCountryNotValidForShipment
                });
                Add(new qM
                {
                    qT = qE.qF,
                    qN = ShipmentValidator.IsInternationalBillingAccountProvided,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.BillToAccountNumberRequired
                });
                Add(new qM
                {
                    qT = qE.qF,
                    qN = ShipmentValidator.IsInternationalBillingAccountValid,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.BillToAccountNumberFormatNotValid
                });
                // Four consecutive qF entries carry keys ending in NotValidForDestinationCountry.
                // A fifth such key, on IsDirectToRetailCodCountrySupported, comes right after them
                // but with qT qE.qK.
                Add(new qM
                {
                    qT = qE.qF,
                    qN = ShipmentValidator.IsCommercialInvoiceRemovalValid,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.CommercialInvoiceRemovalNotValidForDestinationCountry
                });
                Add(new qM
                {
                    qT = qE.qF,
                    qN = ShipmentValidator.IsPaperlessInvoiceValid,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.PaperlessInvoiceNotValidForDestinationCountry
                });
                Add(new qM
                {
                    qT = qE.qF,
                    qN = ShipmentValidator.IsPaperlessNaftaCertificateValid,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.PaperlessNaftaCertOrgNotValidForDestinationCountry
                });
                Add(new qM
                {
                    qT = qE.qF,
                    qN = ShipmentValidator.IsDirectDeliveryValid,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.DirectDeliveryOnlyNotValidForDestinationCountry
                });
                // This is the only qE.qK entry outside the contiguous qK run. Because qT is set
                // per entry, it keeps qE.qK regardless of where it sits in the list.
                Add(new qM
                {
                    qT = qE.qK,
                    qN = ShipmentValidator.IsDirectToRetailCodCountrySupported,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.DirectToRetailCollectOnDeliveryNotValidForDestinationCountry
                });
                // IsReferenceAddressStateValid and IsReferenceAddressProvinceValid are separate
                // entries that share BillToAddressStateProvinceNotValid. A consumer holding only
                // the key cannot tell which of the two it belongs to.
                Add(new qM
                {
                    qT = qE.qF,
                    qN = ShipmentValidator.IsReferenceAddressStateValid,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.BillToAddressStateProvinceNotValid
                });
                Add(new qM
                {
                    qT = qE.qF,
                    qN = ShipmentValidator.IsReferenceAddressProvinceValid,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.BillToAddressStateProvinceNotValid
                });
                // The two FreightPricingRules entries here use qE.qF. Two other
                // FreightPricingRules methods are registered in the qX.qG set with qE.qG, so
                // freight pricing checks span both branches.
                Add(new qM
                {
                    qT = qE.qF,
                    qN = FreightPricingRules.freight_pricing_UPSGFP,
                    qW = MessageKeys.Exceptions.Validation.Account.ContractServiceNotEnabled
                });
                Add(new qM
                {
                    qT = qE.qF,
                    qN = FreightPricingRules.freight_pricing_UPSGFP_Billing_Option_C,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.BillingOptionsTypeNotValidWithFreightPricing
                });
                // Four SpecialCommodityValidator entries follow, all with
                // ContractServiceNotEnabled. Across the file that key is the most reused, on 22
                // entries: 17 in this set and 5 in the qX.qG set.
                Add(new qM
                {
                    qT = qE.qF,
                    qN = SpecialCommodityValidator.ValidateECigarettes,
                    qW = MessageKeys.Exceptions.Validation.Account.ContractServiceNotEnabled
                });
                Add(new qM
                {
                    qT = qE.qF,
                    qN = SpecialCommodityValidator.ValidateECigarettesWorldwideExpressPlus,
                    qW = MessageKeys.Exceptions.Validation.Account.ContractServiceNotEnabled
                });
                Add(new qM
                {
                    qT = qE.qF,
                    qN = SpecialCommodityValidator.ValidateHempCbd,
                    qW = MessageKeys.Exceptions.Validation.Account.ContractServiceNotEnabled
                });
                Add(new qM
                {
                    qT = qE.qF,
                    qN = SpecialCommodityValidator.ValidateHempCbdWorldwideExpressPlus,
                    qW = MessageKeys.Exceptions.Validation.Account.ContractServiceNotEnabled
                });
                // The three ReturnsFlexAccessRules entries use ContractServiceNotEnabled,
                // ContractServiceForSinglePieceShipments and ContractServiceSequenceAvailable in
                // that order. The next three entries repeat the same trio of keys, and those two
                // trios are the only users of ContractServiceSequenceAvailable.
                Add(new qM
                {
                    qT = qE.qF,
                    qN = ReturnsFlexAccessRules.ReturnsFlexAccess,
                    qW = MessageKeys.Exceptions.Validation.Account.ContractServiceNotEnabled
                });
                Add(new qM
                {
                    qT = qE.qF,
                    qN = ReturnsFlexAccessRules.MailerIDSetup,
                    qW = MessageKeys.Exceptions.Validation.Account.ContractServiceForSinglePieceShipments
                });
                Add(new qM
                {
                    qT = qE.qF,
                    qN = ReturnsFlexAccessRules.MailerID_SequenceNumWL,
                    qW = MessageKeys.Exceptions.Validation.Account.ContractServiceSequenceAvailable
                });
                // Five entries of this class start here with qE.qF. The same class supplies four
                // more in the qX.qG set: one with qE.qF and three with qE.qG.
                Add(new qM
                {
                    qT = qE.qF,
                    qN = usMailSurePostSpecialService.ValidateSpecialService_IsEnabled,
                    qW = MessageKeys.Exceptions.Validation.Account.ContractServiceNotEnabled
                });
                Add(new qM
                {
                    qT = qE.qF,
                    qN = usMailSurePostSpecialService.ValidateSpecialService_PackageCountOfOne,
                    qW = MessageKeys.Exceptions.Validation.Account.ContractServiceForSinglePieceShipments
                });
                Add(new qM
                {
                    qT = qE.qF,
                    qN = usMailSurePostSpecialService.ValidateSpecialService_EndSequenceNumberReached,
                    qW = MessageKeys.Exceptions.Validation.Account.ContractServiceSequenceAvailable
                });
                // ValidateSpecialService_BpmIsEnabled and ValidateSpecialService_MmIsEnabled both
                // carry ContractServiceNotEnabled. Like the four SpecialCommodityValidator
                // entries, they differ only in qN.
                Add(new qM
                {
                    qT = qE.qF,
                    qN = usMailSurePostSpecialService.ValidateSpecialService_BpmIsEnabled,
                    qW = MessageKeys.Exceptions.Validation.Account.ContractServiceNotEnabled
                });
                Add(new qM
                {
                    qT = qE.qF,
                    qN = usMailSurePostSpecialService.ValidateSpecialService_MmIsEnabled,
                    qW = MessageKeys.Exceptions.Validation.Account.ContractServiceNotEnabled
                });
                // The three returnsExchangeCondition entries end with DescriptionOfGoodsRequired.
                // The returnsPackCollectConditions group that follows also ends with it, and those
                // two groups are the only users of that key.
                Add(new qM
                {
                    qT = qE.qF,
                    qN = returnsExchangeCondition.ValidateSpecialService_ReturnsExchange_Properties,
                    qW = MessageKeys.Exceptions.Validation.Account.ContractServiceNotEnabled
                });
                Add(new qM
                {
                    qT = qE.qF,
                    qN = returnsExchangeCondition.ValidateSpecialService_ReturnsExchange,
                    qW = MessageKeys.Exceptions.Validation.Account.ContractServiceForSinglePieceShipments
                });
                Add(new qM
                {
                    qT = qE.qF,
                    qN = returnsExchangeCondition.ValidateSpecialService_ReturnsExchange_PackageInstructions,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.DescriptionOfGoodsRequired
                });
                // The four returnsPackCollectConditions entries use ContractServiceNotEnabled
                // twice, then ContractServiceForSinglePieceShipments, then
                // DescriptionOfGoodsRequired.
                Add(new qM
                {
                    qT = qE.qF,
                    qN = returnsPackCollectConditions.ValidateSpecialService_ReturnsPackCollectRS1,
                    qW = MessageKeys.Exceptions.Validation.Account.ContractServiceNotEnabled
                });
                Add(new qM
                {
                    qT = qE.qF,
                    qN = returnsPackCollectConditions.ValidateSpecialService_ReturnsPackCollectRS3,
                    qW = MessageKeys.Exceptions.Validation.Account.ContractServiceNotEnabled
                });
                Add(new qM
                {
                    qT = qE.qF,
                    qN = returnsPackCollectConditions.ValidateSpecialService_ReturnsPackCollect_PackageCountOfOne,
                    qW = MessageKeys.Exceptions.Validation.Account.ContractServiceForSinglePieceShipments
                });
                Add(new qM
                {
                    qT = qE.qF,
                    qN = returnsPackCollectConditions.ValidateSpecialService_ReturnsPackCollect,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.DescriptionOfGoodsRequired
                });
                // The four cwtHundredWeightConditions entries carry ContractServiceNotEnabled
                // three times, then ContractServiceForSinglePieceShipments on the
                // PackageCountOfOne check.
                Add(new qM
                {
                    qT = qE.qF,
                    qN = cwtHundredWeightConditions.ValidateCwtService_Property_Enabled,
                    qW = MessageKeys.Exceptions.Validation.Account.ContractServiceNotEnabled
                });
                Add(new qM
                {
                    qT = qE.qF,
                    qN = cwtHundredWeightConditions.ValidateSpecialService_HundredWeightMultiPiece,
                    qW = MessageKeys.Exceptions.Validation.Account.ContractServiceNotEnabled
                });
                Add(new qM
                {
                    qT = qE.qF,
                    qN = cwtHundredWeightConditions.ValidateSpecialService_HundredWeightSinglePiece,
                    qW = MessageKeys.Exceptions.Validation.Account.ContractServiceNotEnabled
                });
                Add(new qM
                {
                    qT = qE.qF,
                    qN = cwtHundredWeightConditions.ValidateSpecialService_HundredWeightSinglePiece_PackageCountOfOne,
                    qW = MessageKeys.Exceptions.Validation.Account.ContractServiceForSinglePieceShipments
                });
                // displayName supplies a single entry, with ContractServiceNotEnabled.
                Add(new qM
                {
                    qT = qE.qF,
                    qN = displayName.ValidateSpecialService_DisplayName,
                    qW = MessageKeys.Exceptions.Validation.Account.ContractServiceNotEnabled
                });
                // The worldWideExpressRateLookupCondition pair follows the same pattern as several
                // groups above: ContractServiceNotEnabled, then
                // ContractServiceForSinglePieceShipments on the PackageCountOfOne method. That
                // single-piece key appears on 7 entries in the file.
                Add(new qM
                {
                    qT = qE.qF,
                    qN = worldWideExpressRateLookupCondition.ValidateWwex_RateLookup,
                    qW = MessageKeys.Exceptions.Validation.Account.ContractServiceNotEnabled
                });
                Add(new qM
                {
                    qT = qE.qF,
                    qN = worldWideExpressRateLookupCondition.ValidateWwex_RateLookup_PackageCountOfOne,
                    qW = MessageKeys.Exceptions.Validation.Account.ContractServiceForSinglePieceShipments
                });
                // This is the last entry of the qX.qD set. LetterShipmentsMayBeSinglePieceOnly is
                // used only here.
                Add(new qM
                {
                    qT = qE.qF,
                    qN = ShipmentValidator.IsCarrierServiceMultiplePackagesSupported,
                    qW = MessageKeys.Exceptions.Validation.Shipment.LetterShipmentsMayBeSinglePieceOnly
                });
            }

            // This condition is a separate if, not an else, and reads rc again. If rc matches
            // neither qX.qD nor qX.qG, the constructor makes no Add call at all. This branch adds
            // 84 entries: 41 qE.qG, 28 qE.qI, 14 qE.qL and 1 qE.qF.
            if (context.rc == qX.qG)
            {
                // This is the only entry whose qN comes from qy. It carries
                // Package.DimensionLength with qE.qG. The trailing comma after qW is allowed in a
                // C# object initializer.
                Add(new qM
                {
                    qT = qE.qG,
                    qN = qy.qA,
                    qW = MessageKeys.Exceptions.Validation.Package.DimensionLength,
                });
                // This opens 28 consecutive qE.qI entries, all from CommodityValidationRules and
                // keyed under MessageKeys.Exceptions.Validation.PackageCommodity.
                Add(new qM
                {
                    qT = qE.qI,
                    qN = CommodityValidationRules.IsCommodityCountWithinSiteLimit,
                    qW = MessageKeys.Exceptions.Validation.PackageCommodity.MaxFiveLineItemsForUspsFormCn22
                });
                // Three entries in a row check country of manufacture under different conditions,
                // each with its own key. A fourth country-of-manufacture key,
                // CountryOfManufactureIsRequired, appears later on
                // HasValidCountryOfManufactureForNafta.
                Add(new qM
                {
                    qT = qE.qI,
                    qN = CommodityValidationRules.HasCountryOfManufactureForAesFiling,
                    qW = MessageKeys.Exceptions.Validation.PackageCommodity.CountryOfManufactureIsRequiredForAESFilingStatus
                });
                Add(new qM
                {
                    qT = qE.qI,
                    qN = CommodityValidationRules.HasCountryOfManufactureForForeignOrigin,
                    qW = MessageKeys.Exceptions.Validation.PackageCommodity.CountryOfManufactureIsRequiredForCOType
                });
                Add(new qM
                {
                    qT = qE.qI,
                    qN = CommodityValidationRules.HasCountryOfManufactureForZeroValue,
                    qW = MessageKeys.Exceptions.Validation.PackageCommodity.CountryOfManufactureIsRequiredForValue
                });
                // HarmonizedCodeIsRequired is used here and again on HasHarmonizedCodeForNafta, so
                // two different methods share it.
                Add(new qM
                {
                    qT = qE.qI,
                    qN = CommodityValidationRules.HasHarmonizedCodeForUsOrigin,
                    qW = MessageKeys.Exceptions.Validation.PackageCommodity.HarmonizedCodeIsRequired
                });
                Add(new qM
                {
                    qT = qE.qI,
                    qN = CommodityValidationRules.HasLicenseExpirationDate,
                    qW = MessageKeys.Exceptions.Validation.PackageCommodity.LicenseExpirationDateIsRequired
                });
                // IsAgrLicenseExceptionEar99 pairs with EccnValue, and
                // HasScheduleBCodeForLicenseException with ScheduleB1CodeLicenseSymbol. Neither
                // key is shared.
                Add(new qM
                {
                    qT = qE.qI,
                    qN = CommodityValidationRules.IsAgrLicenseExceptionEar99,
                    qW = MessageKeys.Exceptions.Validation.PackageCommodity.EccnValue
                });
                Add(new qM
                {
                    qT = qE.qI,
                    qN = CommodityValidationRules.HasScheduleBCodeForLicenseException,
                    qW = MessageKeys.Exceptions.Validation.PackageCommodity.ScheduleB1CodeLicenseSymbol
                });
                Add(new qM
                {
                    qT = qE.qI,
                    qN = CommodityValidationRules.HasScheduleB1Quantity,
                    qW = MessageKeys.Exceptions.Validation.PackageCommodity.SedScheduleB1Code
                });
                Add(new qM
                {
                    qT = qE.qI,
                    qN = CommodityValidationRules.HasSedLineAmount,
                    qW = MessageKeys.Exceptions.Validation.PackageCommodity.SEDLineAmountValue
                });
                // The schedule B1 and B2 entries from here alternate between required and valid
                // checks for unit of measure, each with its own key. For B1,
                // IsScheduleB1UnitOfMeasureValid uses ScheduleB1UnitOfMeasure, while
                // HasScheduleB1UnitOfMeasure uses SedScheduleB1UnitOfMeasure.
                Add(new qM
                {
                    qT = qE.qI,
                    qN = CommodityValidationRules.HasScheduleB1UnitOfMeasure,
                    qW = MessageKeys.Exceptions.Validation.PackageCommodity.SedScheduleB1UnitOfMeasure
                });
                Add(new qM
                {
                    qT = qE.qI,
                    qN = CommodityValidationRules.HasScheduleB1Quantity,
                    qW = MessageKeys.Exceptions.Validation.PackageCommodity.SedScheduleB1Quantity
                });
                Add(new qM
                {
                    qT = qE.qI,
                    qN = CommodityValidationRules.IsScheduleB1UnitOfMeasureValid,
                    qW = MessageKeys.Exceptions.Validation.PackageCommodity.ScheduleB1UnitOfMeasure
                });
                Add(new qM
                {
                    qT = qE.qI,
                    qN = CommodityValidationRules.HasScheduleB2UnitOfMeasure,
                    qW = MessageKeys.Exceptions.Validation.PackageCommodity.SedScheduleB2UnitOfMeasure
                });
                // HasScheduleB1QuantityForScheduleB2 is registered with the B2 quantity key,
                // SedScheduleB2Quantity. It is distinct from HasScheduleB1Quantity.
                Add(new qM
                {
                    qT = qE.qI,
                    qN = CommodityValidationRules.HasScheduleB1QuantityForScheduleB2,
                    qW = MessageKeys.Exceptions.Validation.PackageCommodity.SedScheduleB2Quantity
                });
                Add(new qM
                {
                    qT = qE.qI,
                    qN = CommodityValidationRules.IsScheduleB2UnitOfMeasureValid,
                    qW = MessageKeys.Exceptions.Validation.PackageCommodity.ScheduleB2UnitOfMeasure
                });
                // The two commodity weight entries separate the SED case, keyed
                // CommodityWeightSed, from the certificate-of-origin case, keyed
                // CommodityWeightCoType.
                Add(new qM
                {
                    qT = qE.qI,
                    qN = CommodityValidationRules.HasCommodityWeightForSed,
                    qW = MessageKeys.Exceptions.Validation.PackageCommodity.CommodityWeightSed
                });
                Add(new qM
                {
                    qT = qE.qI,
                    qN = CommodityValidationRules.HasCommodityWeightForCertificateOfOrigin,
                    qW = MessageKeys.Exceptions.Validation.PackageCommodity.CommodityWeightCoType
                });
                Add(new qM
                {
                    qT = qE.qI,
                    qN = CommodityValidationRules.HasExportLicenseOrException,
                    qW = MessageKeys.Exceptions.Validation.PackageCommodity.LicenseInformationIsRequired
                });
                Add(new qM
                {
                    qT = qE.qI,
                    qN = CommodityValidationRules.HasScheduleBCodeForExport,
                    qW = MessageKeys.Exceptions.Validation.PackageCommodity.ScheduleBCodeIsRequired
                });
                // IsTotalWeightWithinLimit and IsInvoiceLineValueWithinLimit carry the two
                // ExceedsMax keys, one for weight and one for value.
                Add(new qM
                {
                    qT = qE.qI,
                    qN = CommodityValidationRules.IsTotalWeightWithinLimit,
                    qW = MessageKeys.Exceptions.Validation.PackageCommodity.CommodityWeightExceedsMax
                });
                Add(new qM
                {
                    qT = qE.qI,
                    qN = CommodityValidationRules.IsInvoiceLineValueWithinLimit,
                    qW = MessageKeys.Exceptions.Validation.PackageCommodity.CommodityValueExceedsMax
                });
                Add(new qM
                {
                    qT = qE.qI,
                    qN = CommodityValidationRules.HasHarmonizedCodeForNafta,
                    qW = MessageKeys.Exceptions.Validation.PackageCommodity.HarmonizedCodeIsRequired
                });
                // The NAFTA entries run from HasHarmonizedCodeForNafta to NaftaCommodityRuleB.
                // They cover producer of goods, country of manufacture, net cost and the two RVC
                // date keys.
                Add(new qM
                {
                    qT = qE.qI,
                    qN = CommodityValidationRules.HasProducerOfGoodsForNafta,
                    qW = MessageKeys.Exceptions.Validation.PackageCommodity.ProducerOfGoodsCodeIsRequired
                });
                Add(new qM
                {
                    qT = qE.qI,
                    qN = CommodityValidationRules.HasValidCountryOfManufactureForNafta,
                    qW = MessageKeys.Exceptions.Validation.PackageCommodity.CountryOfManufactureIsRequired
                });
                Add(new qM
                {
                    qT = qE.qI,
                    qN = CommodityValidationRules.HasNaftaNetCostForNafta,
                    qW = MessageKeys.Exceptions.Validation.PackageCommodity.NetCostCodeIsRequired
                });
                // NaftaCommodityRuleA and NaftaCommodityRuleB pair with the RVC begin-date and
                // end-date keys. These two close the run of 28 qI entries.
                Add(new qM
                {
                    qT = qE.qI,
                    qN = CommodityValidationRules.NaftaCommodityRuleA,
                    qW = MessageKeys.Exceptions.Validation.PackageCommodity.NetCostCodeRVCBeginDateIsRequied
                });
                Add(new qM
                {
                    qT = qE.qI,
                    qN = CommodityValidationRules.NaftaCommodityRuleB,
                    qW = MessageKeys.Exceptions.Validation.PackageCommodity.NetCostCodeRVCEndDateIsRequied
                });
                // This opens 18 consecutive qE.qG entries from ShipmentDataRules, all keyed under
                // PackageHazmat.
                Add(new qM
                {
                    qT = qE.qG,
                    qN = ShipmentDataRules.ShipmentHazmatWithoutHazContents,
                    qW = MessageKeys.Exceptions.Validation.PackageHazmat.SpecialServiceIsRequired
                });
                Add(new qM
                {
                    qT = qE.qG,
                    qN = ShipmentDataRules.ShipmentHazContentsWithoutHazmat,
                    qW = MessageKeys.Exceptions.Validation.PackageHazmat.HazamatItemRequired
                });
                // The four entries from here pair ShipmentDataRules methods with PackageHazmat
                // keys for ground availability, item availability, maximum package weight and item
                // count. None of the four keys is shared.
                Add(new qM
                {
                    qT = qE.qG,
                    qN = ShipmentDataRules.ShipmentHazmatWithHazContents,
                    qW = MessageKeys.Exceptions.Validation.PackageHazmat.HazamatGroundNotAvailableToDestination
                });
                Add(new qM
                {
                    qT = qE.qG,
                    qN = ShipmentDataRules.ShipmentHazUnsupportedUNID,
                    qW = MessageKeys.Exceptions.Validation.PackageHazmat.HazamatItemNotAvailableToDestination
                });
                Add(new qM
                {
                    qT = qE.qG,
                    qN = ShipmentDataRules.ShipmentHazUnsupportedServiceType,
                    qW = MessageKeys.Exceptions.Validation.PackageHazmat.HazamatMaximumPackageWeightExceeded
                });
                Add(new qM
                {
                    qT = qE.qG,
                    qN = ShipmentDataRules.ShipmentHazExcessiveUNID,
                    qW = MessageKeys.Exceptions.Validation.PackageHazmat.HazamatItemCountExceeded
                });
                Add(new qM
                {
                    qT = qE.qG,
                    qN = ShipmentDataRules.ShipmentHazUnsupportedRegulationIndicator,
                    qW = MessageKeys.Exceptions.Validation.PackageHazmat.RegulationIndicatorValueDALSALOR
                });
                Add(new qM
                {
                    qT = qE.qG,
                    qN = ShipmentDataRules.ShipmentHazUnsupportedQuantityLimitedIndicator,
                    qW = MessageKeys.Exceptions.Validation.PackageHazmat.RegulatoryQuantityCodeDALSALOR
                });
                // Class/division and the two special-provision entries each carry one required
                // key. The special-provision pair separates the text indicator from the package
                // type.
                Add(new qM
                {
                    qT = qE.qG,
                    qN = ShipmentDataRules.ShipmentContainsHazmatMissingClassOrDivision,
                    qW = MessageKeys.Exceptions.Validation.PackageHazmat.ClassDivisionNumberIsRequired
                });
                Add(new qM
                {
                    qT = qE.qG,
                    qN = ShipmentDataRules.HazSpclProvTextIndicatorIsMissing,
                    qW = MessageKeys.Exceptions.Validation.PackageHazmat.PackingInstructionsIsRequired
                });
                Add(new qM
                {
                    qT = qE.qG,
                    qN = ShipmentDataRules.HazSpclProvTextPackageTypeIsMissing,
                    qW = MessageKeys.Exceptions.Validation.PackageHazmat.PackingTypeIsRequired
                });
                // The four emergency phone entries start here. The last three, for contact
                // missing, phone equal to contact and valid characters, all share
                // EmergencyPhoneContactIsRequired and differ only in qN.
                Add(new qM
                {
                    qT = qE.qG,
                    qN = ShipmentDataRules.ShipmentContainsMissingEmergencyPhone,
                    qW = MessageKeys.Exceptions.Validation.PackageHazmat.EmergencyPhoneNumberIsRequired
                });
                Add(new qM
                {
                    qT = qE.qG,
                    qN = ShipmentDataRules.HazmatEmergencyPhoneContactIsMissing,
                    qW = MessageKeys.Exceptions.Validation.PackageHazmat.EmergencyPhoneContactIsRequired
                });
                Add(new qM
                {
                    qT = qE.qG,
                    qN = ShipmentDataRules.HazmatEmergencyPhoneEqualToEmergencyContact,
                    qW = MessageKeys.Exceptions.Validation.PackageHazmat.EmergencyPhoneContactIsRequired
                });
                Add(new qM
                {
                    qT = qE.qG,
                    qN = ShipmentDataRules.EmergencyPhoneHasValidCharacters,
                    qW = MessageKeys.Exceptions.Validation.PackageHazmat.EmergencyPhoneContactIsRequired
                });
                // The last three hazmat entries check Q value, packaging type and quantity, and
                // transportation mode, each with its own required key.
                Add(new qM
                {
                    qT = qE.qG,
                    qN = ShipmentDataRules.PackageHazmatMissingAllPackedInOnePackageQValueValue,
                    qW = MessageKeys.Exceptions.Validation.PackageHazmat.QValueIsRequired
                });
                Add(new qM
                {
                    qT = qE.qG,
                    qN = ShipmentDataRules.PackageHazmatMissingPackagingTypeQuantityValue,
                    qW = MessageKeys.Exceptions.Validation.PackageHazmat.PackagingTypeAndQuantityIsRequired
                });
                Add(new qM
                {
                    qT = qE.qG,
                    qN = ShipmentDataRules.PackageHazmatMissingTransportationMode,
                    qW = MessageKeys.Exceptions.Validation.PackageHazmat.TransportationModeIsRequired
                });

                // This opens 14 consecutive qE.qL entries, the only qL entries in the file. They
                // come from RulesOfTheRoad plus three from the class that follows
                // ResidentialDeliveryCheck.
                Add(new qM
                {
                    qT = qE.qL,
                    qN = RulesOfTheRoad.IsShipDateSaturdayWithSaturdayDeliveryService,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.SaturdayDeliveryNotValidForServiceAndDestination
                });
                Add(new qM
                {
                    qT = qE.qL,
                    qN = RulesOfTheRoad.SameDayDALSALOR,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.SaturdayDeliveryNotValidForServiceWithReturns
                });
                // PostalServiceWithInsuranceLessThen1000 and DALSALORServiceWithInsurance share
                // MaxDeclaredValue. The next two entries use its variants with shipper release and
                // with returns.
                Add(new qM
                {
                    qT = qE.qL,
                    qN = RulesOfTheRoad.PostalServiceWithInsuranceLessThen1000,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.MaxDeclaredValue
                });
                Add(new qM
                {
                    qT = qE.qL,
                    qN = RulesOfTheRoad.DALSALORServiceWithInsurance,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.MaxDeclaredValue
                });
                Add(new qM
                {
                    qT = qE.qL,
                    qN = RulesOfTheRoad.InsuranceWithNoShipperRelease,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.MaxDeclaredValueWithShipperRelease
                });
                Add(new qM
                {
                    qT = qE.qL,
                    qN = RulesOfTheRoad.ReturnsInsuranceWithNoReturnsServiceOrReturnsAmericasService,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.MaxDeclaredValueWithReturns
                });
                // The two residential entries carry keys from the Package group rather than
                // SpecialService, so they sit beside the other Package keys in MessageKeys.
                Add(new qM
                {
                    qT = qE.qL,
                    qN = RulesOfTheRoad.NoAdditionalHandlingWithAddResidential,
                    qW = MessageKeys.Exceptions.Validation.Package.ResidentialDeliveryAvailable
                });
                Add(new qM
                {
                    qT = qE.qL,
                    qN = RulesOfTheRoad.ResidentialDeliveryCheck,
                    qW = MessageKeys.Exceptions.Validation.Package.ResidentialDeliveryDestinationAvailable
                });
                // Three consecutive entries from this class carry one SpecialService notification
                // key each. Two keys require returns and one requires their absence.
                Add(new qM
                {
                    qT = qE.qL,
                    qN = quantumViewSpecialService.ValidateSpecialService_QuantumViewInTransit,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.QuantumViewInTransitNotificationMustIncludeReturns
                });
                Add(new qM
                {
                    qT = qE.qL,
                    qN = quantumViewSpecialService.ValidateSpecialService_QuantumViewInbound,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.QuantumViewInboundNotificationMustIncludeReturns
                });
                Add(new qM
                {
                    qT = qE.qL,
                    qN = quantumViewSpecialService.ValidateSpecialService_QuantumViewShip,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.QuantumViewShipNotificationMustNotIncludeReturns
                });
                // This entry and the next carry Package keys, SpecialServiceAvailable and
                // SpecialServiceParameterDateValue. Neither key is used elsewhere in the file.
                Add(new qM
                {
                    qT = qE.qL,
                    qN = RulesOfTheRoad.AddResidentialWithUPSGSP,
                    qW = MessageKeys.Exceptions.Validation.Package.SpecialServiceAvailable
                });
                Add(new qM
                {
                    qT = qE.qL,
                    qN = RulesOfTheRoad.APIsDALSALOR_SYNC,
                    qW = MessageKeys.Exceptions.Validation.Package.SpecialServiceParameterDateValue
                });
                // regulatedGoods is the last qL entry. It carries ContractServiceNotEnabled, the
                // only qL entry with that key.
                Add(new qM
                {
                    qT = qE.qL,
                    qN = RulesOfTheRoad.regulatedGoods,
                    qW = MessageKeys.Exceptions.Validation.Account.ContractServiceNotEnabled
                });
                // From here the auW checks switch to category qG. They cover access point size and
                // weight limits and DALSALOR packaging dimensions. The same auW group therefore uses
                // two categories, split by check.
                Add(new qM
                {
                    qT = qE.qG,
                    qN = RulesOfTheRoad.DALSALORAccessPointHazMatMaxWeightCheck,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.AccessPointPackageMaxWeight
                });
                // The access point length check follows the unnumbered weight check above.
                // Together with the girth check, these three share the qG category and the
                // AccessPointPackage key family.
                Add(new qM
                {
                    qT = qE.qG,
                    qN = RulesOfTheRoad.DALSALORAccessPointHazMatMaxLengthCheck,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.AccessPointPackageMaxLength
                });
                Add(new qM
                {
                    qT = qE.qG,
                    qN = RulesOfTheRoad.DALSALORAccessPointHazMatMaxDimensionCheck,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.AccessPointPackageMaxLengthGirth
                });
                // The five packaging entries from here each carry a different DALSALORPackaging
                // key. The last one, TwentyFiveKilogramHeavyValid, is the only one whose key
                // concerns weight rather than dimensions.
                Add(new qM
                {
                    qT = qE.qG,
                    qN = RulesOfTheRoad.SmallExpressBoxIsValid,
                    qW = MessageKeys.Exceptions.Validation.Package.DALSALORPackagingTubeDimensions
                });
                Add(new qM
                {
                    qT = qE.qG,
                    qN = RulesOfTheRoad.ShippingCourierValid,
                    qW = MessageKeys.Exceptions.Validation.Package.DALSALORPackagingSmallBoxDimensions
                });
                Add(new qM
                {
                    qT = qE.qG,
                    qN = RulesOfTheRoad.ShippingEnvelopeValid,
                    qW = MessageKeys.Exceptions.Validation.Package.DALSALORPackagingMediumBoxDimensions
                });
                Add(new qM
                {
                    qT = qE.qG,
                    qN = RulesOfTheRoad.ShippingEnvelopeValid3,
                    qW = MessageKeys.Exceptions.Validation.Package.DALSALORPackagingLargeBoxDimensions
                });
                Add(new qM
                {
                    qT = qE.qG,
                    qN = RulesOfTheRoad.TenKilogramHeavyValid,
                    qW = MessageKeys.Exceptions.Validation.Package.DALSALORPackagingPakDimensions
                });
                Add(new qM
                {
                    qT = qE.qG,
                    qN = RulesOfTheRoad.TwentyFiveKilogramHeavyValid,
                    qW = MessageKeys.Exceptions.Validation.Package.DALSALORPackagingLargeBoxWeightThirty
                });
                // The second pair of FreightPricingRules entries, with qE.qG, carries
                // FreightPricingSpecialServiceIsRequired and FreightPricingNmfcNumberFormat.
                // Neither key appears in the qX.qD set.
                Add(new qM
                {
                    qT = qE.qG,
                    qN = FreightPricingRules.freight_pricing_UPSGFP_Required,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.FreightPricingSpecialServiceIsRequired
                });
                Add(new qM
                {
                    qT = qE.qG,
                    qN = FreightPricingRules.freight_pricing_UPSGFP_Pricing_Code,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.FreightPricingNmfcNumberFormat
                });

                // This is the only qE.qF entry in this branch. Its key,
                // ContractServiceForSinglePieceShipments, is the same one the PackageCountOfOne
                // checks use in the qX.qD set.
                Add(new qM
                {
                    qT = qE.qF,
                    qN = usMailSurePostSpecialService.ValidateSpecialService_NoShippedPackages,
                    qW = MessageKeys.Exceptions.Validation.Account.ContractServiceForSinglePieceShipments
                });
                // These three entries use qE.qG, unlike the same class's entries elsewhere, which
                // use qE.qF. ContractServiceRequiresSubClassification is used only by
                // ValidateSpecialService_StandardSubClasses.
                Add(new qM
                {
                    qT = qE.qG,
                    qN = usMailSurePostSpecialService.ValidateSpecialService_PoBoxIsEnabled,
                    qW = MessageKeys.Exceptions.Validation.Account.ContractServiceNotEnabled
                });
                Add(new qM
                {
                    qT = qE.qG,
                    qN = usMailSurePostSpecialService.ValidateSpecialService_StandardSubClasses,
                    qW = MessageKeys.Exceptions.Validation.Account.ContractServiceRequiresSubClassification
                });
                Add(new qM
                {
                    qT = qE.qG,
                    qN = usMailSurePostSpecialService.ValidateSpecialService_HazmatForAllWorkarounds,
                    qW = MessageKeys.Exceptions.Validation.Shipment.SpecialServiceDestination
                });

                // Three different sources each supply one entry, and all three carry
                // ContractServiceNotEnabled. These are the last uses of that key in the file.
                Add(new qM
                {
                    qT = qE.qG,
                    qN = protectedPackageNotification.ValidateSpecialService_TimeInTransitInsurance,
                    qW = MessageKeys.Exceptions.Validation.Account.ContractServiceNotEnabled
                });
                Add(new qM
                {
                    qT = qE.qG,
                    qN = expandedLiabilityNotification.ValidateSpecialService_ExpandedLiability,
                    qW = MessageKeys.Exceptions.Validation.Account.ContractServiceNotEnabled
                });
                Add(new qM
                {
                    qT = qE.qG,
                    qN = additionalLiabilityNotification.ValidateSpecialService_AdditionalLiability,
                    qW = MessageKeys.Exceptions.Validation.Account.ContractServiceNotEnabled
                });

                // Length, width and height are three entries with three DimensionRequired keys.
                // Each dimension can therefore be matched to its own key.
                Add(new qM
                {
                    qT = qE.qG,
                    qN = usMailSpecialService.ValidateRequestedServiceOption_HasLength,
                    qW = MessageKeys.Exceptions.Validation.Package.DimensionRequiredLength
                });
                Add(new qM
                {
                    qT = qE.qG,
                    qN = usMailSpecialService.ValidateRequestedServiceOption_HasWidth,
                    qW = MessageKeys.Exceptions.Validation.Package.DimensionRequiredWidth
                });
                Add(new qM
                {
                    qT = qE.qG,
                    qN = usMailSpecialService.ValidateRequestedServiceOption_HasHeight,
                    qW = MessageKeys.Exceptions.Validation.Package.DimensionRequiredHeight
                });

                // The pallet package count pair closes the list. The required check comes first
                // with a SpecialService key, then the format check with the Package key
                // SpecialServiceParameterFormat.
                Add(new qM
                {
                    qT = qE.qG,
                    qN = usMailSpecialService.ValidateSpecialService_PalletPackageCount,
                    qW = MessageKeys.Exceptions.Validation.SpecialService.PalletPackageCountRequired
                });
                Add(new qM
                {
                    qT = qE.qG,
                    qN = usMailSpecialService.ValidateSpecialService_PalletPackageCountFormat,
                    qW = MessageKeys.Exceptions.Validation.Package.SpecialServiceParameterFormat
                });
            }
        }
    }
}
