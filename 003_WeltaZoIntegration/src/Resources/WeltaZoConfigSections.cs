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
}
