/*
 * Freight accessorial options stored as bit flags. Each value is a distinct power of two from 1 to
 * 262144, so one FreightAccessorials value can hold any set of them. Each member carries its
 * display text in an AccessorialName attribute, which can differ from the member name, as
 * OversizeOrExtremeLength shows.
 */
using System;

namespace WeltaZo.Carriers.Freight {
	/// <summary>
	/// Flags makes ToString list every set member. For example, LiftGateRequired |
	/// ResidentialDelivery is 1024 + 2048 = 3072 and prints both names. No member is 0, so an empty
	/// set prints as "0".
	/// </summary>
	[Flags]
	internal enum FreightAccessorials {
		[AccessorialName("Call Before Delivery")]
		CallBeforeDelivery = 1,
		[AccessorialName("Freezable Protection")]
		FreezableProtection = 2,
		[AccessorialName("Limited Access Pickup")]
		LimitedAccessPickup = 4,
		[AccessorialName("Limited Access Delivery")]
		LimitedAccessDelivery = 8,
		[AccessorialName("Guaranteed Plus")]
		GuaranteedPlus = 16,
		[AccessorialName("Poison")]
		Poison = 32,
		[AccessorialName("Residential Pickup")]
		ResidentialPickup = 64,
		[AccessorialName("Food")]
		Food = 128,
		[AccessorialName("Single Shipment")]
		SingleShipment = 256,
		[AccessorialName("Do Not Stack Pallets")]
		DoNotStackPallets = 512,
		[AccessorialName("Lift Gate Required")]
		LiftGateRequired = 1024,
		[AccessorialName("Residential Delivery")]
		ResidentialDelivery = 2048,
		[AccessorialName("Do Not Break Down Pallet")]
		DoNotBreakDownPallet = 4096,
		[AccessorialName("Top Load Only")]
		TopLoadOnly = 8192,
		[AccessorialName("Oversize And/Or Extreme Length")]
		OversizeOrExtremeLength = 16384,
		[AccessorialName("Lift Gate At Delivery")]
		LiftGateAtDelivery = 32768,
		[AccessorialName("Lift Gate At Pickup")]
		LiftGateAtPickup = 65536,
		[AccessorialName("Inside Delivery")]
		InsideDelivery = 131072,
		[AccessorialName("Inside Pickup")]
		InsidePickup = 262144,
	}
}
