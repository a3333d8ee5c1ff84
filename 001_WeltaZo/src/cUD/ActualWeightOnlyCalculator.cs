using System;
using LN;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.DataObjects.Shared;
#endif
using WeltaZo.Integration.DataObjects;
using System.Xml.XPath;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Web.Services;
using System.Web.Security;
using System.IO.Compression;
using System.Dynamic;
using Fz;
using Newtonsoft.Json;
using Pelreto.DalsalorLinkH;
using System.Net.Http;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using OLS;
using jp;
using static LN.Au;
using static WeltaZo.Integration.Shippers.ErrorMethodHelpers;
using WeltaZo.Integration.Shippers.MexicoPost.Utilities;
#endif

namespace cUD
{
    class ActualWeightOnlyCalculator : LN.WeightCalculator
    {
        public ActualWeightOnlyCalculator(string siteName, string siteServiceCode, string siteAccountNumber) : base(siteName, siteServiceCode, siteAccountNumber) { }

        public ActualWeightOnlyCalculator(Fz.CarrierServiceInfo info) : base(info) { }

        /// <summary>
        /// Zone and packageIsUnboxed have no effect on the result.
        /// </summary>
        public override PackageWeight CalculateShipWeight(DateTime shipDate, decimal actualWeight, int length, int width, int height, int zone, bool? packageIsUnboxed)
        {
            return new PackageWeight
            {
                ActualWeight = actualWeight,
                DimLength = length,
                DimWidth = width,
                DimHeight = height,
                DimWeightFactor = serviceConfig.DimWeightFactor,
                DimWeight = decimal.Zero,
                ShipWeight = GetShipWeight(shipDate, serviceInfo.ServiceCode, actualWeight)
            };
        }

        /// <summary>
        /// Left empty, so no dimensional minimum volume, minimum weight or factor ever changes the
        /// package weight.
        /// </summary>
        protected override void ApplyDimWeight(PackageWeight packageWeight, int dimMinVolume, int dimMinWeight, int dimWeightFactor, DateTime shipDate)
        {
        }
        protected override decimal GetShipWeight(DateTime shipDate, string serviceCode, decimal actualWeight)
        {
            // Only the actual weight passes through MH and then MI; shipDate and serviceCode are
            // ignored, so every date and service gets the same charged weight for the same actual
            // weight.
            return OuncesToPounds(PoundsToOunces(actualWeight));
        }
    }
}
