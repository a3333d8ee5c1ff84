using System.Configuration;

namespace WeltaZo.Integration.Resources
{
    /// <summary>
    /// An entry with a name: a service with its location, or a carrier certification.
    /// </summary>
    public class NamedConfigElement : ConfigurationElement
    {
        [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
        public string Name
        {
            get { return (string)this["name"]; }
            set { this["name"] = value; }
        }
    }

    /// <summary>
    /// Where a service runs: an absolute http(s) URL names the web service, anything else (empty, a
    /// relative path, a file URI) means the service runs in this process.
    /// </summary>
    public class ServiceElement : NamedConfigElement
    {
        [ConfigurationProperty("location", DefaultValue = "")]
        public string Location
        {
            get { return (string)this["location"]; }
            set { this["location"] = value; }
        }
    }

    /// <summary>
    /// A carrier certification: whether it is enabled, with its credentials and data.
    /// </summary>
    public class CertificationElement : NamedConfigElement
    {
        [ConfigurationProperty("enabled", DefaultValue = false)]
        public bool Enabled
        {
            get { return (bool)this["enabled"]; }
            set { this["enabled"] = value; }
        }

        [ConfigurationProperty("uid", DefaultValue = "")]
        public string Uid
        {
            get { return (string)this["uid"]; }
            set { this["uid"] = value; }
        }

        [ConfigurationProperty("pwd", DefaultValue = "")]
        public string Pwd
        {
            get { return (string)this["pwd"]; }
            set { this["pwd"] = value; }
        }

        [ConfigurationProperty("data", DefaultValue = "")]
        public string Data
        {
            get { return (string)this["data"]; }
            set { this["data"] = value; }
        }
    }

    public class NamedConfigElementCollection<T> : ConfigurationElementCollection where T : NamedConfigElement, new()
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new T();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((T)element).Name;
        }

        public T Get(string name)
        {
            return (T)BaseGet(name);
        }
    }

    /// <summary>
    /// The weltaZo/service.config section: &lt;services&gt;&lt;add name="Shipping" location="..."/&gt;...
    /// </summary>
    public class ServiceConfigSection : ConfigurationSection
    {
        public const string SectionName = "weltaZo/service.config";

        [ConfigurationProperty("services")]
        public NamedConfigElementCollection<ServiceElement> Services
        {
            get { return (NamedConfigElementCollection<ServiceElement>)this["services"]; }
        }
    }

    /// <summary>
    /// The weltaZo/certification.config section: &lt;certifications&gt;&lt;add name="FDX" enabled="true" .../&gt;...
    /// </summary>
    public class CertificationConfigSection : ConfigurationSection
    {
        public const string SectionName = "weltaZo/certification.config";

        [ConfigurationProperty("certifications")]
        public NamedConfigElementCollection<CertificationElement> Certifications
        {
            get { return (NamedConfigElementCollection<CertificationElement>)this["certifications"]; }
        }
    }

    /// <summary>
    /// The name and address a licence gives the company or one of its sites, with the carriers
    /// (comma separated abbreviations) licensed there.
    /// </summary>
    public class LicenseAddressElement : ConfigurationElement
    {
        [ConfigurationProperty("companyName", IsRequired = true, IsKey = true)]
        public string CompanyName { get { return (string)this["companyName"]; } }

        [ConfigurationProperty("contactName", DefaultValue = "")]
        public string ContactName { get { return (string)this["contactName"]; } }

        [ConfigurationProperty("addressLine1", DefaultValue = "")]
        public string AddressLine1 { get { return (string)this["addressLine1"]; } }

        [ConfigurationProperty("addressLine2", DefaultValue = "")]
        public string AddressLine2 { get { return (string)this["addressLine2"]; } }

        [ConfigurationProperty("addressLine3", DefaultValue = "")]
        public string AddressLine3 { get { return (string)this["addressLine3"]; } }

        [ConfigurationProperty("city", DefaultValue = "")]
        public string City { get { return (string)this["city"]; } }

        [ConfigurationProperty("state", DefaultValue = "")]
        public string State { get { return (string)this["state"]; } }

        [ConfigurationProperty("postalCode", DefaultValue = "")]
        public string PostalCode { get { return (string)this["postalCode"]; } }

        [ConfigurationProperty("countryName", DefaultValue = "")]
        public string CountryName { get { return (string)this["countryName"]; } }

        [ConfigurationProperty("phoneNumber", DefaultValue = "")]
        public string PhoneNumber { get { return (string)this["phoneNumber"]; } }

        [ConfigurationProperty("faxNumber", DefaultValue = "")]
        public string FaxNumber { get { return (string)this["faxNumber"]; } }

        [ConfigurationProperty("emailAddress", DefaultValue = "")]
        public string EmailAddress { get { return (string)this["emailAddress"]; } }

        [ConfigurationProperty("carriers", DefaultValue = "")]
        public string Carriers { get { return (string)this["carriers"]; } }
    }

    public class LicenseAddressElementCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new LicenseAddressElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((LicenseAddressElement)element).CompanyName;
        }
    }

    /// <summary>
    /// A licensed product with its expiration and serial number.
    /// </summary>
    public class ProductElement : NamedConfigElement
    {
        [ConfigurationProperty("expiration", IsRequired = true)]
        public string Expiration { get { return (string)this["expiration"]; } }

        [ConfigurationProperty("serialnumber", IsRequired = true)]
        public string SerialNumber { get { return (string)this["serialnumber"]; } }
    }

    /// <summary>
    /// The weltaZo/license.config section, the licence file installed beside the application:
    /// &lt;company .../&gt;&lt;sites&gt;&lt;add companyName="..." .../&gt;&lt;/sites&gt;&lt;product&gt;&lt;add .../&gt;&lt;/product&gt;
    /// </summary>
    public class LicenseConfigSection : ConfigurationSection
    {
        public const string SectionName = "weltaZo/license.config";

        /// <summary>
        /// A licence file that is not installed (yet) reads as no licence, the section not present: Mono refuses a
        /// missing configSource file.
        /// </summary>
        protected override void DeserializeSection(System.Xml.XmlReader reader)
        {
            reader.MoveToContent();
            string source = reader.GetAttribute("configSource");
            if (source == null || System.IO.File.Exists(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, source)))
                base.DeserializeSection(reader);
        }

        [ConfigurationProperty("company", IsRequired = true)]
        public LicenseAddressElement Company
        {
            get { return (LicenseAddressElement)this["company"]; }
        }

        [ConfigurationProperty("sites")]
        public LicenseAddressElementCollection Sites
        {
            get { return (LicenseAddressElementCollection)this["sites"]; }
        }

        [ConfigurationProperty("product", IsRequired = true)]
        public NamedConfigElementCollection<ProductElement> Products
        {
            get { return (NamedConfigElementCollection<ProductElement>)this["product"]; }
        }
    }
}
