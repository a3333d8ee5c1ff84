using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Xml;
using LsoServiceSupport;
using WeltaZo.Carriers.Lso.PartnerShippingServices.Locator;
using WeltaZo.Integration.Exceptions;
using Fz;
using LogMessageDelegate = LsoServiceSupport.LogMessageInspector.LogMessageDelegate;

namespace WeltaZo.Logic.LSOWebServices.Locator
{
	/// <summary>
	/// API call for LSO locator service.
	/// </summary>
	internal class LocatorServiceAPI : IDisposable
	{
		/// <summary>
		/// LSO Credentials
		/// </summary>
		private readonly LsoServiceSupport.ServiceCredentials Credentials;

		/// <summary>
		/// The web service
		/// </summary>
		private LocatorServiceSoapClient Client;

		private bool disposed;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="credentials"></param>
		public LocatorServiceAPI(LsoServiceSupport.ServiceCredentials credentials)
		{
			Credentials = credentials;

			// Our bindings - have to match configuration EXACTLY (except for the url), we are REQUIRED to use HTTPS
			var binding = new BasicHttpBinding(BasicHttpSecurityMode.Transport);
			binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;

			// SSL and ensure we don't need to bypass the cert.
			var address = new EndpointAddress(LsoServiceUrls.LocatorServiceUrl);
			Client = new LocatorServiceSoapClient(binding, address);

			// Message logging - wraps the whole message
			Client.Endpoint.Behaviors.Add(new LogEndpointBehavior(new LogMessageDelegate(ServiceLogger.WriteLog)));

			// The channel is opened up front, so a connection or binding failure surfaces from the
			// constructor.
			Client.Open();
		}

		/// <summary>
		/// Gets service areas from destination.
		/// </summary>
		/// <param name="destinationZip"></param>
		/// <returns></returns>
		public ServiceArea[] GetServiceAreas(string destinationZip)
		{
			var request = new RetrieveServiceAreasRequest();

			// property setup
			request.AuthenticationInfo = new AuthenticationContext { Username = Credentials.Username, Password = Credentials.Password };

			request.CountryFilter = Country.UnitedStates;
			// Filtering must be on for the zip and country filters to apply; without it every
			// service area would come back.
			request.FilteredSearch = true;
			request.ZipCodeFilter = FormatZip(destinationZip);

			try
			{
				// A response whose ServiceAreas is absent is returned as null, not as an empty
				// array.
				return Client.RetrieveServiceAreas(request).ServiceAreas;
			}
			catch (FaultException e)
			{
				MessageFault fault = e.CreateMessageFault();

				// A fault with no detail leaves element null, which GetElementText turns into an
				// empty code and so into the generic fault.
				var element = fault.HasDetail ? fault.GetDetail<XmlElement>() : null;
				string code = GetElementText(element, "code");
				string action = GetElementText(element, "action");

				if (!string.IsNullOrEmpty(code))
				{
					throw new WeltaZoRuleException(string.Format("{0}: {1}(LSO)", code, action), 903, e);
				}
				else
				{
					throw new WeltaZoFaultException("LSO Locator failed with an unknown response", 903, e);
				}
			}
			catch (Exception e)
			{
				// Any other failure, including a timeout, is wrapped in the same generic fault;
				// unlike rating, timeouts get no separate type here.
				throw new WeltaZoFaultException("LSO Locator failed with an unknown response", 903, e);
			}
		}

		/// <summary>
		/// Strips down zip to five digits
		/// </summary>
		/// <param name="zip"></param>
		protected static string FormatZip(string zip)
		{
			if (!string.IsNullOrEmpty(zip))
			{
				if (zip.Length > 5)
				{
					return zip.Substring(0, 5);
				}
				return zip;
			}
			return string.Empty;
		}

		/// <summary>
		/// Gets the inner text of the first element with the given tag.
		/// </summary>
		/// <param name="element"></param>
		/// <param name="tag"></param>
		/// <returns></returns>
		private static string GetElementText(XmlElement element, string tag)
		{
			if (element != null)
			{
				XmlNodeList nodeList = element.GetElementsByTagName(tag);

				if (nodeList != null && nodeList.Count > 0)
				{
					return nodeList[0].InnerText;
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Disposes the web service client.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Implements Dispose
		/// </summary>
		/// <param name="disposing"></param>
		public void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (disposing)
				{
					// The empty using block disposes the client exactly once, guarded by the
					// disposed flag.
					using (Client)
					{ }
				}
			}

			disposed = true;
		}
	}
}
