using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Fsd
{
    /// notifications info

    [DataContract]
	internal class Notifications
	{

		/* email
				email[]
				required

				An array of email objects that define what email address and notifications will be sent as part of the tracking UI; multiple objects
				(and their corresponding email addresses) can be passed for the same recipient. */

		[DataMember]       
		public List<Email> email { get; set; }


		/* sms
				sms[]
				required

				An array of sms (text) objects that define what phone number and notifications will be sent as part of the tracking UI; multiple
				objects (and their corresponding phone numbers) can be passed for the same recipient. */

		[DataMember]       
		public List<Sms> sms { get; set; }


		/* webHook
				webHook
				required
				A webHook object that defines what webHooks will be sent as part of the tracking UI. */

		[DataMember]       
		public WebHook webHook { get; set; }

	}



	/// notifications and parameters info

	[DataContract]
	internal class Email
	{
		/* recipientType
				string
				required

				Valid values from the Enterprise-Critical Communication Policy:
				SR (Sender)
				ISR (Sender’s Immediate Supervisor)
				DSR (Sender’s Department Supervisor)
				ASR (Sender’s Account Manager)
				Customers can pass multiple SR, ISR, DSR and ASR objects in the email or sms array. */


		[DataMember]       
		public string recipientType { get; set; }


		/* recipientOptInTimestamp
				long
				required

				A positive long value representing the number of milliseconds elapsed since the Unix epoch (00:00:00 UTC, Thursday,
				1 January 1970). */

		[DataMember]      
		public long recipientOptInTimestamp { get; set; }


		/* notifyOnShipment
				bool
				required

				A value of true indicates the recipient for this tracking number would like notifications sent to them when their package ships. */

		[DataMember]       
		public bool notifyOnShipment { get; set; }


		/* notifyOnInTransit
				bool
				required

				A value of true indicates the recipient for this tracking number would like notifications sent to them when their package goes into transit. */

		[DataMember]       
		public bool notifyOnInTransit { get; set; }


		/* notifyOnNextStop
				bool
				required

				A value of true indicates the recipient for this tracking number would like notifications sent to them when their package arrives in the last stop near them. */

		[DataMember]       
		public bool notifyOnNextStop { get; set; }


		/* notifyOnException
				bool
				required

				A value of true indicates the recipient for this tracking number would like notifications sent to them when a system generated exception is generated for their package or a customer initiated exception is generated. */

		[DataMember]       
		public bool notifyOnException { get; set; }


		/* notifyOnDelivery
				bool
				required

				A value of true indicates the recipient for this tracking number would like notifications sent to them when their package is delivered. */

		[DataMember]       
		public bool notifyOnDelivery { get; set; }


		/* locale
				string
				required

				Validated Locales in the path (e.g. en, fr, en_CA, es_MX):
				https://en.wikipedia.org/wiki/List_of_ISO_639-1_codes
				Customers can pass multiple sms objects to the sms array. */

		[DataMember]       
		public string locale { get; set; }


		/* emailAddress
				string
				required

				A valid email address for Sender(s) in the format "mailbox@example.com". */

		[DataMember]       
		public string emailAddress { get; set; }


		/* anyNotify

		A computed value if any notify value is true (i.e. if customer wants to be notified of at least one event) */

		[DataMember]      
		public bool anyNotify { get; set; }


	}


	/// sms

	[DataContract]
	internal class Sms
	{
		/* recipientType
				string
				required

				Valid values from the Enterprise-Critical Communication Policy:
				SR (Sender)
				ISR (Sender’s Immediate Supervisor)
				DSR (Sender’s Department Supervisor)
				ASR (Sender’s Account Manager)
				Customers can pass multiple SR, ISR, DSR and ASR objects in the email or sms array. */

		[DataMember]      
		public string recipientType { get; set; }


		/* notifyOnShipment
				bool
				required

				A value of true indicates the recipient for this tracking number would like notifications sent to them when their package ships. */

		[DataMember]       
		public bool notifyOnShipment { get; set; }


		/* notifyOnInTransit
				bool
				required

				A value of true indicates the recipient for this tracking number would like notifications sent to them when their package goes into transit. */

		[DataMember]       
		public bool notifyOnInTransit { get; set; }


		/* notifyOnNextStop
				bool
				required

				A value of true indicates the recipient for this tracking number would like notifications sent to them when their package is scheduled to be delivered with the next scheduled delivery. */

		[DataMember]       
		public bool notifyOnNextStop { get; set; }


		/* notifyOnException
				bool
				required

				A value of true indicates the recipient for this tracking number would like notifications sent to them when a system generated exception is generated for their package or a customer initiated exception is generated. */

		[DataMember]       
		public bool notifyOnException { get; set; }


		/* notifyOnDelivery
				bool
				required

				A value of true indicates the recipient for this tracking number would like notifications sent to them when their package is delivered. */

		[DataMember]       
		public bool notifyOnDelivery { get; set; }


		/* locale
				string
				required

				Validated Locales in the path (e.g. en, fr, en_CA, es_MX):
				https://en.wikipedia.org/wiki/List_of_ISO_639-1_codes
				Customers can pass multiple sms objects to the sms array. */

		[DataMember]       
		public string locale { get; set; }


		/* phoneNumber
				string
				required

				The phone number. */

		[DataMember]       
		public string phoneNumber { get; set; }


		/* recipientOptInTimestamp
				long
				required

				A positive long value representing the number of milliseconds elapsed since the Unix epoch (00:00:00 UTC, Thursday,
				1 January 1970). */

		[DataMember]       
		public long recipientOptInTimestamp { get; set; }


		/* anyNotify
		 
		A computed value if any notify value is true (i.e. if customer wants to be notified of at least one event) */

		[DataMember]       
		public bool anyNotify { get; set; }

	}




	/* webHook

			Part of the package.notifications object. Defines how a client desires to receive updates via a webHook about the specified tracking
			number. All required fields for the use of the webHook must be provided.
			https://en.wikipedia.org/wiki/Webhook
			https://en.wikipedia.org/wiki/List_of_ISO_639-1_codes */

	[DataContract]
	internal class WebHook
	{

		/* recipientType
				string
				required

				Valid values from the Enterprise-Critical Communication Policy:
				SR (Sender)
				ISR (Sender’s Immediate Supervisor)
				DSR (Sender’s Department Supervisor)
				ASR (Sender’s Account Manager)
				Customers can pass multiple SR, ISR, DSR and ASR objects in the email or sms array. */

		[DataMember]       
		public string recipientType { get; set; }


		/* recipientOptInTimestamp
				long
				required

				A positive long value representing the number of milliseconds elapsed since the Unix epoch (00:00:00 UTC, Thursday,
				1 January 1970). */

		[DataMember]       
		public long recipientOptInTimestamp { get; set; }


		/* notifyOnShipment
				bool
				required

				A value of true indicates the recipient for this tracking number would like notifications sent to them when their package ships. */

		[DataMember]       
		public bool notifyOnShipment { get; set; }


		/* notifyOnInTransit
				bool
				required

				A value of true indicates the recipient for this tracking number would like notifications sent to them when their package goes into transit. */

		[DataMember]       
		public bool notifyOnInTransit { get; set; }


		/* notifyOnException
				bool
				required
				A value of true indicates the recipient for this tracking number would like notifications sent to them when a system generated
				exception is generated for their package or a customer initiated exception is generated. */

		[DataMember]       
		public bool notifyOnException { get; set; }


		/* notifyOnNextStop
				bool
				required

				A value of true indicates the recipient for this tracking number would like notifications sent to them when their package is
				scheduled to be delivered with the next scheduled delivery. */

		[DataMember]       
		public bool notifyOnNextStop { get; set; }


		/* notifyOnDelivery
				bool
				required

				A value of true indicates the recipient for this tracking number would like notifications sent to them when their package is delivered. */

		[DataMember]       
		public bool notifyOnDelivery { get; set; }


		/* locale
				string
				required

				Validated Locales in the path (e.g. en, fr, en_CA, es_MX):
				https://en.wikipedia.org/wiki/List_of_ISO_639-1_codes */

		[DataMember]       
		public string locale { get; set; }


		/* url
				string
				required

				A valid url, in the format "https://www.example.com" */

		[DataMember]       
		public string url { get; set; }

			
		/* version
				int
				required
				The version of the shipper's API to use when calling webHooks. */

		[DataMember]       
		public int version { get; set; }


		/* secret
				string
				required

				The secret to use when invoking webhooks. Used in a HMAC encoding and an x-brivevio-encoding header. */

		[DataMember]       
		public string secret { get; set; }


		/* algorithm
				string
				required

				The hash encoding to use when invoking webhooks. Used in a HMAC encoding and an x-brivevio-encoding header. */

		[DataMember]       
		public string algorithm { get; set; }


	}


}
