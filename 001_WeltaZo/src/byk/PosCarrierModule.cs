using System;
using System.Text;
using System.IO.Compression;
using WeltaZo.Core;
using WeltaZo.Core.Management;
using WeltaZo.Core.Rating;
using WeltaZo.Core.Rating.SpecialServices;
using WeltaZo.Core.Reporting;
using WeltaZo.Core.Reporting.Generators;
using WeltaZo.Core.Reporting.Interfaces;
using WeltaZo.Core.Shipping;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Handlers.Ajax;
using Newtonsoft.Json;
namespace byk
{
    /// <summary>
    /// Carrier module that creates the POS rating, label, tracking and account services.
    /// </summary>
    internal class PosCarrierModule : at.dq
    {
        public override at.db dn()
        {
            return new bAv();
        }

        public override at.df cS()
        {
            return new bzz();
        }

        public override at.dc @do()
        {
            return new bzA(this.bK);
        }

        /// <summary>
        /// The tracking object depends on how the shipment's account is classified.
        /// </summary>
        public override at.gw dk(Shipment shipment, Package package)
        {
            if (bJc.bJe(shipment))
            {
                return new bJQ.bKD(shipment, package);
            }
            return new bGq(shipment, package);
        }

        public override at.hj dm()
        {
            return new bJQ.bJP();
        }

        public override PackageLabel cY(Shipment shipment, Package package, LabelType labelType)
        {
            // For this kind of shipment the label is not requested again; the stored label data is
            // read back.
            if (bJc.bJe(shipment))
            {
                using (zq.Be uspsLabelData = new zq.Be())
                {
                    zq.AV labelDetails = uspsLabelData.Bg(shipment.SiteName, shipment.OrderNumber, shipment.ShipmentNumber, package.PackageIdentifier.PackageNumber);
                    // A missing record and an empty label byte array are both treated as "no
                    // label".
                    if (labelDetails == null || labelDetails.zM == null || labelDetails.zM.Length == 0)
                    {
                        DateTime? curfewTime = uspsLabelData.Bh(package.PackageIdentifier.SiteName, package.PackageIdentifier.OrderNumber, package.PackageIdentifier.ShipmentNumber, package.PackageIdentifier.PackageNumber);
                        // If the curfew time has already passed, the error reports the expiry;
                        // otherwise, including when there is no curfew, it reports "not found".
                        if (curfewTime.HasValue == true)
                        {
                            DateTime time = (DateTime)curfewTime;
                            TimeSpan timeDiff = time.Subtract(DateTime.Now);
                            // Zero minutes left counts as expired.
                            if (timeDiff.TotalMinutes <= 0)
                            {
                                throw new CarrierModuleException(string.Format("No label available. Package label expired at {0}", curfewTime.Value));
                            }
                        }

                        throw new CarrierModuleException("No label available. Package label not found");

                    }
                    PackageLabel existingPackageLabel = new PackageLabel()
                    {
                        Encoding = labelDetails.AF == 8 ? LabelEncoding.Gif : LabelEncoding.Binary,
                        Label = labelDetails.zM,
                        LabelType = labelDetails.AF == 8 ? LabelType.Extended : LabelType.Normal,
                        Package = package,
                        PackageIdentifier = package.PackageIdentifier
                    };
                    return existingPackageLabel;
                }
            }
            else if (bJc.bJd(shipment))
            {
                byQ bUsendLabelRequest = new byQ(shipment, package);
                return this.dv(package.PackageIdentifier, bUsendLabelRequest.Wp());
            }
            // Any shipment that matches neither check uses this request, and it is the only path
            // that takes the requested label type into account.
            bFi bIsconLabelRequest = new bFi(shipment, package, labelType);
            return this.dv(package.PackageIdentifier, bIsconLabelRequest.ToString());
        }

        public override qg.rh cT(qg.qZ context)
        {
            return new bJg.bJf(context);
        }

        /// <summary>
        /// Checks account connectivity. It does nothing when the message type or key is empty.
        /// </summary>
        public override void cX(AccountIdentifier account, string messageType, string messageKey)
        {
            if (string.IsNullOrEmpty(messageType) || string.IsNullOrEmpty(messageKey))
                return;

            bzz.Vf(account);

            // The message type is compared without regard to case.
            if (string.Compare(messageType, "PingPdx", true) == 0)
            {
                // The message key is read as a query string, and its Mode value picks the
                // connection pool.
                string socketPoolName = System.Web.HttpUtility.ParseQueryString(messageKey)["Mode"];
                if (!string.IsNullOrEmpty(socketPoolName))
                {
                    // Only a case-insensitive match on "Test" selects the test pool; any other
                    // non-empty mode uses Production.
                    bJj.bJi bUspsPdxSocketConnectionPool = new bJj.bJi(string.Compare(socketPoolName, UspsPdxMode.Test.ToString(), true) == 0 ? UspsPdxMode.Test : UspsPdxMode.Production);

                    bJj.bJB bConnectionResult = bUspsPdxSocketConnectionPool.bJw();
                    // Only the two failure results raise an exception; any other result returns
                    // normally.
                    if (bConnectionResult == bJj.bJB.bJD)
                    {
                        throw new CarrierModuleException("Invalid credentials");
                    }
                    else if (bConnectionResult == bJj.bJB.bJE)
                    {
                        throw new CarrierModuleException("Connection failed");
                    }
                }
            }
        }

    }
}
