using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Resources.Proxies;
using Xunit;

namespace WeltaZo.Tests.WebServices
{
    /// <summary>
    /// The web services as 017_WebServices/start.sh runs them (.ci/run starts them before the tests) at
    /// http://127.0.0.1:8017/WeltaZo.WebServices/ (WELTAZO_WS_URL changes it), on the database the tests use: 003's SOAP
    /// proxies pointed there, and a SOAP call of the same shape (a parameter's element named by its type's XmlRoot) for
    /// the services that 003 holds no proxy for (management, carrier extensions, SOLMEREN rating).
    /// </summary>
    internal static class Host
    {
        public static readonly string Url = Environment.GetEnvironmentVariable("WELTAZO_WS_URL") ?? "http://127.0.0.1:8017/WeltaZo.WebServices/";

        public static ShippingService Shipping()
        {
            return new ShippingService(Url + "Shipping/ShippingService.asmx");
        }

        public static ClosingService Closing()
        {
            return new ClosingService(Url + "Shipping/ClosingService.asmx");
        }

        public static RateService Rating()
        {
            return new RateService(Url + "Rating/RateService.asmx");
        }

        public static GenericCarrierManagementService GenericCarriers()
        {
            return new GenericCarrierManagementService(Url + "Management/GenericCarrierManagementService.asmx");
        }

        public static T Management<T>(string method, object request = null)
        {
            return Call<T>("Management/ManagementService.asmx", "http://WeltaZo.com/Management/", method, request);
        }

        public static T CarrierExtensions<T>(string method, object request)
        {
            return Call<T>("Management/CarrierExtensionsService.asmx", "http://tempuri.org/", method, request);
        }

        public static T Solmeren<T>(string method, object request)
        {
            return Call<T>("Rating/SolmerenRateService.asmx", "http://WeltaZo.com/abcrating/", method, request);
        }

        static T Call<T>(string path, string ns, string method, object request)
        {
            var call = new XElement(XName.Get(method, ns));
            if (request != null)
            {
                var parameter = new StringWriter();
                new XmlSerializer(request.GetType()).Serialize(parameter, request);
                call.Add(XElement.Parse(parameter.ToString()));
            }
            XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                client.Headers["Content-Type"] = "text/xml; charset=utf-8";
                client.Headers["SOAPAction"] = "\"" + ns + method + "\"";
                var answer = XDocument.Parse(client.UploadString(Url + path, new XElement(soap + "Envelope", new XElement(soap + "Body", call)).ToString()));
                var result = answer.Descendants(XName.Get(method + "Response", ns)).Single().Elements().Single();
                return (T)new XmlSerializer(typeof(T)).Deserialize(result.CreateReader());
            }
        }

        /// <summary>
        /// Installs a licence in the running services as the management console does, through AddLicense (a zip archive
        /// holding license.config): the configured product and SOLMEREN Rating until next year for the test company,
        /// and, when a site is named, the site's entry (its zip in the United States, which the import writes to the
        /// site) listing the carriers. The import brings the licence's carriers into the company and the site.
        /// </summary>
        public static void License(string site = null, string postalCode = null, string carriers = "")
        {
            Ok(AddLicense(string.Format(@"<license.config>
                <company companyName=""Test Company"" city=""Dayton"" countryName=""United States"" carriers=""{1}"" />
                <sites>{0}</sites>
                <product><add name=""{2}"" expiration=""{3:yyyy-MM-dd}"" serialnumber=""T-1"" /><add name=""SOLMEREN Rating"" expiration=""{3:yyyy-MM-dd}"" serialnumber=""T-2"" /></product>
                </license.config>", site == null ? "" : string.Format(@"<add companyName=""{0}"" postalCode=""{1}"" countryName=""United States"" carriers=""{2}"" />", site, postalCode, carriers),
                carriers, WeltaZoConfig.GetProductName(), DateTime.Today.AddYears(1))));
        }

        public static ManagementResponse AddLicense(string licence)
        {
            using (var stream = new MemoryStream())
            {
                using (var archive = new ZipArchive(stream, ZipArchiveMode.Create))
                using (var writer = new StreamWriter(archive.CreateEntry("license.config").Open(), Encoding.UTF8))
                    writer.Write(licence);
                return Management<ManagementResponse>("AddLicense", new AddLicenseRequest { License = stream.ToArray(), LicenseType = LicenseType.File });
            }
        }

        /// <summary>
        /// Asserts a successful response, showing the fault messages otherwise.
        /// </summary>
        public static void Ok(ManagementResponse response)
        {
            Assert.True(response.Result, string.Join(" | ", (response.Messages ?? new WeltaZo.Integration.DataObjects.Management.Message[0]).Select(x => x.Number + " " + x.Description)));
        }
    }
}
