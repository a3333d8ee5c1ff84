/*
 * Works out a shipment's routing zone and whether a zone is needed. It layers date- and zip-based
 * overrides from dsT over a zone lookup. dsR builds one dsS from the shipment in its constructor,
 * with the country fixed. dsS fetches its lookup result once, when constructed, and serves the
 * zone, the zone-needed flag and a day count from that single result. dsT holds two static tables
 * keyed by the first five characters of the zip, which apply only to ship dates before a shared
 * cutoff. dsU can force the zone-needed flag to true, and dsV can replace the zone with a fixed
 * code. Both dsR and dsS consult dsT, so for a listed zip the override wins at either level.
 */
using System;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.DataObjects.Rating;

namespace drE
{
    /// <summary>
    /// CAL用のRatingクラスです。
    /// </summary>
    internal class dsR : at.ShippingBindingInformation
    {
        /// <summary>
        /// Set once by the constructor and read by afY and GetDefaultManifestType. Every dsR
        /// therefore carries a lookup made with the ship date and zip known when it was created.
        /// </summary>
        protected dsS bTN;
        
        /// <summary>
        /// 初期化する。
        /// </summary>
        /// <param name="shipment">シップメントインスタンス</param>
        public dsR(Shipment shipment)
            : base(shipment)
        {
            //CalModule用の初期化、
            DateTime shipDate = this.GetDefaultShipDate();
            // Only the base part of the filler-padded zip is used; afY and GetDefaultManifestType
            // derive it the same way later.
            string shipToZip = this.GetZip5WithFiller().Base;
            // The same literal is passed as both destination and origin country, alongside the
            // Alpha-2 ISO type.
            string designatedCountry = "United States";
            // RequestedService.Item must be a SiteService. Otherwise the as cast yields null, and
            // reading SiteServiceCode on the next line throws NullReferenceException.
            SiteService requestService = shipment.RequestedService.Item as SiteService;
            // Constructing dsS runs the zone lookup immediately and throws when no zone finder can
            // be loaded, so a dsR cannot be created in that case.
            this.bTN = new dsS(shipment.SiteAccount.SiteName, requestService.SiteServiceCode, requestService.CarrierAbbreviation, shipment.SiteAccount.SiteAccountName, shipment.SiteAccount.SiteAccountNumber, shipment.ShipToAddress.City, shipment.ShipToAddress.State, shipToZip, designatedCountry, designatedCountry, CountryIsoType.Iso3166_1Alpha2, shipDate);
        }

        /// <summary>
        /// ゾーンを求める。
        /// </summary>
        /// <returns>True ゾーンが必要　False 不要</returns>
        public Boolean afY()
        {
            // Date and zip are derived exactly as in the constructor, so the dsT check below sees
            // the same kind of inputs the lookup used.
            DateTime shipDate = this.GetDefaultShipDate();
            string shipToZip = this.GetZip5WithFiller().Base;

            // bTn already applies dsU, but it returns false without consulting dsU when the lookup
            // produced no result.
            Boolean rt = this.bTN.bTn;

            //オーソリティの特別対応
            Nullable<bool> fUSE = dsT.dsU(shipDate, shipToZip);
            // Checking dsU again here means a listed zip before the cutoff yields true even when
            // bTn returned false because the lookup came back empty.
            if (fUSE.HasValue)
            {
                return fUSE.Value;
            }

            // With no override, the answer is the lookup's own flag, or false when there was no
            // lookup result.
            return rt;
        }

        /// <summary>
        /// キーを求める。
        /// </summary>
        /// <returns>キー文字列</returns>
        public override string GetDefaultManifestType()
        {
            // GetZone runs first and throws when the lookup produced no result. In that case the
            // dsV check below is never reached, even for a zip it would override.
            string sa = this.bTN.GetZone();

            DateTime shipDate = this.GetDefaultShipDate();
            string shipToZip = this.GetZip5WithFiller().Base;

            // GetZone has already applied dsV with the lookup's own date and zip; this second
            // check uses the date and zip derived just above.
            string rt = dsT.dsV(shipDate, shipToZip);
            // Any non-empty code wins; an empty string means no override.
            if (!string.IsNullOrEmpty(rt)) return rt;

            // Without an override, the zone from GetZone stands, and that value may itself already
            // be a dsV code.
            return sa;
        }

    }

    /// <summary>
    /// Extends the base lookup with a result fetched once from a Jd.Jc during construction. Every
    /// member below reads that result and, when it is null, either returns a neutral value or
    /// throws.
    /// </summary>
    internal class dsS : MK.RouteLookup
    { 

        /// <summary>
        /// Declared with new, so it hides any inherited member of the same name; code in the base
        /// class does not see this value.
        /// </summary>
        protected new MK.ZoneLookupResult bod;

        /// <summary>
        /// 初期化する。
        /// </summary>
        public dsS(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber, string shipToCity,
                            string shipToState, string shipToZip, string shipToCountry, string originCountry, WeltaZo.Integration.DataObjects.Rating.CountryIsoType countryIsoType, DateTime shipDate) :
            base(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToCity, shipToState, shipToZip, shipToCountry, originCountry, countryIsoType, shipDate)
        {
            //ゾーンファインダー用
            Jd.Jc iZoneFinder = Jd.KJ.KK(siteName, siteServiceCode, siteAccountNumber, siteAccountName, shipToCity, shipToState, shipToZip, shipToCountry, countryIsoType) as Jd.Jc;

            // Covers both a null return and an object that is not a Jd.Jc, since the as cast turns
            // the latter into null as well.
            if (iZoneFinder == null)
            {
                // Construction fails outright, and the exception propagates to dsR and to
                // dsQ.CreateZoneCalculator.
                throw new Exception("Unable to load zone finder for CAL");
            }

            // The result may be null. GetZone then throws, bTn returns false and Np returns null.
            this.bod = iZoneFinder.Jh();
        }


        /// <summary>
        /// キーを求める。
        /// </summary>
        /// <returns>キー文字列</returns>
        public override string GetZone()
        {
            if (this.bod == null)
            {
                // The exception is built from the CarrierServiceNotAvailableToDestination message
                // key and the code of the inherited service member.
                throw App.Shipping.Support.ShipmentHelpers.CreateException(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Rating.CarrierServiceNotAvailableToDestination, service.ServiceCode);
            }

            // Ns is the zone from the lookup; it is returned unless dsV supplies a code for this
            // ship date and zip.
            string sa = this.bod.Ns;

            // Uses the ship date and zip held by the lookup itself, not values recomputed from a
            // shipment.
            string rt = dsT.dsV(this.shipDate, this.shipToZip);
            if (!string.IsNullOrEmpty(rt)) return rt;

            // Returned only when the table has no entry for this zip or the date is not before the
            // cutoff.
            return sa;
        }

        /// <summary>
        /// ゾーンが必要かどうかを求める.
        /// </summary>
        public Boolean bTn
        {
            get
            {
                // With no lookup result the property returns false at once and dsU is never
                // consulted; dsR.afY covers that case by checking dsU itself.
                if (this.bod == null)
                {
                    return false;
                }
                // Nv is the lookup's zone-needed flag, kept unless dsU forces true.
                Boolean rt = this.bod.Nv;

                //オーソリティの特別対応
                Nullable<bool> fUSE = dsT.dsU(this.shipDate, this.shipToZip);
                // dsU only ever returns true or null, so it can turn false into true but never the
                // reverse.
                if (fUSE.HasValue)
                {
                    return fUSE.Value;
                }

                // At this point rt is the unmodified lookup flag.
                return rt;
            }
        }

        /// <summary>
        /// 出荷からのゾーン算出用日数を求める。
        /// </summary>
        public Nullable<int> Np
        {
            get
            {
                if (this.bod == null)
                {
                    // Null stands for no lookup result, which is distinct from a day count of
                    // zero.
                    return null;
                }
                // Passes the lookup's own nullable day count through unchanged.
                return this.bod.Np;
            }
        }


    }


    /// <summary>
    /// CALの定数クラスです。
    /// </summary>
    internal sealed class dsT
    {
        #region コンストラクタ
        /// <summary>
        /// デフォルト・コンストラクタです。
        /// </summary>
        private dsT()
        {
        }

        /// <summary>
        /// 静的コンストラクタです。
        /// </summary>
        static dsT()
        {
        }
        #endregion
        /// <summary>
        /// オーソリティ
        /// </summary>
        /// <param name="shipToZip"></param>
        /// <returns></returns>
        public static Nullable<Boolean> dsU(DateTime shipDate, string shipToZip)
        {
            // This is the same cutoff literal as in dsV; both must change together to keep the
            // flag and zone overrides in step.
            const string cKw = "1/1/2018";

            // A null or empty zip skips every check and returns null.
            if (!string.IsNullOrEmpty(shipToZip))
            {
                //郵便番号は５桁まで
                //ハイフンのない郵便番号を前提とする
                string st = shipToZip.Length <= 5 ? shipToZip : shipToZip.Substring(0, 5);

#pragma warning disable 1718

                // st keeps at most the first five characters, so "857281234" is tested as "85728".
                // Only the date part of shipDate is compared, and a ship date on the cutoff day
                // itself or later gets no override.
                if (shipDate.Date < DateTime.Parse((cKw)))
                {
                    // Matches are exact, case-sensitive string comparisons on the prefix; a
                    // four-character zip stays as it is and matches nothing here.
                    if (st == "85728")
                    {
                        // Each listed prefix returns true, and there is no false branch, so every
                        // other zip falls through to null.
                        return true;
                    }
                    if (st == "85734")
                    {
                        return true;
                    }
                    if (st == "85740")
                    {
                        return true;
                    }
                }
#pragma warning restore 1718
            }

            // Null means no override; callers then keep the lookup's own flag.
            return null;
        }

        /// <summary>
        /// オーソリティ
        /// </summary>
        /// <param name="shipToZip"></param>
        /// <returns></returns>
        public static string dsV(DateTime shipDate, string shipToZip)
        {
            const string cKw = "1/1/2018";

            // Empty input returns an empty string, never null; callers test the result with
            // IsNullOrEmpty, so both mean no override.
            if (string.IsNullOrEmpty(shipToZip))
            {
                return string.Empty;
            }

            //郵便番号は５桁まで
            //ハイフンのない郵便番号を前提とする
            string st = shipToZip.Length <= 5 ? shipToZip : shipToZip.Substring(0, 5);

#pragma warning disable 1718
            // The table applies only to ship dates before the cutoff. Prefixes are compared one
            // after another, and the first equal string returns.
            if (shipDate.Date < DateTime.Parse((cKw)))
            {
                // Example: "90027-1234" is cut to "90027" and, before the cutoff, yields "WHP".
                // GetZone and GetDefaultManifestType then return "WHP" instead of the looked-up
                // zone.
                if (st == "90027")
                {
                    return "WHP";
                }
                if (st == "90028")
                {
                    return "WHP";
                }
                if (st == "90029")
                {
                    return "WHP";
                }
                if (st == "90038")
                {
                    return "WHP";
                }
                if (st == "90039")
                {
                    return "WHP";
                }
                if (st == "90041")
                {
                    return "WHP";
                }
                if (st == "90042")
                {
                    return "WHP";
                }
                if (st == "90046")
                {
                    return "WHP";
                }
                if (st == "90050")
                {
                    return "COM";
                }
                if (st == "90065")
                {
                    return "WHP";
                }
                if (st == "90068")
                {
                    return "WHP";
                }
                if (st == "90069")
                {
                    return "WHP";
                }
                if (st == "90072")
                {
                    return "COM";
                }
                if (st == "90078")
                {
                    return "COM";
                }
                if (st == "90093")
                {
                    return "COM";
                }
                if (st == "90620")
                {
                    return "CPT";
                }
                if (st == "90621")
                {
                    return "CPT";
                }
                if (st == "90622")
                {
                    return "COM";
                }
                if (st == "90623")
                {
                    return "CPT";
                }
                if (st == "90624")
                {
                    return "COM";
                }
                if (st == "90630")
                {
                    return "CPT";
                }
                if (st == "90680")
                {
                    return "ANA";
                }
                if (st == "90701")
                {
                    return "CPT";
                }
                if (st == "90702")
                {
                    return "COM";
                }
                if (st == "90703")
                {
                    return "CPT";
                }
                if (st == "90742")
                {
                    return "HBC";
                }
                if (st == "90743")
                {
                    return "ORG";
                }
                if (st == "91001")
                {
                    return "WHP";
                }
                if (st == "91003")
                {
                    return "COM";
                }
                if (st == "91011")
                {
                    return "WHP";
                }
                if (st == "91012")
                {
                    return "COM";
                }
                if (st == "91020")
                {
                    return "WHP";
                }
                if (st == "91021")
                {
                    return "COM";
                }
                if (st == "91023")
                {
                    return "COM";
                }
                if (st == "91030")
                {
                    return "WHP";
                }
                if (st == "91031")
                {
                    return "COM";
                }

                if (st == "91046")
                {
                    return "COM";
                }
                if (st == "91101")
                {
                    return "WHP";
                }
                if (st == "91102")
                {
                    return "COM";
                }
                if (st == "91103")
                {
                    return "WHP";
                }
                if (st == "91104")
                {
                    return "WHP";
                }
                if (st == "91105")
                {
                    return "WHP";
                }
                if (st == "91106")
                {
                    return "WHP";
                }
                if (st == "91107")
                {
                    return "WHP";
                }
                if (st == "91108")
                {
                    return "WHP";
                }
                if (st == "91109")
                {
                    return "COM";
                }
                if (st == "91110")
                {
                    return "COM";
                }
                if (st == "91114")
                {
                    return "COM";
                }
                if (st == "91115")
                {
                    return "COM";
                }
                if (st == "91116")
                {
                    return "COM";
                }
                if (st == "91117")
                {
                    return "COM";
                }
                if (st == "91118")
                {
                    return "COM";
                }
                if (st == "91121")
                {
                    return "COM";
                }
                if (st == "91123")
                {
                    return "WHP";
                }
                if (st == "91124")
                {
                    return "COM";
                }
                if (st == "91125")
                {
                    return "COM";
                }
                if (st == "91126")
                {
                    return "COM";
                }
                if (st == "91129")
                {
                    return "COM";
                }
                if (st == "91182")
                {
                    return "COM";
                }
                if (st == "91184")
                {
                    return "COM";
                }
                if (st == "91185")
                {
                    return "COM";
                }
                if (st == "91188")
                {
                    return "COM";
                }
                if (st == "91189")
                {
                    return "COM";
                }
                if (st == "91199")
                {
                    return "COM";
                }
                if (st == "91201")
                {
                    return "WHP";
                }
                if (st == "91202")
                {
                    return "WHP";
                }
                if (st == "91203")
                {
                    return "WHP";
                }
                if (st == "91204")
                {
                    return "WHP";
                }
                if (st == "91205")
                {
                    return "WHP";
                }
                if (st == "91206")
                {
                    return "WHP";
                }
                if (st == "91207")
                {
                    return "WHP";
                }
                if (st == "91208")
                {
                    return "WHP";
                }
                if (st == "91209")
                {
                    return "COM";
                }
                if (st == "91210")
                {
                    return "COM";
                }
                if (st == "91221")
                {
                    return "COM";
                }
                if (st == "91222")
                {
                    return "COM";
                }
                if (st == "91225")
                {
                    return "COM";
                }
                if (st == "91226")
                {
                    return "COM";
                }
                if (st == "91393")
                {
                    return "COM";
                }
                if (st == "91793")
                {
                    return "COM";
                }
                if (st == "92605")
                {
                    return "ORG";
                }
                if (st == "92615")
                {
                    return "ORG";
                }
                if (st == "92646")
                {
                    return "HBC";
                }
                if (st == "92647")
                {
                    return "HBC";
                }
                if (st == "92648")
                {
                    return "HBC";
                }
                if (st == "92649")
                {
                    return "HBC";
                }
                if (st == "92655")
                {
                    return "HBC";
                }
                if (st == "92683")
                {
                    return "HBC";
                }
                if (st == "92684")
                {
                    return "ORG";
                }
                if (st == "92685")
                {
                    return "ORG";
                }
                if (st == "92801")
                {
                    return "ANA";
                }
                if (st == "92802")
                {
                    return "ANA";
                }
                if (st == "92803")
                {
                    return "ORG";
                }
                if (st == "92804")
                {
                    return "ANA";
                }
                if (st == "92805")
                {
                    return "ANA";
                }
                if (st == "92806")
                {
                    return "ANA";
                }
                if (st == "92811")
                {
                    return "ORG";
                }
                if (st == "92812")
                {
                    return "ORG";
                }
                if (st == "92814")
                {
                    return "ORG";
                }
                if (st == "92815")
                {
                    return "ORG";
                }
                if (st == "92816")
                {
                    return "ORG";
                }
                if (st == "92821")
                {
                    return "ANA";
                }
                if (st == "92822")
                {
                    return "ORG";
                }
                if (st == "92825")
                {
                    return "ORG";
                }
                if (st == "92831")
                {
                    return "ANA";
                }
                if (st == "92832")
                {
                    return "ANA";
                }
                if (st == "92833")
                {
                    return "ANA";
                }
                if (st == "92834")
                {
                    return "ORG";
                }
                if (st == "92835")
                {
                    return "ANA";
                }
                if (st == "92836")
                {
                    return "ORG";
                }
                if (st == "92838")
                {
                    return "ORG";
                }
                if (st == "92840")
                {
                    return "ANA";
                }
                if (st == "92841")
                {
                    return "ANA";
                }
                if (st == "92842")
                {
                    return "ORG";
                }
                if (st == "92843")
                {
                    return "ANA";
                }
                if (st == "92844")
                {
                    return "ANA";
                }
                if (st == "92845")
                {
                    return "ANA";
                }
                if (st == "92846")
                {
                    return "ORG";
                }
                if (st == "92850")
                {
                    return "ORG";
                }
                if (st == "92870")
                {
                    return "ANA";
                }
                if (st == "92871")
                {
                    return "ORG";
                }
                // Every prefix from here to the end of the table returns "BU2".
                if (st == "93510")
                {
                    return "BU2";
                }
                if (st == "93532")
                {
                    return "BU2";
                }
                if (st == "93534")
                {
                    return "BU2";
                }
                if (st == "93535")
                {
                    return "BU2";
                }
                if (st == "93536")
                {
                    return "BU2";
                }
                if (st == "93539")
                {
                    return "BU2";
                }
                if (st == "93543")
                {
                    return "BU2";
                }
                if (st == "93544")
                {
                    return "BU2";
                }
                if (st == "93550")
                {
                    return "BU2";
                }
                if (st == "93551")
                {
                    return "BU2";
                }
                if (st == "93552")
                {
                    return "BU2";
                }
                if (st == "93553")
                {
                    return "BU2";
                }
                if (st == "93563")
                {
                    return "BU2";
                }
                if (st == "93584")
                {
                    return "BU2";
                }
                if (st == "93586")
                {
                    return "BU2";
                }
                if (st == "93590")
                {
                    return "BU2";
                }
                if (st == "93591")
                {
                    return "BU2";
                }
                if (st == "93599")
                {
                    return "BU2";
                }
            }
#pragma warning restore 1718

            // Reached for ship dates on or after the cutoff and for prefixes not listed; the empty
            // string leaves the looked-up zone in place.
            return string.Empty;
        }

    }

}
