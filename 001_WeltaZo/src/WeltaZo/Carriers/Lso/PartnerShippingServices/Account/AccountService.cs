namespace WeltaZo.Carriers.Lso.PartnerShippingServices.Account
{
	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Xml.Serialization;


	/// <summary>
	/// Generates the request for the VerifyAccount Web Service.
	/// </summary>
	[System.SerializableAttribute()]
	[XmlType(Namespace="https://services.lso.com/AccountService/v1_6")]
	[DebuggerStepThrough()]
	[GeneratedCode("System.Xml", "4.6.1067.0")]
	[DesignerCategory("code")]
	public class VerifyAccountRequest: WebServiceRequest
	{
		#region fields

		public CustomerContext Customer;

		/// <summary>
		/// The street number portion of the street address for the billing address of
		/// the account.
		/// </summary>
		public string BillingStreetNumber;

		/// <summary>
		/// The city of the billing address for the account.
		/// </summary>
		public string BillingCity;

		/// <summary>
		/// The state of the billing address for the account.
		/// </summary>
		public string BillingState;

		/// <summary>
		/// The zip code of the billing address for the account.
		/// </summary>
		public string BillingZipCode;

		#endregion
	}

	/// <summary>
	/// </summary>
	[System.SerializableAttribute()]
	[XmlType(Namespace="https://services.lso.com/AccountService/v1_6")]
	[DebuggerStepThrough()]
	[GeneratedCode("System.Xml", "4.6.1067.0")]
	[DesignerCategory("code")]
	public class CustomerContext
	{
		#region fields

		public int AccountNumber;

		#endregion
	}

	/// <summary>
	/// </summary>
	[System.SerializableAttribute()]
	[XmlInclude(typeof(VerifyAccountResponse))]
	[XmlInclude(typeof(WebServiceResponse))]
	[XmlType(Namespace="https://services.lso.com/AccountService/v1_6")]
	[DebuggerStepThrough()]
	[GeneratedCode("System.Xml", "4.6.1067.0")]
	[DesignerCategory("code")]
	public abstract class ServiceResponse
	{
	}

	/// <summary>
	/// </summary>
	[System.SerializableAttribute()]
	[XmlInclude(typeof(VerifyAccountResponse))]
	[XmlType(Namespace="https://services.lso.com/AccountService/v1_6")]
	[DebuggerStepThrough()]
	[GeneratedCode("System.Xml", "4.6.1067.0")]
	[DesignerCategory("code")]
	public abstract class WebServiceResponse: ServiceResponse
	{
	}

	/// <summary>
	/// </summary>
	[System.SerializableAttribute()]
	[XmlType(Namespace="https://services.lso.com/AccountService/v1_6")]
	[DebuggerStepThrough()]
	[GeneratedCode("System.Xml", "4.6.1067.0")]
	[DesignerCategory("code")]
	public class VerifyAccountResponse: WebServiceResponse
	{
	}

	/// <summary>
	/// </summary>
	[System.SerializableAttribute()]
	[XmlType(Namespace="https://services.lso.com/AccountService/v1_6")]
	[DebuggerStepThrough()]
	[GeneratedCode("System.Xml", "4.6.1067.0")]
	[DesignerCategory("code")]
	public class AuthenticationContext
	{
		#region fields

		public string Username;

		public string Password;

		#endregion
	}

	/// <summary>
	/// </summary>
	[System.SerializableAttribute()]
	[XmlInclude(typeof(VerifyAccountRequest))]
	[XmlInclude(typeof(WebServiceRequest))]
	[XmlType(Namespace="https://services.lso.com/AccountService/v1_6")]
	[DebuggerStepThrough()]
	[GeneratedCode("System.Xml", "4.6.1067.0")]
	[DesignerCategory("code")]
	public abstract class ServiceRequest
	{
	}

	/// <summary>
	/// </summary>
	[System.SerializableAttribute()]
	[XmlInclude(typeof(VerifyAccountRequest))]
	[XmlType(Namespace="https://services.lso.com/AccountService/v1_6")]
	[DebuggerStepThrough()]
	[GeneratedCode("System.Xml", "4.6.1067.0")]
	[DesignerCategory("code")]
	public abstract class WebServiceRequest: ServiceRequest
	{
		#region fields

		/// <summary>
		/// Specifies the authentication of the customer and the partner currently
		/// logged to LSO's Web Services.
		/// </summary>
		public AuthenticationContext AuthenticationInfo;

		#endregion
	}
}
