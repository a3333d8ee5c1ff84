using System;
using System.Linq;

namespace DalsalorSdkManager
{
	/// <summary>
	/// Class Validators.
	/// </summary>
	internal sealed class Validators
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Validators" /> class.
		/// </summary>
		private Validators()
		{
		}

		/// <summary>
		/// Checks that the transaction mode of the account is supported by the requested service.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns><c>true</c> if the check passes; otherwise <c>false</c>.</returns>
		public static bool IsTransactionModeSupported(Validation.ShipmentValidationContext context)
		{
			// -- Default to TRUE
			if (context == null || context.TargetShipment == null) return true;

			// -- Lookup the requested service
			var template = context.TargetShipment.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;

			// -- Default to TRUE
			if (template == null) return true;

			// -- Get the service settings for the requested service
			var serviceSettings = new Settings.SiteServiceSettings(context.TargetShipment.ShipmentIdentifier.SiteName, template.SiteServiceCode);

			// An account with neither the Domestic nor the International mode, or no account at
			// all, passes. The check only fails when the account's mode is one the service
			// settings do not provide.
			var accounts = AccountResolver.GetUmiAccount(context);
			if (accounts != null)
			{
				// Domestic and International are read only from the account. The shipment's actual
				// destination is not considered.
				if (accounts.TransactionMode == WeltaZo.Integration.DataObjects.Management.UmiTransactionMode.Domestic) return serviceSettings.IsDomesticUmiProvider;
				if (accounts.TransactionMode == WeltaZo.Integration.DataObjects.Management.UmiTransactionMode.International) return serviceSettings.IsInternationalUmiProvider;
			}
			
			// No account, or a mode other than the two above, leaves the check passing.
			return true;
		}
		
		/// <summary>
		/// Checks the miEnable <see cref="WeltaZo.Integration.DataObjects.Management.DalsalorAccountProperties" />
		/// instance value based on the settings in the <see cref="SiteServiceSettings"/> instance for this
		/// property:
		/// <para> IsInternationalUmiProvider </para>
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns><c>true</c> if the check passes; otherwise <c>false</c>.</returns>
		public static bool HasMiEnable(Validation.ShipmentValidationContext context)
		{
			// -- Default to TRUE
			if (context == null || context.TargetShipment == null) return true;

			// -- Lookup the requested service
			var template = context.TargetShipment.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;

			// -- Default to TRUE
			if (template == null) return true;

			// -- Get the service settings for the requested service
			var serviceSettings = new Settings.SiteServiceSettings(context.TargetShipment.ShipmentIdentifier.SiteName, template.SiteServiceCode);

			// -- Check for the setting.
			if (serviceSettings.IsInternationalUmiProvider)
			{
				// -- Fetch the account.
				var accounts = AccountResolver.GetDalsalorAccount(context);
				// When the service needs the international provider but there is no DALSALOR account,
				// the check fails instead of defaulting to true.
				if (accounts == null) return false;
				else return Settings.AccountPropertyReader.GetBoolean(accounts, "miEnable");
			}

			// Services that are not international providers do not need miEnable.
			return true;
		}

		/// <summary>
		/// Checks the package count based on the settings in the <see cref="SiteServiceSettings"/> instance for this
		/// property:
		/// <para>
		/// IsInternationalUmiProvider
		/// </para>
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns><c>true</c> if the check passes; otherwise <c>false</c>.</returns>
		public static bool HasSingleLabelPackage(Validation.ShipmentValidationContext context)
		{
			// -- Default to TRUE
			if (context == null || context.TargetShipment == null) return true;

			// -- Lookup the requested service
			var template = context.TargetShipment.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;

			// -- Default to TRUE
			if (template == null) return true;

			// -- Get the service settings for the requested service
			var serviceSettings = new Settings.SiteServiceSettings(context.TargetShipment.ShipmentIdentifier.SiteName, template.SiteServiceCode);

			// -- Check for the setting.
			if (serviceSettings.IsInternationalUmiProvider)
			{
				// -- Require this.
				return context.TargetShipment.PackageCountForLabels == 1;
			}

			// The single label package rule applies only to international provider services.
			// Everything else passes.
			return true;
		}

		/// <summary>
		/// Checks the status of the packages in the shipment. May not be 'Shipped', 'Closed' or 'Voided' based on the settings in the <see cref="SiteServiceSettings"/> instance for this
		/// property:
		/// <para>
		/// IsInternationalUmiProvider
		/// </para>
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns><c>true</c> if the check passes; otherwise <c>false</c>.</returns>
		public static bool HasNoProcessedPackages(Validation.ShipmentValidationContext context)
		{
			// -- Default to TRUE
			if (context == null || context.TargetShipment == null) return true;

			// -- Lookup the requested service
			var template = context.TargetShipment.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;

			// -- Default to TRUE
			if (template == null) return true;

			// -- Get the service settings for the requested service
			var serviceSettings = new Settings.SiteServiceSettings(context.TargetShipment.ShipmentIdentifier.SiteName, template.SiteServiceCode);

			// -- Check for the setting.
			if (serviceSettings.IsInternationalUmiProvider && context.TargetShipment.Packages != null)
			{
				// -- Require this.
				if (context.TargetShipment.Packages.Any(x => x.Status == WeltaZo.Integration.DataObjects.Shipping.PackageStatus.Shipped || x.Status == WeltaZo.Integration.DataObjects.Shipping.PackageStatus.Closed || x.Status == WeltaZo.Integration.DataObjects.Shipping.PackageStatus.Voided)) return false;
			}

			// Packages with any other status pass, and so does a null package list.
			return true;
		}

		/// <summary>
		/// Checks the miRPF (Return Account #) <see cref="WeltaZo.Integration.DataObjects.Management.DalsalorAccountProperties" />
		/// instance value based on the settings in the <see cref="SiteServiceSettings"/> instance for this
		/// property:
		/// <para> IsInternationalUmiProvider </para>
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns><c>true</c> if the check passes; otherwise <c>false</c>.</returns>
		public static bool HasMiRpf(Validation.ShipmentValidationContext context)
		{
			// -- Default to TRUE
			if (context == null || context.TargetShipment == null) return true;

			// -- Lookup the requested service
			var template = context.TargetShipment.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;

			// -- Default to TRUE
			if (template == null) return true;

			// -- Get the service settings for the requested service
			var serviceSettings = new Settings.SiteServiceSettings(context.TargetShipment.ShipmentIdentifier.SiteName, template.SiteServiceCode);

			// -- Check for the setting.
			if (serviceSettings.IsInternationalUmiProvider)
			{
				// As in HasMiEnable, a missing DALSALOR account fails the check when the setting is on.
				var accounts = AccountResolver.GetDalsalorAccount(context);
				if (accounts == null)
					return false;

				// Only null and "" fail. A value made only of whitespace passes.
				if (string.IsNullOrEmpty(Settings.AccountPropertyReader.GetString(accounts, "miRPF")))
				{
					return false;
				}
			}

			// This is reached either when the setting is off or when miRPF has a value.
			return true;
		}

		/// <summary>
		/// Checks the UmiModel.umiJson miContent.InvoiceSegment.CostCenter <see cref="WeltaZo.Integration.DataObjects.Management.UmiAccountProperties" />
		/// instance value based on the settings in the <see cref="SiteServiceSettings"/> instance for this
		/// property:
		/// <para> IsInternationalUmiProvider </para>
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns><c>true</c> if the check passes; otherwise <c>false</c>.</returns>
		public static bool HasInvoiceSegmentCostCenter(Validation.ShipmentValidationContext context)
		{
			// -- Default to TRUE
			if (context == null || context.TargetShipment == null) return true;
			// The cost center reference is resolved per package, so this check is skipped when
			// there is no target package.
			if (context.TargetPackage == null) return true;

			// -- Lookup the requested service
			var template = context.TargetShipment.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;

			// -- Default to TRUE
			if (template == null) return true;

			// -- Get the service settings for the requested service
			var serviceSettings = new Settings.SiteServiceSettings(context.TargetShipment.ShipmentIdentifier.SiteName, template.SiteServiceCode);

			// -- Check for the setting.
			if (serviceSettings.IsInternationalUmiProvider)
			{
				// Unlike GetDalsalorAccount in HasMiEnable and HasMiRpf, the result is not checked for
				// null before its fields are read. A null account throws here instead of failing
				// the check.
				var accounts = AccountResolver.GetUmiAccount(context);

				// If a cost center value is set, use it
				if (!string.IsNullOrEmpty(accounts.CostCenterValField))
					return true;

				// If no cost center reference, fail this check
				if (string.IsNullOrEmpty(accounts.CostCenterRefField))
					return false;

				// If the cost center reference yields an empty value, fail this check
				if (string.IsNullOrEmpty(Documents.ReferenceFieldResolver.Resolve(context.TargetShipment, context.TargetPackage, accounts.CostCenterRefField)))
					return false;
			}

			// Reached when the setting is off or when the cost center reference resolves to a
			// non-empty value.
			return true;
		}

		/// <summary>
		/// Checks the UmiModel.umiJson miContent.InvoiceSegment.CostCenter <see cref="WeltaZo.Integration.DataObjects.Management.UmiAccountProperties" />
		/// instance value based on the settings in the <see cref="SiteServiceSettings" /> instance for this
		/// property:
		/// <para> IsInternationalUmiProvider </para>
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns><c>true</c> if the check passes; otherwise <c>false</c>.</returns>
		public static bool IsInvoiceSegmentCostCenterValid(Validation.ShipmentValidationContext context)
		{
			// -- Default to TRUE
			if (context == null || context.TargetShipment == null) return true;
			// A target package is needed to resolve the reference field, as in
			// HasInvoiceSegmentCostCenter.
			if (context.TargetPackage == null) return true;

			// -- Lookup the requested service
			var template = context.TargetShipment.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;

			// -- Default to TRUE
			if (template == null) return true;

			// -- Get the service settings for the requested service
			var serviceSettings = new Settings.SiteServiceSettings(context.TargetShipment.ShipmentIdentifier.SiteName, template.SiteServiceCode);

			// -- Check for the setting.
			if (serviceSettings.IsInternationalUmiProvider)
			{
				// Read without a null check, so a missing account throws instead of returning
				// false.
				var accounts = AccountResolver.GetUmiAccount(context);

				// If no cost center value AND no cost center reference, fail this check
				if (string.IsNullOrEmpty(accounts.CostCenterValField) && string.IsNullOrEmpty(accounts.CostCenterRefField))
					return false;
				else
				{
					// Use either the cost center value, or the cost center reference lookup value
					string costCenterVal = !string.IsNullOrEmpty(accounts.CostCenterValField) ? accounts.CostCenterValField : Documents.ReferenceFieldResolver.Resolve(context.TargetShipment, context.TargetPackage, accounts.CostCenterRefField);
					// Every character must be a digit, so "00123" passes and "12-3" fails. When
					// the reference resolves to an empty string, the check passes;
					// HasInvoiceSegmentCostCenter is the check that rejects that case.
					if (!string.IsNullOrEmpty(costCenterVal))
						return costCenterVal.All(x => char.IsDigit(x));
				}
			}

			// Also reached when the resolved cost center is empty; see the digit check above.
			return true;
		}

		/// <summary>
		/// Checks the MailerAlphaCode <see cref="WeltaZo.Integration.DataObjects.Management.UmiAccountProperties" />
		/// instance value based on the settings in the <see cref="SiteServiceSettings"/> instance for this
		/// property:
		/// <para> IsUmiPostalServiceShipmentRequired </para>
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns><c>true</c> if the check passes; otherwise <c>false</c>.</returns>
		public static bool HasMailerAlphaCode(Validation.ShipmentValidationContext context)
		{
			// -- Default to TRUE
			if (context == null || context.TargetShipment == null) return true;
			// This passes whenever there is no target package, even though the mailer code check
			// below does not use the package.
			if (context.TargetPackage == null) return true;

			// -- Lookup the requested service
			var template = context.TargetShipment.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;

			// -- Default to TRUE
			if (template == null) return true;

			// -- Get the service settings for the requested service
			var serviceSettings = new Settings.SiteServiceSettings(context.TargetShipment.ShipmentIdentifier.SiteName, template.SiteServiceCode);

			// -- Check for the setting.
			if (serviceSettings.IsUmiPostalServiceShipmentRequired)
			{
				// Read without a null check, like the cost center checks above.
				var accounts = AccountResolver.GetUmiAccount(context);

				// Check to see if it has a value.
				if (string.IsNullOrEmpty(accounts.MailerAlphaCode))
					return false;
			}

			// Only services that require a postal service shipment need a mailer alpha code.
			return true;
		}

		/// <summary>
		/// Checks the ship to phone number based on the settings in the <see cref="SiteServiceSettings"/> instance for these
		/// properties:
		/// <para> IsInternationalUmiProvider </para>
		/// <para> RequiresUmiSupplementaryDocuments </para>
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns><c>true</c> if the check passes; otherwise <c>false</c>.</returns>
		public static bool HasShipToPhone(Validation.ShipmentValidationContext context)
		{
			// -- Default to TRUE
			if (context == null || context.TargetShipment == null) return true;

			// -- Lookup the requested service
			var template = context.TargetShipment.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;

			// -- Default to TRUE
			if (template == null) return true;

			// -- Get the service settings for the requested service
			var serviceSettings = new Settings.SiteServiceSettings(context.TargetShipment.ShipmentIdentifier.SiteName, template.SiteServiceCode);

			// -- Check for the setting.
			if (serviceSettings.IsInternationalUmiProvider &&		// -- Validate this is an international transaction.
				serviceSettings.RequiresUmiSupplementaryDocuments &&	// -- Validate this service requires supplemetary documents.
				serviceSettings.DalsalorCarrierServiceType != WeltaZo.Integration.DataObjects.Management.CarrierServiceType.Postal &&	// -- Ignore if this is a Mi Postal transaction.
				string.IsNullOrWhiteSpace(context.TargetShipment.ShipToAddress.PhoneNumber))	// -- Fail validation if recipient phone number is not set.
			{
				// All four conditions must hold to fail: postal carrier services skip the phone
				// requirement even when supplementary documents are required.
				return false;
			}

			// Any other combination of settings, or a phone number that is present, passes.
			return true;
		}

		/// <summary>
		/// Checks the ship to phone number and email address based on the settings in the <see cref="SiteServiceSettings"/> instance for this
		/// property:
		/// <para> IsInternationalUmiProvider </para>
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns><c>true</c> if the check passes; otherwise <c>false</c>.</returns>
		public static bool HasShipToContact(Validation.ShipmentValidationContext context)
		{
			// -- Default to TRUE
			if (context == null || context.TargetShipment == null) return true;

			// -- Lookup the requested service
			var template = context.TargetShipment.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;

			// -- Default to TRUE
			if (template == null) return true;

			// -- Get the service settings for the requested service
			var serviceSettings = new Settings.SiteServiceSettings(context.TargetShipment.ShipmentIdentifier.SiteName, template.SiteServiceCode);

			// -- Check for the setting.
			if (serviceSettings.IsInternationalUmiProvider &&		// -- Validate this is an international transaction.
				string.IsNullOrWhiteSpace(context.TargetShipment.ShipToAddress.PhoneNumber) &&  // -- Fail validation if recipient phone number is not set.
				string.IsNullOrWhiteSpace(context.TargetShipment.ShipToAddress.EmailAddress))   // -- Fail validation if recipient email address is not set.
			{
				// Either contact is enough. The check fails only when both the phone number and
				// the email address are blank or whitespace.
				return false;
			}

			// A present phone number or email address passes.
			return true;
		}

		/// <summary>
		/// Checks the shipment export based on the settings in the <see cref="SiteServiceSettings" /> instance for this
		/// property:
		/// <para> IsInternationalUmiProvider </para>
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns><c>true</c> if the check passes; otherwise <c>false</c>.</returns>
		public static bool HasInvoice(Validation.ShipmentValidationContext context)
		{
			// -- Default to TRUE
			if (context == null || context.TargetShipment == null) return true;

			// -- Lookup the requested service
			var template = context.TargetShipment.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;

			// -- Default to TRUE
			if (template == null) return true;

			// -- Get the service settings for the requested service
			var serviceSettings = new Settings.SiteServiceSettings(context.TargetShipment.ShipmentIdentifier.SiteName, template.SiteServiceCode);

			// -- Check for the setting.
			if (serviceSettings.IsInternationalUmiProvider &&	// -- Validate international transaction.
				Geography.StateCodes.IsPuertoRicoState(context.TargetShipment.ShipToAddress.State))		// -- Validate this transaction is going to Puerto Rico.
			{
				// IsPuertoRicoState accepts more codes than "PR" and "VI", but both of those pass
				// here. So only the other codes it accepts go on to need a ShipmentExport. The
				// comparison ignores case, so "pr" and "vi" pass as well.
				if (context.TargetShipment.ShipToAddress.State.Equals("PR", StringComparison.InvariantCultureIgnoreCase)) return true;	// -- The 'PR' state code is exempt from this check.
					 if (context.TargetShipment.ShipToAddress.State.Equals("VI", StringComparison.InvariantCultureIgnoreCase)) return true;	// -- The 'VI' state code is exempt from this check.

				// -- Otherwise, fail validation unless shipment exports have been loaded.
				return context.TargetShipment.ShipmentExport != null;
			}
			else if (string.Compare(context.TargetShipment.ShipToAddress.CountryName, "united states", ignoreCase: true) != 0)
			{
				// The country is compared by the name "united states", ignoring case, not by a
				// country code. Any other spelling, such as "USA", counts as foreign and needs a
				// ShipmentExport.
				return context.TargetShipment.ShipmentExport != null;	// -- Fail validation if recipient country is not United States.
			}

			// US destinations that are not routed to Puerto Rico need no export.
			return true;
		}

		/// <summary>
		/// Checks the <see cref="IntegrationShipment.ShipmentExport" /> value based on the settings in
		/// the <see cref="SiteServiceSettings" /> instance for this
		/// property:
		/// <para> IsInternationalUmiProvider </para>
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns><c>true</c> if the check passes; otherwise <c>false</c>.</returns>
		public static bool HasDescriptionOfGoods(Validation.ShipmentValidationContext context)
		{
			// -- Default to TRUE
			if (context == null || context.TargetShipment == null) return true;

			// -- Lookup the requested service
			var template = context.TargetShipment.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;

			// -- Default to TRUE
			if (template == null) return true;

			// -- Get the service settings for the requested service
			var serviceSettings = new Settings.SiteServiceSettings(context.TargetShipment.ShipmentIdentifier.SiteName, template.SiteServiceCode);

			// -- Check for the setting.
			if (serviceSettings.IsInternationalUmiProvider &&	// -- Validate this is an international transaction.
				Geography.StateCodes.IsPuertoRicoState(context.TargetShipment.ShipToAddress.State))		// -- Validate this transaction is going to Puerto Rico.
			{
				// Same exemption as in HasInvoice: "PR" and "VI" pass with any case, and only the
				// other Puerto Rico codes go on to need a description of goods.
				if (context.TargetShipment.ShipToAddress.State.Equals("PR", StringComparison.InvariantCultureIgnoreCase)) return true;	// -- The 'PR' state code is exempt from this check.
					 if (context.TargetShipment.ShipToAddress.State.Equals("VI", StringComparison.InvariantCultureIgnoreCase)) return true;	// -- The 'VI' state code is exempt from this check.

				// -- Otherwise, fail validation.
				if (context.TargetShipment.ShipmentExport != null && !string.IsNullOrEmpty(context.TargetShipment.ShipmentExport.DescriptionOfGoods)) return true;
				else																							                                   return false;
			}
			else if (string.Compare(context.TargetShipment.ShipToAddress.CountryName, "united states", ignoreCase: true) != 0)
			{
				// Inverted from the Puerto Rico branch above: a missing export passes here, and
				// only an export that is present with an empty DescriptionOfGoods fails. A non-US
				// destination without an export is left to HasInvoice to reject.
				if (context.TargetShipment.ShipmentExport == null || !string.IsNullOrEmpty(context.TargetShipment.ShipmentExport.DescriptionOfGoods)) return true;
				else																							                                   return false;
			}

			// US destinations that are not routed to Puerto Rico need no description.
			return true;
		}

		/// <summary>
		/// Checks that the package has commodities (<see cref="WeltaZo.Integration.DataObjects.Shipping.Package.PackageCommodityList"/>) when the shipment has an export.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns><c>true</c> if the check passes; otherwise <c>false</c>.</returns>
		public static bool HasPackageCommodities(Validation.ShipmentValidationContext context)
		{
			// -- Default to TRUE
			if (context == null || context.TargetShipment == null || context.TargetPackage == null) return true;

			// -- Default to TRUE
			if (context.TargetShipment.ShipmentExport == null) return true;

			// -- Check for package commodities.
			if (context.TargetPackage.PackageCommodityList == null || context.TargetPackage.PackageCommodityList.Length == 0)
				return false;

			// This runs regardless of service settings. Any shipment with an export needs at least
			// one commodity on each package checked.
			return true;
		}

		/// <summary>
		/// Checks the individual package commodities count (<see cref="WeltaZo.Integration.DataObjects.Shipping.Package.PackageCommodityList"/>) based on the settings in the <see cref="SiteServiceSettings" /> instance for this
		/// property:
		/// <para> IsInternationalUmiProvider </para>
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns><c>true</c> if the check passes; otherwise <c>false</c>.</returns>
		public static bool IsPackageCommodityCountValid(Validation.ShipmentValidationContext context)
		{
			// -- Default to TRUE
			if (context == null || context.TargetShipment == null || context.TargetPackage == null) return true;

			// -- Default to TRUE
			if (context.TargetShipment.ShipmentExport == null) return true;

			// -- Check for package commodities.
			if (context.TargetPackage.PackageCommodityList == null || context.TargetPackage.PackageCommodityList.Length == 0)
				return true;

			// -- Lookup the requested service
			var template = context.TargetShipment.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;

			// -- Default to TRUE
			if (template == null) return true;

			// -- Get the service settings for the requested service
			var serviceSettings = new Settings.SiteServiceSettings(context.TargetShipment.ShipmentIdentifier.SiteName, template.SiteServiceCode);

			// -- Check for the setting.
			if (serviceSettings.IsInternationalUmiProvider)
			{
				Documents.AuxiliaryDocumentCollection auxDocuments = new Documents.AuxiliaryDocumentCollection(context.TargetShipment, context.TargetPackage);

				// When the combined package and CN22 label is selected, this check passes and the
				// limit of 30 in IsCombinedLabelCommodityCountValid applies instead. The two
				// checks are built so that only one of them limits the count for a given package.
				if (auxDocuments.HasDocument("Print Combined Package and CN22 Label"))
					return true;

				if (Geography.StateCodes.IsPuertoRicoState(context.TargetShipment.ShipToAddress.State))		// -- Validate this transaction is going to Puerto Rico.
				{
					/*-- Otherwise, fail validation. Enforce maximum package commodity count. */
					return context.TargetPackage.PackageCommodityList.Count() <= 5;
				}
			}

			// Destinations outside Puerto Rico, and services that are not international providers,
			// have no limit here.
			return true;
		}

		/// <summary>
		/// Checks the individual package commodities count (<see cref="WeltaZo.Integration.DataObjects.Shipping.Package.PackageCommodityList"/>) for combined package and CN22 labels based on the settings in the <see cref="SiteServiceSettings" /> instance for this
		/// property:
		/// <para> IsInternationalUmiProvider </para>
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns><c>true</c> if the check passes; otherwise <c>false</c>.</returns>
		public static bool IsCombinedLabelCommodityCountValid(Validation.ShipmentValidationContext context)
		{
			// -- Default to TRUE
			if (context == null || context.TargetShipment == null || context.TargetPackage == null) return true;

			// -- Default to TRUE
			if (context.TargetShipment.ShipmentExport == null) return true;

			// -- Check for package commodities.
			if (context.TargetPackage.PackageCommodityList == null || context.TargetPackage.PackageCommodityList.Length == 0)
				return true;

			// -- Lookup the requested service
			var template = context.TargetShipment.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;

			// -- Default to TRUE
			if (template == null) return true;

			// -- Get the service settings for the requested service
			var serviceSettings = new Settings.SiteServiceSettings(context.TargetShipment.ShipmentIdentifier.SiteName, template.SiteServiceCode);

			// -- Check for the setting.
			return !serviceSettings.IsInternationalUmiProvider || 		// -- Validate international transaction.
				!Geography.StateCodes.IsPuertoRicoState(context.TargetShipment.ShipToAddress.State) ||		// -- Validate this transaction is going to Puerto Rico.
				// -- Otherwise, fail validation if 'Print Combined Package and CN22 Label' Supported Document
				// -- is Selected
				!new Documents.AuxiliaryDocumentCollection(context.TargetShipment, context.TargetPackage).HasDocument("Print Combined Package and CN22 Label") ||
					(context.TargetPackage.PackageCommodityList.Count() <= 30);		// -- Enforce maximum package commodity count.
		}

		/// <summary>
		/// Fails when any supporting document whose name starts with "Content - Hazmat" is present
		/// and the destination state is not hazmat-shippable. This check does not depend on service
		/// settings.
		/// </summary>
		public static bool IsHazmatDestinationValid(Validation.ShipmentValidationContext context)
		{
			if (context == null
				|| context.TargetShipment == null || context.TargetPackage == null)
			{
				// As in the other checks, missing input passes instead of failing.
				return true;
			}

			// -- Fail validation if a hazmat supporting document is present and the destination state does not allow it.
			if (new Documents.AuxiliaryDocumentCollection(context.TargetShipment, context.TargetPackage)
				.Any(x => x.Name.StartsWith("Content - Hazmat")) &&
				!Geography.StateCodes.IsHazmatShippableState(context.TargetShipment.ShipToAddress.State))
			{
				// Only this combination fails. Packages without hazmat documents pass wherever
				// they are sent.
				return false;
			}

			// Also reached when no hazmat document is present.
			return true;
		}

		/// <summary>
		/// Checks the Supported Documents for a Quantum View Ship Notification should it have an email address.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns><c>true</c> if the check passes; otherwise <c>false</c>.</returns>
		public static bool HasValidQuantumViewEmail(Validation.ShipmentValidationContext context)
		{
			// -- Default to TRUE
			if (context == null || context.TargetShipment == null || context.TargetPackage == null) return true;

			// Only the first matching notification document is checked. An absent document passes.
			Documents.AuxiliaryDocumentCollection auxDocuments = new Documents.AuxiliaryDocumentCollection(context.TargetShipment, context.TargetPackage);

			Documents.AuxiliaryDocument match = auxDocuments.FindDocument("Quantum View Ship Notification");
			if (match != null)
			{
				// -- It it has an email, validate it.
				if (string.IsNullOrEmpty(match.EmailAddress)) return false;	// Fail validation if QV Ship Notification doesn't have an email address

				// This is only a check for the presence of "@": "a@" passes, and no further
				// address format is enforced.
				if (!match.EmailAddress.Contains("@")) return false;	// Fail validation if QV Ship Notification doesn't contain an email address
			}

			// Reached when there is no notification document, or when its address contains "@".
			return true;
		}

		/// <summary>
		/// Checks the Supplementary Document for a valid IOSS Registration Number.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns><c>true</c> if the check passes; otherwise <c>false</c>.</returns>
		public static bool HasValidIossRegistrationNumber(Validation.ShipmentValidationContext context)
		{
			// -- Default to TRUE
			if (context == null) return true;

			// -- Default to TRUE
			if (context.TargetShipment == null || context.TargetPackage == null) return true;

			// -- Lookup the requested service
			var requestedService = context.TargetShipment.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;

			// -- Default to TRUE
			if (requestedService == null) return true;

			// -- Default to TRUE
			if (context.TargetShipment.SpecialServices == null || context.TargetShipment.SpecialServices.Length == 0) return true;

			// -- Get the service settings for the requested service
			var serviceSettings = new Settings.SiteServiceSettings(context.SiteName, requestedService.SiteServiceCode);

			// -- Check for the setting.
			if (serviceSettings.RequiresUmiSupplementaryDocuments)
			{
				// -- Map special services to aux documents
				Documents.AuxiliaryDocumentCollection auxDocuments = new Documents.AuxiliaryDocumentCollection(context.TargetShipment, context.TargetPackage);

				// These registration checks run only when the shipment has special services and
				// the service requires supplementary documents. An absent document passes, but one
				// that is present must have a value.
				Documents.AuxiliaryDocument match = auxDocuments.FindDocument("IOSS Registration Number");

				if (match != null)
				{
					if (string.IsNullOrEmpty(match.Value)) return false;
					// The limit of 32 is checked before the pattern. The pattern itself allows at
					// most 11 characters, for example "IMABC123456".
					if (match.Value.Length > 32) return false;

					// ^IM([A-Za-z]{3})([0-9]{1,6})$
					return System.Text.RegularExpressions.Regex.IsMatch(match.Value, @"^IM([A-Za-z]{3})([0-9]{1,6})$");
				}
			}

			// A shipment without the document, or a service without supplementary documents,
			// passes.
			return true;
		}

		/// <summary>
		/// Checks the Supplementary Document for a valid PVA Registration Number.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns><c>true</c> if the check passes; otherwise <c>false</c>.</returns>
		public static bool HasValidPvaNumber(Validation.ShipmentValidationContext context)
		{
			// -- Default to TRUE
			if (context == null) return true;

			// -- Default to TRUE
			if (context.TargetShipment == null || context.TargetPackage == null) return true;

			// -- Lookup the requested service
			var requestedService = context.TargetShipment.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;

			// -- Default to TRUE
			if (requestedService == null) return true;

			// -- Default to TRUE
			if (context.TargetShipment.SpecialServices == null || context.TargetShipment.SpecialServices.Length == 0) return true;

			// -- Get the service settings for the requested service
			var serviceSettings = new Settings.SiteServiceSettings(context.SiteName, requestedService.SiteServiceCode);

			// -- Check for the setting.
			if (serviceSettings.RequiresUmiSupplementaryDocuments)
			{
				// -- Map special services to aux documents
				Documents.AuxiliaryDocumentCollection auxDocuments = new Documents.AuxiliaryDocumentCollection(context.TargetShipment, context.TargetPackage);

				// Like the IOSS check, a missing document passes. The service settings here are
				// looked up with context.SiteName, not ShipmentIdentifier.SiteName.
				Documents.AuxiliaryDocument match = auxDocuments.FindDocument("PVA Registration Number");

				if (match != null)
				{
					if (string.IsNullOrEmpty(match.Value)) return false;
					// The accepted forms are "GB" or "XI" followed by 1 to 12 digits, so at most
					// 14 characters. For example, "GB123456789012" passes, and "gb1" fails because
					// the prefix is case-sensitive.
					if (match.Value.Length > 32) return false;

					return System.Text.RegularExpressions.Regex.IsMatch(match.Value, @"^GB([0-9]{1,12})$") ||
								 System.Text.RegularExpressions.Regex.IsMatch(match.Value, @"^XI([0-9]{1,12})$");
				}
			}

			// Same pass-through as the IOSS check.
			return true;
		}

		/// <summary>
		/// Checks the Supplementary Document for a valid VOEC Registration Number.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns><c>true</c> if the check passes; otherwise <c>false</c>.</returns>
		public static bool HasValidVoeNumber(Validation.ShipmentValidationContext context)
		{
			// -- Default to TRUE
			if (context == null) return true;

			// -- Default to TRUE
			if (context.TargetShipment == null || context.TargetPackage == null) return true;

			// -- Lookup the requested service
			var requestedService = context.TargetShipment.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;

			// -- Default to TRUE
			if (requestedService == null) return true;

			// -- Default to TRUE
			if (context.TargetShipment.SpecialServices == null || context.TargetShipment.SpecialServices.Length == 0) return true;

			// -- Get the service settings for the requested service
			var serviceSettings = new Settings.SiteServiceSettings(context.SiteName, requestedService.SiteServiceCode);

			// -- Check for the setting.
			if (serviceSettings.RequiresUmiSupplementaryDocuments)
			{
				Documents.AuxiliaryDocumentCollection auxDocuments = new Documents.AuxiliaryDocumentCollection(context.TargetShipment, context.TargetPackage);

				// Same gating as the IOSS and PVA checks: no special services, or no such
				// document, means the check passes.
				Documents.AuxiliaryDocument match = auxDocuments.FindDocument("VOEC Registration Number");

				if (match != null)
				{
					if (string.IsNullOrEmpty(match.Value)) return false;
					if (match.Value.Length > 32) return false;

					// "VOEC" plus 1 to 7 digits, for example "VOEC1234567". The prefix is
					// case-sensitive.
					return System.Text.RegularExpressions.Regex.IsMatch(match.Value, @"^VOEC([0-9]{1,7})$");
				}
			}

			// Same pass-through as the IOSS check.
			return true;
		}

		/// <summary>
		/// Checks the Supplementary Document for a valid Vendor Collect ID.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns><c>true</c> if the check passes; otherwise <c>false</c>.</returns>
		public static bool HasValidVendorCollectNumber(Validation.ShipmentValidationContext context)
		{
			// -- Default to TRUE
			if (context == null) return true;

			// -- Default to TRUE
			if (context.TargetShipment == null || context.TargetPackage == null) return true;

			// -- Lookup the requested service
			var requestedService = context.TargetShipment.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;

			// -- Default to TRUE
			if (requestedService == null) return true;

			// -- Default to TRUE
			if (context.TargetShipment.SpecialServices == null || context.TargetShipment.SpecialServices.Length == 0) return true;

			// -- Get the service settings for the requested service
			var serviceSettings = new Settings.SiteServiceSettings(context.SiteName, requestedService.SiteServiceCode);

			// -- Check for the setting.
			if (serviceSettings.RequiresUmiSupplementaryDocuments)
			{
				// Same gating as the other registration checks.
				Documents.AuxiliaryDocumentCollection auxDocuments = new Documents.AuxiliaryDocumentCollection(context.TargetShipment, context.TargetPackage);

				Documents.AuxiliaryDocument match = auxDocuments.FindDocument("Vendor Collect ID");

				// - Null id check
				if (match != null)
				{
					// A vendor collect ID is checked only for presence and length. Any non-empty
					// value of up to 32 characters passes.
					if (string.IsNullOrEmpty(match.Value)) return false;
					if (match.Value.Length > 32) return false;
				}
			}

			// Same pass-through as the other registration checks.
			return true;
		}
	}
}
