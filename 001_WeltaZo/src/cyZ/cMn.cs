/*
 * Builds the request for a freight shipment and parses the reply. The class passes a fixed "060"
 * code to its cSc base, and czX fills the request field by field through cUe, keyed by cAk
 * members, in one fixed pass. The values come from the shipper and receiver addresses on gC, from
 * the package data on gE, and from settings read through cuJ. Groups such as alternate bill-to,
 * electronic trade documents, NAFTA, hazmat and COD are written only when their data exists. cuM
 * turns a reply string into a cMm transaction.
 */
using System;
using System.Linq;

namespace cyZ
{
    using WeltaZo.Integration.DataObjects.Shipping;

	/// <summary>
	/// Request builder for the "060" freight transaction. All field writing happens in czX, and the
	/// protected helpers below it turn cuJ settings into the coded strings the request expects.
	/// </summary>
	internal class cMn : cSc
    {
        /// <summary>
        /// The base receives the fixed code "060", three empty strings, false, serverInfo, shipment
        /// and package, in that order. The constructor body itself does nothing.
        /// </summary>
        public cMn(string openShipFlags, string openShipIndex, cRE serverInfo, int meterNumber, Shipment shipment, Package package) : base("060", string.Empty, string.Empty, serverInfo, string.Empty, false, shipment, package)
        {
        }

        #region Overrides of cSc

        /// <summary>
        /// Creates a new cMm, hands it the raw string through cAb, and returns it through the cQW
        /// return type, so cMm must be usable as a cQW.
        /// </summary>
        public override cQW cuM(string transactionString)
        {
            cMm transaction = new cMm();
            transaction.cAb(transactionString);
            return transaction;
        }

        #endregion Overrides of cSc

        #region Overrides of cSc

        /// <summary>
        /// Writes every request field in one pass. Later groups reuse values computed earlier, such
        /// as reference, alternativePayor, exporter and documentInfo, so moving a block can leave a
        /// variable unassigned or change which branch runs. Each numbered group uses a sequence
        /// number that starts at 1.
        /// </summary>
        protected override void czX()
        {
            // Guard: the method throws before any field is written unless ig.ctG is true, so a
            // request built for the wrong service never gets filled.
            if (!ig.ctG)
            {
                throw new Exception("Unexpected service type for 060/Freight transaction");
            }

            Address shipper = gC.ShipFromAddress;
            Address receiver = gC.ShipToAddress;
            // The ship-from address is kept under a second name because it is later passed to cTJ
            // to build the COD data.
            Address freightCharge = gC.ShipFromAddress;

            // The billing address comes from cTi(), the same call the NAFTA block uses for the
            // exporter, so both groups carry the same party.
            var billingInfo = GetFreightBillingInfo();

            cUe(cAk.cAo, shipper.CompanyName, true);
            cUe(cAk.cAM, shipper.ContactName, true);
            cUe(cAk.cAp, shipper.AddressLine1, true);
            cUe(cAk.cAq, shipper.AddressLine2, true);
            cUe(cAk.cAr, shipper.City, true);
            cUe(cAk.cAs, shipper.State, true);
            cUe(cAk.cAt, shipper.PostalCode, true);
            cUe(cAk.cBJ, cTO(shipper.CountryName), true);
            cUe(cAk.cBY, czy.czL(shipper.PhoneNumber), true);

            cUe(cAk.cAv, receiver.CompanyName, true);
            cUe(cAk.cAw, receiver.ContactName, true);
            cUe(cAk.cAx, receiver.AddressLine1, true);
            cUe(cAk.cAy, receiver.AddressLine2, true);
            cUe(cAk.cAz, receiver.City, true, cTQ());
            cUe(cAk.cAA, receiver.State, true, 14);
            cUe(cAk.cAB, receiver.PostalCode, true, 10, "- ", string.Empty);
            cUe(cAk.cAC, czy.czL(receiver.PhoneNumber), true, 15);
            cUe(cAk.cDu, receiver.AddressLine3, true, 12);
            cUe(cAk.cBd, Ul(receiver.CountryName));
            cUe(cAk.cEr, receiver.ReferenceNumber, true);
            cUe(cAk.cIf, cTA(), true);

            cUe(cAk.cIF, billingInfo.BillingAddress.CompanyName, true);
            cUe(cAk.cIG, billingInfo.BillingAddress.AddressLine1, true);
            cUe(cAk.cIH, billingInfo.BillingAddress.AddressLine2, true);
            cUe(cAk.cII, billingInfo.BillingAddress.City, true);
            cUe(cAk.cIJ, billingInfo.BillingAddress.State, true);
            cUe(cAk.cIK, billingInfo.BillingAddress.PostalCode, true);
            cUe(cAk.cIE, Ul(billingInfo.BillingAddress.CountryName), true);
            cUe(cAk.cIL, czy.czL(billingInfo.BillingAddress.PhoneNumber), true);
            cUe(cAk.cIN, billingInfo.BillingAddress.EmailAddress, true);
            cUe(cAk.cIO, billingInfo.AccountNumber);
            cUe(cAk.cIC, billingInfo.FreightPayorRole);
            cUe(cAk.cIA, GetShipmentTerms());

            LtlDeclaredValueInfo declaredValueInfo = cST();
            cUe(cAk.cIS, declaredValueInfo.ArticleType, true);
            cUe(cAk.cBp, declaredValueInfo.DeclaredValueAmount, true);
            cUe(cAk.cIR, declaredValueInfo.DeclaredValueUnits, true);
            cUe(cAk.cIT, declaredValueInfo.ExcessLiabilityAmount, true);

            SignatureReleaseInfo signatureRelease = cTo();
            cUe(cAk.cgp, signatureRelease.SignatureReleaseFlag, true);
            cUe(cAk.cDn, signatureRelease.SignatureReleaseNumber, true);
            // The service type comes from crw.cut.cuu, which is given gC.
            string serviceType = crw.cut.cuu(gC);
            cUe(cAk.cIB, serviceType);
            cUe(cAk.cEe, ig.kw);
            // Empty when the "Guaranteed Service Upgrade" setting is absent; otherwise "1" or "2",
            // as worked out in GetGuaranteedServiceUpgrade.
            cUe(cAk.cIW, GetGuaranteedServiceUpgrade(), true);

            LabelInfo labelInfo = cTX(gC);
            cUe(cAk.cCb, labelInfo.LabelFormatCode);
            cUe(cAk.cCV, labelInfo.LabelBufferPath);

            // One cQD is built here from ig, gC and gE and reused later inside the freight item
            // loop, where its cQN, cQP and cQR values are written once per item.
            cQD reference = new cQD(ig, gC, gE);
            cUe(cAk.cHs, reference.cQF, true, 30);
            cUe(cAk.cHt, reference.cQH, true, 30);
            cUe(cAk.cHu, reference.cQJ, true, 30);
            cUe(cAk.cHO, reference.cQL, true, 30);

            // .Date drops the time of day, so only the calendar part of the ship time reaches
            // czy.czB.
            cUe(cAk.cAF, czy.czB(gE.ShipDateTime.Date));
            cUe(cAk.cDo, cSi);

            FedxInsightInfo insightInfo = cTq();
            cUe(cAk.cDI, insightInfo.SendersEmailAddress, true);
            cUe(cAk.cDJ, insightInfo.RecipientsEmailAddress, true);
            cUe(cAk.cFT, cTn(), true);

            PriorityAlertInfo priorityAlert = cTp();
            cUe(cAk.cDO, priorityAlert.PriorityAlertFlag, true);
            cUe(cAk.cEv, priorityAlert.PackageContentInformation, true);

            ShipAlertInfo shipAlert = cTf();
            TenderedNotificationInfo tenderedNotification = cTI();

            // Each of these email fields is built by czy.fk from several candidates: the
            // ship-alert value, the tendered-notification value and, for sender and recipient, the
            // address's own email.
            cUe(cAk.cDI, czy.fk(shipAlert.SendersEmailAddress, tenderedNotification.SenderEmailAddress, shipper.EmailAddress), true);
            cUe(cAk.cDJ, czy.fk(shipAlert.RecipientsEmailAddress, tenderedNotification.RecipientEmailAddress, receiver.EmailAddress), true, 120);
            cUe(cAk.cDL, czy.fk(shipAlert.OtherEmailAddress, tenderedNotification.OtherEmailAddress), true);
            cUe(cAk.cEx, czy.fk(tenderedNotification.BrokerEmailAddress), true);
            cUe(cAk.cFA, shipAlert.ShipperShipAlertFlag, true);
            cUe(cAk.cFz, shipAlert.ShipperDeliveryNotificationFlag, true);
            cUe(cAk.cFD, shipAlert.RecipientShipAlertFlag, true);
            cUe(cAk.cFC, shipAlert.RecipientDeliveryNotificationFlag, true);
            cUe(cAk.cDM, shipAlert.OtherShipAlertFlag, true);
            cUe(cAk.cFy, shipAlert.OtherDeliveryNotificationFlag, true);
            cUe(cAk.cDK, shipAlert.PersonalMessage, true, 120);
            cUe(cAk.cFB, shipAlert.ShipperLanguageCode, true);
            cUe(cAk.cFE, shipAlert.RecipientLanguageCode, true);

            cUe(cAk.cIs, tenderedNotification.SenderTenderedNotificationFlag);
            cUe(cAk.cIt, tenderedNotification.RecipientTenderedNotificationFlag);
            cUe(cAk.cIv, tenderedNotification.OtherTenderedNotificationFlag);
            cUe(cAk.cIu, tenderedNotification.BrokerTenderedNotificationFlag);

            cUe(cAk.cHa, cTd(), true);

            // The alternate bill-to party fills the cBN–cBV fields. When it is null, the NAFTA
            // block below fills the same keys from the receiver instead, but only for NAFTA
            // shipments.
            Address alternativePayor = cTM(AddressType.AlternateBillTo);
            if (alternativePayor != null)
            {
                cUe(cAk.cBN, Ul(alternativePayor.CountryName), true);
                cUe(cAk.cBO, alternativePayor.ContactName, true, 35);
                cUe(cAk.cBP, alternativePayor.CompanyName, true, 35);
                cUe(cAk.cBQ, alternativePayor.AddressLine1, true, 35);
                cUe(cAk.cBR, alternativePayor.AddressLine2, true, 35);
                cUe(cAk.cBS, alternativePayor.City, true, 35);
                cUe(cAk.cBT, alternativePayor.State, true, 14);
                cUe(cAk.cBU, alternativePayor.PostalCode, true, 14);
                cUe(cAk.cBW, czy.czL(alternativePayor.PhoneNumber), true, 14);
                cUe(cAk.cBV, alternativePayor.ReferenceNumber, true, 9);
            }

            ElectronicTradeDocumentInfo documentInfo = cuR();
            // The electronic trade document group is written only when cuR returns an object whose
            // ETDDocumentTypes holds at least one entry. A null object or an empty list skips the
            // whole group.
            if (documentInfo != null && documentInfo.ETDDocumentTypes != null && documentInfo.ETDDocumentTypes.Count() > 0)
            {
                cUe(cAk.cHk, documentInfo.ETDIndicator, true);
                cUe(cAk.cHm, documentInfo.ETDWaitForConfirmation, true);
                cUe(cAk.cHd, documentInfo.ShipmentDocumentationType);
                // Each document type gets a 1-based sequence, and the same ETDDocumentGeneration
                // value is written under cHn for every sequence. For three types, sequences 1, 2
                // and 3 are written.
                for (int i = 0; i < documentInfo.ETDDocumentTypes.Count(); i++)
                {
                    int? sequenceNumber = i + 1;
                    cUe(cAk.cHl, sequenceNumber, documentInfo.ETDDocumentTypes.ElementAt(i), true);
                    cUe(cAk.cHn, sequenceNumber, documentInfo.ETDDocumentGeneration, true);
                }

                // Applies only inside the document group. A separate cBH write from the commercial
                // invoice data follows near the end of the method.
                if (documentInfo.GenerateProformaInvoice)
                {
                    cUe(cAk.cBH, "N", true);
                }
            }

            // The NAFTA group runs only when gC.ShipmentExport is non-null and IsNAFTA is true. It
            // writes the exporter, the certificate of origin lines, the receiver as fallback payor
            // and the importer or exporter party.
            if (gC.ShipmentExport != null && gC.ShipmentExport.IsNAFTA)
            {
                // Exporter data comes from cTi(). The importer fallback later in this block reads
                // its fields directly, with no null check.
                Address exporter = cTi();
                cUe(cAk.cCk, cSO, true);
                cUe(cAk.cFS, cuL(), true);
                cUe(cAk.cGQ, exporter.CompanyName, true);
                cUe(cAk.cGQ, exporter.ContactName, true);
                cUe(cAk.cGT, exporter.PhoneNumber, true);
                cUe(cAk.cGU, exporter.FaxNumber, true);

                // Certificate of origin lines need both a document info object with
                // GenerateNaftaCertificateOfOrigin set and a non-null commodity list on gE.
                if (documentInfo != null && documentInfo.GenerateNaftaCertificateOfOrigin)
                {
                    if ((gE.PackageCommodityList != null))
                    {
                        // Keeps only non-null commodities whose CountryOfManufacture passes cqU.
                        // The query is deferred, so Count() and ElementAt() run the filter again
                        // on each use.
                        var naftaFilteredPackageCommodities = gE.PackageCommodityList.Where(x => x != null && cqU(x.CountryOfManufacture));

                        // Sequence numbers count positions among the filtered commodities, not the
                        // original list. For a list [A, B] where only B passes cqU, B is written
                        // with sequence 1.
                        for (int i = 0; i < naftaFilteredPackageCommodities.Count(); i++)
                        {
                            int? sequenceNumber = i + 1;
                            PackageCommodity item = naftaFilteredPackageCommodities.ElementAt(i);

                            if (item != null)
                            {
                                cUe(cAk.cGJ, sequenceNumber, item.NAFTAPrefCriterion, true);
                                cUe(cAk.cGK, sequenceNumber, item.ProducerOfGoodsCode, true);
                                // The country of manufacture is resolved through
                                // RatingLookups.CountryLookup, and its IsoAlpha2 code is what gets
                                // written.
                                cUe(cAk.cGO, sequenceNumber, RatingLookups.CountryLookup.ResolveCountry(item.CountryOfManufacture).IsoAlpha2, true);
                                cUe(cAk.cGP, sequenceNumber, item.NAFTAProducer, true);

                                DateTime beginDate = DateTime.Now;
                                // DateTime.TryParse reads the text with the current culture. On
                                // failure it sets the out value to DateTime.MinValue, so the
                                // DateTime.Now start values are always replaced.
                                bool hasBeginDate = DateTime.TryParse(item.NetCostRVCBegDate, out beginDate);
                                DateTime endDate = DateTime.Now;
                                bool hasEndDate = DateTime.TryParse(item.NetCostRVCEndDate, out endDate);

                                // The non-short-circuit & evaluates both flags. The dated form
                                // needs both dates to parse; it writes "3" under cGL, then both
                                // dates as eight digits in month, day and four-digit year order.
                                if (hasBeginDate & hasEndDate)
                                {
                                    cUe(cAk.cGL, sequenceNumber, "3", true);
                                    cUe(cAk.cGM, sequenceNumber, beginDate.ToString("MMddyyyy"), true);
                                    cUe(cAk.cGN, sequenceNumber, endDate.ToString("MMddyyyy"), true);
                                }
                                else
                                {
                                    // If either date fails to parse, cGL instead gets the item's
                                    // NAFTANetCost text, and no dates are written for that
                                    // sequence.
                                    cUe(cAk.cGL, sequenceNumber, item.NAFTANetCost, true);
                                }
                            }
                        }
                    }
                }
                // Fallback for the payor fields: with no alternate bill-to address, the receiver's
                // details go under the same cBN–cBV keys, using the same extra arguments as the
                // alternate block.
                if (alternativePayor == null)
                {
                    cUe(cAk.cBN, Ul(receiver.CountryName), true);
                    cUe(cAk.cBO, receiver.ContactName, true, 35);
                    cUe(cAk.cBP, receiver.CompanyName, true, 35);
                    cUe(cAk.cBQ, receiver.AddressLine1, true, 35);
                    cUe(cAk.cBR, receiver.AddressLine2, true, 35);
                    cUe(cAk.cBS, receiver.City, true, 35);
                    cUe(cAk.cBT, receiver.State, true, 14);
                    cUe(cAk.cBU, receiver.PostalCode, true, 14);
                    cUe(cAk.cBW, czy.czL(receiver.PhoneNumber), true, 14);
                    cUe(cAk.cBV, receiver.ReferenceNumber, true, 9);
                }

                // The importer comes from the LeaseeAddress entry. When there is none, the
                // exporter's details fill the same cEh–cEp keys.
                Address importer = cTM(AddressType.LeaseeAddress);
                if (importer != null)
                {
                    cUe(cAk.cEo, Ul(importer.CountryName), true);
                    cUe(cAk.cEh, importer.ContactName, true, 35);
                    cUe(cAk.cEi, importer.CompanyName, true, 35);
                    cUe(cAk.cEj, importer.AddressLine1, true, 35);
                    cUe(cAk.cEk, importer.AddressLine2, true, 35);
                    cUe(cAk.cEl, importer.City, true, 35);
                    cUe(cAk.cEm, importer.State, true, 14);
                    cUe(cAk.cEn, importer.PostalCode, true, 14);
                    cUe(cAk.cEp, czy.czL(importer.PhoneNumber), true, 14);
                }
                else
                {
                    cUe(cAk.cEo, Ul(exporter.CountryName), true);
                    cUe(cAk.cEh, exporter.ContactName, true, 35);
                    cUe(cAk.cEi, exporter.CompanyName, true, 35);
                    cUe(cAk.cEj, exporter.AddressLine1, true, 35);
                    cUe(cAk.cEk, exporter.AddressLine2, true, 35);
                    cUe(cAk.cEl, exporter.City, true, 35);
                    cUe(cAk.cEm, exporter.State, true, 14);
                    cUe(cAk.cEn, exporter.PostalCode, true, 14);
                    cUe(cAk.cEp, czy.czL(exporter.PhoneNumber), true, 14);
                }
            }

            // The address from cTb() is passed to cUe as a whole Address object rather than field
            // by field.
            Address freightAddress = cTb();
            cUe(cAk.cJg, freightAddress, true);

            HazardousMaterialsInfo hazardousMaterialsInfo = cSR();
            cUe(cAk.cEH, hazardousMaterialsInfo.ReportCode, true);
            cUe(cAk.cEX, hazardousMaterialsInfo.DGFormPrinterType, true);
            cUe(cAk.cFN, hazardousMaterialsInfo.DGHazmatFormPrintFlag, true);
            cUe(cAk.cEs, hazardousMaterialsInfo.DangerousGoodsHazMatFlag, true);
            cUe(cAk.cFY, hazardousMaterialsInfo.DangerousGoodsRegulationIndicator, true);
            cUe(cAk.cIk, hazardousMaterialsInfo.SmallQuantityException, true);
            cUe(cAk.cGC, hazardousMaterialsInfo.DangerousGoodsCommodityCount, true);
            // The all-packed-in-one flag and quantity are written only when ig.bTA is false.
            // czy.czN is applied to the flag first.
            if (!ig.bTA)
            {
                cUe(cAk.cGu, czy.czN(hazardousMaterialsInfo.ExistsAllPackedInOne), true);
                cUe(cAk.cGA, hazardousMaterialsInfo.AllPackedInOneQuantity, true);
            }
            // One numbered group per hazmat item, starting at 1. An empty Items list writes no
            // item fields, but the summary fields above are still written.
            for (int i = 0; i < hazardousMaterialsInfo.Items.Count; i++)
            {
                int? sequenceNumber = i + 1;
                cUe(cAk.cCx, sequenceNumber, hazardousMaterialsInfo.Items[i].DangerousGoodsUNNumber, true);
                cUe(cAk.cCA, sequenceNumber, hazardousMaterialsInfo.Items[i].DangerousGoodsQuantity, true);
                cUe(cAk.cCB, sequenceNumber, hazardousMaterialsInfo.Items[i].DangerousGoodsUnitofMeasure, true);
                cUe(cAk.cCE, sequenceNumber, czy.czL(hazardousMaterialsInfo.Items[i].DangerousGoodsEmergencyPhone), true, 15);
                // The same emergency phone, passed through czy.czL, is written under two keys, cCE
                // and cHV, each with the argument 15.
                cUe(cAk.cHV, sequenceNumber, czy.czL(hazardousMaterialsInfo.Items[i].DangerousGoodsEmergencyPhone), true, 15);
                cUe(cAk.cCI, sequenceNumber, hazardousMaterialsInfo.Items[i].DangerousGoodsPackingGroup, true);
                cUe(cAk.cCJ, sequenceNumber, hazardousMaterialsInfo.Items[i].DangerousGoodsClass, true);
                cUe(cAk.cGa, sequenceNumber, hazardousMaterialsInfo.Items[i].DangerousGoodsSubsidiaryRisk, true);
                cUe(cAk.cGb, sequenceNumber, hazardousMaterialsInfo.Items[i].DangerousGoodsProperShippingName, true, 120);
                cUe(cAk.cCw, sequenceNumber, hazardousMaterialsInfo.Items[i].DangerousGoodsTechnicalName, true, 400);
                cUe(cAk.cHT, sequenceNumber, hazardousMaterialsInfo.Items[i].TypeDOTLabelsRequiredLtdQtyOr, true);
                cUe(cAk.cIh, sequenceNumber, hazardousMaterialsInfo.Items[i].HazmatPackageQuantityAndType, true, 20);
            }

            // Format and terms come from whichever bill of lading setting is found first. The
            // default is "1" with "Y".
            BillOfLadingTypeInfo billOfLadingInfo = GetBillOfLadingTypeInfo();

            cUe(cAk.cIU, billOfLadingInfo.TermsAndConditions, true);
            cUe(cAk.cIQ, billOfLadingInfo.Format, true);

            // Needs gC.FreightDetail and its FreightItems to be non-null; the items are read by
            // index. The BOL number and weight unit code are repeated with each item's sequence
            // number.
            for (int i = 0; i < gC.FreightDetail.FreightItems.Count(); i++)
            {
                FreightItem item = gC.FreightDetail.FreightItems[i];
                int? sequenceNumber = i + 1;

                cUe(cAk.cIg, sequenceNumber, gC.FreightDetail.BOLNumber);
                cUe(cAk.cBz, sequenceNumber, item.DescriptionOfGoods);
                cUe(cAk.cIz, sequenceNumber, item.FreightClass);
                // The weight unit comes from gE's WeightUOM, not the item, so every item is
                // written with the same unit code.
                cUe(cAk.cBv, sequenceNumber, cTk(gE.WeightUOM.ToString()));
                cUe(cAk.cFL, czy.czH(item.Weight));
                // HandlingUnitsUOM text is turned into a number by GetHandlingUnitsUomCode. Text
                // it cannot parse becomes 9.
                cUe(cAk.cIP, sequenceNumber, GetHandlingUnitsUomCode(item.HandlingUnitsUOM));
                cUe(cAk.cIy, sequenceNumber, item.SubUnits);
                cUe(cAk.cHp, sequenceNumber, item.HandlingUnits);
                cUe(cAk.cHC, gC.FreightDetail.DeliveryInstructions);
                cUe(cAk.cHL, sequenceNumber, reference.cQN, true, 30);
                cUe(cAk.cHM, sequenceNumber, reference.cQP, true, 30);
                cUe(cAk.cAG, sequenceNumber, reference.cQR, true, 39);
                cUe(cAk.cIl, gC.FreightDetail.HazmatContact, true);
            }

            // If any freight item has HazmatFlag set, cEs is written as "Y". This call comes after
            // the hazmat block's own cEs write.
            if (gC.FreightDetail.FreightItems.Any(x => x.HazmatFlag))
            {
                cUe(cAk.cEs, "Y");
            }

            // Totals across all freight items. Items with 2 and 3 handling units give 5, and an
            // empty list gives 0 for both sums.
            cUe(cAk.cIV, gC.FreightDetail.FreightItems.Sum(x => x.HandlingUnits));
            // The value under cID is the constant 1, no matter how many freight items there are.
            cUe(cAk.cID, 1);
            cUe(cAk.cBw, gC.FreightDetail.FreightItems.Sum(x => x.SubUnits));

            cUe(cAk.cEz, cSK, true);
            cUe(cAk.cEK, cSI, true);
            cUe(cAk.cBt, cSA, true);
            cUe(cAk.cDt, cSE, true);
            cUe(cAk.cEB, cSG, true);
            cUe(cAk.cEE, cSC, true);
            cUe(cAk.cBo, cSy, true);
            cUe(cAk.cIc, cSM, true);

            DutyInfo dutyInfo = cTG();

            cUe(cAk.cBq, dutyInfo.DutyTaxPaymentType, true);
            cUe(cAk.cBr, dutyInfo.DutyTaxPayorAccountNumber, true);
            cUe(cAk.cDg, dutyInfo.DutyPayorCountryCode, true);

            CustomsProcessingTypeInfo customsProcessingTypeInfo = cTH();
            cUe(cAk.cIm, customsProcessingTypeInfo.CustomsProcessingType, true);
            cUe(cAk.cIn, customsProcessingTypeInfo.CustomsProcessingReasonDescription, true);

            cUe(cAk.cBs, cSw, true);
            cUe(cAk.cBu, cSs, true);
            cUe(cAk.cDl, cSu, true);
            cUe(cAk.cBK, cSq, true);

            cUe(cAk.cHg, cTF(), true);
            cUe(cAk.cBL, cTE(), true);

            cUe(cAk.cDj, cSo, true);
            cUe(cAk.cCd, cSm, true);
            cUe(cAk.cEb, cTD(), true);
            cUe(cAk.cEc, cTC(), true);
            cUe(cAk.cGF, cSk);
            cUe(cAk.cBy, cTE(), true);

            // Commodity line items from cSQ, numbered from 1 and read by index.
            var shipmentLineItems = cSQ();
            for (int i = 0; i < shipmentLineItems.Count; i++)
            {
                int? sequenceNumber = i + 1;
                cUe(cAk.cBx, sequenceNumber, shipmentLineItems[i].CommodityLineItemWeight, true);
                cUe(cAk.cBz, sequenceNumber, shipmentLineItems[i].DescriptionOfContents, true, 148);
                cUe(cAk.cBA, sequenceNumber, shipmentLineItems[i].CountryOfManufacture, true);
                cUe(cAk.cBB, sequenceNumber, shipmentLineItems[i].ScheduleBExportHarmonizedCode, true, 10);
                cUe(cAk.cCl, sequenceNumber, shipmentLineItems[i].UnitofMeasure, true, 3);
                cUe(cAk.cDf, sequenceNumber, shipmentLineItems[i].CommodityLineItemUnitValue, true);
                cUe(cAk.cEf, sequenceNumber, shipmentLineItems[i].CommodityLineItemPartNumber, true, 20);
                cUe(cAk.cBD, sequenceNumber, shipmentLineItems[i].ExportLicenseNumber, true, 12);
                cUe(cAk.cBE, sequenceNumber, shipmentLineItems[i].LicenseExpirationDate, true);
                cUe(cAk.cBM, sequenceNumber, shipmentLineItems[i].MarksAndNumbers, true, 15);
            }

            CommercialInvoiceInfo commercialInvoice = cTB();
            cUe(cAk.cBH, commercialInvoice.CommercialInvoicePrintAndUploadFlag, true);
            cUe(cAk.cDF, commercialInvoice.CommercialInvoiceTransactionCount, true);
            cUe(cAk.cCQ, commercialInvoice.CIFreightCharge, true);
            cUe(cAk.cCR, commercialInvoice.CIInsuranceCharge, true);
            cUe(cAk.cCS, commercialInvoice.CIOtherCharge, true);
            cUe(cAk.cED, commercialInvoice.MiscellaneousCharges, true);

            // The COD data is built from the ship-from address kept earlier in freightCharge.
            CODInfo codInfo = cTJ(freightCharge);
            cUe(cAk.cHy, codInfo.ECODFlag, true);
            cUe(cAk.cAI, codInfo.CODFlag, true);
            cUe(cAk.cCa, codInfo.CODAddFreightCharges, true);
            cUe(cAk.cBf, codInfo.CODCollectAmount, true);
            cUe(cAk.cBg, codInfo.CODCashierCheckOrMoneyOrder, true);
            cUe(cAk.cHr, codInfo.CODCollectionType, true);
            cUe(cAk.cCu, czy.czP(codInfo.CODRemitPayorName), true);
            cUe(cAk.cDQ, czy.czL(codInfo.CODReturnPhoneNumber), true, 10);
            cUe(cAk.cDR, czy.czP(codInfo.CODReturnCompanyName), true, 35);
            cUe(cAk.cDS, czy.czP(codInfo.CODReturnDepartment), true, 12);
            cUe(cAk.cDT, czy.czP(codInfo.CODReturnAddressLine1), true, 35);
            cUe(cAk.cDU, czy.czR(codInfo.CODReturnAddressLine2, "-"), false, 35);
            cUe(cAk.cDV, czy.czP(codInfo.CODReturnCity), true, 35);
            cUe(cAk.cDW, czy.czP(codInfo.CODReturnState), true, 2);
            cUe(cAk.cDX, czy.czP(codInfo.CODReturnPostalCode), true, 10);
            cUe(cAk.cHK, codInfo.CODReturnReferenceIndicator, true);
        }

        #endregion Overrides of cSc

        /// <summary>
        /// Checks two settings in a fixed order and returns as soon as one is found, so when both
        /// exist the first one decides the result.
        /// </summary>
        protected BillOfLadingTypeInfo GetBillOfLadingTypeInfo()
        {
            var rv = new BillOfLadingTypeInfo();

            // With this setting found, Format is "2". TermsAndConditions is "Y" only when aM
            // equals "Y" exactly; "y", null or any other value gives "N".
            if (cuJ.aS("Bill of Lading Format - Vics"))
            {
                var setting = cuJ.aU("Bill of Lading Format - Vics");

                rv.Format = "2";
                rv.TermsAndConditions =
                    setting.aM == "Y"
                        ? "Y"
                        : "N";

                return rv;
            }

            // With only this setting found, Format is "1", and TermsAndConditions follows the same
            // exact-"Y" rule.
            if (cuJ.aS("Bill of Lading Format- Uniform"))
            {
                var setting2 = cuJ.aU("Bill of Lading Format- Uniform");

                rv.Format = "1";
                rv.TermsAndConditions =
                    setting2.aM == "Y"
                        ? "Y"
                        : "N";

                return rv;
            }

            // Default when neither setting is found: format "1" with terms "Y".
            rv.Format = "1";
            rv.TermsAndConditions = "Y";

            return rv;
        }

        /// <summary>
        /// Groups the billing party for czX: the address from cTi(), the fixed payor role "1" and
        /// the site account number. Needs gC.SiteAccount to be non-null, or reading
        /// SiteAccountNumber throws.
        /// </summary>
        protected FreightBillingInfo GetFreightBillingInfo()
        {
            var freightBillingInfo = new FreightBillingInfo
            {
                BillingAddress = cTi(),
                FreightPayorRole = "1",
                AccountNumber = gC.SiteAccount.SiteAccountNumber,
            };

            return freightBillingInfo;
        }

        /// <summary>
        /// Three outcomes. Setting absent gives "1". Setting present with aM exactly "2" gives "2".
        /// Any other value, including null or empty, gives "3".
        /// </summary>
        protected string GetShipmentTerms()
        {
            if (cuJ.aS("Shipment Terms"))
            {
                return (cuJ.aU("Shipment Terms").aM == "2"
                ? "2"
                : "3");
            }
            return "1";
        }

        /// <summary>
        /// Setting absent gives an empty string. aM exactly "01" gives "1". Anything else, such as
        /// "1" or "02", gives "2".
        /// </summary>
        protected string GetGuaranteedServiceUpgrade()
        {
            if (cuJ.aS("Guaranteed Service Upgrade"))
            {
                return cuJ.aU("Guaranteed Service Upgrade").aM == "01"
                    ? "1"
                    : "2";
            }
            return string.Empty;
        }

        /// <summary>
        /// Maps handling unit text to the numeric value of HandlingUnitsUom, which is what czX
        /// writes under cIP.
        /// </summary>
        protected int GetHandlingUnitsUomCode(string uom)
        {
            HandlingUnitsUom unitOfMeasure;
            // Enum.TryParse ignores case here, so "DGE" gives dGe and returns 2. It also accepts
            // numeric text, so "5" returns 5.
            if (Enum.TryParse(uom, true, out unitOfMeasure))
            {
                return Convert.ToInt32(unitOfMeasure);
            }

            // Null, empty or unmatched text falls back to dGl, which is 9.
            return Convert.ToInt32(HandlingUnitsUom.dGl);
        }

        /// <summary>
        /// Result of GetBillOfLadingTypeInfo. It is a value type, so callers get their own copy,
        /// and both fields are null until assigned.
        /// </summary>
        protected struct BillOfLadingTypeInfo
        {
            public string Format;
            public string TermsAndConditions;
        }

        /// <summary>
        /// Result of GetFreightBillingInfo, read field by field at the start of czX's billing
        /// group.
        /// </summary>
        protected struct FreightBillingInfo
        {
            public Address BillingAddress;
            public string AccountNumber;
            public string FreightPayorRole;
        }

        /// <summary>
        /// Consecutive values from 0 to 26. The integer value, not the name, is what reaches the
        /// request.
        /// </summary>
        private enum HandlingUnitsUom
        {
            bio = 0,
            dGd = 1,
            dGe = 2,
            dGf = 3,
            dGg = 4,
            dGh = 5,
            dGi = 6,
            dGj = 7,
            dGk = 8,
            dGl = 9,
            dGm = 10,
            dGn = 11,
            dGo = 12,
            dGp = 13,
            dGq = 14,
            dGr = 15,
            dGs = 16,
            dGt = 17,
            dGu = 18,
            dGv = 19,
            dGw = 20,
            dGx = 21,
            dGy = 22,
            dGz = 23,
            dGA = 24,
            dGB = 25,
            dGC = 26,
        }
    }
}
