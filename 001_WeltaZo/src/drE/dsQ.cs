/*
 * Hands the rating framework the calculators it uses for this module, overriding the defaults
 * inherited from Fz.DefaultRatingModule. Several factories branch on dte.dtf with the site name,
 * account name and account number, but not all in the same direction. For zones, the true branch
 * keeps the inherited calculator. For freight package rates and package surcharge rates, the true
 * branch gets a dtr type and the other accounts get this module's own or the inherited
 * implementation. The freight rate path obtains its weight calculator through
 * CreateShipWeightCalculator rather than building one directly, so changing that method also
 * changes what the rate calculator receives.
 */
using System;
using System.Collections.Generic;
using WeltaZo.Core.Rating.Rates;
using WeltaZo.Integration.DataObjects.Rating;

namespace drE
{
    /// <summary>
    /// CAL実装版の計算モジュールファクトリ
    /// </summary>
    internal class dsQ : Fz.DefaultRatingModule
    {
        #region Fz.Ht member codes
        /// <summary>
        /// Web送信用のポートタイプクラスのインスタンスを生成して値を初期化します。
        /// </summary>
        /// <param name="serviceInfo">サービスインフォ</param>
        /// <param name="specialServiceInfo">SpecialServiceInfo</param>
        /// <param name="rate">単一パッケージの計算結果</param>
        /// <param name="specialServiceInfoList">SpecialServiceInfoのリスト</param>
        /// <returns>Web送信用のポートタイプクラスのインスタンス</returns>
        public override WeltaZo.Carriers.Rating.Calculators.ISpecialServiceRateCalculator CreateSpecialServiceRateCalculator(ServiceInfo serviceInfo, WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo specialServiceInfo, PackageRate rate, List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> specialServiceInfoList)
        {
            //単一画物用
            return new drE.dtb(serviceInfo, specialServiceInfo, rate, specialServiceInfoList);
        }
        /// <summary>
        /// Web送信用のポートタイプクラスのインスタンスを生成して値を初期化します。
        /// </summary>
        /// <param name="siteName">サイト名</param>
        /// <param name="siteServiceCode">サイトサービスコード</param>
        /// <param name="carrierAbbreviation"></param>
        /// <param name="siteAccountName">サイトアカウント名(サイト契約アカウント名)</param>
        /// <param name="siteAccountNumber">サイトアカウント番号(配送先郵便番号)</param>
        /// <param name="shipToCity">送り先市区町村</param>
        /// <param name="shipToState">送り先都道府県</param>
        /// <param name="shipToZip">送り先郵便番号</param>
        /// <param name="shipToCountry">送り先国</param>
        /// <param name="originCountry">発送元国</param>
        /// <param name="countryIsoType"></param>
        /// <param name="shipDate">出荷日</param>
        /// <returns>Web送信用のポートタイプクラスのインスタンス</returns>
        public override WeltaZo.Carriers.Rating.Zones.IZoneCalculator CreateZoneCalculator(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber, string shipToCity, string shipToState, string shipToZip, string shipToCountry,
                                 string originCountry, WeltaZo.Integration.DataObjects.Rating.CountryIsoType countryIsoType, DateTime shipDate)
        {
            // Accounts for which dte.dtf is true keep the inherited zone calculator; all others
            // get dsS, which lays date- and zip-based overrides over its zone lookup.
            if (dte.dtf(siteName, siteAccountName, siteAccountNumber))
            {
                // All twelve arguments are forwarded in the order this method received them.
                return base.CreateZoneCalculator(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToCity, shipToState, shipToZip, shipToCountry, originCountry, countryIsoType, shipDate);
            }

            // dsS performs its lookup inside its constructor and throws when Jd.KJ.KK yields no
            // Jd.Jc, so this call can fail rather than return a calculator.
            return new drE.dsS(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToCity, shipToState, shipToZip, shipToCountry, originCountry, countryIsoType, shipDate);
        }
        /// <summary>
        /// Rate Plugin Webサービスクライアントクラスのインスタンスを生成して値を初期化します。
        /// </summary>
        /// <param name="siteName">サイト名</param>
        /// <param name="siteServiceCode">サイトサービスコード</param>
        /// <param name="siteAccountNumber">サイトアカウント番号(配送先郵便番号)</param>
        /// <returns>Rate Plugin Webサービスクライアントクラスのインスタンス</returns>
        public override WeltaZo.Carriers.Rating.Weights.IShipWeightCalculator CreateShipWeightCalculator(string siteName, string siteServiceCode, string siteAccountNumber)
        {
            // A new weight calculator is built on every call from site name, service code and
            // account number; the freight rate path below relies on this method, so both see the
            // same construction.
            return new App.Shipping.PackageWeightRating(siteName, siteServiceCode, siteAccountNumber);
        }


        /// <summary>
        /// 送料サービスのインスタンスを生成して値を初期化します。
        /// </summary>
        /// <param name="serviceInfo">サービスインフォ</param>
        /// <param name="packageInfo">パッケージインフォ</param>
        /// <param name="shipFrom">出発元</param>
        /// <param name="shipTo">目的地</param>
        /// <param name="specialServiceInfoList">SpecialServiceInfoリスト</param>
        /// <param name="scope">送料属性(Package,ShipmentPackage,Shipment)</param>
        /// <returns>送料サービスのインスタンス</returns>
        public override WeltaZo.Carriers.Rating.Calculators.ISpecialServiceCalculator CreateSpecialServiceCalculator(ServiceInfo serviceInfo, PackageInfo packageInfo, AddressInfo shipFrom, AddressInfo shipTo, List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> specialServiceInfoList, PackageSurchargeScope scope)
        {
            //単一画物用
            return new drE.OnTracSurchargeCalculator(serviceInfo, packageInfo, shipFrom, shipTo, specialServiceInfoList, scope);
        }
        /// <summary>
        /// Service wrapper for the Package
        /// </summary>
        /// <returns>The Web API client</returns>
        public override WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator CreateFreightPackageRateCalculator(string siteName, string carrierAbbreviation, string siteServiceCode, string siteAccountName, string siteAccountNumber, string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip,
                                                    string shipToCountry, CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, DateTime shipDate, string freightClass, string freightCompany, decimal freightDiscount, decimal freightTotalWeight,
                                                    decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
        {
            // For dte.dtf accounts, dtr.dts is built directly from the request fields, with no
            // delivery key and no separate weight calculator.
            if (dte.dtf(siteName, siteAccountName, siteAccountNumber))
            {

                // Arguments are passed through unchanged; dimensions and weight reach dtr.dts
                // exactly as received.
                return new dtr.dts(siteName, carrierAbbreviation, siteServiceCode, siteAccountName, siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, actualWeight, length, width, height, shipDate, declaredValue, isResidential, isSaturdayDelivery);
            }


            //出荷から納品日数のグループIDを求める
            NE.PS calSS = new NE.PS(siteName, siteServiceCode);
            // The delivery key is computed only on this branch, so accounts taking the dte.dtf
            // branch above never construct NE.PS. The key is passed together with the ISO type it
            // was derived from.
            string deliveryIsoKey = calSS.Qc(countryIsoType);

            // Going through the virtual factory keeps this weight calculator identical in kind to
            // the one CreateShipWeightCalculator hands out elsewhere.
            WeltaZo.Carriers.Rating.Weights.IShipWeightCalculator proxyCal = CreateShipWeightCalculator(siteName, siteServiceCode, siteAccountNumber);

            //単一画物用
            return new drE.OnTracRateCalculator(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, deliveryIsoKey, countryIsoType, actualWeight, length, width, height,
                               shipDate, proxyCal, declaredValue, isResidential, isSaturdayDelivery);
        }

        /// <summary>
        /// Service wrapper for the Shipment
        /// </summary>
        /// <returns>The Web API client</returns>
        public override NE.WrappedRateManager CreatePackageSurchargeRate(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber, DateTime shipDate, AddressInfo shipTo, IEnumerable<PackageInfo> items, string freightCompany, decimal freightDiscount, decimal freightTotalWeight, decimal freightShipmentMinimumRate)
        {
            // The branch direction is the reverse of CreateZoneCalculator: here dte.dtf accounts
            // get dtr.dtq, and the rest fall through to the inherited implementation.
            if (dte.dtf(siteName, siteAccountName, siteAccountNumber))
            {
                // Shipment-level inputs, including the package list and the freight minimum rate,
                // are handed to dtr.dtq unchanged.
                return new dtr.dtq(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipDate, shipTo, items, freightCompany, freightDiscount, freightTotalWeight, freightShipmentMinimumRate);
            }

            //単一画物用
            return base.CreatePackageSurchargeRate(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipDate, shipTo, items, freightCompany, freightDiscount, freightTotalWeight, freightShipmentMinimumRate);
        }
        #endregion
    }
}
