using System.Collections.Generic;
using System.Linq;
using at;
using WeltaZo.Carriers.Uhs.Proxy.Ship;
using WeltaZo.Core;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Core.TradingPartner;
#endif
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using Shipment = WeltaZo.Core.Shipment;

namespace aGK
{
	/// <summary>
	/// Fills one package's reference numbers, weight, dimensions, packaging and premium category.
	/// </summary>
	internal class UhsPackageRequestPart : WeltaZo.Integration.Implementations.DALSALOR.Shipping.Label.IPackageRequestCustomizer
	{
		public UhsPackageRequestPart(DalsalorService service, Shipment shipment, Package package, UhsAccountProperties accountProperties)
		{
			this.package = package;
			this.shipment = shipment;
			this.accountProperties = accountProperties;
			this.service = service;
		}

		public virtual void Customize(PackageType packageRequest)
		{
			packageRequest.ReferenceNumber = this.BuildReferenceNumbers();
			packageRequest.PackageWeight = this.BuildWeight();
			packageRequest.Dimensions = this.BuildDimensions();
			packageRequest.Packaging = this.BuildPackaging();
			packageRequest.DALSALORPremier = this.BuildPremier();
		}

		/// <summary>
		/// Up to five references; a field is sent only when its value is not blank and its code is
		/// set, so skipped fields do not leave gaps in the array.
		/// </summary>
		private ReferenceNumberType[] BuildReferenceNumbers()
		{
			List<ReferenceNumberType> list = new List<ReferenceNumberType>();
			string text = App.Shipping.Support.ShipmentHelpers.GetFieldValue(this.shipment.ShipmentInfo, this.package, this.accountProperties.RefField1Field);
			string text2 = App.Shipping.Support.ShipmentHelpers.GetFieldValue(this.shipment.ShipmentInfo, this.package, this.accountProperties.RefField2Field);
			string text3 = App.Shipping.Support.ShipmentHelpers.GetFieldValue(this.shipment.ShipmentInfo, this.package, this.accountProperties.RefField3Field);
			string text4 = App.Shipping.Support.ShipmentHelpers.GetFieldValue(this.shipment.ShipmentInfo, this.package, this.accountProperties.RefField4Field);
			string text5 = App.Shipping.Support.ShipmentHelpers.GetFieldValue(this.shipment.ShipmentInfo, this.package, this.accountProperties.RefField5Field);
			bool flag = !string.IsNullOrWhiteSpace(text) && !string.IsNullOrEmpty(this.accountProperties.RefField1Code);
			if (flag)
			{
				list.Add(new ReferenceNumberType
				{
					Value = text,
					Code = this.accountProperties.RefField1Code
				});
			}
			bool flag2 = !string.IsNullOrWhiteSpace(text2) && !string.IsNullOrEmpty(this.accountProperties.RefField2Code);
			if (flag2)
			{
				list.Add(new ReferenceNumberType
				{
					Value = text2,
					Code = this.accountProperties.RefField2Code
				});
			}
			bool flag3 = !string.IsNullOrWhiteSpace(text3) && !string.IsNullOrEmpty(this.accountProperties.RefField3Code);
			if (flag3)
			{
				list.Add(new ReferenceNumberType
				{
					Value = text3,
					Code = this.accountProperties.RefField3Code
				});
			}
			bool flag4 = !string.IsNullOrWhiteSpace(text4) && !string.IsNullOrEmpty(this.accountProperties.RefField4Code);
			if (flag4)
			{
				list.Add(new ReferenceNumberType
				{
					Value = text4,
					Code = this.accountProperties.RefField4Code
				});
			}
			bool flag5 = !string.IsNullOrWhiteSpace(text5) && !string.IsNullOrEmpty(this.accountProperties.RefField5Code);
			if (flag5)
			{
				list.Add(new ReferenceNumberType
				{
					Value = text5,
					Code = this.accountProperties.RefField5Code
				});
			}
			return list.ToArray();
		}

		/// <summary>
		/// Weight unit 1 is sent as kilograms; every other unit, including unknown ones, is sent as
		/// pounds.
		/// </summary>
		private PackageWeightType BuildWeight()
		{
			PackageWeightType packageWeightType = new PackageWeightType
			{
				Weight = this.package.ActualWeight.ToString(),
				UnitOfMeasurement = new ShipUnitOfMeasurementType()
			};
			WeightUnitOfMeasure weightUOM = this.package.WeightUOM;
			WeightUnitOfMeasure weightUnitOfMeasure = weightUOM;
			bool flag = weightUnitOfMeasure == (WeightUnitOfMeasure)1;
			if (flag)
			{
				packageWeightType.UnitOfMeasurement.Code = "KGS";
				packageWeightType.UnitOfMeasurement.Description = "KILOGRAMS";
			}
			else
			{
				packageWeightType.UnitOfMeasurement.Code = "LBS";
				packageWeightType.UnitOfMeasurement.Description = "POUNDS";
			}
			return packageWeightType;
		}

		private PackagingType BuildPackaging()
		{
			return new PackagingType
			{
				Code = "02"
			};
		}

		/// <summary>
		/// Dimensions are always sent as inches, whatever unit the package values use.
		/// </summary>
		private DimensionsType BuildDimensions()
		{
			return new DimensionsType
			{
				Height = this.package.Height.ToString(),
				Width = this.package.Width.ToString(),
				Length = this.package.Length.ToString(),
				UnitOfMeasurement = new ShipUnitOfMeasurementType
				{
					Code = "IN",
					Description = "INCHES"
				}
			};
		}

		/// <summary>
		/// The checks run in order, so a service matching more than one gets the first category:
		/// 02, then 03, then 01; none gives null and no premium element is sent.
		/// </summary>
		private DALSALORPremierType BuildPremier()
		{
			bool flag = this.service.IsDalsalorPremierPriority();
			DALSALORPremierType result;
			if (flag)
			{
				result = new DALSALORPremierType
				{
					Category = "02"
				};
			}
			else
			{
				bool flag2 = this.service.IsDalsalorPremierPriorityAir();
				if (flag2)
				{
					result = new DALSALORPremierType
					{
						Category = "03"
					};
				}
				else
				{
					bool flag3 = this.service.IsDalsalorPremierStandard();
					if (flag3)
					{
						result = new DALSALORPremierType
						{
							Category = "01"
						};
					}
					else
					{
						result = null;
					}
				}
			}
			return result;
		}

		private readonly Package package;

		private readonly Shipment shipment;

		private readonly UhsAccountProperties accountProperties;

		private readonly DalsalorService service;
	}
}
