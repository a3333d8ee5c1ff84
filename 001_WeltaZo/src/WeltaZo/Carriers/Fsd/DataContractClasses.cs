using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Fsd
{ 
    /// contactDetail info

    [DataContract]
	internal class Contact
	{

		/* personName
				string
				optional

				The name of the contact person. */

		[DataMember]       
		public string personName { get; set; }


		/* companyName
				string
				optional

				The name of the company. */

		[DataMember]       
		public string companyName { get; set; }


		/* phoneNumber
				string
				optional

				The phone number. */

		[DataMember]       
		public string phoneNumber { get; set; }


		/* phoneExtension
				string
				optional

				The extension number, used if the phone number provided points to a PBX system. */

		[DataMember]       
		public string phoneExtension { get; set; }


		/* emailAddress
				string
				optional

				The email address. */

		[DataMember]       
		public string emailAddress { get; set; }


	}

	/// supportDetail info

	[DataContract]
	internal class SupportContact
	{

		/* phoneNumber
				string
				optional

				The phone number. */

		[DataMember]       
		public string phoneNumber { get; set; }


		/* emailAddress
				string
				optional

				The email address.  */

		[DataMember]       
		public string emailAddress { get; set; }


		/* url
				string
				optional

				A valid url, in the format "https://www.example.com" */

		[DataMember]       
		public string url { get; set; }


	}

	
	/// sender info

	[DataContract]
	internal class Shipper
	{

		/* accountNumber
				string
				optional

				An account number for this shipper. Note that an account must be found in the sandbox or production environment in
				order for partial amounts to shown when booking this shipment (when setting service code to B2BS, for example). */

		[DataMember]       
		public string accountNumber { get; set; }


		/* displayImage
				displayImage
				required

				The object containing the URL of a logo or stock image that will be shown in the customer's UI or picked up via API when the
				tracking number is queried. */

		[DataMember]       
		public DisplayImage displayImage { get; set; }


		/* displayName
				string
				required

				The name of the sender shown in the UI. REQUIRED if no contact.company is supplied. */

		[DataMember]       
		public string displayName { get; set; }


		/* contact
				contactDetail[]
				optional

				The detailed contact information for this sender, including its company name, phone number and email address. Note that
				only one contact detail object should be specified in the array. */

		[DataMember]       
		public Contact contact { get; set; }


		/* supportContact
				supportDetail[]
				optional

				Contact information for the sender's support organization, including a URL to their help desk, their support phone number and
				their support email address.  Note that only one contact detail object should be specified in the array. */

		[DataMember]       
		public SupportContact supportContact { get; set; }


	}

	
	/// consignee/destination

	[DataContract]
	internal class Recipient
	{

		/* accountNumber
				string
				optional

				An account number for this recipient. */

		[DataMember]       
		public string accountNumber { get; set; }


		/* displayImage
				displayImage
				required

				The URL of a logo or stock image that will be shown in the customer's UI or picked up via API when the tracking number is queried. */

		[DataMember]       
		public DisplayImage displayImage { get; set; }


		/* displayName
				string
				required

				The name of the recipient shown in the UI. REQUIRED if no contact.companyName is supplied. */

		[DataMember]       
		public string displayName { get; set; }


		/* contact
				contactDetail[]
				optional

				The detailed contact information for this recipient, including his company name, phone number and his email address. Note that
				only one contact detail object should be specified in the array. */

		[DataMember]       
		public Contact contact { get; set; }


		/* supportContact
				supportDetail[]
				optional

				Contact information for the recipient's support organization, including a URL to their help desk, their support phone number
				and their support email address.  Note that only one contact detail object should be specified in the array. */

		[DataMember]       
		public SupportContact supportContact { get; set; }


	}


	/// totalDeclaredVal info

	[DataContract]
	internal class TotalDeclaredValue
	{
		/* currencyCode
				    string
				    Optional

				    The currency abbreviation for the amount being declared for all packages in the request.

				    ISO 4217 currency code defines three letters as specified in
				    https://www.six-group.com/en/products-services/financial-information/data-standards.html#scrollTo=six-snb-iso-4217-currency-codes*/

		[DataMember]       
		public string currencyCode { get; set; }


		/* amount
				    int
				    Optional

				    The whole number amount being declared for all packages in the request. */

		[DataMember]       
		public int amount { get; set; }


	}


	/// item

	[DataContract]
	internal class Item
	{
		/* name
				string
				optional
				The name of the item. */

		[DataMember]       
		public string name { get; set; }


		/* description
				string
				optional
				The description of the item. */

		[DataMember]       
		public string description { get; set; }


		/* quantity
				int
				required
				The number of the item being shipped. */

		[DataMember]       
		public int quantity { get; set; }


		/* sku
				string
				optional
				The value of the stock keeping unit (SKU) for the item. */

		[DataMember]       
		public string sku { get; set; }


		/* displayImage
				displayImage
				optional

				The URL of a logo or stock image that will be shown in the customer's UI */

		[DataMember]       
		public DisplayImage displayImage { get; set; }


	}

	//Package can contain weight, dimensions, declaredValue

	///package > weight info
	[DataContract]
	internal class Weight
	{
		/* units
				string
				required
				The mass (weight) units, e.g. "KG", "LB", "GR" */

		[DataMember]       
		public string units { get; set; }


		/* value
				int
				required
				The value of the weight of the package being shipped. */

		[DataMember]       
		public int value { get; set; }


	}


	///package > dimensions info

	[DataContract]
	internal class Dimensions
	{
		/* length
				    int
				    required
				    The value of the length of the package being shipped. */

		[DataMember]       
		public int length { get; set; }


		/* width
				    int
				    required
				    The value of the width of the package being shipped. */

		[DataMember]       
		public int width { get; set; }


		/* height
				    int
				    required
				    The value of the height of the package being shipped. */

		[DataMember]       
		public int height { get; set; }


		/* units
				    string
				    required
				    The measurement units, e.g. "IN", "CM" */

		[DataMember]       
		public string units { get; set; }


	}

	/// package info

	[DataContract]
	internal class Package
	{
		/* trackingNumber
                string
                required

                SAP Delivery number */

		[DataMember]       
		public string trackingNumber { get; set; }


		/* refId
				string
				required

				SAP Delivery number */

		[DataMember]       
		public string refId { get; set; }


		/* items
				<array>[item]
				required
				A collection of items being shipped. */

		[DataMember]       
		public List<Item> items { get; set; }


		/* weight
				weight
				optional
				The weight of the package being shipped. */

		[DataMember]       
		public Weight weight { get; set; }


		/* dimensions
				dimensions
				optional
				The dimensions of the package being shipped */

		[DataMember]       
		public Dimensions dimensions { get; set; }


		/* declaredValue
				declaredValue
				optional
				Object defining how a desired declared value will be set for the package being shipped. */

		[DataMember]       
		public DeclaredValue declaredValue { get; set; }


	}




	/// ExternalReferences

	[DataContract]
	internal class ExternalReferences
	{
        /* poNumber
                string
                Optional


                UI: Alphanumeric, letters, numbers and dashes allowed. Max length is 1024.

                Display Name: Customer Reference.

                The Purchase Order (PO) number for the customer transaction associated with the tracking number. */

        [DataMember]       
		public string poNumber { get; set; }


		/* deptNumber
				string
				Optional

				UI: Alphanumeric, letters, numbers and dashes allowed. Max length is 1024.

				Display Name: Department.

				The department number associated with the customer transaction associated with the tracking number. */

		[DataMember]       
		public string deptNumber { get; set; }


		/* rmaNumber
				string
				Optional
				UI: Alphanumeric, letters, numbers and dashes allowed. Max length is 1024.

				Display Name: RMA Number.

				The Return Merchandise Authorization (RMA) number for the customer transaction associated with the tracking number. */

		[DataMember]       
		public string rmaNumber { get; set; }


		/* invoiceNumber
				string
				Optional

				UI: Alphanumeric, letters, numbers and dashes allowed. Max length is 1024.

				Display Name: Invoice Number.

				The Invoice number for the customer transaction associated with the tracking number */

		[DataMember]       
		public string invoiceNumber { get; set; }


		/* url
				string
				Optional

				A valid url, in the format "https://www.example.com" */

		[DataMember]       
		public string url { get; set; }


		/* other
				    string
				    Optional

				    UI: Alphanumeric, letters, numbers and dashes allowed. Max length is 1024.

				    Display name is passed into the partner's proprietary field. */

		[DataMember]       
		public string other { get; set; }


	}



}
