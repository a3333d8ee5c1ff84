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
			this.country = RatingLookups.CountryLookup.ResolveCountry(country);
		}

		/// <summary>
		/// Whether the country is known.
		/// </summary>
		public bool OK
		{
			get { return country != null; }
		}

		/// <summary>
		/// The country's stored name.
		/// </summary>
		public string Name
		{
			get { return country == null ? null : country.CountryName; }
		}

		/// <summary>
		/// The country's two-letter ISO code.
		/// </summary>
		public string IsoAlpha2
		{
			get { return country == null ? null : country.IsoAlpha2; }
		}
	}
}
