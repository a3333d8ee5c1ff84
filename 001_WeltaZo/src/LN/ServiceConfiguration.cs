#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.Resources.MessageKeys;
#endif
using Fz;
using System;
using System.Data;

using Bx;
using WeltaZo.Integration.Resources;
using WeltaZo.Data;
using App.Shipping.Support;

namespace LN
{
    /// <summary>
    /// Contains configuration information about the specified service
    /// </summary>
    internal class ServiceConfiguration
    {
        // fields
        public decimal MaxWeight;
        public int MaxLength;
        public int MaxWidth;
        public int MaxHeight;
        public int MaxLengthGirth;
        public string ServiceCode;
        public string ServiceType;
        public string ServiceIndicator;
        public bool OverrideMaxWeight;
        public bool OverrideMaxDimensions;
        public int DimWeightFactor;
        public string DimWeightExpr;
        public int DimMinVolume;
        public int DimMinWeight;
        public decimal CwtMinShipmentRate;
        public decimal CwtMinShipmentWeight;
        public decimal CwtMaxShipmentWeight;
        public decimal CwtMinPackageRate;
        public decimal CwtMinPackageWeight;
        public int CwtWeightFactor;
        public bool CwtActive;
        public decimal CubicFactor;
        public ServiceConfiguration(string siteName, string siteServiceCode, string siteAccountNumber)
        {
            // The service is looked up by site name and site service code. The site values are
            // then passed on so the stored procedure can match site- and account-specific
            // settings.
            Load(CarrierServiceInfo.GetCarrierService(siteName, siteServiceCode), siteName, siteServiceCode, siteAccountNumber);
        }
        public ServiceConfiguration(CarrierServiceInfo service)
        {
            // Site name, site service code and account number are sent as empty strings here, so
            // only the carrier and service code of the given service identify the row.
            Load(service, string.Empty, string.Empty, string.Empty);
        }
        public virtual void ValidateDimensions(decimal shipWeight, int length, int width, int height)
        {
            // A limit of -1 means no limit. Weight is not checked at all for hundredweight
            // services or when the weight override is set.
            if(!OverrideMaxWeight && MaxWeight > -1 && !IsHundredweight && shipWeight > this.MaxWeight)
            {
                throw ShipmentHelpers.CreateException(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Rating.PackageWeightExceedsMaximum, this.MaxWeight);
            }
            // This one override skips all four dimension checks together.
            if (!OverrideMaxDimensions)
            {
                if(this.MaxLength > -1 && length > this.MaxLength)
                {
                    throw ShipmentHelpers.CreateException(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Rating.PackageLengthExceedsMaximum, this.MaxLength);
                }
                if(this.MaxWidth > -1 && width > this.MaxWidth)
                {
                    throw ShipmentHelpers.CreateException(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Rating.PackageWidthExceedsMaximum, this.MaxWidth);
                }
                if(this.MaxHeight > -1 && height > this.MaxHeight)
                {
                    throw ShipmentHelpers.CreateException(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Rating.PackageHeightExceedsMaximum, this.MaxHeight);
                }
                // Length plus girth, where girth is twice the height plus twice the width.
                // Example: 20 x 10 x 8 gives 20 + 16 + 20 = 56.
                if(this.MaxLengthGirth > -1 && (length+(2*height)+(2*width)) > this.MaxLengthGirth)
                {
                    throw ShipmentHelpers.CreateException(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Rating.PackageLengthPlusGirthExceedsMaximum, this.MaxLengthGirth);
                }
            }
        }

        public bool IsHundredweight
        {
            get
            {
                // The comparison ignores case. ServiceType is set only by Load, which both
                // constructors call.
                return this.ServiceType.Equals("HUN", StringComparison.InvariantCultureIgnoreCase);
            }
        }
        private void Load(CarrierServiceInfo info, string siteName, string siteServiceCode, string siteAccountNumber)
        {
            StatementParameters param = new StatementParameters();
            param.Add("@carrierAbbreviation", info.CarrierAbbreviation);
            param.Add("@serviceCode", info.ServiceCode);
            param.Add("@siteName", siteName);
            param.Add("@siteServiceCode", siteServiceCode);
            param.Add("@accountNumber", siteAccountNumber);
            using (DatabaseClient conn = new DatabaseClient(DataSources.WeltaZo))
            {
                using (IDataReader reader = conn.ExecuteReaderProcedure("pelreto_SelectServiceConfig", param))
                {
                    // Only the first row is read. A missing row throws NotFound with the site
                    // service code, so a constructed instance always has every field loaded.
                    if(!reader.Read())
                    {
                        throw ShipmentHelpers.CreateException(WeltaZo.Integration.Resources.MessageKeys.Exceptions.NotFound, siteServiceCode);
                    }
                    this.MaxWeight = Convert.ToDecimal(reader["MaxWeight"]);
                    // Direct casts throw when the column is NULL or not an int. The decimal and
                    // bool columns go through Convert instead.
                    this.MaxLength = (int) reader["MaxLength"];
                    this.MaxWidth = (int) reader["MaxWidth"];
                    this.MaxHeight = (int) reader["MaxHeight"];
                    this.MaxLengthGirth = (int) reader["MaxLengthGirth"];
                    this.ServiceCode = reader["ServiceCode"].ToString();
                    this.ServiceType = reader["ServiceType"].ToString();
                    this.ServiceIndicator = reader["ServiceIndicator"].ToString();
                    this.OverrideMaxWeight = Convert.ToBoolean(reader["OverrideMaxWeight"]);
                    this.OverrideMaxDimensions = Convert.ToBoolean(reader["OverrideMaxDimensions"]);
                    this.DimWeightFactor = (int) reader["DimWeightFactor"];
                    this.DimWeightExpr = reader["DimWeightExpr"].ToString();
                    this.DimMinVolume = (int) reader["DimMinVolume"];
                    this.DimMinWeight = (int) reader["DimMinWeight"];
                    this.CwtMinShipmentRate = Convert.ToDecimal(reader["CWTMinShipmentRate"]);
                    this.CwtMinShipmentWeight = Convert.ToDecimal(reader["CWTMinShipmentWeight"]);
                    this.CwtMaxShipmentWeight = Convert.ToDecimal(reader["CWTMaxShipmentWeight"]);
                    this.CwtMinPackageRate = Convert.ToDecimal(reader["CWTMinPackageRate"]);
                    this.CwtMinPackageWeight = Convert.ToDecimal(reader["CWTMinPackageWeight"]);
                    this.CwtWeightFactor = (int) reader["CWTWeightFactor"];
                    this.CwtActive = Convert.ToBoolean(reader["CWTActive"]);
                    this.CubicFactor = Convert.ToDecimal(reader["CubicFactor"]);
                }
            }
        }
    }
}
