/*
 * Adds a dangerous-goods section to the first package line item of a shipment request, but only
 * when a hazmat accessorial is found on the package or the shipment. hp is the only public path:
 * it builds one container per PackageHazmat entry in rs, works out the list of hazardous option
 * types as it goes, and sets detail-level fields such as regulation, contacts and accessibility.
 * The private helpers turn loose strings into the proxy's enums and nullable values. A null result
 * from them usually leaves the matching Specified flag false, so the field is left out of the
 * request. The flag aa.bTA switches how UN IDs are formatted and whether packing details and a
 * signatory are sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using crw;
using cwp;
using WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using at;

namespace dalneNor;

internal class cxE : cqF
{
	public cxE(lu site, cmx fwsCredentials, FdxAccountProperties accountProperties, cto service, global::WeltaZo.Core.Shipment shipment, Package package, aR accessorials)
		: base(site, fwsCredentials, accountProperties, service, shipment, package, accessorials)
	{
	}

	/// <summary>
	/// Edits the request in place. It needs at least one package line item whose
	/// SpecialServicesRequested and SpecialServiceTypes are already set, because the result of
	/// FirstOrDefault and those members are used without null checks.
	/// </summary>
	public override void hp(ProcessShipmentRequest request)
	{
		// The package check also accepts the ORM-D Indicator accessorial, but the shipment check
		// does not.
		if (!HasPackageHazmatAccessorial() && !HasShipmentHazmatAccessorial())
		{
			return;
		}
		RequestedPackageLineItem requestedPackageLineItem = request.RequestedShipment.RequestedPackageLineItems.FirstOrDefault();
		requestedPackageLineItem.SpecialServicesRequested.DangerousGoodsDetail = new DangerousGoodsDetail();
		// The list starts as HAZARDOUS_MATERIALS. Battery or ORM-D entries later replace it, while
		// reportable quantities are added next to it.
		List<HazardousCommodityOptionType> optionTypes = new List<HazardousCommodityOptionType>();
		optionTypes.Add(HazardousCommodityOptionType.HAZARDOUS_MATERIALS);
		List<DangerousGoodsContainer> containers = new List<DangerousGoodsContainer>();
		// When cqF.aLi() holds and there are no hazmat entries, the options end up empty unless
		// the ORM-D accessorial below adds ORM_D.
		if (cqF.aLi() && (rs.PackageHazmatList == null || rs.PackageHazmatList.Length == 0))
		{
			optionTypes.Remove(HazardousCommodityOptionType.HAZARDOUS_MATERIALS);
		}
		if (rs.PackageHazmatList != null)
		{
			PackageHazmat[] packageHazmatList = rs.PackageHazmatList;
			// Each entry becomes one container with one commodity. Detail-level fields set inside
			// this loop are overwritten by later entries, so the last entry decides Offeror,
			// PackingOption, RadioactivityDetail and Signatory. Packaging and Regulation keep the
			// first value that gets set.
			foreach (PackageHazmat packageHazmat in packageHazmatList)
			{
				List<HazardousCommodityContent> commodities = new List<HazardousCommodityContent>();
				// Returns null for a null or empty string, which makes ReportableQuantitySpecified
				// false.
				bool? reportableQuantity = GetReportableQuantity(packageHazmat.ReportableQuantity);
				// Each Specified flag follows whether its source has data. For example, a
				// ConcentrationPercent of 0 or a Quantity of 0 is left out, and
				// PackingGroupSpecified is true for any non-empty PackingGroup text.
				HazardousCommodityContent hazardousCommodityContent = new HazardousCommodityContent
				{
					Description = new HazardousCommodityDescription
					{
						HazardClass = packageHazmat.ClassDivisionNumber,
						ProperShippingName = packageHazmat.ProperShippingName,
						TechnicalName = packageHazmat.TechnicalName,
						SubsidiaryClasses = new string[1] { packageHazmat.SubriskClass },
						Id = FormatUnId(packageHazmat.UNIDNumber),
						Authorization = packageHazmat.DGAuthorization,
						PackingGroup = GetPackingGroup(packageHazmat.PackingGroup),
						PackingGroupSpecified = !string.IsNullOrEmpty(packageHazmat.PackingGroup),
						SequenceNumber = "1",
						LabelText = packageHazmat.LabelsRequired,
						Percentage = (decimal)packageHazmat.ConcentrationPercent,
						PercentageSpecified = packageHazmat.ConcentrationPercent != 0,
						ReportableQuantity = reportableQuantity.GetValueOrDefault(),
						ReportableQuantitySpecified = reportableQuantity.HasValue
					},
					Quantity = new HazardousCommodityQuantityDetail
					{
						Amount = packageHazmat.Quantity,
						AmountSpecified = packageHazmat.Quantity > 0m,
						Units = packageHazmat.UnitOfMeasure,
						QuantityType = HazardousCommodityQuantityType.NET,
						QuantityTypeSpecified = true
					}
				};
				// Packing details are sent only when aa.bTA is false, the same condition used for
				// the signatory further down.
				if (!aa.bTA)
				{
					hazardousCommodityContent.Description.PackingDetails = new HazardousCommodityPackingDetail
					{
						PackingInstructions = packageHazmat.PackingInstructions,
						CargoAircraftOnly = packageHazmat.CargoAircraftOnlyFlag,
						CargoAircraftOnlySpecified = packageHazmat.CargoAircraftOnlyFlag
					};
				}
				// The Contains guard keeps BATTERY from being added twice. Remove does nothing
				// once HAZARDOUS_MATERIALS is already gone. For example, a UN3480 entry followed
				// by a COMCOO entry gives the options BATTERY and ORM_D.
				if (IsBatteryUnId(packageHazmat.UNIDNumber) && !optionTypes.Contains(HazardousCommodityOptionType.BATTERY))
				{
					optionTypes.Remove(HazardousCommodityOptionType.HAZARDOUS_MATERIALS);
					optionTypes.Add(HazardousCommodityOptionType.BATTERY);
				}
				if (packageHazmat.RegulationIndicator == RegulationIndicator.IndicatorCOMCOO && !optionTypes.Contains(HazardousCommodityOptionType.ORM_D))
				{
					optionTypes.Remove(HazardousCommodityOptionType.HAZARDOUS_MATERIALS);
					optionTypes.Add(HazardousCommodityOptionType.ORM_D);
				}
				if (reportableQuantity.HasValue && reportableQuantity.Value && !optionTypes.Contains(HazardousCommodityOptionType.REPORTABLE_QUANTITIES))
				{
					optionTypes.Add(HazardousCommodityOptionType.REPORTABLE_QUANTITIES);
				}
				if (packageHazmat.A81Flag)
				{
					// The one-element array holds the enum's zero value, because the element is
					// never assigned.
					hazardousCommodityContent.Description.ProcessingOptions = new HazardousCommodityDescriptionProcessingOptionType[1];
				}
				PhysicalFormType? physicalFormType = GetPhysicalForm(packageHazmat.PhysicalForm);
				// Reads the same ReportableQuantity string as above, but with a wider set of true
				// values, and an empty string gives false here instead of null.
				bool? exceptedReportable = GetExceptedPackagingReportable(packageHazmat.ReportableQuantity);
				// RAActivityMeasurement must be non-null here, because GetRadioactivityUnit calls
				// Equals on it.
				if (!string.IsNullOrEmpty(packageHazmat.RARadionuclideName))
				{
					hazardousCommodityContent.RadionuclideDetail = new RadionuclideDetail
					{
						Radionuclide = packageHazmat.RARadionuclideName,
						ChemicalForm = packageHazmat.ChemicalFormFormula,
						PhysicalForm = physicalFormType.GetValueOrDefault(),
						PhysicalFormSpecified = physicalFormType.HasValue,
						ExceptedPackagingIsReportableQuantity = exceptedReportable.GetValueOrDefault(),
						ExceptedPackagingIsReportableQuantitySpecified = exceptedReportable.HasValue,
						Activity = new RadionuclideActivity
						{
							Value = cqG(packageHazmat.RAActivity),
							ValueSpecified = !string.IsNullOrEmpty(packageHazmat.RAActivity),
							UnitOfMeasure = GetRadioactivityUnit(packageHazmat.RAActivityMeasurement),
							UnitOfMeasureSpecified = true
						}
					};
				}
				commodities.Add(hazardousCommodityContent);
				// NumberOfContainers falls back to "1" for values below 1, so 0 gives "1" and 3
				// gives "3". PackingType is always ALL_PACKED_IN_ONE but is only marked specified
				// when AllPackedInOneFlag is set.
				DangerousGoodsContainer container = new DangerousGoodsContainer
				{
					ContainerType = packageHazmat.PackagingType,
					PackingType = HazardousContainerPackingType.ALL_PACKED_IN_ONE,
					PackingTypeSpecified = packageHazmat.AllPackedInOneFlag,
					HazardousCommodities = commodities.ToArray(),
					NumberOfContainers = ((packageHazmat.DGPackagesInShipment >= 1) ? packageHazmat.DGPackagesInShipment.ToString() : "1")
				};
				containers.Add(container);
				// commodities holds exactly one item in each pass, so this yields zero or one
				// unit. Packaging is therefore taken from the first entry with non-blank units,
				// and its Count is always "1".
				IEnumerable<string> units = commodities.Where((HazardousCommodityContent x) => x.Quantity != null && !string.IsNullOrWhiteSpace(x.Quantity.Units))
					.Select((HazardousCommodityContent x) => x.Quantity.Units)
					.Distinct();
				if (units.Count() == 1 && requestedPackageLineItem.SpecialServicesRequested.DangerousGoodsDetail.Packaging == null)
				{
					requestedPackageLineItem.SpecialServicesRequested.DangerousGoodsDetail.Packaging = new HazardousCommodityPackagingDetail
					{
						Count = commodities.Count().ToString(),
						Units = units.FirstOrDefault()
					};
				}
				// Once a regulation has been set, later entries cannot change it. Indicators that
				// GetRegulationType does not map leave it open for the next entry.
				if (!requestedPackageLineItem.SpecialServicesRequested.DangerousGoodsDetail.RegulationSpecified)
				{
					HazardousCommodityRegulationType? hazardousCommodityRegulationType = GetRegulationType(packageHazmat.RegulationIndicator);
					if (hazardousCommodityRegulationType.HasValue)
					{
						requestedPackageLineItem.SpecialServicesRequested.DangerousGoodsDetail.Regulation = hazardousCommodityRegulationType.Value;
						requestedPackageLineItem.SpecialServicesRequested.DangerousGoodsDetail.RegulationSpecified = true;
					}
				}
				// An empty EmergencyPhone keeps any number set by an earlier entry, while Offeror
				// is always overwritten, even with null.
				if (!string.IsNullOrEmpty(packageHazmat.EmergencyPhone))
				{
					requestedPackageLineItem.SpecialServicesRequested.DangerousGoodsDetail.EmergencyContactNumber = packageHazmat.EmergencyPhone;
				}
				requestedPackageLineItem.SpecialServicesRequested.DangerousGoodsDetail.Offeror = packageHazmat.EmergencyPhoneContact;
				if (!string.IsNullOrEmpty(packageHazmat.InfectiousPhone))
				{
					requestedPackageLineItem.SpecialServicesRequested.DangerousGoodsDetail.InfectiousSubstanceResponsibleContact = new Contact
					{
						PhoneNumber = packageHazmat.InfectiousPhone
					};
				}
				if (packageHazmat.OverpackFlag.HasValue && packageHazmat.OverpackFlag.Value)
				{
					requestedPackageLineItem.SpecialServicesRequested.DangerousGoodsDetail.PackingOption = DangerousGoodsPackingOptionType.OVERPACK;
				}
				// The condition is broader than the one for RadionuclideDetail above. An activity
				// without a radionuclide name still produces a radioactivity detail.
				if (!string.IsNullOrEmpty(packageHazmat.RAActivity) || !string.IsNullOrEmpty(packageHazmat.RARadionuclideName))
				{
					requestedPackageLineItem.SpecialServicesRequested.DangerousGoodsDetail.RadioactivityDetail = new RadioactivityDetail
					{
						Dimensions = new global::WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.Dimensions
						{
							Length = packageHazmat.DGPackageLength.ToString(),
							Width = packageHazmat.DGPackageWidth.ToString(),
							Height = packageHazmat.DGPackageHeight.ToString(),
							Units = cpo(packageHazmat.DimUnits)
						},
						TransportIndex = cqG(packageHazmat.TransportIndex),
						TransportIndexSpecified = !string.IsNullOrEmpty(packageHazmat.TransportIndex),
						SurfaceReading = cqG(packageHazmat.SurfaceReading),
						SurfaceReadingSpecified = !string.IsNullOrEmpty(packageHazmat.SurfaceReading)
					};
				}
				if (!aa.bTA)
				{
					requestedPackageLineItem.SpecialServicesRequested.DangerousGoodsDetail.Signatory = new DangerousGoodsSignatory
					{
						ContactName = packageHazmat.AuthorizedContactName,
						Place = packageHazmat.PlaceOfSignature,
						Title = packageHazmat.AuthorizedContactTitle
					};
				}
			}
		}
		// Containers are assigned even when the list is empty, giving a zero-length array.
		requestedPackageLineItem.SpecialServicesRequested.DangerousGoodsDetail.Containers = containers.ToArray();
		// If both accessibility accessorials are present, INACCESSIBLE wins because it is checked
		// second.
		if (WN.aS("Accessible Dangerous Goods"))
		{
			requestedPackageLineItem.SpecialServicesRequested.DangerousGoodsDetail.Accessibility = DangerousGoodsAccessibilityType.ACCESSIBLE;
			requestedPackageLineItem.SpecialServicesRequested.DangerousGoodsDetail.AccessibilitySpecified = true;
		}
		if (WN.aS("Inaccessible Dangerous Goods"))
		{
			requestedPackageLineItem.SpecialServicesRequested.DangerousGoodsDetail.Accessibility = DangerousGoodsAccessibilityType.INACCESSIBLE;
			requestedPackageLineItem.SpecialServicesRequested.DangerousGoodsDetail.AccessibilitySpecified = true;
		}
		// This can turn the options into ORM_D even when no hazmat entries exist.
		if (WN.aS("ORM-D Indicator"))
		{
			optionTypes.Remove(HazardousCommodityOptionType.HAZARDOUS_MATERIALS);
			optionTypes.Add(HazardousCommodityOptionType.ORM_D);
		}
		requestedPackageLineItem.SpecialServicesRequested.DangerousGoodsDetail.Options = optionTypes.ToArray();
		// The existing array is copied into a list so that DANGEROUS_GOODS can be appended, then
		// stored back as a new array.
		List<string> specialServiceTypes = new List<string>(requestedPackageLineItem.SpecialServicesRequested.SpecialServiceTypes);
		specialServiceTypes.Add(PackageSpecialServiceType.DANGEROUS_GOODS.ToString());
		requestedPackageLineItem.SpecialServicesRequested.SpecialServiceTypes = specialServiceTypes.ToArray();
	}

	/// <summary>
	/// Removes spaces first. When aa.bTA is true, a UN or NA prefix is kept, and otherwise the
	/// digits get a UN prefix, so "1993" becomes "UN1993". When it is false, only the digits
	/// remain, so "UN 1993" becomes "1993". Blank input gives an empty string.
	/// </summary>
	private string FormatUnId(string unid)
	{
		if (string.IsNullOrWhiteSpace(unid))
		{
			return string.Empty;
		}
		string compactUnid = unid.Replace(" ", string.Empty);
		if (aa.bTA)
		{
			if (compactUnid.StartsWith("UN", StringComparison.InvariantCultureIgnoreCase) || compactUnid.StartsWith("NA", StringComparison.InvariantCultureIgnoreCase))
			{
				return compactUnid;
			}
			return $"UN{new string((from x in compactUnid
				where char.IsDigit(x)
				select x).ToArray())}";
		}
		return new string((from x in compactUnid
			where char.IsDigit(x)
			select x).ToArray());
	}

	/// <summary>
	/// Looks for any of four accessorial names on rs, including ORM-D Indicator.
	/// </summary>
	private bool HasPackageHazmatAccessorial()
	{
		aR accessorialList = new aR(rs);
		if (accessorialList.aS("Hazardous Materials") || accessorialList.aS("Inaccessible Dangerous Goods") || accessorialList.aS("Accessible Dangerous Goods") || accessorialList.aS("ORM-D Indicator"))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Same check against rq.ShipmentInfo, without the ORM-D Indicator name.
	/// </summary>
	private bool HasShipmentHazmatAccessorial()
	{
		aR accessorialList = new aR(rq.ShipmentInfo);
		if (accessorialList.aS("Hazardous Materials") || accessorialList.aS("Inaccessible Dangerous Goods") || accessorialList.aS("Accessible Dangerous Goods"))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Uses substring matching, so "UN3481", "3091" and any longer text containing those digits all
	/// count as battery IDs.
	/// </summary>
	private bool IsBatteryUnId(string value)
	{
		if (!string.IsNullOrEmpty(value))
		{
			if (value.IndexOf("3480") >= 0)
			{
				return true;
			}
			if (value.IndexOf("3481") >= 0)
			{
				return true;
			}
			if (value.IndexOf("3090") >= 0)
			{
				return true;
			}
			if (value.IndexOf("3091") >= 0)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Y, YES or 1 in any case gives true, other non-empty text gives false, and null or empty
	/// gives null.
	/// </summary>
	private bool? GetReportableQuantity(string value)
	{
		if (!string.IsNullOrEmpty(value))
		{
			if (!new string[3] { "Y", "YES", "1" }.Contains(value, StringComparer.InvariantCultureIgnoreCase))
			{
				return false;
			}
			return true;
		}
		return null;
	}

	/// <summary>
	/// Only ADR, IATA and COMCOO are mapped, with COMCOO going to ORMD. Any other value or null
	/// gives null, which leaves the regulation unspecified.
	/// </summary>
	private HazardousCommodityRegulationType? GetRegulationType(RegulationIndicator? indicator)
	{
		if (indicator.HasValue)
		{
			if (indicator == RegulationIndicator.IndicatorADR)
			{
				return HazardousCommodityRegulationType.ADR;
			}
			if (indicator == RegulationIndicator.IndicatorIATA)
			{
				return HazardousCommodityRegulationType.IATA;
			}
			if (indicator == RegulationIndicator.IndicatorCOMCOO)
			{
				return HazardousCommodityRegulationType.ORMD;
			}
		}
		return null;
	}

	/// <summary>
	/// Only null gives null here. An empty string gives false, and T and TRUE also count as true.
	/// </summary>
	private bool? GetExceptedPackagingReportable(string value)
	{
		if (value != null)
		{
			if (!new string[5] { "1", "Y", "YES", "T", "TRUE" }.Contains(value, StringComparer.InvariantCultureIgnoreCase))
			{
				return false;
			}
			return true;
		}
		return null;
	}

	/// <summary>
	/// Case-insensitive match on four names. Anything else gives null, which leaves
	/// PhysicalFormSpecified false.
	/// </summary>
	private PhysicalFormType? GetPhysicalForm(string formType)
	{
		if (formType != null)
		{
			if (formType.Equals("Gas", StringComparison.InvariantCultureIgnoreCase))
			{
				return PhysicalFormType.GAS;
			}
			if (formType.Equals("Liquid", StringComparison.InvariantCultureIgnoreCase))
			{
				return PhysicalFormType.LIQUID;
			}
			if (formType.Equals("Solid", StringComparison.InvariantCultureIgnoreCase))
			{
				return PhysicalFormType.SOLID;
			}
			if (formType.Equals("Special", StringComparison.InvariantCultureIgnoreCase))
			{
				return PhysicalFormType.SPECIAL;
			}
		}
		return null;
	}

	/// <summary>
	/// Case-insensitive match on six unit names. Unknown text falls back to MBQ, which matters
	/// because UnitOfMeasureSpecified is always set to true.
	/// </summary>
	private RadioactivityUnitOfMeasure GetRadioactivityUnit(string unitOfMeasure)
	{
		if (unitOfMeasure.Equals("BQ", StringComparison.InvariantCultureIgnoreCase))
		{
			return RadioactivityUnitOfMeasure.BQ;
		}
		if (unitOfMeasure.Equals("KBQ", StringComparison.InvariantCultureIgnoreCase))
		{
			return RadioactivityUnitOfMeasure.KBQ;
		}
		if (unitOfMeasure.Equals("MBQ", StringComparison.InvariantCultureIgnoreCase))
		{
			return RadioactivityUnitOfMeasure.MBQ;
		}
		if (unitOfMeasure.Equals("GBQ", StringComparison.InvariantCultureIgnoreCase))
		{
			return RadioactivityUnitOfMeasure.GBQ;
		}
		if (unitOfMeasure.Equals("TBQ", StringComparison.InvariantCultureIgnoreCase))
		{
			return RadioactivityUnitOfMeasure.TBQ;
		}
		if (unitOfMeasure.Equals("PBQ", StringComparison.InvariantCultureIgnoreCase))
		{
			return RadioactivityUnitOfMeasure.PBQ;
		}
		return RadioactivityUnitOfMeasure.MBQ;
	}

	/// <summary>
	/// Accepts Roman numerals in any case or the digits 1 to 3. Any other value, such as "IV",
	/// gives DEFAULT, yet hp still marks it as specified because the string is non-empty.
	/// </summary>
	private HazardousCommodityPackingGroupType GetPackingGroup(string packingGroup)
	{
		if (string.IsNullOrEmpty(packingGroup))
		{
			return HazardousCommodityPackingGroupType.DEFAULT;
		}
		if (packingGroup.Equals("I", StringComparison.InvariantCultureIgnoreCase) || packingGroup == "1")
		{
			return HazardousCommodityPackingGroupType.I;
		}
		if (packingGroup.Equals("II", StringComparison.InvariantCultureIgnoreCase) || packingGroup == "2")
		{
			return HazardousCommodityPackingGroupType.II;
		}
		if (packingGroup.Equals("III", StringComparison.InvariantCultureIgnoreCase) || packingGroup == "3")
		{
			return HazardousCommodityPackingGroupType.III;
		}
		return HazardousCommodityPackingGroupType.DEFAULT;
	}
}
