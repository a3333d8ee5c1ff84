namespace WeltaZo.Carriers.Lso.PartnerShippingServices.Locator
{
	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Xml.Serialization;


	/// <summary>
	/// Generates the request for the RetrieveDropBoxes Web Service.
	/// </summary>
	[System.SerializableAttribute()]
	[XmlType(Namespace="https://services.lso.com/LocatorService/v1_6")]
	[DebuggerStepThrough()]
	[GeneratedCode("System.Xml", "4.6.1067.0")]
	[DesignerCategory("code")]
	public class RetrieveDropBoxesRequest: WebServiceRequest
	{
	}

	/// <summary>
	/// Generates the request for the RetrieveServiceAreas Web Service.
	/// </summary>
	[System.SerializableAttribute()]
	[XmlType(Namespace="https://services.lso.com/LocatorService/v1_6")]
	[DebuggerStepThrough()]
	[GeneratedCode("System.Xml", "4.6.1067.0")]
	[DesignerCategory("code")]
	public class RetrieveServiceAreasRequest: WebServiceRequest
	{
		#region fields

		/// <summary>
		/// Indicates whether to get all service areas or to filter the search by 
		/// certain criterion.
		/// </summary>
		public bool FilteredSearch;

		/// <summary>
		/// Filters the service areas search to the matching zip code. Applicable
		/// only when FilteredSearch = true.
		/// </summary>
		public string ZipCodeFilter;

		/// <summary>
		/// Filters the service areas search to the matching country. Applicable
		/// only when FilteredSearch = true.
		/// </summary>
		public Country CountryFilter;

		#endregion
	}

	/// <summary>
	/// </summary>
	[System.SerializableAttribute()]
	[XmlInclude(typeof(RetrieveServiceAreasRequest))]
	[XmlInclude(typeof(RetrieveDropBoxesRequest))]
	[XmlType(Namespace="https://services.lso.com/LocatorService/v1_6")]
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

	/// <summary>
	/// </summary>
	[System.SerializableAttribute()]
	[XmlType(Namespace="https://services.lso.com/LocatorService/v1_6")]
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
	[XmlType(Namespace="https://services.lso.com/LocatorService/v1_6")]
	[DebuggerStepThrough()]
	[GeneratedCode("System.Xml", "4.6.1067.0")]
	[DesignerCategory("code")]
	public class Address
	{
		#region fields

		public string Line1;

		public string Line2;

		public string Line3;

		public string City;

		public string State;

		/// <summary>
		/// Postal Code (USPS standards).
		/// </summary>
		public string ZipCode;

		public Country Country;

		#endregion
	}

	/// <summary>
	/// </summary>
	[System.SerializableAttribute()]
	[XmlType(Namespace="https://services.lso.com/LocatorService/v1_6")]
	[DebuggerStepThrough()]
	[GeneratedCode("System.Xml", "4.6.1067.0")]
	[DesignerCategory("code")]
	public class DropBoxInfo
	{
		#region fields

		public string BuildingOrOfficePark;

		public string DetailedLocationDescription;

		public Address PhysicalAddress;

		public string PickupTime;

		[XmlElement(IsNullable=true)]
		public double? Latitude;

		[XmlElement(IsNullable=true)]
		public double? Longitude;

		#endregion
	}

	/// <summary>
	/// </summary>
	[System.SerializableAttribute()]
	[XmlType(Namespace="https://services.lso.com/LocatorService/v1_6")]
	[DebuggerStepThrough()]
	[GeneratedCode("System.Xml", "4.6.1067.0")]
	[DesignerCategory("code")]
	public class ServiceArea
	{
		#region fields

		public string ZipCode;

		public Country Country;

		public string CityCode;

		public string CityName;

		public string State;

		public string SameDayPickupCutOffTime;

		public string LastPickupTime;

		public ServiceType[] AvailableServiceTypes;

		public string SameDayServiceCallInTime;

		public string SameDayServiceReadyTime;

		public string BasicServiceCommitmentTime;

		public string DeliveryLocation;

		public bool Core;

		public bool ECommercePricingAvailable;

		#endregion
	}

	/// <summary>
	/// </summary>
	[System.SerializableAttribute()]
	[XmlInclude(typeof(RetrieveServiceAreasResponse))]
	[XmlInclude(typeof(RetrieveDropBoxesResponse))]
	[XmlInclude(typeof(WebServiceResponse))]
	[XmlType(Namespace="https://services.lso.com/LocatorService/v1_6")]
	[DebuggerStepThrough()]
	[GeneratedCode("System.Xml", "4.6.1067.0")]
	[DesignerCategory("code")]
	public abstract class ServiceResponse
	{
	}

	/// <summary>
	/// </summary>
	[System.SerializableAttribute()]
	[XmlInclude(typeof(RetrieveServiceAreasResponse))]
	[XmlInclude(typeof(RetrieveDropBoxesResponse))]
	[XmlType(Namespace="https://services.lso.com/LocatorService/v1_6")]
	[DebuggerStepThrough()]
	[GeneratedCode("System.Xml", "4.6.1067.0")]
	[DesignerCategory("code")]
	public abstract class WebServiceResponse: ServiceResponse
	{
	}

	/// <summary>
	/// Returns a list of drop boxes available in a given city.
	/// </summary>
	[System.SerializableAttribute()]
	[XmlType(Namespace="https://services.lso.com/LocatorService/v1_6")]
	[DebuggerStepThrough()]
	[GeneratedCode("System.Xml", "4.6.1067.0")]
	[DesignerCategory("code")]
	public class RetrieveDropBoxesResponse: WebServiceResponse
	{
		#region fields

		public DropBoxInfo[] DropBoxes;

		#endregion
	}

	/// <summary>
	/// </summary>
	[System.SerializableAttribute()]
	[XmlType(Namespace="https://services.lso.com/LocatorService/v1_6")]
	[DebuggerStepThrough()]
	[GeneratedCode("System.Xml", "4.6.1067.0")]
	[DesignerCategory("code")]
	public class RetrieveServiceAreasResponse: WebServiceResponse
	{
		#region fields

		public ServiceArea[] ServiceAreas;

		#endregion
	}

	/// <summary>
	/// </summary>
	[System.SerializableAttribute()]
	[XmlInclude(typeof(RetrieveServiceAreasRequest))]
	[XmlInclude(typeof(RetrieveDropBoxesRequest))]
	[XmlInclude(typeof(WebServiceRequest))]
	[XmlType(Namespace="https://services.lso.com/LocatorService/v1_6")]
	[DebuggerStepThrough()]
	[GeneratedCode("System.Xml", "4.6.1067.0")]
	[DesignerCategory("code")]
	public abstract class ServiceRequest
	{
	}
}
