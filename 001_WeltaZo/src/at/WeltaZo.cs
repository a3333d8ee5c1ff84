using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using App.Shipping.Support;

namespace at
{
    #region ShippingService.cs

	#region ShippingService
	
	/// <summary>
	/// A shipping service offered by a carrier at a site, backed by cached data.
	/// </summary>
	/// <ignore/>
	internal class ShippingService
	{
		// The cached data for this shipping service
		private readonly ShippingServiceCache cache;

		// The key the service was looked up by.
		private readonly string siteName;
		private readonly string siteServiceCode;

		public ShippingService( string siteName, string carrierAbbreviation, string siteServiceCode )
		{
			this.siteName = siteName;
			this.siteServiceCode = siteServiceCode;

			// The key is made from the site, carrier and site service code together. ClearCache
			// builds the same key from the same three values, so both must be given identically to
			// reach the same entry.
			var loaderKey = new SiteCarrierServiceCacheKey( siteName, carrierAbbreviation, siteServiceCode );

			// LoadCache is passed as the loader for this key. The result is held for the life of
			// this instance, so every property below reads from this one cache object.
			this.cache = CacheAccessor.GetOrLoad<ShippingServiceCache>( loaderKey, LoadCache );
		}
	
        /// <summary>
        /// Retrieves the ServiceName of this instance.
        /// </summary>
        public string Name
        {
			get
			{
				// Name is also one of the values GetSpecialServiceByName uses for its lookup.
				return this.cache.ServiceName;
			}
        }
	
		/// <summary>
        /// Returns the service abbreviation from the Cache
        /// </summary>
        public string Abbreviation
        {
			get
			{
				return this.cache.ServiceAbbreviation;
			}
        }

	    /// <summary>
        /// Returns the service description from the Cache
        /// </summary>
        public string Description
        {
			get
			{
				return this.cache.ServiceDescription;
			}
        }

        /// <summary>
        /// Returns true if the service is available at the site
        /// </summary>
        public bool Enabled
        {
			get
			{
				// Enabled reflects ServiceAvailableAtSite, not SupportedBySite; the two flags are
				// stored separately in the cache.
				return this.cache.ServiceAvailableAtSite;
			}
        }

        /// <summary>
        /// The site the service was looked up for.
        /// </summary>
        public string SiteName
        {
			get
			{
				return this.siteName;
			}
        }

        /// <summary>
        /// The site service code the service was looked up by.
        /// </summary>
        public string SiteServiceCode
        {
			get
			{
				return this.siteServiceCode;
			}
        }

        /// <summary>
        /// The carrier name
        /// </summary>
        public virtual string CarrierName
        {
			get
			{
				return this.cache.CarrierName;
			}
        }

        /// <summary>
        /// The minimum transit time
        /// </summary>
        public virtual string TransitTimeMin
        {
			get
			{
				// Transit times are kept as strings and passed through unparsed; no unit or
				// numeric range is enforced here.
				return this.cache.ServiceTransitMin;
			}
        }

        /// <summary>
        /// The maxmimum transit time
        /// </summary>
        public virtual string TransitTimeMax
        {
			get
			{
				return this.cache.ServiceTransitMax;
			}
        }

        /// <summary>
        /// The service's Service Code
        /// </summary>
        public virtual string ServiceCode
        {
			get
			{
				// ServiceCode is the shipping provider's code for the service. It is not the same
				// value as Abbreviation, which comes from ServiceAbbreviation.
				return this.cache.ShippingProviderServiceCode;
			}
        }

        /// <summary>
        /// The CarrierServiceType
        /// </summary>
        public virtual WeltaZo.Integration.DataObjects.Management.CarrierServiceType ServiceType
        {
			get
			{
				return this.cache.CarrierServiceType;
			}
        }

        /// <summary>
        /// The service provider
        /// </summary>
        public virtual string ServiceProvider
        {
			get
			{
				return this.cache.ServiceProvider;
			}
        }

        /// <summary>
        /// Returns true if the requested service allows delivery notifications
        /// </summary>
        public virtual bool DeliveryNotificationsRequested
        {
			get
			{
				// This reports whether delivery notifications are allowed for the service, read
				// straight from the cache.
				return this.cache.DeliveryNotificationsRequested;
			}
        }

        /// <summary>
        /// Returns true for an international service
        /// </summary>
        public virtual bool IsInternational
        {
			get
			{
				return this.cache.IsInternational;
			}
        }

        /// <summary>
        /// Returns true if the service with the specified name is supported for the service
        /// </summary>
        public virtual bool IsSpecialServiceSupported( string specialServiceName )
        {
			// A null SpecialServices list means no special services, so the answer is false rather
			// than an exception. Names match case-insensitively under the current culture, so
			// "Insurance" and "INSURANCE" both count. A null name matches only an entry whose
			// ServiceName is also null.
			return ( this.cache.SpecialServices == null )
				? false
				: this.cache.SpecialServices.Any( x => string.Compare( x.ServiceName, specialServiceName, true ) == 0 );
        }

        /// <summary>
        /// Returns special service for this shipping service.  
        /// A null reference will be returned if the special service
        /// is not supported for requested shipping service
        /// </summary>
        public virtual WeltaZo.Integration.DataObjects.Shipping.SpecialService GetSpecialServiceByName( string name )
        {
	    	// The support check runs first so that an unsupported name returns null without
	    	// calling the lookup. It also means the lookup only ever gets names that appear in
	    	// this service's cached list.
	    	if( !this.IsSpecialServiceSupported( name ) )
				return null;

			// The lookup uses the site and site service this service was built for. The special
			// service name is passed exactly as the caller gave it, not as the cached entry spells
			// it.
			return WeltaZo.Integration.Resources.BusinessLogicLayers.SpecialServiceGateway.GetSpecialService( Fz.CarrierServiceInfo.GetCarrierService( this.siteName, this.siteServiceCode ), this.siteName, this.siteServiceCode, name );
        }

		/// <summary>
		/// The loader receives the key as the base type CacheKey and needs a SiteCarrierServiceCacheKey to read the three values
		/// back out.
		/// </summary>
		private ShippingServiceCache LoadCache( CacheKey key )
		{
			var loaderKey = key as SiteCarrierServiceCacheKey;
			// A key of any other type, or null, fails here with InvalidCastException instead of
			// loading data under the wrong key.
			if( loaderKey == null )
				throw new InvalidCastException( "CacheKey is not a valid ShippingServiceCacheKey" );

			// The three values taken from the key are handed on in the order they are stored in
			// the key.
			return rN.CarriersConfigurationServices.GetShippingServiceCache( loaderKey.SiteName, loaderKey.CarrierAbbreviation, loaderKey.SiteServiceCode );
		}
		
		public static void ClearCache( string siteName, string carrierAbbreviation, string siteServiceCode )
		{
	    	// If any part of the key is null or empty, the method returns without doing anything.
	    	// The constructor has no such check, so an entry loaded with an empty part cannot be
	    	// removed through this method.
	    	if( string.IsNullOrEmpty( siteName ) || string.IsNullOrEmpty( carrierAbbreviation ) || string.IsNullOrEmpty( siteServiceCode ) )
				return;

			// The key is built the same way as in the constructor, so it names the same cached
			// entry that construction used.
			CacheAccessor.Remove<ShippingServiceCache>(new SiteCarrierServiceCacheKey(siteName, carrierAbbreviation, siteServiceCode));
		}
	}
	
	#endregion

	#region ShippingServiceCache
	
	/// <summary>
	/// The generated ShippingServiceCache class which holds the cached data
	/// </summary>
	/// <remarks>
	/// Cached information relevant to a single ShippingService.
	/// </remarks>
	/// <ignore/>
	internal class ShippingServiceCache
	{
		// Private fields
		/// <summary>
		/// The name of the shipping service.
		/// </summary>
		private string serviceName;
		/// <summary>
		/// The short code for this shipping service.
		/// </summary>
		private string serviceAbbreviation;
		/// <summary>
		/// A description of what the shipping service will do for premium customer. 
		/// If this information is blank it will usually be retrieved from a reference site.
		/// </summary>
		private string serviceDescription;
		/// <summary>
		/// Is this a valid Shipping Service for the actual site.
		/// </summary>
		private bool supportedBySite;
		/// <summary>
		/// Indicates if the service is available at the site
		/// </summary>
		private bool serviceAvailableAtSite;
		/// <summary>
		/// The carrier name
		/// </summary>
		private string carrierName;
		/// <summary>
		/// The minimum transit time
		/// </summary>
		private string serviceTransitMin;
		/// <summary>
		/// The maxmimum transit time
		/// </summary>
		private string serviceTransitMax;
		/// <summary>
		/// The code used by the shipping provider to identify the service
		/// </summary>
		private string shippingProviderServiceCode;
		/// <summary>
		/// The CarrierServiceType
		/// </summary>
		private WeltaZo.Integration.DataObjects.Management.CarrierServiceType carrierServiceType;
		/// <summary>
		/// The service provider
		/// </summary>
		private string serviceProvider;
		/// <summary>
		/// Is a recipient email notification for delivery confirmation allowed with the service?
		/// </summary>
		private bool deliveryNotificationsRequested;
        /// <summary>
        /// A list of special services for this shipping service.
        /// </summary>
        private IEnumerable<SpecialServicesCache> specialServices;

		// Constructors
		public ShippingServiceCache()
		{
		}

		#region Properties
		
		/// <summary>
		/// Gets or sets the value for service name
		/// </summary>
		/// <value>
		/// The name of the shipping service.
		/// </value>
		/// <ignore/>
		public string ServiceName 
		{
			get
			{
				return serviceName;
			}
			set
			{
				serviceName = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the value for service abbreviation
		/// </summary>
		/// <value>
		/// The short code for this shipping service.
		/// </value>
		/// <ignore/>
		public string ServiceAbbreviation 
		{
			get
			{
				return serviceAbbreviation;
			}
			set
			{
				serviceAbbreviation = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the value for service description
		/// </summary>
		/// <value>
		/// A description of what the shipping service will do for premium 
		/// customer. If this information is blank it will usually be 
		/// retrieved from a reference site.
		/// </value>
		/// <ignore/>
		public string ServiceDescription 
		{
			get
			{
				return serviceDescription;
			}
			set
			{
				serviceDescription = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the value for supported by site
		/// </summary>
		/// <value>
		/// Is this a valid Shipping Service for the actual site.
		/// </value>
		/// <remarks>
		///  If the Shipping Services have not been updated for a period of time 
		///  this property may contain incorrect information.
		/// </remarks>
		/// <ignore/>
		public bool SupportedBySite
		{
			// ShippingService does not expose this flag; callers see only ServiceAvailableAtSite
			// through Enabled.
			get
			{
				return supportedBySite;
			}
			set
			{
				supportedBySite = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the value for service available at site
		/// </summary>
		/// <value>
		/// Indicates if the service is available at the site
		/// </value>
		/// <ignore/>
		public bool ServiceAvailableAtSite 
		{
			get
			{
				return serviceAvailableAtSite;
			}
			set
			{
				serviceAvailableAtSite = value;
			}
		}

        /// <summary>
        /// Gets or sets the value for CarrierName
        /// </summary>
        public string CarrierName
        {
            get
            {
                return carrierName;
            }
            set
            {
                carrierName = value;
            }
        }

        /// <summary>
        /// Gets or sets the value for ServiceTransitMin
        /// </summary>
        public string ServiceTransitMin
        {
            get
            {
                return serviceTransitMin;
            }
            set
            {
                serviceTransitMin = value;
            }
        }

        /// <summary>
        /// Gets or sets the value for ServiceTransitMax
        /// </summary>
        public string ServiceTransitMax
        {
            get
            {
                return serviceTransitMax;
            }
            set
            {
                serviceTransitMax = value;
            }
        }

        /// <summary>
        /// Gets or sets the value for ShippingProvideServiceCode
        /// </summary>
        public string ShippingProviderServiceCode
        {
            get
            {
                return shippingProviderServiceCode;
            }
            set
            {
                shippingProviderServiceCode = value;
            }
        }

        /// <summary>
        /// Gets or sets the value for CarrierServiceType
        /// </summary>
        public WeltaZo.Integration.DataObjects.Management.CarrierServiceType CarrierServiceType
        {
            get
            {
                return carrierServiceType;
            }
            set
            {
                carrierServiceType = value;
            }
        }

        /// <summary>
        /// Gets or sets the value for ServiceProvider
        /// </summary>
        public string ServiceProvider
        {
            get
            {
                return serviceProvider;
            }
            set
            {
                serviceProvider = value;
            }
        }

        /// <summary>
        /// Gets or sets the value for DeliveryNotificationsRequested
        /// </summary>
        public bool DeliveryNotificationsRequested
        {
            get
            {
                return deliveryNotificationsRequested;
            }
            set
            {
                deliveryNotificationsRequested = value;
            }
        }

        /// <summary>
        /// True for an international service (service indicator "I").
        /// </summary>
        public bool IsInternational { get; set; }

        /// <summary>
        /// Gets or sets the value for SpecialServices
        /// </summary>
        public IEnumerable<SpecialServicesCache> SpecialServices
        {
            get
            {
                // This may be null; IsSpecialServiceSupported treats null the same as an empty
                // list.
                return specialServices;
            }
            set
            {
                specialServices = value;
            }
        }
		
		#endregion
		
	} //End of ShippingServiceCache class
	
	#endregion

	#region SpecialServicesCache
	
	/// <summary>
	/// The generated SpecialServicesCache class which holds the cached data
	/// </summary>
	/// <remarks>
	/// Cached information relevant to a single special service.
	/// </remarks>
	/// <ignore/>
	internal class SpecialServicesCache
	{
	    // Private implementations
        /// <summary>
		/// The name of the special service.
		/// </summary>
		private string serviceName;
		/// <summary>
		/// A description of what the special service will do for the premium 
		/// customer. If this information is blank it will usually be 
		/// retrieved from a reference site.
		/// </summary>
		private string serviceDescription;
		/// <summary>
		/// Indicates if the special service is available at the site
		/// </summary>
		private bool serviceAvailableAtSite;
		/// <summary>
		/// Is a recipient email notification for delivery confirmation 
		/// allowed with the special service?
		/// </summary>
		private bool deliveryNotificationsRequested;

		// Genreated properties

		/// <summary>
		/// Gets or sets the value for service name
		/// </summary>
		/// <value>
		/// The name of the special service.
		/// </value>
		/// <ignore/>
		public string ServiceName
		{
			get
			{
				return serviceName;
			}
			set
			{
				serviceName = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the value for service description
		/// </summary>
		/// <value>
		/// A description of what the special service will do for the premium 
		/// customer. If this information is blank it will usually be 
		/// retrieved from a reference site.
		/// </value>
		/// <ignore/>
		public string ServiceDescription
		{
			get
			{
				return serviceDescription;
			}
			set
			{
				serviceDescription = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the value for service available at site
		/// </summary>
		/// <value>
		/// Indicates if the special service is available at the site
		/// </value>
		/// <ignore/>
		public bool ServiceAvailableAtSite
		{
			get
			{
				return serviceAvailableAtSite;
			}
			set
			{
				serviceAvailableAtSite = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the value for service DeliveryNotificationsRequested
		/// </summary>
		/// <value>
		/// Is a recipient email notification for delivery confirmation 
		/// allowed with the special service?
		/// </value>
		/// <ignore/>
		public bool DeliveryNotificationsRequested
		{
			get
			{
				return deliveryNotificationsRequested;
			}
			set
			{
				deliveryNotificationsRequested = value;
			}
		}
		
	} //End of SpecialServicesCache class
	
	#endregion

    #endregion 
}
