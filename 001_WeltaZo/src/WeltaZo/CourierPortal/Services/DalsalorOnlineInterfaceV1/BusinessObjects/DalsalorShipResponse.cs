using System;

namespace WeltaZo.CourierPortal.Services.DalsalorOnlineInterfaceV1.BusinessObjects
{
    /// <summary>
    /// A single DALSALOR commodity declaration to go onto the customs forms.
    /// </summary>
    internal class DalsalorCommodity
	{
		private string description;
		private int quantity;
		private decimal value;
		private int weight;
		private string harmonizedCode;
		private string countryOfManufacture;

		/// <summary>
		/// Gets or sets the description of the good. 
		/// </summary>
		public string Description
		{
			get { return description; }
			set { description = value; }
		}

		/// <summary>
		/// Gets or sets the number of the goods declared.
		/// </summary>
		public int Quantity
		{
			get { return quantity; }
			set { quantity = value; }
		}

		/// <summary>
		/// Gets or sets the value of the good(s).
		/// </summary>
		public decimal Value
		{
			get { return this.value; }
			set { this.value = value; }
		}

		/// <summary>
		/// Gets or sets the weight of the goods in LBS.
		/// </summary>
		public int Weight
		{
			get { return weight; }
			set { weight = value; }
		}

		/// <summary>
		/// Gets or sets the HTS code for the commodity.
		/// </summary>
		public string HarmonizedCode
		{
			get { return harmonizedCode; }
			set { harmonizedCode = value; }
		}

		/// <summary>
		/// Gets or sets the ISO Country Code for the country of manufacture for the commodity.
		/// </summary>
		public string CountryOfManufacture
		{
			get { return countryOfManufacture; }
			set { countryOfManufacture = value; }
		}
	}

	/// <summary>
	/// Business Object Response class.
	/// </summary>
	internal class DalsalorShipResponse
	{
		private bool success;
		private string statusDescription;
		private string allowedMethod;
		private string shipmentIdentificationNumber;
		private string transportationCharges;
		private string fuelSurcharge;
		private string residentialSurcharge;
		private string deliveryAreaSurcharge;
		private string serviceOptionsCharges;
		private string currency;
		private string labelFormat;
		private byte[] labelImage;
		private byte[] internationalFormsImage;
		private string reference;
		private string trackingNumber;

		/// <summary>
		/// Whether the request was successful, in terms of getting through the DALSALOR services.
		/// Examine the respective properties for the specific result of the request.
		/// </summary>
		public bool Success
		{
			get { return success; }
			set { success = value; }
		}

		/// <summary>
		/// Status description from DALSALOR
		/// </summary>
		public string StatusDescription
		{
			get { return statusDescription; }
			set { statusDescription = value; }
		}

		/// <summary>
		/// Allowed Method value from DALSALOR
		/// </summary>
		public string AllowedMethod
		{
			get { return allowedMethod; }
			set { allowedMethod = value; }
		}

		public string ShipmentIdentificationNumber
		{
			get { return shipmentIdentificationNumber; }
			set { shipmentIdentificationNumber = value; }
		}

		/// <summary>
		/// Never returns null; an unset tracking number reads as an empty string.
		/// </summary>
		public string TrackingNumber
		{
			get { return trackingNumber ?? string.Empty; }
			set { trackingNumber = value; }
		}

		public string TransportationCharges
		{
			get { return transportationCharges; }
			set { transportationCharges = value; }
		}

		public string FuelSurcharge
		{
			get { return fuelSurcharge; }
			set { fuelSurcharge = value; }
		}

		public string ResidentialSurcharge
		{
			get { return residentialSurcharge; }
			set { residentialSurcharge = value; }
		}

		public string DeliveryAreaSurcharge
		{
			get { return deliveryAreaSurcharge; }
			set { deliveryAreaSurcharge = value; }
		}

		public string ServiceOptionsCharges
		{
			get { return serviceOptionsCharges; }
			set { serviceOptionsCharges = value; }
		}

		/// <summary>
		/// A charge that is missing or will not parse adds 0, so the total never throws but can
		/// understate the real charges.
		/// </summary>
		public decimal TotalChargesValue
		{
			// Currency is not checked here; all five charges are assumed to share the one
			// Currency.
			get { return TransportationChargesValue + ServiceOptionsChargesValue + FuelSurchargeValue + ResidentialSurchargeValue + DeliveryAreaSurchargeValue; }
		}

		/// <summary>
		/// Each of these values is parsed again on every read; nothing is cached.
		/// </summary>
		public decimal TransportationChargesValue
		{
			get { return ParseDecimal(TransportationCharges); }
		}

		public decimal ServiceOptionsChargesValue
		{
			get { return ParseDecimal(ServiceOptionsCharges); }
		}

		public decimal FuelSurchargeValue
		{
			get { return ParseDecimal(FuelSurcharge); }
		}

		public decimal ResidentialSurchargeValue
		{
			get { return ParseDecimal(ResidentialSurcharge); }
		}

		public decimal DeliveryAreaSurchargeValue
		{
			get { return ParseDecimal(DeliveryAreaSurcharge); }
		}

		public string Currency
		{
			get { return currency; }
			set { currency = value; }
		}

		/// <summary>
		/// Never returns null; an unset reference reads as an empty string.
		/// </summary>
		public string Reference
		{
			get { return reference ?? string.Empty; }
			set { reference = value; }
		}

		public string LabelFormat
		{
			get { return labelFormat; }
			set { labelFormat = value; }
		}

		/// <summary>
		/// The array is returned as stored, not copied, so changes made by a caller also change
		/// this response.
		/// </summary>
		public byte[] LabelImage
		{
			get { return labelImage; }
			set { labelImage = value; }
		}

		public byte[] InternationalFormsImage
		{
			get { return internationalFormsImage; }
			set { internationalFormsImage = value; }
		}

		/// <summary>
		/// Empty or unparsable text yields zero; parsing uses the current culture's number format,
		/// so a comma or dot separator changes the result.
		/// </summary>
		protected virtual decimal ParseDecimal(string value)
		{
			decimal result;
			if (!string.IsNullOrEmpty(value) && Decimal.TryParse(value, out result))
			{
				return result;
			}
			return Decimal.Zero;
		}
	}

	internal class DalsalorLabelRecoveryResponse
	{
		private bool success;
		private string statusDescription;
		private string allowedMethod;
		private string trackingNumber;
		private string imageFormat;
		private byte[] labelImage;
		private DalsalorReceipt receipt;

		public bool Success
		{
			get { return success; }
			set { success = value; }
		}

		public string StatusDescription
		{
			get { return statusDescription; }
			set { statusDescription = value; }
		}

		public string AllowedMethod
		{
			get { return allowedMethod; }
			set { allowedMethod = value; }
		}

		/// <summary>
		/// Unlike DalsalorShipResponse.TrackingNumber, this can return null.
		/// </summary>
		public string TrackingNumber
		{
			get { return trackingNumber; }
			set { trackingNumber = value; }
		}

		public string ImageFormat
		{
			get { return imageFormat; }
			set { imageFormat = value; }
		}

		public byte[] LabelImage
		{
			get { return labelImage; }
			set { labelImage = value; }
		}

		public DalsalorReceipt Receipt
		{
			get { return receipt; }
			set { receipt = value; }
		}
	}

	/// <summary>
	/// Response to a shipment delete request.
	/// </summary>
	internal class DalsalorDeleteResponse
	{
		private bool success;
		private string statusDescription;
		private string allowedMethod;

		public bool Success
		{
			get { return success; }
			set { success = value; }
		}

		public string StatusDescription
		{
			get { return statusDescription; }
			set { statusDescription = value; }
		}

		public string AllowedMethod
		{
			get { return allowedMethod; }
			set { allowedMethod = value; }
		}
	}
}
