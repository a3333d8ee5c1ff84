/*
 * Copies shipment data between the host's dsBaseClass record and a LookupDataIn. Create fills a
 * LookupDataIn from the record's site, order, shipment and reference values. Map then writes a
 * filled-in LookupDataIn back onto the same kind of record. For most fields Map uses the
 * FirstValue overloads, so a supplied input value wins and an unset one keeps what the record
 * already holds. Billing type and signature flags are turned into the record's option types by
 * their own selectors. Notes are appended, and export details are either merged into an existing
 * ExportInfo or used to build a new one.
 */
using System;

namespace WeltaZo.Plugins.DataIn
{
	public sealed class DataInMapper
	{
		/// <summary>
		/// The private constructor stops instances from being made; every member is static.
		/// </summary>
		private DataInMapper() { }

		/// <summary>
		/// Copies only the site, order and shipment numbers, InternalShipmentNumber, ProductCode,
		/// ReferenceS1–S4, ReferenceP1–P2 and ReferenceP3–P8 (into the Passthrough properties);
		/// every other LookupDataIn property stays null. dsBase must not be null.
		/// </summary>
		public static LookupDataIn Create(dsBaseClass.dsBaseClass dsBase)
		{
			var dataIn = new LookupDataIn
				{
					SiteName = dsBase.SiteName,
					OrderNumber = dsBase.OrderNumber,
					ShipmentNumber = dsBase.ShipmentNumber,
					InternalShipmentNumber = dsBase.InternalShipmentNumber,
					ProductCode = dsBase.ProductCode,
					ReferenceS1 = dsBase.ReferenceS1,
					ReferenceS2 = dsBase.ReferenceS2,
					ReferenceS3 = dsBase.ReferenceS3,
					ReferenceS4 = dsBase.ReferenceS4,
					ReferenceP1 = dsBase.ReferenceP1,
					ReferenceP2 = dsBase.ReferenceP2,
					PassthroughReferenceP3 = dsBase.ReferenceP3,
					PassthroughReferenceP4 = dsBase.ReferenceP4,
					PassthroughReferenceP5 = dsBase.ReferenceP5,
					PassthroughReferenceP6 = dsBase.ReferenceP6, 
					PassthroughReferenceP7 = dsBase.ReferenceP7, 
					PassthroughReferenceP8 = dsBase.ReferenceP8
				};
			return dataIn;
		}

		/// <summary>
		/// Each call overwrites record fields in place and appends notes. Calling it twice with the
		/// same input adds the notes twice.
		/// </summary>
		public static void Map(LookupDataIn dataIn, dsBaseClass.dsBaseClass dsBase)
		{
			// A null input leaves the record completely unchanged, including SignatureRequired and
			// ExportInfo.
			if (dataIn == null)
				return;

			// The string merge treats null and empty alike. For example, with an input "" and a
			// record null the field becomes string.Empty, so after this call these fields are
			// never null.
			dsBase.SiteName = FirstValue(dataIn.SiteName, dsBase.SiteName);
			dsBase.OrderNumber = FirstValue(dataIn.OrderNumber, dsBase.OrderNumber);
			dsBase.ShipmentNumber = FirstValue(dataIn.ShipmentNumber, dsBase.ShipmentNumber);
			dsBase.ShipToCustomer = FirstValue(dataIn.ShipToCustomer, dsBase.ShipToCustomer);
			dsBase.ShipToCompany = FirstValue(dataIn.ShipToCompany, dsBase.ShipToCompany);
			dsBase.ShipToContact = FirstValue(dataIn.ShipToContact, dsBase.ShipToContact);
			dsBase.ShipToAddress1 = FirstValue(dataIn.ShipToAddress1, dsBase.ShipToAddress1);
			dsBase.ShipToAddress2 = FirstValue(dataIn.ShipToAddress2, dsBase.ShipToAddress2);
			dsBase.ShipToAddress3 = FirstValue(dataIn.ShipToAddress3, dsBase.ShipToAddress3);
			dsBase.ShipToCity = FirstValue(dataIn.ShipToCity, dsBase.ShipToCity);
			dsBase.ShipToState = FirstValue(dataIn.ShipToState, dsBase.ShipToState);
			dsBase.ShipToZip = FirstValue(dataIn.ShipToZip, dsBase.ShipToZip);
			dsBase.ShipToCountry = FirstValue(dataIn.ShipToCountry, dsBase.ShipToCountry);
			dsBase.ShipToPhone = FirstValue(dataIn.ShipToPhone, dsBase.ShipToPhone);
			dsBase.ShipToReference = FirstValue(dataIn.ShipToReference, dsBase.ShipToReference);
			dsBase.ShipToEmailAddress = FirstValue(dataIn.ShipToEmailAddress, dsBase.ShipToEmailAddress);
			dsBase.RequestedService = FirstValue(dataIn.RequestedService, dsBase.RequestedService);
			dsBase.CustomerPreference = FirstValue(dataIn.CustomerPreference, dsBase.CustomerPreference);
			dsBase.FromCompany = FirstValue(dataIn.FromCompany, dsBase.FromCompany);
			dsBase.FromContact = FirstValue(dataIn.FromContact, dsBase.FromContact);
			dsBase.FromAddress1 = FirstValue(dataIn.FromAddress1, dsBase.FromAddress1);
			dsBase.FromAddress2 = FirstValue(dataIn.FromAddress2, dsBase.FromAddress2);
			dsBase.FromCity = FirstValue(dataIn.FromCity, dsBase.FromCity);
			dsBase.FromState = FirstValue(dataIn.FromState, dsBase.FromState);
			dsBase.FromZip = FirstValue(dataIn.FromZip, dsBase.FromZip);
			dsBase.FromReference = FirstValue(dataIn.FromReference, dsBase.FromReference);
			// The input's FromEmailAddress lands in the record's EmailAddressFrom.
			dsBase.EmailAddressFrom = FirstValue(dataIn.FromEmailAddress, dsBase.EmailAddressFrom);
			dsBase.FromPhone = FirstValue(dataIn.FromPhone, dsBase.FromPhone);
			dsBase.InternalShipmentNumber = FirstValue(dataIn.InternalShipmentNumber, dsBase.InternalShipmentNumber);
			dsBase.ProductCode = FirstValue(dataIn.ProductCode, dsBase.ProductCode);
			dsBase.ReferenceS1 = FirstValue(dataIn.ReferenceS1, dsBase.ReferenceS1);
			dsBase.ReferenceS2 = FirstValue(dataIn.ReferenceS2, dsBase.ReferenceS2);
			dsBase.ReferenceS3 = FirstValue(dataIn.ReferenceS3, dsBase.ReferenceS3);
			dsBase.ReferenceS4 = FirstValue(dataIn.ReferenceS4, dsBase.ReferenceS4);
			dsBase.ReferenceP1 = FirstValue(dataIn.ReferenceP1, dsBase.ReferenceP1);
			dsBase.ReferenceP2 = FirstValue(dataIn.ReferenceP2, dsBase.ReferenceP2);
			// The Passthrough properties return ReferenceP3–P8 to the record, completing the round
			// trip started by Create.
			dsBase.ReferenceP3 = FirstValue(dataIn.PassthroughReferenceP3, dsBase.ReferenceP3);
			dsBase.ReferenceP4 = FirstValue(dataIn.PassthroughReferenceP4, dsBase.ReferenceP4);
			dsBase.ReferenceP5 = FirstValue(dataIn.PassthroughReferenceP5, dsBase.ReferenceP5);
			dsBase.ReferenceP6 = FirstValue(dataIn.PassthroughReferenceP6, dsBase.ReferenceP6);
			dsBase.ReferenceP7 = FirstValue(dataIn.PassthroughReferenceP7, dsBase.ReferenceP7);
			dsBase.ReferenceP8 = FirstValue(dataIn.PassthroughReferenceP8, dsBase.ReferenceP8);
			dsBase.Picker = FirstValue(dataIn.Picker, dsBase.Picker);
			dsBase.Packer = FirstValue(dataIn.Packer, dsBase.Packer);
			dsBase.Shipper = FirstValue(dataIn.Shipper, dsBase.Shipper);
			// Billing type is chosen from the input string's first letter; an unrecognised or
			// empty string keeps the record's current type.
			dsBase.BillingType = SelectBillingType(dataIn.BillingType, dsBase.BillingType);
			// The input's BillingAccount maps to BillingAccountNumber.
			dsBase.BillingAccountNumber = FirstValue(dataIn.BillingAccount, dsBase.BillingAccountNumber);
			dsBase.BillToCompany = FirstValue(dataIn.BillToCompany, dsBase.BillToCompany);
			dsBase.BillToContact = FirstValue(dataIn.BillToContact, dsBase.BillToContact);
			dsBase.BillToCustomer = FirstValue(dataIn.BillToCustomer, dsBase.BillToCustomer);
			dsBase.BillToAddress1 = FirstValue(dataIn.BillToAddress1, dsBase.BillToAddress1);
			dsBase.BillToAddress2 = FirstValue(dataIn.BillToAddress2, dsBase.BillToAddress2);
			dsBase.BillToAddress3 = FirstValue(dataIn.BillToAddress3, dsBase.BillToAddress3);
			dsBase.BillToCity = FirstValue(dataIn.BillToCity, dsBase.BillToCity);
			dsBase.BillToState = FirstValue(dataIn.BillToState, dsBase.BillToState);
			dsBase.BillToZip = FirstValue(dataIn.BillToZip, dsBase.BillToZip);
			dsBase.BillToCountry = FirstValue(dataIn.BillToCountry, dsBase.BillToCountry);
			dsBase.BillToPhone = FirstValue(dataIn.BillToPhone, dsBase.BillToPhone);
			// For nullable numbers any supplied value wins, even 0; only null falls back to the
			// record's value.
			dsBase.TotalPackages = FirstValue(dataIn.TotalPackages, dsBase.TotalPackages);
			// PackageWeight maps to ActualWeight and PackageDimensions to Dimensions.
			dsBase.ActualWeight = FirstValue(dataIn.PackageWeight, dsBase.ActualWeight);
			dsBase.Dimensions = FirstValue(dataIn.PackageDimensions, dsBase.Dimensions);
			dsBase.Height = FirstValue(dataIn.Height, dsBase.Height);
			dsBase.Width = FirstValue(dataIn.Width, dsBase.Width);
			dsBase.Length = FirstValue(dataIn.Length, dsBase.Length);
			dsBase.DeclaredValue = FirstValue(dataIn.DeclaredValue, dsBase.DeclaredValue);

			// The date is stored as text via ToShortDateString, so its format follows the current
			// culture; without an input date the record's ShipDate is kept.
			if (dataIn.ShipDate.HasValue)
				dsBase.ShipDate = dataIn.ShipDate.Value.ToShortDateString();

			if (dataIn.InhandDate.HasValue)
				dsBase.InHandDate = dataIn.InhandDate.Value;

			// These flags can only be switched on here: an input of false or null leaves the
			// record's IsResidential and IsPoBox as they were.
			if (dataIn.IsResidential.GetValueOrDefault())
				dsBase.IsResidential = true;

			if (dataIn.IsPoBox.GetValueOrDefault())
				dsBase.IsPoBox = true;

			// Unlike the other fields this is always overwritten. For example, with all three
			// flags null or false the record gets None even if it already had a signature option.
			dsBase.SignatureRequired = SelectSignatureOption(dataIn.IsAdultSignatureRequied, dataIn.IsDirectSignatureRequied, dataIn.IsSignatureRequied);

			// A warning note is added only when there is a message; a missing title becomes
			// "Order".
			if (!string.IsNullOrEmpty(dataIn.WarningNoteMessage))
				dsBase.ShippingNotes.Add(new ShippingNote 
				{ 
					Title = FirstValue(dataIn.WarningNoteTitle,"Order"), 
					Message = dataIn.WarningNoteMessage, 
					ShippingNoteType = ShippingNoteType.Warning 
				});

			if (!string.IsNullOrEmpty(dataIn.InformationNoteMessage))
				dsBase.ShippingNotes.Add(new ShippingNote 
				{ 
					Title = FirstValue(dataIn.InformationNoteTitle, "Order"), 
					Message = dataIn.InformationNoteMessage, 
					ShippingNoteType = ShippingNoteType.Information 
				});

			// An existing ExportInfo is merged field by field, with input winning and strings
			// normalised to empty. When ExportInfo is missing, the branch below creates it
			// instead.
			if (dsBase.ExportInfo != null)
			{
				dsBase.ExportInfo.InternationalReasonForExport = FirstValue(dataIn.InternationalReasonForExport, dsBase.ExportInfo.InternationalReasonForExport);
				dsBase.ExportInfo.InternationalDescriptionOfGoods = FirstValue(dataIn.InternationalDescriptionOfGoods, dsBase.ExportInfo.InternationalDescriptionOfGoods);
				// The bool? overload keeps null when neither side has a value, so "not specified"
				// survives the merge.
				dsBase.ExportInfo.InternationalDocumentsOnly = FirstValue(dataIn.InternationalDocumentsOnly, dsBase.ExportInfo.InternationalDocumentsOnly);
				dsBase.ExportInfo.CommodityNameOrPartNumber = FirstValue(dataIn.CommodityNameOrPartNumber, dsBase.ExportInfo.CommodityNameOrPartNumber);
				dsBase.ExportInfo.CommodityDescription = FirstValue(dataIn.CommodityDescription, dsBase.ExportInfo.CommodityDescription);
				dsBase.ExportInfo.CommodityQuantity = FirstValue(dataIn.CommodityQuantity, dsBase.ExportInfo.CommodityQuantity);
				dsBase.ExportInfo.CommodityValue = FirstValue(dataIn.CommodityValue, dsBase.ExportInfo.CommodityValue);
				dsBase.ExportInfo.CommodityWeight = FirstValue(dataIn.CommodityWeight, dsBase.ExportInfo.CommodityWeight);
				dsBase.ExportInfo.CommodityHarmonizeCode = FirstValue(dataIn.CommodityHarmonizeCode, dsBase.ExportInfo.CommodityHarmonizeCode);
				dsBase.ExportInfo.CommodityCountryOfManufacture = FirstValue(dataIn.CommodityCountryOfManufacture, dsBase.ExportInfo.CommodityCountryOfManufacture);
			}
			else
			{
				// The new ExportInfo takes the raw input values, so nulls stay null here, unlike
				// the merge branch. It is created even when every export input is null, so
				// ExportInfo is never null after Map.
				dsBase.ExportInfo = new dsBaseClass.SimpleExportInfo
				{
					InternationalReasonForExport = dataIn.InternationalReasonForExport,
					InternationalDescriptionOfGoods = dataIn.InternationalDescriptionOfGoods,
					InternationalDocumentsOnly = dataIn.InternationalDocumentsOnly,
					CommodityNameOrPartNumber = dataIn.CommodityNameOrPartNumber,
					CommodityDescription = dataIn.CommodityDescription,
					CommodityQuantity = dataIn.CommodityQuantity,
					CommodityValue = dataIn.CommodityValue,
					CommodityWeight = dataIn.CommodityWeight,
					CommodityHarmonizeCode = dataIn.CommodityHarmonizeCode,
					CommodityCountryOfManufacture = dataIn.CommodityCountryOfManufacture
				};
			}
		}

		/// <summary>
		/// Precedence is adult, then direct, then any; null counts as false. For example,
		/// adult=false, direct=true, any=true gives Direct.
		/// </summary>
		private static dsBaseClass.SignatureOption SelectSignatureOption(bool? adult, bool? direct, bool? any)
		{
			if (adult.GetValueOrDefault())
				return dsBaseClass.SignatureOption.Adult;

			if (direct.GetValueOrDefault())
				return dsBaseClass.SignatureOption.Direct;

			if (any.GetValueOrDefault())
				return dsBaseClass.SignatureOption.Any;

			return dsBaseClass.SignatureOption.None;
		}

		/// <summary>
		/// The match is case-insensitive on the first character only. For example, "recipient" and
		/// "R" both give Recipient, while "Sender" returns billingType unchanged.
		/// </summary>
		private static dsBaseClass.BillingTypeOptions SelectBillingType(string value, dsBaseClass.BillingTypeOptions billingType)
		{
			if (!string.IsNullOrEmpty(value))
			{
				if (value.StartsWith("T", StringComparison.InvariantCultureIgnoreCase))
					return dsBaseClass.BillingTypeOptions.ThirdParty;

				if (value.StartsWith("R", StringComparison.InvariantCultureIgnoreCase))
					return dsBaseClass.BillingTypeOptions.Recipient;

				if (value.StartsWith("C", StringComparison.InvariantCultureIgnoreCase))
					return dsBaseClass.BillingTypeOptions.Collect;

				if (value.StartsWith("P", StringComparison.InvariantCultureIgnoreCase))
					return dsBaseClass.BillingTypeOptions.Prepaid;
			}

			return billingType;
		}

		/// <summary>
		/// Never returns null: the first non-empty argument, else string.Empty.
		/// </summary>
		private static string FirstValue(string v1, string v2)
		{
			if (!string.IsNullOrEmpty(v1))
				return v1;
			if (!string.IsNullOrEmpty(v2))
				return v2; 
			return string.Empty;
		}

		/// <summary>
		/// Returns the first argument that has a value; both null gives 0.
		/// </summary>
		private static int FirstValue(int? v1, int? v2)
		{
			if (v1.HasValue)
				return v1.Value;
			if (v2.HasValue)
				return v2.Value;
			return 0;
		}

		/// <summary>
		/// Same rule as the int overload, with decimal.Zero when both are null.
		/// </summary>
		private static decimal FirstValue(decimal? v1, decimal? v2)
		{
			if (v1.HasValue)
				return v1.Value;
			if (v2.HasValue)
				return v2.Value;
			return decimal.Zero;
		}

		/// <summary>
		/// Unlike the other overloads this can return null, when neither side has a value.
		/// </summary>
		private static bool? FirstValue(bool? v1, bool? v2)
		{
			if (v1.HasValue)
				return v1.Value;
			if (v2.HasValue)
				return v2.Value;
			return null;
		}
	}
}
