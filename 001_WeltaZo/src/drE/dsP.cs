/*
 * Builds the objects the shipping framework asks this carrier module for, mostly by returning a
 * new instance on each call. Label retrieval holds the real logic. Account properties decide
 * whether a label is generated on the spot from the shipment and package, or read back as stored
 * bytes. A missing stored label becomes a CarrierModuleException whose message tells an expired
 * label apart from one that was never found. The shipper factories both branch on dte.dtf with the
 * shipment's site name, account name and account number, so packages and cancellations for one
 * account always take the same side. The class declares no fields of its own.
 */
using System;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using Shipment = WeltaZo.Core.Shipment;

namespace drE
{
    /// <summary>
    /// CAL実装版のCarrierモジュールファクトリ
    /// </summary>
    internal class dsP : ShippingServices.CarrierModule
    {
        #region at.dq member codes

        /// <summary>
        /// アダプタークラスのインスタンスを生成して返します。
        /// </summary>
        /// <returns>アダプタークラスのインスタンス</returns>
        public override ShippingServices.CloseProcessor GetCloseProcessor()
        {
            // A new close processor is created per call; nothing is cached between calls.
            return new WeltaZo.CarrierCoreServices.ShipmentClose();
        }

        /// <summary>
        /// BillingManagerクラスのインスタンスを生成して返します。
        /// </summary>
        /// <returns>BillingManagerクラスのインスタンス</returns>
        public override App.Shipping.Support.AccountManagerBase GetAccountRepository()
        {
            return new drD();
        }

        /// <summary>
        /// CarrierCLientクラスのインスタンスを生成して返します。
        /// </summary>
        /// <returns>CarrierCLientクラスのインスタンス</returns>
        public override ShippingServices.CloseTransmitter GetCloseTransmitter()
        {
            // The client is built with CarrierName from the base factory, so it shares that factory's
            // setting.
            return new drF(CarrierName);
        }

        /// <summary>
        /// 指定された追跡番号のラベルを取得します。
        /// </summary>
        /// <param name="shipment">Shipmentインスタンス</param>
        /// <param name="package">Packageインスタンス</param>
        /// <param name="labelType">ラベルタイプ</param>
        /// <see cref="PackageLabel"/>
        public override PackageLabel GetPackageLabel(Shipment shipment, Package package, LabelType labelType)
        {
            // The account lookup is keyed on the shipment's site account number, site name and
            // carrier abbreviation. The shipment must therefore carry ShipmentInfo and
            // SiteAccount. The returned mode and label type choose the branch below.
            var calAcct = WeltaZo.DataAccess.CalAccountStore.GetAccountProperties(new Account
                                  {
                                      AccountNumber = shipment.ShipmentInfo.SiteAccount.SiteAccountNumber,
                                      SiteName = shipment.SiteName,
                                      CarrierAbbreviation = shipment.ShipmentInfo.SiteAccount.CarrierAbbreviation,
                                  });

            // LocalOnly accounts never reach the stored-document table; the label is produced from
            // the shipment and package alone.
            if (calAcct.AccountMode == CalAccountMode.LocalOnly)
            {
                // Unboxed 4x6 accounts use the OnTracLabel generator; every other label type falls through
                // to WeltaZo.OnTrac51.LabelFactory.
                if (calAcct.LabelType == CalLabelType.Unboxed4inx6in)
                {
                    OnTracLabel gen = new OnTracLabel(shipment, package, labelType);
                    // The generator's string form is the label content handed to
                    // CreatePackageLabel, together with the package identifier.
                    return CreatePackageLabel(package.PackageIdentifier, gen.ToString());
                }
                else
                {
                    WeltaZo.OnTrac51.LabelFactory gen = new WeltaZo.OnTrac51.LabelFactory(shipment, package, labelType);
                    // Same hand-off as the unboxed branch; only the generator class differs.
                    return CreatePackageLabel(package.PackageIdentifier, gen.ToString());
                }
            }


            // The using block disposes the table object on every exit, including both throws
            // below.
            using (zq.ShippingDocumentTBL labelData = new zq.ShippingDocumentTBL())
            {
                // Stored labels are found by site name, order number, shipment number and package
                // number. Here the first three come from the shipment rather than from the package
                // identifier.
                byte[] labelBytes = labelData.getDocument(shipment.SiteName, shipment.OrderNumber, shipment.ShipmentNumber, package.PackageIdentifier.PackageNumber);

                // A null result and an empty array are both treated as a missing label.
                if (labelBytes == null || labelBytes.Length == 0)
                {
                    // The expiry lookup reads all four keys from the package identifier.
                    DateTime? dtExpired =
                        labelData.getDocumentExpiresAtTime(package.PackageIdentifier.SiteName, package.PackageIdentifier.OrderNumber, package.PackageIdentifier.ShipmentNumber, package.PackageIdentifier.PackageNumber);

                    if (dtExpired != null)
                    {
                        TimeSpan tsExpired = dtExpired.Value.Subtract(DateTime.Now);
                        // Only an expiry at or before now counts as expired. An expiry ten minutes
                        // ago gives TotalMinutes of -10 and the expired message. One five minutes
                        // ahead gives 5, skips this throw and ends in the not-found message.
                        if (tsExpired.TotalMinutes <= 0)
                        {
                            throw new CarrierModuleException(string.Format("No label available. Package label expired at {0}", dtExpired.Value));
                        }
                    }

                    // Reached when no expiry time is recorded and also when the recorded time
                    // still lies in the future.
                    throw new CarrierModuleException("No label available. Package label not found");
                }

                // Stored bytes are returned as read, marked Base64 and Pdf, with the package
                // attached both whole and by identifier.
                return new PackageLabel
                       {
                           Encoding = LabelEncoding.Base64,
                           Label = labelBytes,
                           LabelType = LabelType.Pdf,
                           Package = package,
                           PackageIdentifier = package.PackageIdentifier
                       };
            }
        }

        /// <summary>
        /// シッパー用のService Connectoを生成して返します。
        /// </summary>
        /// <param name="shipment">運送対象のShipmentインスタンス</param>
        /// <param name="package">運送対象のPackageインスタンス</param>
        /// <returns>Connectorのインスタンス</returns>
        public override ShippingServices.PackageShipper GetPackageShipper(Shipment shipment, Package package)
        {
            //CAL用
            if (dte.dtf(shipment.SiteName, shipment.ShipmentInfo.SiteAccount.SiteAccountName, shipment.ShipmentInfo.SiteAccount.SiteAccountNumber))
            {
                // Accounts for which dte.dtf is true get dtr.dtt; every other account gets the
                // PackageServiceRequest below.
                return new dtr.dtt(shipment, package);
            }

            //CALオーソリティ用
            return new App.Shipping.PackageServiceRequest(shipment, package);
        }

        /// <summary>
        /// キャンセラー用のService Connectoを生成して返します。
        /// </summary>
        /// <param name="shipment">キャンセル対象のShipmentインスタンス</param>
        /// <returns>
        /// Connectorのインスタンス
        /// </returns>
        public override ShippingServices.ShipmentShipper GetShipmentShipper(Shipment shipment)
        {
            //CAL
            if (dte.dtf(shipment.SiteName, shipment.ShipmentInfo.SiteAccount.SiteAccountName, shipment.ShipmentInfo.SiteAccount.SiteAccountNumber))
            {
                // Accounts matching dte.dtf keep the base canceller; all others get solveTor.
                return base.GetShipmentShipper(shipment);
            }

            //CALオーソリティ
            return new solveTor(shipment);
        }

        /// <summary>
        /// Web APIサービスクライアントのインスタンスを生成して返します。
        /// </summary>
        /// <param name="context"></param>
        /// <returns>Web APIサービスクライアントのインスタンス</returns>
        public override qg.rh cT(qg.qZ context)
        {
            // A new client is wrapped around the caller's context on each call.
            return new dtm.dtl(context);
        }
        #endregion
    }
}
