/*
 * Turns one package of a shipment into an outbound transaction by filling keyed fields with values
 * drawn from the shipment, the package and helper methods of the base class cSc. czX builds the
 * request in a fixed order: return data, addresses with fallbacks, then one of two branches chosen
 * by ig.ctM. The ctM branch writes barcode data and returns at once. The other branch writes
 * multi-piece, COD, export, commodity, customs, NAFTA, broker and dry-ice data, then falls through
 * to card-holder, notification, alcohol and hazardous-material fields. cuM then parses the reply
 * string into a cMt object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Net.Http;

using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.DataObjects.Security;
using Pelreto.MgdWrapper;
using WeltaZo.Integration;
using PELRETO.Data.Labels;
using cyZ;
using Bx;
using Fz;
using PELRETO.Service.Rate;

namespace cyZ
{
    /// <summary>
    /// Adds no fields of its own. Every value written comes from the base-class state passed to the
    /// constructor (gC, gE, ig) or from base helpers such as cTg, cTz and cUb, and every write goes
    /// through cUe with a key from asn.
    /// </summary>
    internal class cOS : cSc
    {
        //======================= Constructors ================================
        // Allows child class to specify a different transaction Type (020)
        public cOS(string openShipFlags, string openShipIndex, cRE serverInfo, int meterNumber, Shipment shipment, Package package) : this("020", openShipFlags, openShipIndex, serverInfo, meterNumber, shipment, package)
        {
        }

        /// <summary>
        /// Passes every argument straight to cSc unchanged. The transaction type, flags, index,
        /// server info, meter number, shipment and package are stored only by the base.
        /// </summary>
        public cOS(string transactionType, string openShipFlags, string openShipIndex, cRE serverInfo, int meterNumber, Shipment shipment, Package package) : base(transactionType, openShipFlags, openShipIndex, serverInfo, meterNumber, shipment, package)
        {
        }

        //======================================================================
        // This method takes OpenShip parameters (already loaded into class level arrays)
        // and populates the outboundTransactionString with them.
        protected override void czX()
        {
            //-=-=-=-=-=-=- populate the transaction string with data -=-=-=-=-=-=-

            //-------------------------------------------------------------------------
            ReturnInfo rtn = cTg();
            // Return data is read first because rtn is passed on to cTh and tested again for the
            // return-only fields further down. Many cUe calls pass includeInJob: true, and the
            // rest leave it out. The numeric arguments after it vary per field and are given only
            // on some calls.
            cUe(asn.RETURN_SHIPMENT_INDICATOR, rtn.ReturnShipmentIndicator, includeInJob: true);
            // The RMA number comes from the same ReturnInfo object as the indicator above, so both
            // describe the same return.
            cUe(asn.RMA, rtn.RMANumber, includeInJob: true);

            //RECIPIENT INFO/ SENDER INFO
            Address recipient = cTh(rtn); //pass in rtn to ensure correct address is being used
            // Sender and recipient are looked up by AddressType. A null result from cTm triggers
            // the fallbacks on the next lines, so later code can read both objects without
            // checking them.
            Address shipper = cTm(rtn, AddressType.Sender);
            // dest is the Ship To used for the NAME/ADDRESS block, the SOLD fallback, the
            // SmartPost recipient and the notification addresses. recipient (from cTh) is a
            // separate object used for the recipient fields, the Canada test and the sender
            // notification list.
            Address dest = cTm(rtn, AddressType.Recipient);

            // With no Recipient-type address, dest becomes the shipment's own ShipToAddress object
            // rather than a copy. Any later assignment to dest therefore changes gC.ShipToAddress.
            if (dest == null)
                dest = gC.ShipToAddress;

            // The shipper falls back to cTi(). The NAFTA block later calls cTi() again to get the
            // importer, so both can hold the same party.
            if (shipper == null)
                shipper = cTi();

            //If there is a thrid party, set the Bill Recipient to the recipient from the third party.
            cUe(asn.recipientNAME, recipient.CompanyName, includeInJob: true);
            // The recipient fields go through three helpers: cej for the postal code, Ul for the
            // country name and czy.czL for the phone. The other address blocks below use the same
            // helpers.
            cUe(asn.recipientATTN, recipient.ContactName, includeInJob: true);
            cUe(asn.recipientADDRESS, recipient.AddressLine1, includeInJob: true);
            cUe(asn.recipientADDRESS1, recipient.AddressLine2, includeInJob: true);
            cUe(asn.recipientCITY, recipient.City, includeInJob: true);
            cUe(asn.recipientSTATE, recipient.State, includeInJob: true);
            // cej takes the whole Address rather than only PostalCode, so the postal value it
            // returns may depend on other fields of the address.
            cUe(asn.recipientZIP, cej(recipient), includeInJob: true);
            cUe(asn.recipientCOUNTRY, Ul(recipient.CountryName), includeInJob: true);
            cUe(asn.recipientPHONE, czy.czL(recipient.PhoneNumber), includeInJob: true);

            // USE_RETURN_OVERRIDE is set to "Y" whenever cSg is true, even if cTM then finds no
            // ReturnTo address and no return contact fields are written.
            if (cSg) //Shipment has a dedicated return address
            {
                // This call passes the include flag by position (true) rather than by name; it
                // means the same as includeInJob: true.
                cUe(asn.USE_RETURN_OVERRIDE, "Y", true);
                // The return address is fetched only inside the cSg branch. Without cSg, no
                // RETURN_CONTACT_* keys are written.
                Address retn = cTM(AddressType.ReturnTo);
                if (retn != null)
                {
                    //V-017084 - Ship To and Return To should be the same when using return override.
                    if (cSe)
                    {
                        // The company name and postal code are copied onto dest before the NAME
                        // and ZIP fields are written below, so those fields carry the return
                        // address values. The SOLD fallback in the NAFTA block does as well. If
                        // dest is gC.ShipToAddress, the shipment itself is changed.
                        dest.CompanyName = retn.CompanyName;
                        dest.PostalCode = retn.PostalCode;
                    }

                    // The return contact block fills RETURN_CONTACT_NAME and NAME1 with the two
                    // address lines. Each field gets its own numeric argument: 35, 2, 10 and 15.
                    cUe(asn.RETURN_CONTACT_NAME, retn.AddressLine1, true, 35);
                    cUe(asn.RETURN_CONTACT_NAME1, retn.AddressLine2, true, 35);
                    cUe(asn.RETURN_CONTACT_CITY, retn.City, true, 35);
                    cUe(asn.RETURN_CONTACT_STATE, retn.State, true, 2);
                    cUe(asn.RETURN_CONTACT_ZIP_CODE, retn.PostalCode, true, 10);
                    cUe(asn.RETURN_CONTACT_PHONE, czy.czL(retn.PhoneNumber), true, 15);
                }
            }

            cUe(asn.NAME, dest.CompanyName, true);
            cUe(asn.ATTN, dest.ContactName, true);
            cUe(asn.ADDRESS, dest.AddressLine1, true);
            cUe(asn.ADDRESS1, dest.AddressLine2, true);
            // The numeric argument for CITY is computed by cTQ() rather than fixed, unlike the
            // constant values on the neighbouring lines.
            cUe(asn.CITY, dest.City, true, cTQ());
            cUe(asn.STATE, dest.State, includeInJob: true, 14);
            // ZIP is the only call here with two extra string arguments, "- " and string.Empty,
            // after the numeric argument 10.
            cUe(asn.ZIP, cej(dest), includeInJob: true, 10, "- ", string.Empty);
            cUe(asn.PHONE, czy.czL(dest.PhoneNumber), true, 15);
            cUe(asn.ADDRESS2, dest.AddressLine3, includeInJob: true, 12);
            // COUNTRY_CODE omits the include flag, unlike the rest of this block.
            cUe(asn.COUNTRY_CODE, Ul(dest.CountryName));
            // The residential indicator and broker option come from base helpers with no
            // arguments, so they depend only on state cSc already holds.
            cUe(asn.RESIDENTIAL_INDICATOR, cTS(), true);
            cUe(asn.BROKER_TO_SELECT_OPTION, cTA(), true);

            //Populate Returns Clearance info
            cSc.ReturnsClearanceInfo roc = cTz();
            // Returns-clearance data is written for every shipment. The flag, outbound tracking
            // number and outbound ship date come together from one cTz result.
            cUe(asn.ROC_FLAG, roc.ReturnsClearanceFlag, true);
            cUe(asn.ASSOCIATED_TRACKING_NUMBER, roc.AssociatedOutboundTrackingNumber, true);
            cUe(asn.ASSOCIATED_SHIPMENT_DATE, roc.AssociatedOutboundShipDate, true);

            // Three cases follow. A return with indicator "3" gets the paperless-email fields and
            // BILLSENDER "N". A return with any other indicator gets none of these fields. A
            // non-return gets BILLSENDER from cSP and the RTN_CONTACT block built from the
            // shipper.
            if (rtn != null && rtn.IsReturnShipment)
            {
                // The indicator is compared as the string "3". A numeric 3 or a padded value would
                // not match.
                if (rtn.ReturnShipmentIndicator == "3")
                {
                    cUe(asn.BILLSENDER, "N");
                    cUe(asn.PAPERLESS_LANG, "en");
                    cUe(asn.PAPERLESS_EMAIL_ADDR, rtn.EmailReturnAddress, includeInJob: true);
                    cUe(asn.LABELS_EXPIRE_DATE, rtn.LabelExpirationDate, includeInJob: true);
                    cUe(asn.DESCRIPTION, rtn.ItemDescription, includeInJob: true);
                    // The shipper phone is the only shipper field sent for indicator "3". It still
                    // needs the null fallback for shipper above.
                    cUe(asn.SHIPPER_DAYTIME_TELEPHONE, czy.czL(shipper.PhoneNumber), includeInJob: true);
                }
            }
            else
            {
                // For outbound shipments, the shipper's address is sent as the return contact.
                // Each part passes through czy.czP except the phone (czL) and the country (cTO).
                cUe(asn.BILLSENDER, cSP());
                cUe(asn.RTN_CONTACT_NAME, czy.czP(shipper.CompanyName), true);
                cUe(asn.RTN_CONTACT, czy.czP(shipper.ContactName), true);
                cUe(asn.RTN_CONTACT_ADDRESS, czy.czP(shipper.AddressLine1), true);
                // The second address line alone uses czy.czQ and passes false as the include flag,
                // while its neighbours use czP and true.
                cUe(asn.RTN_CONTACT_ADDRESS1, czy.czQ(shipper.AddressLine2), false);
                cUe(asn.RTN_CONTACT_CITY, czy.czP(shipper.City), true);
                cUe(asn.RTN_CONTACT_STATE, czy.czP(shipper.State), true);
                cUe(asn.RTN_CONTACT_ZIP_CODE, czy.czP(shipper.PostalCode), true);
                cUe(asn.RTN_CONTACT_COUNTRY_TL, cTO(shipper.CountryName), true);
                cUe(asn.RTN_CONTACT_PHONE, czy.czL(shipper.PhoneNumber), true);
            }

            //PAYMENT INFORMATION
            cSc.PayInfo pay = cUb();
            // Payment type, payor account and bill-to country all come from one cUb result. Card
            // type and FOB country come from separate helpers.
            cUe(asn.PAYMENT_TYPE, pay.PayTypeCode);
            cUe(asn.BILL_TO_ACCNT_NO, pay.PayorAccountNumber, true);
            cUe(asn.BILL_TO_COUNTRY_CODE, pay.BillToCountryCode, true);
            cUe(asn.CREDIT_CARD_TYPE_CODE, cUc(), true);
            cUe(asn.FOB_COUNTRY_CODE, cTP(), true);

            //Label Information
            cUe(asn.WEIGHT_UNIT, kw);
            // The weight unit of measure is the enum's ToString() name passed through cTk.
            // Renaming the enum member would change the value sent.
            cUe(asn.WEIGHT_UOM, cTk(gE.WeightUOM.ToString()));
            // The package quantity comes from ig.brh, not from the shipment's package list.
            cUe(asn.transactionPACKAGEQTY, ig.brh);
            // Dimensions are sent only when ig.ctS is set. Otherwise the three dimension keys are
            // never written.
            if (ig.ctS)
            {
                cUe(asn.transactionHEIGHT, gE.Height);
                cUe(asn.transactionWIDTH, gE.Width);
                cUe(asn.transactionLENGTH, gE.Length);
            }

            //Label Response
            cSc.LabelInfo lbl = cTX(gC);
            // The label format, buffer path and print mode all come from the one LabelInfo built
            // from the shipment.
            cUe(asn.TLABEL_FORMAT_CODE, lbl.LabelFormatCode);
            cUe(asn.TLABEL_FILE_PATH, lbl.LabelBufferPath);
            cUe(asn.LABEL_PRINT_MODE, lbl.LabelPrintMode, true);

            // PACKAGE_COUNT is skipped only when ig.ky is true and ig.ctC or ig.ctE is also true.
            // For example, ky true, ctC false and ctE false still writes it.
            if ((!ig.ctC && !ig.ctE) || !ig.ky)
                cUe(asn.PACKAGE_COUNT, gC.PackageCountForLabels);

            // The package number is written for every package, so each request identifies its own
            // package.
            cUe(asn.tPACKAGE_NUMBER, gE.PackageIdentifier.PackageNumber);
            // Unlike PACKAGE_COUNT above, this label count is written unconditionally from the
            // same PackageCountForLabels value.
            cUe(asn.ETD_NUMBER_OF_LABELS_IN_SHIPMENT, gC.PackageCountForLabels);

            //SMARTPOST
            cUe(asn.AIRWAYBILL_WANTED, lbl.AirWaybillLabelIndicator, true);

            // The ig.ctM branch returns early, so POST_OFFICE_ID and everything after it are never
            // written for these shipments. That includes card-holder data, notifications,
            // signature release, alcohol and both hazardous-material blocks.
            if (ig.ctM)
            {
                // cQD is built from the same three objects in both branches. Here only its barcode
                // value cQR is used.
                cQD sp = new cQD(ig, gC, gE);
                cUe(asn.BARCODE_DATA, sp.cQR, true, 39);
                // The SmartPost recipient is taken from the destination's third address line,
                // which may have been shaped by the return override above.
                cUe(asn.SMARTPOST_RECIPIENT, dest.AddressLine3, true, 35);
                cUe(asn.WEIGHT, czy.czH(gE.ActualWeight));
                cUe(asn.DES_APPLICATION_ID, cTV(), true);
                cUe(asn.SERIAL_NUMBER, cTT());
                cUe(asn.ASAP_HOMEPOST, cTU(), true);
                // Only this return skips the second half of czX. The else branch falls through to
                // the shared fields.
                return;
            }
            else
            {
                //reuse method to set MPS variables
                cUe(asn.WEIGHT, czy.czH(gE.ActualWeight));
                // A second cQD is built from the same inputs to get the multi-piece fields. It is
                // a new instance, not the one from the ctM branch.
                cQD mps = new cQD(ig, gC, gE);
                // SHIP_ROT is derived from mps.cQV through cUa. The six MPS_DATA keys take cQF to
                // cQP in order, each with the argument 30.
                cUe(asn.SHIP_ROT, cUa(mps.cQV), true);
                cUe(asn.MPS_DATA_1, mps.cQF, true, 30);
                cUe(asn.MPS_DATA_2, mps.cQH, true, 30);
                cUe(asn.MPS_DATA_3, mps.cQJ, true, 30);
                cUe(asn.MPS_DATA_4, mps.cQL, true, 30);
                cUe(asn.MPS_DATA_5, mps.cQN, true, 30);
                cUe(asn.MPS_DATA_6, mps.cQP, true, 30);

                //End MPS
                cUe(asn.BARCODE_DATA, mps.cQR, true, 39);
                // The barcode type is written only in this branch. The ctM branch sends barcode
                // data without a type.
                cUe(asn.BARCODE_TYPE, mps.cQT, true);
                // The service code is computed by ig.ctU from the package, so it can differ
                // between packages of one shipment.
                cUe(asn.SERVICE_CODE, ig.ctU(gE), true);
                cUe(asn.BILLOFLADING, cTN(), true);
                cSc.HomeDeliveryInfo hd = cTW();
                // Home-delivery type, date, phone and instructions come from one cTW result. The
                // instructions field has the largest numeric argument in the block, 74.
                cUe(asn.HD_DELIVERY_CODE, hd.DeliveryType, true);
                cUe(asn.DELIVERY_DATE, hd.DeliveryDate, true);
                cUe(asn.HD_PHONE, czy.czL(hd.DeliveryPhone), true);
                cUe(asn.HD_DELIVERY_INSTRUCTIONS, hd.DeliveryInstructions, true, 74);

                //COD
                cSc.CODInfo cod = cTJ(shipper);
                cUe(asn.ECOD_FLAG, cod.ECODFlag, includeInJob: true);
                cUe(asn.COD_FLAG, cod.CODFlag, includeInJob: true);
                cUe(asn.COD_ADD_FREIGHT_CHARGES, cod.CODAddFreightCharges, includeInJob: true);
                cUe(asn.COD_COLLECT_AMOUNT, cod.CODCollectAmount, includeInJob: true);
                cUe(asn.COD_AMT_CURRENCY_INDICATOR, cod.CODCashierCheckOrMoneyOrder, includeInJob: true);
                cUe(asn.COD_COLLECT_TYPE, cod.CODCollectionType, includeInJob: true);
                // The remit-to and return-address COD fields all pass through czy.czP. The phone
                // uses czL with 10, unlike the 15 used for most phones here.
                cUe(asn.COD_REMIT_TO_NAME, czy.czP(cod.CODRemitPayorName), true);
                cUe(asn.COD_TELEPHONE_NUMBER, czy.czL(cod.CODReturnPhoneNumber), true, 10);
                cUe(asn.COD_RETURN_COMPANY_NAME, czy.czP(cod.CODReturnCompanyName), true, 35);
                cUe(asn.COD_RETURN_DEPARTMENT, czy.czP(cod.CODReturnDepartment), true, 12);
                cUe(asn.COD_RETURN_ADDRESS, czy.czP(cod.CODReturnAddressLine1), true, 35);
                cUe(asn.COD_RETURN_ADDRESS1, czy.czP(cod.CODReturnAddressLine2), true, 35);
                cUe(asn.COD_RETURN_CITY, czy.czP(cod.CODReturnCity), true, 35);
                cUe(asn.COD_RETURN_STATE, czy.czP(cod.CODReturnState), true, 2);
                cUe(asn.COD_RETURN_ZIP, czy.czP(cod.CODReturnPostalCode), true, 10);
                cUe(asn.COD_RETURN_REFERENCE, cod.CODReturnReferenceIndicator, includeInJob: true);

                // The duties, export type, DSV and declared-value fields are written straight from
                // base members rather than from a helper result.
                cUe(asn.DUTIES_PAYMENT_TYPE, cSK, true);
                cUe(asn.DUTIES_ACCOUNT, cSI, true);
                cUe(asn.exportType, cSA, true);
                cUe(asn.DSV, cSE, true);
                cUe(asn.DECLARED_VALUE, cSG, true);

                // The B13A filing fields replace EXPORT_INFO only when aLi() is true and the
                // recipient's country name equals "Canada" ignoring case. "CANADA" matches; "CA"
                // or "Canada " does not. The test reads recipient, not dest.
                if (aLi() && string.Compare(recipient.CountryName, "Canada", true) == 0)
                {
                    cSc.B13AFilingInfo b13A = cUd();
                    cUe(asn.EXPORT_FILING_B13A, b13A.FilingType, includeInJob: true);
                    cUe(asn.EXPORT_EXEMPTION_DESC, b13A.ExportStatementData, includeInJob: true);
                }
                else
                {
                    // EXPORT_INFO and the two B13A keys are never written together for one
                    // request.
                    cUe(asn.EXPORT_INFO, cSC, true);
                }

                cUe(asn.EXP_LICNO, cSy, true);
                cUe(asn.ERR_RELEASE, cSM, includeInJob: true);

                //IMPORT INFO
                cSc.DutyInfo d = cTG();
                // Duty payment type, account and country come together from cTG, so they describe
                // one payor.
                cUe(asn.IMPORTPAY_TYPE, d.DutyTaxPaymentType, includeInJob: true);
                cUe(asn.IMPORT_ACCT_TEXT, d.DutyTaxPayorAccountNumber, includeInJob: true);
                cUe(asn.IMPORTPAY_TYPE_CTY, d.DutyPayorCountryCode, includeInJob: true);

                // The customs processing type and its reason text come from the same cTH result.
                cSc.CustomsProcessingTypeInfo mpi = cTH();
                cUe(asn.IMPORT_SHIPMENTTYPE, mpi.CustomsProcessingType, includeInJob: true);
                cUe(asn.IMPORT_SHIPMENTTYPE_COMMENTS, mpi.CustomsProcessingReasonDescription, includeInJob: true);

                cUe(asn.EXPORTERTYPE, cSw, true);
                cUe(asn.EXPORT_REFERENCE, cSs, true);
                cUe(asn.COUNTRY_OF_MANUFACTURE, cSu, true);
                cUe(asn.COMMODITY_DESCRIPTION, cSq, true);
                cUe(asn.COMM_CURRENCY, cTF(), true);
                cUe(asn.CURRENCY, cTE(), true);
                cUe(asn.TLCO, cSo, true);
                cUe(asn.TOTALWEIGHT, cSm, true);
                cUe(asn.PRODUCTQUANTITY, cTD(), true);
                cUe(asn.PRODUCTQUANTITYTYPE, cTC(), true);
                cUe(asn.doc_num, cSk);
                // Commodity keys are indexed from 1. With three commodities the loop writes
                // suffixes 1, 2 and 3. An empty list writes no commodity keys but still reaches
                // the invoice block.
                List<cSc.Commodity> commodities = cSQ();
                for (int i = 0; i < commodities.Count; i++)
                {
                    // The suffix is declared int? so the call picks the cUe overload that takes a
                    // suffix before the value.
                    int? suffix = i + 1;  // commodity suffixes are 1 based
                    cUe(asn.prodQty, suffix, commodities[i].CommodityLineItemWeight, true);
                    cUe(asn.sCOMMODITY, suffix, commodities[i].DescriptionOfContents, true, 148);
                    cUe(asn.countryOfOrigin, suffix, commodities[i].CountryOfManufacture, true);
                    // The Schedule B code and the part number have different numeric arguments (10
                    // and 20), so the fields are handled separately even though both are codes.
                    cUe(asn.scheduleB, suffix, commodities[i].ScheduleBExportHarmonizedCode, true, 10);
                    cUe(asn.totalQty, suffix, commodities[i].CommodityQuantity, true);
                    cUe(asn.qtyType, suffix, commodities[i].UnitofMeasure, true, 3);
                    cUe(asn.UNIT_VALUE, suffix, commodities[i].CommodityLineItemUnitValue, true);
                    cUe(asn.commodityPartNumber, suffix, commodities[i].CommodityLineItemPartNumber, true, 20);
                    cUe(asn.EXP_LICENSE_NUMBER, suffix, commodities[i].ExportLicenseNumber, true, 12);
                    cUe(asn.EXP_LICENSE_EXP_DATE, suffix, commodities[i].LicenseExpirationDate, true);
                    cUe(asn.MARKSANDNUMBERS, suffix, commodities[i].MarksAndNumbers, true, 15);
                }

                //CUSTOM DOCUMENTS
                cSc.CommercialInvoiceInfo ci = cTB();
                // BILLINGDOCUMENT is set here from the invoice data and may be set again to "N" in
                // the ETD block below. That write must stay after this one.
                cUe(asn.BILLINGDOCUMENT, ci.CommercialInvoicePrintAndUploadFlag, includeInJob: true);
                cUe(asn.TRANSACTION_COUNT, ci.CommercialInvoiceTransactionCount, includeInJob: true);
                cUe(asn.cFreight, ci.CIFreightCharge, includeInJob: true);
                cUe(asn.cInsurance, ci.CIInsuranceCharge, includeInJob: true);
                cUe(asn.cOther, ci.CIOtherCharge, includeInJob: true);
                cUe(asn.MISC_CHARGES, ci.MiscellaneousCharges, includeInJob: true);
                // The invoice currency comes from cTR(), separate from the COMM_CURRENCY and
                // CURRENCY values written earlier.
                cUe(asn.CURRENCY_CODE, cTR(), includeInJob: true);

                // sold is kept in scope because the NAFTA block checks it again. If no SoldTo
                // address exists, the SOLD keys are filled from dest only when the shipment is
                // NAFTA.
                Address sold = cTM(AddressType.SoldTo);
                if (sold != null)
                {
                    cUe(asn.SOLD_COUNTRY_CODE, Ul(sold.CountryName), true);
                    cUe(asn.SOLD_CONTACT_NAME, sold.ContactName, true, 35);
                    cUe(asn.SOLD_COMPANY_NAME, sold.CompanyName, true, 35);
                    cUe(asn.SOLD_LINE_1_ADDRESS, sold.AddressLine1, true, 35);
                    cUe(asn.SOLD_LINE_2_ADDRESS, sold.AddressLine2, true, 35);
                    cUe(asn.SOLD_CITY_NAME, sold.City, true, 35);
                    cUe(asn.SOLD_STATE, sold.State, true, 14);
                    cUe(asn.SOLD_POSTAL_CODE, sold.PostalCode, true, 14);
                    // SOLD_ACCOUNT_NUMBER is taken from the address's ReferenceNumber with 9.
                    cUe(asn.SOLD_TELEPHONE, czy.czL(sold.PhoneNumber), true, 14);
                    cUe(asn.SOLD_ACCOUNT_NUMBER, sold.ReferenceNumber, true, 9);
                }

                //PAPERLESS CUSTOMS DOCUMENTS
                cSc.ElectronicTradeDocumentInfo etdInfo = cuR();
                // The ETD block runs only when the info exists and lists at least one document
                // type. Count() and ElementAt work on any IEnumerable, so the types need not be a
                // list.
                if (etdInfo != null && etdInfo.ETDDocumentTypes != null && etdInfo.ETDDocumentTypes.Count() > 0)
                {
                    cUe(asn.etdIndicator, etdInfo.ETDIndicator, true);
                    cUe(asn.waitForConfirmation, etdInfo.ETDWaitForConfirmation, true);
                    cUe(asn.shipmentDocumentType, etdInfo.ShipmentDocumentationType);

                    for (int i = 0; i < etdInfo.ETDDocumentTypes.Count(); i++)
                    {
                        int? suffix = i + 1;  // suffixes are 1 based
                        // Each document type gets its own suffix, but DOCUMENT_GENERATION writes
                        // the same ETDDocumentGeneration value for every suffix.
                        cUe(asn.ETD_DOCUMENT_TYPE, suffix, etdInfo.ETDDocumentTypes.ElementAt(i), true);
                        cUe(asn.DOCUMENT_GENERATION, suffix, etdInfo.ETDDocumentGeneration, true);
                    }

                    if (etdInfo.GenerateProformaInvoice) //Cannot be both Commercial Invoice and ETD Invoice
                    {
                        // When a pro forma invoice is generated, BILLINGDOCUMENT is set to "N"
                        // after the commercial-invoice value written above, so an ETD invoice and
                        // a commercial invoice are not both requested.
                        cUe(asn.BILLINGDOCUMENT, "N", true);
                    }
                }

                // NAFTA data needs a ShipmentExport object that is flagged IsNAFTA. A null export
                // simply skips the block.
                if (gC.ShipmentExport != null && gC.ShipmentExport.IsNAFTA)
                {
                    // The importer comes from cTi(), the same helper used as the shipper fallback.
                    // It supplies the preparer fields and the BILL_PARTY fallback.
                    Address importer = cTi();
                    cUe(asn.sCERTIFICATE_FORMAT, cSO, true);
                    cUe(asn.FORM_NAME, cuL(), true);
                    cUe(asn.PREPARER_CONTACT_NAME, importer.CompanyName, true);
                    // PREPARER_CONTACT_NAME is passed twice, first with the company name and then
                    // with the contact name.
                    cUe(asn.PREPARER_CONTACT_NAME, importer.ContactName, true);
                    // The preparer phone and fax are sent without czy.czL, unlike the other phone
                    // fields in this method.
                    cUe(asn.PREPARER_CONTACT_TELEPHONE, importer.PhoneNumber, true);
                    cUe(asn.PREPARER_CONTACT_FACSIMILE, importer.FaxNumber, true);

                    // Per-commodity NAFTA fields are written only when ETD info asks for a
                    // certificate of origin and the package has a commodity list.
                    if (etdInfo != null && etdInfo.GenerateNaftaCertificateOfOrigin && gE.PackageCommodityList != null)
                    {
                        //Only including commodities that have a country of manufacture
                        //Eliminated records will come back and may cause certifciate to fail.
                        IEnumerable<PackageCommodity> naftaCommodities = gE.PackageCommodityList.Where(x => x != null  && (cqU(x.CountryOfManufacture)));

                        // Suffixes count only the commodities that pass the filter. If the second
                        // of three is dropped, the others become suffixes 1 and 2.
                        for (int i = 0; i < naftaCommodities.Count(); i++)
                        {
                            int? suffix = i + 1; // suffixes are 1 based

                            PackageCommodity comm = naftaCommodities.ElementAt(i);
                            if (comm != null)
                            {
                                cUe(asn.PRODUCT_CRITERION, suffix, comm.NAFTAPrefCriterion, true);
                                cUe(asn.PRODUCER_INDICATOR, suffix, comm.ProducerOfGoodsCode, true);
                                // The country of manufacture is resolved through RatingLookups and
                                // sent as its ISO alpha-2 code, while the commodity loop above
                                // sent the raw value.
                                cUe(asn.COUNTRY_OF_ORIGIN, suffix, RatingLookups.CountryLookup.ResolveCountry(comm.CountryOfManufacture).IsoAlpha2, true);
                                cUe(asn.PRODUCER_NAME_ADDRESS, suffix, comm.NAFTAProducer, true);

                                //NOTE: Cost method can either be a "3" with a later date OR "1" for net cost accepted by canadian council
                                DateTime dtBeg = DateTime.Now;
                                // TryParse overwrites dtBeg either way, so its DateTime.Now start
                                // value is never used. A failed parse only sets isValidBeginDate
                                // to false.
                                bool isValidBeginDate = DateTime.TryParse(comm.NetCostRVCBegDate, out dtBeg);

                                DateTime dtEnd = DateTime.Now;
                                bool isValidEndDate = DateTime.TryParse(comm.NetCostRVCEndDate, out dtEnd);

                                // Both dates must parse for method "3". They are then sent as
                                // eight digits, month first (MMddyyyy). If either fails, the
                                // commodity's own NAFTANetCost value is sent and no dates are
                                // written.
                                if (isValidBeginDate && isValidEndDate)
                                {
                                    cUe(asn.NET_COST_METHOD, suffix, "3", true);
                                    cUe(asn.BEGIN_DATE, suffix, dtBeg.ToString("MMddyyyy"), true);
                                    cUe(asn.END_DATE, suffix, dtEnd.ToString("MMddyyyy"), true);
                                }
                                else
                                    cUe(asn.NET_COST_METHOD, suffix, comm.NAFTANetCost, true);
                            }
                        }
                    }

                    // When no SoldTo address exists, the SOLD block is filled from dest, including
                    // any company name and postal code copied in by the return override.
                    if (sold == null) //Not specified, will default to Ship To
                    {
                        cUe(asn.SOLD_COUNTRY_CODE, Ul(dest.CountryName), true);
                        cUe(asn.SOLD_CONTACT_NAME, dest.ContactName, true, 35);
                        cUe(asn.SOLD_COMPANY_NAME, dest.CompanyName, true, 35);
                        cUe(asn.SOLD_LINE_1_ADDRESS, dest.AddressLine1, true, 35);
                        cUe(asn.SOLD_LINE_2_ADDRESS, dest.AddressLine2, true, 35);
                        cUe(asn.SOLD_CITY_NAME, dest.City, true, 35);
                        cUe(asn.SOLD_STATE, dest.State, true, 14);
                        cUe(asn.SOLD_POSTAL_CODE, dest.PostalCode, true, 14);
                        cUe(asn.SOLD_TELEPHONE, czy.czL(dest.PhoneNumber), true, 14);
                        cUe(asn.SOLD_ACCOUNT_NUMBER, dest.ReferenceNumber, true, 9);
                    }

                    // The bill party uses the BillingAddress entry when present and the importer
                    // otherwise, so the BILL_PARTY keys are always written for NAFTA shipments.
                    Address billParty = cTM(AddressType.BillingAddress);
                    if (billParty != null)
                    {
                        cUe(asn.BILL_PARTY_COUNTRY_CODE, Ul(billParty.CountryName), true);
                        cUe(asn.BILL_PARTY_CONTACT_NAME, billParty.ContactName, true, 35);
                        cUe(asn.BILL_PARTY_COMPANY_NAME, billParty.CompanyName, true, 35);
                        cUe(asn.BILL_PARTY_LINE_1_ADDRESS, billParty.AddressLine1, true, 35);
                        cUe(asn.BILL_PARTY_LINE_2_ADDRESS, billParty.AddressLine2, true, 35);
                        cUe(asn.BILL_PARTY_CITY_NAME, billParty.City, true, 35);
                        cUe(asn.BILL_PARTY_STATE, billParty.State, true, 14);
                        cUe(asn.BILL_PARTY_POSTAL_CODE, billParty.PostalCode, true, 14);
                        cUe(asn.BILL_PARTY_TELEPHONE, czy.czL(billParty.PhoneNumber), true, 14);
                    }
                    else
                    {
                        // This fallback uses the same fields and numeric arguments as the
                        // BillingAddress branch, so both produce the same layout.
                        cUe(asn.BILL_PARTY_COUNTRY_CODE, Ul(importer.CountryName), true);
                        cUe(asn.BILL_PARTY_CONTACT_NAME, importer.ContactName, true, 35);
                        cUe(asn.BILL_PARTY_COMPANY_NAME, importer.CompanyName, true, 35);
                        cUe(asn.BILL_PARTY_LINE_1_ADDRESS, importer.AddressLine1, true, 35);
                        cUe(asn.BILL_PARTY_LINE_2_ADDRESS, importer.AddressLine2, true, 35);
                        cUe(asn.BILL_PARTY_CITY_NAME, importer.City, true, 35);
                        cUe(asn.BILL_PARTY_STATE, importer.State, true, 14);
                        cUe(asn.BILL_PARTY_POSTAL_CODE, importer.PostalCode, true, 14);
                        cUe(asn.BILL_PARTY_TELEPHONE, czy.czL(importer.PhoneNumber), true, 14);
                    }
                }

                //GLOBAL TRADE ITEMS
                cSc.BrokerOptions globalTrade = cTy();
                // Non-residential importer and broker select come from one cTy result and are
                // written whether or not a broker address exists.
                cUe(asn.NON_RESI_IMPORTER, globalTrade.NonResidentialImporter, true);
                cUe(asn.BROKER_SELECT_OPTION, globalTrade.BrokerSelect, true);

                //BROKER
                Address broker = cTM(AddressType.Broker);
                // The broker block is written only when a Broker address exists. Its email field
                // is written again later from the tendered-notification data.
                if (broker != null)
                {
                    cUe(asn.BROKER_COUNTRY_CODE, Ul(broker.CountryName), true);
                    cUe(asn.BROKER_CONTACT_NAME, broker.ContactName, true, 35);
                    cUe(asn.BROKER_COMPANY_NAME, broker.CompanyName, true, 35);
                    cUe(asn.BROKER_CUSTOMER_NAME, broker.CustomerName, true, 35);
                    cUe(asn.BROKER_LINE_1_ADDRESS, broker.AddressLine1, true, 35);
                    cUe(asn.BROKER_LINE_2_ADDRESS, broker.AddressLine2, true, 35);
                    cUe(asn.BROKER_CITY_NAME, broker.City, true, 35);
                    cUe(asn.BROKER_STATE, broker.State, true, 14);
                    cUe(asn.BROKER_POSTAL_CODE, broker.PostalCode, true, 10);
                    cUe(asn.BROKER_TELEPHONE, czy.czL(broker.PhoneNumber), true, 15);
                    // The broker fax is sent raw, not through czy.czL, while the broker phone
                    // above is.
                    cUe(asn.BROKER_FAX_NUMBER, broker.FaxNumber, true, 15);
                    cUe(asn.BROKER_EMAIL_ADDRESS, broker.EmailAddress, true, 120);
                    cUe(asn.BROKER_ACCOUNT_NUMBER, broker.ReferenceNumber, true, 10);
                }

                //DRY ICE
                cSc.DryIceInfo dry = cTx();
                // Dry-ice flag and weight come from one cTx result and are written for every
                // package in this branch.
                cUe(asn.DRY_ICE_FLAG, dry.DryIceFlag, true);
                cUe(asn.DRY_ICE_WEIGHT, dry.DryIceWeight, true);
                // Only the date part of the package's ship time is passed to czy.czB, so the time
                // of day never reaches SHIP_DATE.
                cUe(asn.SHIP_DATE, czy.czB(gE.ShipDateTime.Date));
            }
            // From here on the fields are shared by the non-ctM path, since the ctM branch has
            // already returned.
            cUe(asn.POST_OFFICE_ID, cSi);

            //Credit card holder's info
            cUe(asn.BILLING_ADDRESS_CONTACT_NAME, cTv(), true);
            cUe(asn.BILLING_ADDRESS_COMPANY_NAME, cTw(), true);
            cUe(asn.BILLING_ADDRESS_LINE_1, cTu(), true);
            cUe(asn.BILLING_ADDRESS_CITY, cTt(), true);
            cUe(asn.BILLING_ADDRESS_STATE, cTs(), true);
            cUe(asn.BILLING_ADDRESS_POSTAL_CODE, cTn(), true);

            //ALERTS & NOTIFICATIONS
            cSc.PriorityAlertInfo pri = cTp();
            // The priority alert flag and the package content text come from one cTp result.
            cUe(asn.PRIORITY_ALERT_FLAG, pri.PriorityAlertFlag, true);
            cUe(asn.USER_MESSAGE_INFO, pri.PackageContentInformation, includeInJob: true);

            cSc.ITARInfo itar = cTr();
            // The ITAR flag and the license or exemption number come together from cTr.
            cUe(asn.ITAR_FLAG, itar.ITARFlag, true);
            cUe(asn.ITAR_LICENSE, itar.ITARLicenseExemptionNumber, true);

            // The ship-alert, tendered-notification and insight objects are each fetched once and
            // shared by the email lists and flags below.
            cSc.ShipAlertInfo sai = cTf();
            cSc.TenderedNotificationInfo tni = cTI();
            cSc.FedxInsightInfo finsight = cTq();

            // Sender-side addresses are passed to czy.fk as an array in a fixed order: ship alert,
            // tendered, insight, then the recipient object's own email.
            cUe(asn.NTFYQUE_SADDR, czy.fk(new string[]
            {
                sai.SendersEmailAddress, tni.SenderEmailAddress, finsight.SendersEmailAddress, recipient.EmailAddress
            }), includeInJob: true);
            // The recipients' text field combines only the ship-alert and tendered addresses and
            // is the only list call given 120.
            cUe(asn.NTFYQUE_TEXT, czy.fk(new string[]{sai.RecipientsEmailAddress, tni.RecipientEmailAddress}), true, 120);
            // The other-party list ends with dest's email, while the sender list above ends with
            // recipient's. The two address objects feed different keys.
            cUe(asn.NTFYQUE_RTO, czy.fk(new string[]
            {
                sai.OtherEmailAddress, tni.OtherEmailAddress, finsight.RecipientsEmailAddress, dest.EmailAddress
            }), includeInJob: true);
            // BROKER_EMAIL_ADDRESS is written again here, after the broker block, from the
            // tendered-notification broker address.
            cUe(asn.BROKER_EMAIL_ADDRESS, czy.fk(new string[]{tni.BrokerEmailAddress}), true);

            // The six alert flags pair shipper, recipient and other parties, each with a
            // ship-alert flag and a delivery-notification flag, all from sai.
            cUe(asn.SDAMSG_FLAGS, sai.ShipperShipAlertFlag, includeInJob: true);
            cUe(asn.SDDRQUE_FLAG, sai.ShipperDeliveryNotificationFlag, includeInJob: true);
            cUe(asn.RDAMSG_FLAGS, sai.RecipientShipAlertFlag, includeInJob: true);
            cUe(asn.RDDRQUE_FLAG, sai.RecipientDeliveryNotificationFlag, includeInJob: true);
            cUe(asn.RTOQMSG_FLAGS, sai.OtherShipAlertFlag, includeInJob: true);
            cUe(asn.RTODRQUE_FLAG, sai.OtherDeliveryNotificationFlag, includeInJob: true);
            // The personal message is taken from the ship-alert data and passed with 120.
            cUe(asn.BUILDER, sai.PersonalMessage, true, 120);
            cUe(asn.LANGUAGE_CODE_SDAMSG, sai.ShipperLanguageCode, includeInJob: true);
            cUe(asn.LANGUAGE_CODE_RDAMSG, sai.RecipientLanguageCode, includeInJob: true);

            // The four tendered-notification flags are written without the include flag, unlike
            // the ship-alert flags above.
            cUe(asn.NTFYQUE_SNDQ_FLAG, tni.SenderTenderedNotificationFlag);
            cUe(asn.NTFYQUE_RCPQ_FLAG, tni.RecipientTenderedNotificationFlag);
            cUe(asn.NTFYQUE_RTOQ_FLAG, tni.OtherTenderedNotificationFlag);
            cUe(asn.NTFYQUE_RTBQ_FLAG, tni.BrokerTenderedNotificationFlag);

            // FINSIGHT is a single value from cTd(), separate from the insight email data used in
            // the lists above.
            cUe(asn.FINSIGHT, cTd(), true);

            cSc.SignatureReleaseInfo srel = cTo();
            // The signature-release flag and number come from one cTo result. The release
            // identifier comes separately from cTe.
            cUe(asn.sigrel_flag, srel.SignatureReleaseFlag, true);
            cUe(asn.RELNUM, srel.SignatureReleaseNumber, true);
            cUe(asn.RelAIID, cTe(), true);

            //-------------------------------------------------------------------------
            // ALCOHOLIC BEVERAGES
            cSc.AlocoholicBeverageInfo alc = cTc();
            // The alcohol flag, recipient type and label type are written for every non-ctM
            // package, whatever the flag's value.
            cUe(asn.ALCOHOLICBEVERAGES_FLAG, alc.AlcoholFlag, true);
            cUe(asn.ALCOHOL_RECIPIENT_TYPE, alc.AlcoholRecipientType, true);
            cUe(asn.ALCOHOL_SHIPMENTLABEL, alc.AlcoholShipmentLabel, true);
            //-------------------------------------------------------------------------

            //-------------------------------------------------------------------------
            // DANGEROUS GOODS / HAZMAT
            #region DANGEROUS GOODS

            cSc.DangerousGoodsInfo haz = cSU();
            // The dangerous-goods header is written unconditionally, even when haz.Items is empty.
            // Its loop below assumes Items is not null.
            cUe(asn.NMFC_FORM_ID, haz.ReportCode, includeInJob: true);
            cUe(asn.DGF_PRINTER_TYPE, haz.DGFormPrinterType, includeInJob: true);
            cUe(asn.PRINTHAZMATFORM_FLAG, haz.DGHazmatFormPrintFlag, includeInJob: true);

            cUe(asn.HAZARDOUSGOODS_FLAG, haz.DangerousGoodsHazMatFlag, includeInJob: true);
            // The emergency phone is written once at header level here. The second hazmat block
            // writes it per item instead.
            cUe(asn.HAZARDOUSGOODS_EMERGENCY_PHONE, czy.czL(haz.DangerousGoodsEmergencyPhone), true, 15);
            cUe(asn.HAZARDOUSGOODS_PROPER_SN, haz.DangerousGoodsTitleofSignatory, true, 35);
            cUe(asn.HAZARDOUSGOODS_REMARKS, haz.DangerousGoodsAdditionalHandling, true, 175);
            cUe(asn.HAZARDOUSGOODS_REG_INDICATOR, haz.DangerousGoodsRegulationIndicator, includeInJob: true);

            cUe(asn.HAZARDOUSGOODS_PROPER_SN_NAME, haz.DangerousGoodsNameofSignatory, includeInJob: true);
            cUe(asn.HAZARDOUSGOODS_PROPER_SN_PLACE, haz.DangerousGoodsPlaceofSignatory, includeInJob: true);
            cUe(asn.HAZARDOUS_PACKED_FLAG, haz.DangerousGoodsAllPackedinOneFlag, includeInJob: true);
            cUe(asn.OVER_PACK_FLAG, haz.DangerousGoodsOverpackFlag, includeInJob: true);
            cUe(asn.OVER_PACK_QUANTITY, haz.DangerousGoodsNumberofOverpacks, includeInJob: true);
            cUe(asn.OVER_PACK_CONSIGNMENT, haz.DangerousGoodsConsignmentofOverpacks, includeInJob: true);
            cUe(asn.OVER_PACK_PACKINGTYPE_OUTER, haz.DangerousGoodsPackingTypeofOuter, includeInJob: true);
            cUe(asn.NO_OF_EXC_PKG, haz.ExceptedPackagesRadioactiveMaterials, includeInJob: true);
            cUe(asn.HAZARDOUSGOODS_RESPONSIBLE_PARTY, haz.DangerousGoodsResponsibleParty, includeInJob: true);
            cUe(asn.HAZARDOUSGOODS_INFECTIOUS_PHONE, haz.DangerousGoodsInfectiousSubstanceTelephoneNumber, includeInJob: true);
            cUe(asn.HAZARDOUSGOODS_A81_INDICATOR, haz.DangerousGoodsA81Indicator, includeInJob: true);
            cUe(asn.HAZARDOUSGOODS_QTY, haz.DangerousGoodsCommodityCount, includeInJob: true);


            // Each dangerous-goods item gets suffix i + 1, so two items produce suffixes 1 and 2
            // for every key in the loop.
            for (int i = 0; i < haz.Items.Count; i++)
            {
                int? suffix = i + 1; // commodity suffixes are 1 based

                // The technical name (400) and proper shipping name (120) have the largest numeric
                // arguments in the loop.
                cUe(asn.HAZARDOUS_TECH_NAME, suffix, haz.Items[i].DangerousGoodsTechnicalName, true, 400);
                cUe(asn.HAZARDOUSGOODS_UN_NUMBER, suffix, haz.Items[i].DangerousGoodsUNNumber, true);
                cUe(asn.HAZARDOUSGOODS_CLASS, suffix, haz.Items[i].DangerousGoodsClass, true, 5);
                cUe(asn.HAZARDOUSGOODS_SUBRISK, suffix, haz.Items[i].DangerousGoodsSubsidiaryRisk, true, 5);
                cUe(asn.HAZARDOUSGOODS_NO_OF_UNITS, suffix, haz.Items[i].DangerousGoodsNumberofUnits, true);
                cUe(asn.HAZARDOUSGOODS_PACKING_TYPE, suffix, haz.Items[i].DangerousGoodsPackingType, true);
                cUe(asn.HAZARDOUSGOODS_QUANTITY, suffix, haz.Items[i].DangerousGoodsQuantity, true);
                cUe(asn.HAZARDOUSGOODS_UNIT_OF_MEASURE, suffix, haz.Items[i].DangerousGoodsUnitofMeasure, true);
                cUe(asn.HAZARDOUSGOODS_PACK_INST, suffix, haz.Items[i].DangerousGoodsPackingInstructions, true, 4);
                cUe(asn.HAZARDOUSGOODS_AUTHORIZATION, suffix, haz.Items[i].DangerousGoodsAuthorization, true);
                cUe(asn.HAZARDOUSGOODS_AIONLYFLAG, suffix, haz.Items[i].DGCargoAircraftOnlyFlag, true);
                cUe(asn.HAZARDOUSGOODS_PACK_GROUP, suffix, haz.Items[i].DangerousGoodsPackingGroup, true);
                cUe(asn.HAZARDOUSGOODS_REPORTABLE_QTY_FLAG, suffix, haz.Items[i].DangerousGoodsReportableQuantityFlag, true);
                cUe(asn.HAZARDOUSGOODS_PROPER_NAME, suffix, haz.Items[i].DangerousGoodsProperShippingName, true, 120);
                cUe(asn.HAZARDOUSGOODS_SUPPLEMENTAL, suffix, haz.Items[i].DangerousGoodsPercentageNumber, includeInJob: true);

                // for Radioactive DG Commodities the Activity is specified as >= 0.0. not a positive actiity as the name implies. so a test for 0.0 determine if the DataContract has been populated
                if (App.Shipping.Support.ShipmentHelpers.ft(haz.Items[i].DangerousGoodsActivity) > 0)
                {
                    // The six radioactive fields are written only when ft returns a value above
                    // zero for the activity. The surface reading, dimension and form fields after
                    // the block are written for every item.
                    cUe(asn.HAZARDOUSGOODS_RADIONUCLIDE, suffix, haz.Items[i].DangerousGoodsRadionuclide, true);
                    cUe(asn.HAZARDOUSGOODS_ACTIVITY, suffix, haz.Items[i].DangerousGoodsActivity, true);
                    cUe(asn.HAZARDOUSGOODS_ACTIVITY_MEASURE, suffix, haz.Items[i].DangerousGoodsActivityMeasurement, true);
                    cUe(asn.HAZARDOUSGOODS_PACKING, suffix, haz.Items[i].DangerousGoodsRadioactivePackaging, true);
                    cUe(asn.HAZARDOUSGOODS_TRANSPORT_INDEX, suffix, haz.Items[i].DangerousGoodsTransportIndex, true);
                    cUe(asn.HAZARDOUSGOODS_LABEL_TYPE, suffix, haz.Items[i].DangerousGoodsRadioactiveLabelType, true);
                }
                // These per-item dimension, physical-form and formula fields follow the
                // radioactive block and are not conditional on it.
                cUe(asn.HAZARDOUSGOODS_SURFACE_READING, suffix, haz.Items[i].DangerousGoodsSurfaceReading, includeInJob: true);
                cUe(asn.HAZARDOUSGOODS_PACKAGE_LENGTH, suffix, haz.Items[i].DangerousGoodsPackageDimLength, includeInJob: true);
                cUe(asn.HAZARDOUSGOODS_PACKAGE_WIDTH, suffix, haz.Items[i].DangerousGoodsPackageDimWidth, includeInJob: true);
                cUe(asn.HAZARDOUSGOODS_PACKAGE_HEIGHT, suffix, haz.Items[i].DangerousGoodsPackageDimHeight, includeInJob: true);
                cUe(asn.HAZARDOUSGOODS_DIM_UNITS, suffix, haz.Items[i].DangerousGoodsDimUnits, includeInJob: true);
                cUe(asn.HAZARDOUSGOODS_PHYSICAL_FORM, suffix, haz.Items[i].DangerousGoodsPhysicalForm, includeInJob: true);
                cUe(asn.HAZARDOUSGOODS_CHEM_FORMULA, suffix, haz.Items[i].DangerousGoodsChemicalFormula, includeInJob: true);
            }

            // The batteries indicator is one shipment-level value, written after the item loop.
            cUe(asn.HAZARDOUS_BATTERIES_INDICATOR, cTb(), true);

            #endregion

            //-------------------------------------------------------------------------
            cSc.HazardousMaterialsInfo haz2 = cSR();
            // The second block runs only when it has items. It writes the same header keys as the
            // dangerous-goods block above and comes after it, so for NMFC_FORM_ID and the others
            // its calls are the later ones.
            if (haz2.Items != null && haz2.Items.Count > 0)
            {
                cUe(asn.NMFC_FORM_ID, haz2.ReportCode, includeInJob: true);
                cUe(asn.DGF_PRINTER_TYPE, haz2.DGFormPrinterType, includeInJob: true);
                cUe(asn.PRINTHAZMATFORM_FLAG, haz2.DGHazmatFormPrintFlag, includeInJob: true);
                cUe(asn.HAZARDOUSGOODS_FLAG, haz2.DangerousGoodsHazMatFlag, includeInJob: true);
                cUe(asn.HAZARDOUSGOODS_REG_INDICATOR, haz2.DangerousGoodsRegulationIndicator, includeInJob: true);
                cUe(asn.HAZARDOUSGOODS_QTY, haz2.DangerousGoodsCommodityCount, includeInJob: true);
                cUe(asn.HAZARDOUSGOODS_SMALL_QTY_EXC, haz2.SmallQuantityException, includeInJob: true);

                // The all-packed-in-one flag and quantity are skipped when ig.bTA is set, as the
                // inline comment notes. The flag is sent through czy.czN, not as the raw boolean.
                if (!ig.bTA) //File Upload and WSDL both format differently for this to process correctly.
                {
                    cUe(asn.HAZARDOUS_PACKED_FLAG, czy.czN(haz2.ExistsAllPackedInOne), includeInJob: true);
                    cUe(asn.HAZARDOUS_PACKED_QTY, haz2.AllPackedInOneQuantity, includeInJob: true);
                }

                // Items here reuse the same per-suffix keys as the dangerous-goods loop, starting
                // again at suffix 1. Item 1 of this list gets the same suffix as item 1 of
                // haz.Items.
                for (int i = 0; i < haz2.Items.Count; i++)
                {
                    int? suffix = i + 1; // commodity suffixes are 1 based

                    cUe(asn.HAZARDOUSGOODS_UN_NUMBER, suffix, haz2.Items[i].DangerousGoodsUNNumber, true);
                    cUe(asn.HAZARDOUSGOODS_QUANTITY, suffix, haz2.Items[i].DangerousGoodsQuantity, true);
                    cUe(asn.HAZARDOUSGOODS_UNIT_OF_MEASURE, suffix, haz2.Items[i].DangerousGoodsUnitofMeasure, true);
                    // Here the emergency phone is written per item with a suffix, unlike the
                    // header-level phone in the first block.
                    cUe(asn.HAZARDOUSGOODS_EMERGENCY_PHONE, suffix, czy.czL(haz2.Items[i].DangerousGoodsEmergencyPhone), true, 15);
                    cUe(asn.HAZARDOUSGOODS_PACK_GROUP, suffix, haz2.Items[i].DangerousGoodsPackingGroup, true);
                    cUe(asn.HAZARDOUSGOODS_CLASS, suffix, haz2.Items[i].DangerousGoodsClass, true);
                    cUe(asn.HAZARDOUSGOODS_SUBRISK, suffix, haz2.Items[i].DangerousGoodsSubsidiaryRisk, true);
                    cUe(asn.HAZARDOUSGOODS_PROPER_NAME, suffix, haz2.Items[i].DangerousGoodsProperShippingName, true, 120);
                    cUe(asn.HAZARDOUS_TECH_NAME, suffix, haz2.Items[i].DangerousGoodsTechnicalName, true, 400);
                    // The limited-quantity marking and package quantity/type are the only keys
                    // this loop has that the first loop lacks.
                    cUe(asn.HAZARDOUSGOODS_LTDQTY_MARKING, suffix, haz2.Items[i].TypeDOTLabelsRequiredLtdQtyOr, true);
                    cUe(asn.HAZARDOUSGOODS_PACKAGE_QTY_TYPE, suffix, haz2.Items[i].HazmatPackageQuantityAndType, true, 20);
                }
            }
        }

        /// <summary>
        /// The reply is parsed by a fresh cMt each time, so no parse state is carried between
        /// calls.
        /// </summary>
        public override cQW cuM(string transactionString)
        {
            cMt response = new cMt();
            // cAb receives the raw transaction string. The filled cMt is returned through the base
            // return type cQW.
            response.cAb(transactionString);
            return response;
        }
    }
}
