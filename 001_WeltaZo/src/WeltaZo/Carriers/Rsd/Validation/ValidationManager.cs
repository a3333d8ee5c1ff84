/*
 * Builds the Rsd validation rules and the predicates they call. The RsdValidationManager
 * constructor picks a rule set by context.rc: one value adds ship-to and delivery window rules,
 * another adds package dimension and product detail rules, and any other value adds none. Each
 * rule pairs a predicate with a message key, and each RsdValidations predicate takes the same
 * context and returns false when the data it needs is missing.
 */
using System;
using System.Linq;

namespace WeltaZo.Carriers.Rsd.Validation
{
	internal class RsdValidationManager : qg.rh
	{
		public RsdValidationManager(qg.qZ context)
		{
			if (context.rc == qg.qX.qF)
			{
				// The first rule uses qg.ru.rA rather than an RsdValidations method and reports
				// the destination country message key.
				this.Add(new qg.qM
				{
					qT = qg.qE.qF,
					qN = qg.ru.rA,
					qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.Shipment.ServiceDestinationCountryName
				});

				this.Add(new qg.qM
				{
					qT = qg.qE.qF,
					qN = RsdValidations.HasShipToContact,
					qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.Shipment.ShipToContact
				});

				this.Add(new qg.qM
				{
					qT = qg.qE.qF,
					qN = RsdValidations.HasShipToPhoneNumber,
					qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.Shipment.ShipToPhoneNumber
				});

				this.Add(new qg.qM
				{
					qT = qg.qE.qF,
					qN = RsdValidations.HasShipToPostalCode,
					qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.Shipment.ShipToPostalCode
				});

				this.Add(new qg.qM
				{
					qT = qg.qE.qK,
					qN = RsdValidations.HasDeliveryTimeWindow,
					qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.SpecialService.DeliveryTimeWindowRequired
				});
			}
			else if (context.rc == qg.qX.qG)
			{
				this.Add(new qg.qM
				{
					qT = qg.qE.qG,
					qN = RsdValidations.HasLength,
					qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.Package.DimensionRequiredLength
				});

				this.Add(new qg.qM
				{
					qT = qg.qE.qG,
					qN = RsdValidations.HasWidth,
					qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.Package.DimensionRequiredWidth
				});

				this.Add(new qg.qM
				{
					qT = qg.qE.qG,
					qN = RsdValidations.HasHeight,
					qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.Package.DimensionRequiredHeight
				});

				this.Add(new qg.qM
				{
					qT = qg.qE.qL,
					qN = RsdValidations.HasProductDetails,
					qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.Package.ProductDetailsRequired
				});

				this.Add(new qg.qM
				{
					qT = qg.qE.qL,
					qN = RsdValidations.IsProductPriceMoney,
					qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.Package.ProductPriceValueIsMoney
				});
			}
		}
	}

	/// <summary>
	/// Holds only static predicates; the private constructor blocks instantiation.
	/// </summary>
	internal sealed class RsdValidations
	{
		private RsdValidations()
		{
		}

		#region Shipment Validations

		/// <summary>
		/// False when context, gC, its ShipToAddress or the contact name is null, or the name is
		/// empty; a name of only spaces passes because IsNullOrEmpty does not trim.
		/// </summary>
		public static bool HasShipToContact(qg.qZ context)
		{
			if (context == null
				|| context.gC == null
				|| context.gC.ShipToAddress == null
				|| string.IsNullOrEmpty(context.gC.ShipToAddress.ContactName)
			   )
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Same null chain as HasShipToContact, applied to the postal code.
		/// </summary>
		public static bool HasShipToPostalCode(qg.qZ context)
		{
			if (context == null
				|| context.gC == null
				|| context.gC.ShipToAddress == null
				|| string.IsNullOrEmpty(context.gC.ShipToAddress.PostalCode)
			)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Same null chain as HasShipToContact, applied to the phone number.
		/// </summary>
		public static bool HasShipToPhoneNumber(qg.qZ context)
		{
			if (context == null
				|| context.gC == null
				|| context.gC.ShipToAddress == null
				|| string.IsNullOrEmpty(context.gC.ShipToAddress.PhoneNumber)
				)
			{
				return false;
			}

			return true;
		}

		public static bool HasDeliveryTimeWindow(qg.qZ context)
		{
			return true;
		}

		#endregion Shipment Validations

		#region Package Validations

		/// <summary>
		/// A missing package context fails, and so does a length of zero or less; for example 0
		/// fails and 1 passes.
		/// </summary>
		public static bool HasLength(qg.qZ context)
		{
			if (context == null
				|| context.gE == null)
			{
				return false;
			}
			else if (context.gE.Length <= 0)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Same rule as HasLength, applied to Width.
		/// </summary>
		public static bool HasWidth(qg.qZ context)
		{
			if (context == null
				|| context.gE == null)
			{
				return false;
			}
			else if (context.gE.Width <= 0)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Same rule as HasLength, applied to Height.
		/// </summary>
		public static bool HasHeight(qg.qZ context)
		{
			if (context == null
				|| context.gE == null)
			{
				return false;
			}
			else if (context.gE.Height <= 0)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Passes only when the package has a special service whose name equals Product Detail
		/// ignoring case, so product detail or PRODUCT DETAIL also counts.
		/// </summary>
		public static bool HasProductDetails(qg.qZ context)
		{
			if (context == null || context.gE == null)
			{
				return false;
			}

			if (context.gE.SpecialServices == null
				|| !context.gE.SpecialServices.Any(
				    x => string.Compare(x.SpecialServiceName, "Product Detail", true) == 0)
				)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Reads the Product Detail reference's SecondValue as the price; a missing context,
		/// reference or value returns false.
		/// </summary>
		public static bool IsProductPriceMoney(qg.qZ context)
		{
			if (context == null || context.gE == null)
			{
				return false;
			}

			var parameters = new App.Shipping.Support.ShipmentReferenceLookup(context.gE);
			if (parameters == null)
			{
				return false;
			}

			var parameter = parameters.FindByName("Product Detail");
			if (parameter == null)
			{
				return false;
			}

			if (string.IsNullOrEmpty(parameter.SecondValue))
			{
				return false;
			}

			decimal pd;
			// The text is trimmed and parsed with the current culture's number format, allowing a
			// currency symbol, thousands separators, a decimal point and a leading or trailing
			// sign; a value parsed as negative, such as -5, fails, while 0 passes.
			return !(Decimal.TryParse(parameter.SecondValue.Trim(), System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowCurrencySymbol | System.Globalization.NumberStyles.AllowThousands | System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite | System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowTrailingSign, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out pd))
							|| (pd >= 0.0m);
		}

		#endregion Package Validations
	}
}
