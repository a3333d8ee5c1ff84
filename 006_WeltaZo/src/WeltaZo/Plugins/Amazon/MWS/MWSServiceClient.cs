/*
 * Wraps the Amazon MWS Merchant Fulfillment client to quote, buy and cancel shipping labels, and
 * turns every failure inside its try blocks into a PluginException. GetEligibleServices asks
 * Amazon which services can carry a package, saves each returned service through a stored
 * procedure and returns the list. Ship looks up the requested service in that list, picks a label
 * format and creates the shipment. AutomatedShip narrows the eligible list to the recorded service
 * mappings and to a service group, writes an automation log file, and ships with the cheapest
 * service. When transaction logging is on, requests and responses are written as XML files.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using WeltaZo.Plugins.Amazon.MWS;
using System.Xml.Serialization;
using WeltaZo.Plugins;
using System.Data.OleDb;

namespace WeltaZo.Plugins.Amazon.MWS {
	/// <summary>
	/// Settings are read once at construction and shared by every call; the seller id and auth
	/// token on each request come from them.
	/// </summary>
	public class MWSServiceClient {
		private MWSConfigurations settings;
		protected readonly MWSMerchantFulfillmentService.MWSMerchantFulfillmentServiceConfig config;
		protected readonly MWSMerchantFulfillmentService.MWSMerchantFulfillmentService client;

		public MWSServiceClient() {
			// The config passes the service URL to the client that is built next.
			this.settings = MWSConfigurationsFinder.Find();
			this.config = new MWSMerchantFulfillmentService.MWSMerchantFulfillmentServiceConfig {
				ServiceURL = this.settings.ServiceURL
			};
			this.client = new MWSMerchantFulfillmentService.MWSMerchantFulfillmentServiceClient(
				this.settings.AwsAccessKey, this.settings.SecretKey, this.settings.AppName, this.settings.AppVersion,
				this.config
			);
		}

		/// <summary>
		/// Cancels a shipment by its Amazon shipment id. A null or empty id returns without calling
		/// the service.
		/// </summary>
		public virtual void VoidPackage(string shipmentId) {
			try {
				if (string.IsNullOrEmpty(shipmentId))  {
					return;
				}

				MWSMerchantFulfillmentService.Model.CancelShipmentRequest request = new MWSMerchantFulfillmentService.Model.CancelShipmentRequest();
				request.SellerId = this.settings.SellerId;
				request.MWSAuthToken = this.settings.DeveloperAccountNumber;
				request.ShipmentId = shipmentId;

				Log(request);
				
				MWSMerchantFulfillmentService.Model.CancelShipmentResponse response = this.client.CancelShipment(request);
				
				if (response != null) {
					Log(response);
				}
			} catch (System.Exception ex) {
				// Any failure, including one while writing the log, is rethrown as a
				// PluginException that names the operation.
				throw MakeException(ex, "Cancelshipment");
			}
		}

		/// <summary>
		/// Writes one object as XML to Log\AmazonMws under the application base directory, and only
		/// when TransactionLogEnabled is set. The file name joins the local time to the second with
		/// the type name, so a request and its response go to separate files. FileMode.Create
		/// overwrites a file that has the same name.
		/// </summary>
		protected virtual void Log<T>(T obj) {
			if (obj != null && this.settings.TransactionLogEnabled) {
				string directoryPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Log\AmazonMws");		
				string fileName = string.Format("Amz.Mws.{0}.{1}.xml", DateTime.Now.ToString("yyyyMMdd_hh-mm-ss "), typeof(T).Name);
				XmlSerializer serializer = new XmlSerializer(typeof(T));
				FileInfo fileInfo = new FileInfo(Path.Combine(directoryPath, fileName));
				// Creates the log directory when it is missing; Directory.Create does nothing when
				// it already exists.
				fileInfo.Directory.Create();

				using (FileStream stream = fileInfo.Open(FileMode.Create)) {
					serializer.Serialize(stream, obj);
				}
			}
		}

		/// <summary>
		/// Asks Amazon again for the eligible services, so the id is checked against current offers
		/// and the matching entry's label formats are known. The id comparison here is exact and
		/// case-sensitive, unlike the filters in AutomatedShip.
		/// </summary>
		public MWSMerchantFulfillmentService.Model.Shipment Ship(MWSMerchantFulfillmentService.Model.ShipmentRequestDetails shipmentDetails, string amazonServiceId) {
			MWSMerchantFulfillmentService.Model.ShippingService service = GetEligibleServices(shipmentDetails).FirstOrDefault(x => x.ShippingServiceId == amazonServiceId); 

			if (service == null) {
				throw new PluginException(typeof(IShipmentsPlugin), "Carrier service requested is unavailable.");
			}

			// The chosen label format is written into the caller's shipmentDetails object, so the
			// caller sees this change.
			shipmentDetails.ShippingServiceOptions.LabelFormat = GetPreferredLabelType(service);

			try {
				MWSMerchantFulfillmentService.Model.CreateShipmentRequest request = new MWSMerchantFulfillmentService.Model.CreateShipmentRequest();
				request.SellerId = this.settings.SellerId;
				request.MWSAuthToken = this.settings.DeveloperAccountNumber;
				request.ShipmentRequestDetails = shipmentDetails;
				request.ShippingServiceId = amazonServiceId;

				Log(request);

				MWSMerchantFulfillmentService.Model.CreateShipmentResponse ret = this.client.CreateShipment(request);
				
				if (ret != null) {
					Log(ret);
				}
				
				// A missing response, result or shipment is an error. The catch below also catches
				// this PluginException, and MakeException rewraps it while keeping its message.
				if (ret == null || ret.CreateShipmentResult == null || ret.CreateShipmentResult.Shipment == null) {
					throw new PluginException(typeof(IShipmentsPlugin), "Amazon MWS Create Shipment returned an invalid response.");
				}

				return ret.CreateShipmentResult.Shipment;
			} catch (System.Exception ex) {
				throw MakeException(ex, "CreateShipment");
			}
		}

		/// <summary>
		/// Picks and buys a service with no user choice. It fetches the eligible services and drops
		/// those not in the recorded mappings. It then keeps only PO BOX group services when
		/// isPobox is set and that group has entries; otherwise it keeps only servicegroup's
		/// services when a group name is given.
		/// </summary>
		public MWSMerchantFulfillmentService.Model.Shipment AutomatedShip(string siteName, string orderNumber, string shipmentNumber, MWSMerchantFulfillmentService.Model.ShipmentRequestDetails shipmentDetails, string servicegroup, bool isPobox) {
			MWSAutomationLogger logger = new MWSAutomationLogger(siteName, orderNumber, shipmentNumber);
			List<MWSMerchantFulfillmentService.Model.ShippingService> services = GetEligibleServices(shipmentDetails);
		
			logger.EligibleServices = services.ToArray();
			
			MWSShippingService[] recordedServices = MWSShippingServicesFinder.Find();
		
			logger.ServiceMappings = recordedServices;

			// WE DONT SUPPORT NEW SERVICES. ONLY THOSE THAT WE'VE SEEN AND ALLOWED
			services.RemoveAll(x => !recordedServices.Any(y => string.Compare(x.ShippingServiceId, y.ShippingServiceId, true) == 0));

			string[] poboxservices = MWSServiceGroupFinder.Find("PO BOX").ShippingServiceIds;
			
			// An empty PO BOX group falls through to the servicegroup filter. Ids match
			// case-insensitively: with eligible A, B and C and a group holding only b, the list
			// becomes B.
			if (isPobox && poboxservices.Length > 0) {
				logger.GroupServices = poboxservices;
				
				services = services.Where(x => poboxservices.Any(y => string.Compare(y, x.ShippingServiceId, true) == 0)).ToList();
			} else if (!string.IsNullOrEmpty(servicegroup)) {
				string[] groupServices = MWSServiceGroupFinder.Find(servicegroup).ShippingServiceIds;
				
				logger.GroupServices = groupServices;

				services = services.Where(x => groupServices.Any(y => string.Compare(y, x.ShippingServiceId, true) == 0)).ToList();
			}

			// The log is written before the choice, so it exists even when no service is left and
			// GetCheapestQuickest throws.
			logger.Log();

			MWSMerchantFulfillmentService.Model.ShippingService service = GetCheapestQuickest(services);
			
			// Ship fetches the eligible services a second time and checks the chosen id again.
			return Ship(shipmentDetails, service.ShippingServiceId);
		}

		/// <summary>
		/// Saves each returned service to the database, then returns Amazon's list. A null
		/// response, result or list falls through to the "No eligible services" exception after the
		/// try block. An empty list is returned as it is.
		/// </summary>
		public List<MWSMerchantFulfillmentService.Model.ShippingService> GetEligibleServices(MWSMerchantFulfillmentService.Model.ShipmentRequestDetails details) {
			MWSMerchantFulfillmentService.Model.GetEligibleShippingServicesRequest request = new MWSMerchantFulfillmentService.Model.GetEligibleShippingServicesRequest {
				ShipmentRequestDetails = details,
				SellerId = this.settings.SellerId,
				MWSAuthToken = this.settings.DeveloperAccountNumber,
			};

			// The request is logged outside the try block, so an error while logging it propagates
			// without MakeException wrapping.
			Log(request);

			try {
				MWSMerchantFulfillmentService.Model.GetEligibleShippingServicesResponse ret = this.client.GetEligibleShippingServices(request);

				if (ret != null) {
					Log(ret);

					if (ret.GetEligibleShippingServicesResult != null && ret.GetEligibleShippingServicesResult.ShippingServiceList != null) {
						SaveNewServices(ret.GetEligibleShippingServicesResult.ShippingServiceList);
						return ret.GetEligibleShippingServicesResult.ShippingServiceList;
					}
				}
			} catch (System.Exception ex) {
				throw MakeException(ex, "GetEligibleServices");
			}

			throw new PluginException(typeof(IShipmentsPlugin), "No eligible services found for this package.");
		} 

		// Find the cheapest service, if multiple found, get the shortest transit time
		private static MWSMerchantFulfillmentService.Model.ShippingService GetCheapestQuickest(IEnumerable<MWSMerchantFulfillmentService.Model.ShippingService> services) {
			// Services are ordered by rate, then by latest and earliest delivery date. With two
			// rates of 5.00 whose latest dates are the 3rd and the 2nd, the second service wins.
			// First cannot fail because the empty case is rejected here.
			if (services == null || services.Count() == 0) {
				throw new PluginException(typeof(IShipmentsPlugin), "No services available for shipment and/or service group");
			}

			return services
				.OrderBy(x => x.Rate.Amount)
				.ThenBy(x => x.LatestEstimatedDeliveryDate)
				.ThenBy(x => x.EarliestEstimatedDeliveryDate)
				.First();
		}

		/// <summary>
		/// Prefers ZPL203, then PNG, then PDF, matched case-insensitively; for the formats pdf and
		/// png it returns PNG. With no service, no format list, or none of the three formats, it
		/// returns ShippingServiceDefault.
		/// </summary>
		private static string GetPreferredLabelType(MWSMerchantFulfillmentService.Model.ShippingService service) {
			if (service != null && service.AvailableLabelFormats != null) {
				if (service.AvailableLabelFormats.Contains("ZPL203", StringComparer.InvariantCultureIgnoreCase)) {
					return "ZPL203";
				}

				if (service.AvailableLabelFormats.Contains("PNG", StringComparer.InvariantCultureIgnoreCase)) {
					return "PNG";
				}

				if (service.AvailableLabelFormats.Contains("PDF", StringComparer.InvariantCultureIgnoreCase)) {
					return "PDF";
				}
			}

			return "ShippingServiceDefault";
		}

		/// <summary>
		/// Runs the pelreto_AmzMwsAddService stored procedure once per returned service, on a fresh
		/// connection each time. After each call it clears the MWSShippingServicesFinder cache, so
		/// later Find calls read the database again.
		/// </summary>
		private static void SaveNewServices(List<MWSMerchantFulfillmentService.Model.ShippingService> services) {
			if (services == null || services.Count == 0) {
				return;
			}

			foreach (MWSMerchantFulfillmentService.Model.ShippingService service in services.Where(x => x.ShippingServiceId == x.ShippingServiceId)) {
				using (OleDbConnection cn = new OleDbConnection(Connections.WeltaZo)) {
					cn.Open();

					using (OleDbCommand cmd = new OleDbCommand("pelreto_AmzMwsAddService", cn))
					{
						cmd.CommandType = CommandType.StoredProcedure;
						cmd.Parameters.AddWithValue("@ShippingServiceId", service.ShippingServiceId);
						cmd.Parameters.AddWithValue("@ShippingServiceName", service.ShippingServiceName);
						cmd.ExecuteNonQuery();
					}
				}

				MWSShippingServicesFinder.Reset();
			}
		}

		/// <summary>
		/// Builds the message from the most specific source. An MWS service exception gives the
		/// operation, error code, error type and message. A WebException with a response gives the
		/// HTTP status followed by the response body. Anything else, or a WebException whose status
		/// and body are both empty, keeps the original message. The original exception is always
		/// the inner exception.
		/// </summary>
		private static PluginException MakeException(System.Exception ex, string operation) {
			if (ex is MWSMerchantFulfillmentService.MWSMerchantFulfillmentServiceException) {
				MWSMerchantFulfillmentService.MWSMerchantFulfillmentServiceException mwsEx = ex as MWSMerchantFulfillmentService.MWSMerchantFulfillmentServiceException;
				string message = string.Format(
					"Amazon MWS {0} Failed. ErrorCode: {1} ErrorType: {2} ErrorMessage: {3}",
					operation,
					mwsEx.ErrorCode,
					mwsEx.ErrorType,
					mwsEx.Message
				);

				return new PluginException(typeof(IShipmentsPlugin), message, ex);
			} else if (ex is WebException) {
				WebException webEx = ex as WebException;

				if (webEx.Response != null) {
					string status = string.Empty;
					string descr = string.Empty;

					using (StreamReader reader = new StreamReader(webEx.Response.GetResponseStream())) {
						descr = reader.ReadToEnd().Trim();
					}

					HttpWebResponse http = webEx.Response as HttpWebResponse;

					if (http != null) {
						// Trim removes the trailing space, so the status period is joined directly
						// to the body text.
						status = string.Format("{0}:{1}. ", http.StatusCode, http.StatusDescription).Trim();
					}

					if (!string.IsNullOrEmpty(status) || !string.IsNullOrEmpty(descr)) {
						return new PluginException(typeof(IShipmentsPlugin), string.Format("{0}{1}", status, descr), ex);
					}
				}
			}

			return new PluginException(typeof(IShipmentsPlugin), ex.Message, ex);
		}
	}

	/// <summary>
	/// Collects the service lists from one AutomatedShip call and writes them to one XML file per
	/// site, order and shipment, only when AutomationLogEnabled is set. Running the same shipment
	/// again overwrites that file.
	/// </summary>
	class MWSAutomationLogger {
		private MWSConfigurations config;
		private readonly FileInfo filePath;
		
		public MWSAutomationLogger(string siteName, string orderNumber, string shipmentNumber) {
			this.config = MWSConfigurationsFinder.Find();

			string directoryPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Log\AmazonMws");	
			// The name is cleaned because the site, order and shipment values may contain
			// characters that file names cannot hold.
			string fileName = CleanFileName(string.Format("Amz.Mws.Automation.{0}.{1}.{2}.xml", siteName, orderNumber, shipmentNumber));

			this.filePath = new FileInfo(Path.Combine(directoryPath, fileName));
		} 

		/// <summary>
		/// Builds a regex character class from the escaped set of invalid file-name characters and
		/// replaces each match with an underscore, so a/b becomes a_b.
		/// </summary>
		public static string CleanFileName(string target) {
			string invalidChars = new string(Path.GetInvalidFileNameChars());
			
			System.Text.RegularExpressions.Regex containsABadCharacter = new System.Text.RegularExpressions.Regex(string.Format("[{0}]", System.Text.RegularExpressions.Regex.Escape(invalidChars)));
			
			return containsABadCharacter.Replace(target, "_");
		}

		public void Log() {
			if (this.config.AutomationLogEnabled) {
				var obj = new MwsAutomationLog {
					EligibleServices = this.EligibleServices,
					ServiceMappings = this.ServiceMappings,
					GroupServices = new MwsGroup { Name = this.GroupName, Services = this.GroupServices }
				};

				XmlSerializer serializer = new XmlSerializer(typeof(MwsAutomationLog));

				this.filePath.Directory.Create();

				using (FileStream stream = this.filePath.Open(FileMode.Create)) {
					serializer.Serialize(stream, obj);
				}
			}
		}

		public string GroupName { get; set; }
		public MWSMerchantFulfillmentService.Model.ShippingService[] EligibleServices { get; set; }
		public MWSShippingService[] ServiceMappings { get; set; }
		public string[] GroupServices { get; set; }	

		[Serializable]
		private class MwsAutomationLog {
			public MWSMerchantFulfillmentService.Model.ShippingService[] EligibleServices { get; set; }
			public MWSShippingService[] ServiceMappings { get; set; }
			public MwsGroup GroupServices { get; set; }
		}

		[Serializable]
		[XmlType("GroupServices")]
		private class MwsGroup {
			[XmlAttribute("Name")]
			public string Name { get; set; }

			/// <summary>
			/// XmlSerializer writes the string array as one attribute whose value lists the ids
			/// separated by spaces.
			/// </summary>
			[XmlAttribute("Service")]
			public string[] Services { get; set; }
		}
	}
} 
