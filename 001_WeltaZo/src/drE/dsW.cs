/*
 * Decides which special services and surcharges apply to a shipment and to each of its packages,
 * for the service provider "CAL". The shipment and package lookups both start with dte.dtf. When
 * it is true, they return at most one fixed service. Otherwise they combine size and weight rules
 * from the nested dyl class with address-based surcharges from afg, which afa filters by service
 * type. Names from dxO are resolved through GetSpecialServiceByName, and a name it cannot resolve
 * is left out without error. The large-package check can change a package's ActualWeight, so
 * callers see the package they passed in modified.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using at;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using Shipment = WeltaZo.Core.Shipment;

namespace drE
{

    /// <summary>
    /// Carrier共通データ
    /// </summary>
    internal class dsW: at.ShippingService
    {
        /// <summary>
        /// 初期化する。
        /// </summary>
        /// <param name="siteName">サイト名</param>
        /// <param name="siteServiceCode">サイトサービスコード</param>
        public dsW(string siteName, string siteServiceCode)
            : base(siteName, "CAL", siteServiceCode)
        {
        }

        #region 追加サプライメンタルチャージ

        /// <summary>
        /// 追加サプライメンタルチャージコンテナ　文字列データ
        /// </summary>
        internal class dxO
        {
            #region サプライメンテル項目名称
            /// <summary>
            /// サーチャージ
            /// </summary>
            public static string dxJ = "Fuel Surcharge";

            /// <summary>
            /// ラージパッケージ・サーチャージ
            /// </summary>
            public static string dxP = "Large Package Surcharge";

            /// <summary>
            /// サプライメンタル・ハンドリング
            /// </summary>
            public static string dxR = "Additional Handling";
            #endregion

        }

        /// <summary>
        /// 追加サプライメンタルチャージの判定
        /// </summary>
        internal class dyl
        {
            #region LL,重量サイズ
            /// <summary>
            /// 超過重量kg
            /// </summary>
            public static int dyn = 130;

            /// <summary>
            /// 最大LL cm
            /// </summary>
            public static int dHv = 72;

            /// <summary>
            /// 追加ハンドリング・チャージ
            /// </summary>
            public static int dyp = 70;

            /// <summary>
            /// 追加ハンドリング・チャージ
            /// </summary>
            public static int dyr = 48;

            /// <summary>
            /// 追加ハンドリング・チャージ
            /// </summary>
            public static int dys = 30;

            /// <summary>
            /// 追加ハンドリング・チャージ
            /// </summary>
            public static int dyt = 30;

            /// <summary>
            /// ラージサイズの定義 cm
            /// </summary>
            public static int dFa = 90;
            #endregion

            /// <summary>
            /// 追加のサプライメンタルチャージの判定
            /// サプライチャージ
            /// </summary>
            public static Boolean afi(decimal actualWeight, int length, int width, int height, decimal shipWeight, Nullable<bool> isUnboxed)
            {
                //70超
                if (actualWeight > dyp)
                {
                    // Every limit is a strict greater-than against the dyl fields: a weight of 70
                    // does not trigger, 70.5 does.
                    return true;
                }

                //一辺の長さ48cm以上
                if (length > dyr)
                {
                    // A length of exactly 48 passes and 49 triggers; width and height use 30 the
                    // same way.
                    return true;
                }

                //巾30cm以上
                if (width > dys)
                {
                    return true;
                }

                //高さ30cm以上
                if (height > dyt)
                {
                    return true;
                }

                //重量を評価対象とする(基本rtと旧RAPと同じだが旧RAPが引っかかってしまっているので追加
                if (IsDimWeightEvaluationEnabled && shipWeight > dyp)
                {
                    // The configured switch is read only after all four plain checks fail; only
                    // then is ship weight compared with the same limit as actual weight. Example:
                    // actual 60, ship weight 75 and sides 40 x 20 x 20 give true with the switch
                    // on and false with it off.
                    return true;
                }

                //アンボクスド
                if (isUnboxed.HasValue && isUnboxed.Value)
                {
                    // dsW.afi passes null here, so on that path the unboxed rule never applies.
                    return true;
                }

                return false;

            }

            /// <summary>
            /// 判定あり
            /// </summary>
            private static Boolean IsDimWeightEvaluationEnabled
            {
                get
                {
                    // The setting is looked up under the "CAL" key on every read of this property.
                    CarrierData.RegionalCarrierProperties value = new CarrierData.RegionalCarrierProperties("CAL");
                    string xm = value.GetProperty("EvalDimWeightForAdditionalHandling");
                    // The comparison ignores case, so "true" and "TRUE" enable the rule; null, a
                    // missing value or any other text disables it.
                    if (string.Compare(xm, Boolean.TrueString, true) == 0)
                    {
                        return true;
                    }
                    return false;
                }
            }

            /// <summary>
            /// エキストラ・ロング ピース判定　Package
            /// </summary>
            /// <param name="package">Package</param>
            /// <returns></returns>
            public static bool afj(Package package)
            {
                if (package == null)
                {
                    // A null package never counts as extra-long.
                    return false;
                }

                return afj(package.Length, package.Width, package.Height);
            }

            /// <summary>
            /// エキストラ・ロング ピース判定　PackageInfo
            /// </summary>
            /// <param name="packageInfo">Package</param>
            /// <returns></returns>
            public static bool afj(WeltaZo.Integration.DataObjects.Rating.PackageInfo packageInfo)
            {
                if (packageInfo == null)
                {
                    return false;
                }

                // PackageInfo supplies its Dim fields, so both object overloads end in the same
                // integer rule.
                return afj(packageInfo.DimLength, packageInfo.DimWidth, packageInfo.DimHeight);
            }

            /// <summary>
            /// エキストラ・ロング ピース判定　Dim
            /// </summary>
            /// <param name="length">長さ</param>
            /// <param name="width">横</param>
            /// <param name="height">高さ</param>
            /// <returns></returns>
            public static bool afj(int length, int width, int height)
            {
                //72以上
                if (length > dHv || width > dHv || height > dHv)
                {
                    // Any side above 72 is enough on its own, before the summed measure is tried.
                    // Example: 50 x 20 x 20 sums to 130, which is not above 130, so the result is
                    // false; 50 x 21 x 20 sums to 132, so it is true.
                    return true;
                }

                //length + 2 x width + 2 x height　の距離が130cm以上
                return afk(length, width, height) > dyn;
            }

            /// <summary>
            /// LL算出 length + 2 x width + 2 x height
            /// </summary>
            /// <param name="length">長さ</param>
            /// <param name="width">横</param>
            /// <param name="height">高さ</param>
            /// <returns></returns>
            public static int afk(int length, int width, int height)
            {
                // Length counts once and each other side twice: 10 x 5 x 4 gives 10 + 10 + 8 = 28.
                return length + (2 * width) + (2 * height);
            }
        }

        #endregion

        /// <summary>
        /// シップメントのSpecial serviceを返す。
        /// </summary>
        /// <param name="shipment"></param>
        /// <returns></returns>
        public virtual List<SpecialService> aeX(Shipment shipment)
        {
            //結果
            var rt = new List<SpecialService>();

            if (dte.dtf(shipment.SiteName, shipment.ShipmentInfo.SiteAccount.SiteAccountName, shipment.ShipmentInfo.SiteAccount.SiteAccountNumber))
            {
                // For dte.dtf accounts no shipment-level services are added, not even the fuel
                // surcharge.
                return rt;
            }

            //燃料サーチャージ
            var sp = GetSpecialServiceByName(dxO.dxJ);
            // The fuel surcharge is added only when the service list knows it by name.
            if (sp != null)
            {
                rt.Add(sp);
            }

            //削除されていない Packageを取得
            Package package = shipment.ShipmentInfo.Packages.FirstOrDefault(x => x.Status != PackageStatus.Cancelled);
            // The first package that is not cancelled sets the date. The shipment must have one,
            // since package is null otherwise and this line throws. With no ship time, the
            // fallback is today's date at midnight.
            DateTime shipDate = package.ShipDateTime == null ? DateTime.Today : package.ShipDateTime.Date;
            // Only address surcharges typed as ShipmentSurcharge are kept at this level.
            var addL = this.afa(shipment, SpecialServiceType.ShipmentSurcharge, shipDate);
            if (addL != null && addL.Count() > 0)
            {
                rt.AddRange(addL);
            }

            return rt;
        }

        /// <summary>
        /// パッケージのSpecial serviceを返す。
        /// </summary>
        /// <param name="shipment"></param>
        /// <returns></returns>
        public virtual List<SpecialService> aeX(Shipment shipment, Package package)
        {
            //結果
            var rt = new List<SpecialService>();

            if (dte.dtf(shipment.SiteName, shipment.ShipmentInfo.SiteAccount.SiteAccountName, shipment.ShipmentInfo.SiteAccount.SiteAccountNumber))
            {
                // For dte.dtf accounts the package gets only this service, when it is defined, and
                // none of the size or address rules below run.
                var spDry = GetSpecialServiceByName("Additional Charges and Fees");
                if (spDry != null)
                {
                    rt.Add(spDry);
                }

                return rt;
            }

            //ラージ判定
            if (afe(package))
            {

                //規格サイズの評価
                this.aff(package);

                //ラージ
                var spLr = GetSpecialServiceByName(dxO.dxP);
                // aff has already run here. Zero sides can never pass dyl.afj, because 0 + 0 + 0
                // is not above 130. Its reset of ActualWeight to 90 therefore happens only for a
                // package that already carried the large-package service.
                if (spLr != null)
                {
                    rt.Add(spLr);
                }
            }

            //サプライメンタル・ハンドリング判定
            if (this.afi(package))
            {
                // afi returns false for any package that afe calls large, so this method never
                // adds both the large-package and the additional-handling services.
                var he = GetSpecialServiceByName(dxO.dxR);
                if (he != null)
                {
                    rt.Add(he);
                }
            }

            // Unlike the shipment overload, the fallback is DateTime.Now, which keeps the time of
            // day.
            DateTime shipDate = package.ShipDateTime != null ? package.ShipDateTime.Date : DateTime.Now;
            // The same address surcharges are filtered here down to the package-level type.
            var addL = this.afa(shipment, SpecialServiceType.PackageSurcharge, shipDate);
            if (addL != null && addL.Count() > 0)
            {
                rt.AddRange(addL);
            }

            return rt;
        }

        /// <summary>
        /// 特定のシップメントのSpecial serviceを返す。
        /// </summary>
        /// <param name="shipment"></param>
        /// <param name="appliesTo">特性</param>
        /// <returns></returns>
        protected virtual List<SpecialService> afa(Shipment shipment, SpecialServiceType appliesTo, DateTime? shipDate)
        {
            var rt = new List<SpecialService>();
            // Names come from the shipment's ship-to address and the given date, not from the
            // package.
            IEnumerable<string> svList = this.afg(shipment.ShipmentInfo.ShipToAddress, shipDate);
            foreach (var item in svList )
            {
                // IsSpecialServiceSupported(item) screens each address-based name before kA is called.
                if (this.IsSpecialServiceSupported(item))
                {
                    var sv = this.GetSpecialServiceByName(item);
                    // Each name is resolved twice, once for the type check and once for the add. A
                    // name that afg lists twice is added twice.
                    if (sv != null && sv.SpecialServiceType == appliesTo)
                    {
                        rt.Add(this.GetSpecialServiceByName(item));
                    }
                }
            }
            return rt;
        }

        /// <summary>
        /// 含まれているかどうかを求める
        /// </summary>
        /// <param name="specialServiceName">特殊サービス名</param>
        /// <returns>含む</returns>
        public bool afd(string specialServiceName)
        {
            // A null or empty name is never contained; otherwise it must equal one of five fixed
            // names, ignoring case.
            if (!string.IsNullOrEmpty(specialServiceName))
            {
                if(specialServiceName.Equals( "Saturday Delivery", StringComparison.OrdinalIgnoreCase)) return true;
                if (specialServiceName.Equals("Residential Delivery", StringComparison.OrdinalIgnoreCase)) return true;
                if (specialServiceName.Equals("Delivery Area Surcharge", StringComparison.OrdinalIgnoreCase)) return true;
                if (specialServiceName.Equals("Extended Area Surcharge", StringComparison.OrdinalIgnoreCase)) return true;
                if (specialServiceName.Equals(dxO.dxP, StringComparison.OrdinalIgnoreCase)) return true;
            }

            return false;
        }


        /// <summary>
        /// ラージサイズか
        /// </summary>
        /// <param name="package"></param>
        /// <returns></returns>
        protected virtual bool afe(Package package)
        {
            //Swizzleで既にラージが入っているケースがある
            if (this.IsSpecialServiceSupported(package, dxO.dxP)) return true;

            //エキストラ・ロング ピース判定
            if (dyl.afj(package)) return true;


            // Reached only when the package neither carries the large-package service nor exceeds
            // the size rules.
            return false;
        }


        /// <summary>
        /// 規格サイズのよる評価
        /// </summary>
        /// <param name="package">Package</param>
        protected virtual void aff(Package package)
        {
            //ラージサイズなので、重量評価
            if (package.Length == 0 && package.Width == 0 && package.Height == 0)
            {
                package.ActualWeight = dyl.dFa;
            }



        }


        /// <summary>
        /// 住所に該当する特殊サービス名を求める
        /// </summary>
        /// <param name="address">住所</param>
        /// <param name="shipDate">出荷日</param>
        /// <returns>特殊サービス名</returns>
        protected virtual IEnumerable<string> afg(Address address, DateTime? shipDate)
        {
            // The address is converted to the rating AddressInfo form before the surcharge lookup.
            WeltaZo.Integration.DataObjects.Rating.AddressInfo adr = App.Shipping.Support.ShipmentHelpers.ConvertAddress(address);
            // The lookup uses this service's site name, provider and abbreviation; only the names
            // of the returned surcharges are kept.
            return NE.AddressSurcharges.GetSurcharges(this.SiteName, this.ServiceProvider, this.Abbreviation, adr, shipDate).ConvertAll(x => x.SpecialServiceName);
        }

        /// <summary>
        /// 含まれているかどうかを求める
        /// </summary>
        /// <param name="package">Package</param>
        /// <param name="specialServiceName">特殊サービス名</param>
        /// <returns>含む</returns>
        protected virtual bool IsSpecialServiceSupported(Package package, string specialServiceName)
        {
            if (package.SpecialServices == null)
            {
                // A package with no special-service list counts as not containing the name.
                return false;
            }

            // Matching ignores case under the invariant culture. Every entry needs a non-null
            // SpecialServiceName, since Equals is called on it.
            var svc = package.SpecialServices.FirstOrDefault(x => x.SpecialServiceName.Equals(specialServiceName, StringComparison.InvariantCultureIgnoreCase));
            return svc != null;
        }

        /// <summary>
        /// 追加のサプライメンタルチャージの判定
        /// サプライチャージ
        /// </summary>
        /// <param name="package">Package</param>
        /// <returns>判定結果はtrue</returns>
        protected virtual Boolean afi(Package package)
        {
            //ラージつかっていたらNo
            if (this.afe(package)) return false;

            //既に登録済みのケースがある
            if (this.IsSpecialServiceSupported(package, dxO.dxR)) return false;

            // Falls back to DateTime.Now, as the package overload of aeX does.
            DateTime shipDate = package.ShipDateTime != null ? package.ShipDateTime.Date : DateTime.Now;

            // This weight calculator is built from the carrier service for this site and
            // abbreviation, unlike dsQ.CreateShipWeightCalculator, which uses site, service code
            // and account number.
            var calD = new App.Shipping.PackageWeightRating(Fz.CarrierServiceInfo.GetCarrierService(this.SiteName, this.Abbreviation));
            // Only ShipWeight from the result is used; dyl.afi compares it with the weight limit
            // when the configured switch is on.
            WeltaZo.Integration.DataObjects.Rating.PackageWeight calW = calD.CalculateShipWeight(shipDate, package.ActualWeight, package.Length, package.Width, package.Height, 0, false);

            //追加のサプライメンタルチャージの判定
            return dyl.afi(package.ActualWeight, package.Length, package.Width, package.Height, calW.ShipWeight, null);
        }

    }
}
