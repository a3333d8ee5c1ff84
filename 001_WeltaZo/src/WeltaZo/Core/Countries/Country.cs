namespace WeltaZo.Core.Countries
{
	/// <summary>
	/// A country looked up by any of its names or ISO codes, giving its stored name.
	/// </summary>
	internal class Country
	{
		private readonly WeltaZo.Integration.DataObjects.Rating.Country country;

		public Country(string country)
		{
			this.country = rN.CountryLookup.FindCountry(country);
		}

		/// <summary>
		/// Whether the country is known.
		/// </summary>
		public bool OK
		{
			get { return !string.IsNullOrEmpty(country.CountryName); }
		}

		/// <summary>
		/// The country's stored name.
		/// </summary>
		public string Name
		{
			get { return country.CountryName; }
		}
	}
}
