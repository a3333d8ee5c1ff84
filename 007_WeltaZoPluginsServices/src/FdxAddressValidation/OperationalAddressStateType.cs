namespace WeltaZo.Plugins.Services.FdxAddressValidation
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1098.0")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://fedex.com/ws/addressvalidation/v4")]
	public enum OperationalAddressStateType
	{

		/// <remarks/>
		NORMALIZED,

		/// <remarks/>
		RAW,

		/// <remarks/>
		STANDARDIZED,
	}
}
