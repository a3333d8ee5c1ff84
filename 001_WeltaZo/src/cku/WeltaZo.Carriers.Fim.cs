using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using WeltaZo.Carriers;
using WeltaZo.Carriers.Fim.Fims;
using WeltaZo.Integration.Exceptions;

namespace cku
{
	class FimsLabelService
	{
		public static string ServiceUrl = "https://www.shipfims.com/pkgFedex3/pkgFormService";

		private const string SoapEnvelope = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Header><Action s:mustUnderstand=\"1\" xmlns=\"http://schemas.microsoft.com/ws/2005/05/addressing/none\">http://www.shipfims.com/pkgFedex3/pkgFormService</Action></s:Header><s:Body xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"></s:Body></s:Envelope>";

		public labelResponseType RequestLabel(labelRequest request)
		{
			HttpWebRequest httpRequest =
				(HttpWebRequest)WebRequest.Create(ServiceUrl);

			httpRequest.Method = "POST";
			httpRequest.ContentType = "text/xml;charset=\"utf-8\"";
			httpRequest.Accept = "text/xml";

			string content = BuildSoapEnvelope(request);
			FimsMessageLog.Write(content);

			try
			{
				using (StreamWriter sw = new StreamWriter(httpRequest.GetRequestStream()))
				{
					sw.Write(content);
				}

				using (WebResponse httpResponse = httpRequest.GetResponse())
				{
					if (httpResponse != null)
						using (StreamReader sr = new StreamReader(httpResponse.GetResponseStream()))
						{
							string responseContent = sr.ReadToEnd();
							FimsMessageLog.Write(responseContent);
							return ParseResponse(responseContent);
						}
					throw new ckF("No content found in Web Response.");
				}
			}
			catch (WebException we)
			{
				if (we.Response != null)
				{
					WebResponse r = we.Response;
					if (r != null)
					{
						using (StreamReader sr = new StreamReader(r.GetResponseStream()))
						{
							string responseContent = sr.ReadToEnd();
							FimsMessageLog.Write(responseContent);
							labelResponseType labelResponse = ParseResponse(responseContent);
							if (labelResponse.errors != null && labelResponse.errors.Length > 0)
								throw new ckF(String.Join(Environment.NewLine, labelResponse.errors));
						}
					}
				}
				throw new ckF(string.Empty, we.InnerException);
			}
			catch (Exception e)   
			{
				throw new ckF(string.Empty, e.InnerException);
			}
		}

		private string BuildSoapEnvelope(labelRequest request)
		{
			XmlDocument baseXML = new XmlDocument();

			baseXML.LoadXml(SoapEnvelope);


			XmlSerializer serializer = new XmlSerializer(typeof(labelRequest));
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			using (System.IO.StringWriter writer = new System.IO.StringWriter(sb))
			{
				serializer.Serialize(writer, request);
			}

			XmlDocument xmlRequest = new XmlDocument();

			xmlRequest.LoadXml(sb.ToString());

			XmlNodeList nodes = baseXML.GetElementsByTagName("s:Body");

			if (nodes != null && nodes.Count > 0)
			{
				XmlNode body = baseXML.ImportNode(xmlRequest.SelectSingleNode("labelRequest"), true);
				body.Attributes.RemoveAll();
				nodes[0].AppendChild(body);
			}

			return baseXML.OuterXml;
		}

		private labelResponseType ParseResponse(
			string result
			)
		{
			labelResponseType labelResponse = new labelResponseType();

			if (!string.IsNullOrEmpty(result))
			{
				XmlResponseReader bf = new XmlResponseReader(result);
				labelResponse.attached_label = Convert.FromBase64String(bf.GetValue("attached_label"));
				labelResponse.errors = bf.GetValues("errors");
				labelResponse.labelSize = (labelResponseTypeLabelSize)Enum.Parse(typeof(labelResponseTypeLabelSize), bf.GetValue("labelSize"));
				labelResponse.parcelId = bf.GetValue("parcelId");
				labelResponse.responseCode = bf.GetValue("responseCode");
				labelResponse.responseFormat = (labelResponseTypeResponseFormat)Enum.Parse(typeof(labelResponseTypeResponseFormat), bf.GetValue("responseFormat"));
				labelResponse.trackingNo = bf.GetValue("trackingNo");
			}

			return labelResponse;
		}
	}

	class XmlResponseReader
	{
		private readonly XmlDocument document;

		public XmlResponseReader(string xml)
		{
			this.document = new XmlDocument()
			{
				XmlResolver = null
			};
			this.document.LoadXml(xml);
		}

		public string GetValue(string nodeName)
		{
			XmlNodeList nodeList = this.document.GetElementsByTagName(nodeName);
			if (nodeList != null && nodeList.Count > 0)
			{
				return nodeList[0].InnerText;
			}
			return string.Empty;
		}

		public string[] GetValues(string nodeName)
		{
			System.Collections.Generic.List<string> errors = new System.Collections.Generic.List<string>();
			XmlNodeList nodeList = this.document.GetElementsByTagName(nodeName);
			if (nodeList != null)
			{
				foreach (XmlNode node in nodeList)
				{
					if (!string.IsNullOrEmpty(node.InnerText))
					{
						errors.Add(node.InnerText);
					}
				}
			}
			return errors.ToArray();
		}
	}

	class FimsMessageLog
	{
		private static bool IsEnabled
		{
			get
			{
				return Convert.ToBoolean(ConfigurationManager.AppSettings["LogFimsMessages"]);
			}
		}

		private static FileInfo LogFile
		{
			get
			{
				return new FileInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log"), "FimsLog.xml"));
			}
		}

		public static void Write(string message)
		{
			if (FimsMessageLog.IsEnabled)
			{
				lock (FimsMessageLog.SyncRoot)
				{
					if (!FimsMessageLog.LogFile.Directory.Exists)
					{
						Directory.CreateDirectory(FimsMessageLog.LogFile.Directory.FullName);
					}
					using (FileStream fileStream = new FileStream(FimsMessageLog.LogFile.FullName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
					{
						using (StreamWriter streamWriter = new StreamWriter(fileStream))
						{
							streamWriter.WriteLine(message);
						}
					}
				}
			}
		}
		
		private static object SyncRoot = new object();
	}
}


namespace WeltaZo.Carriers.Fim.Fims
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2053.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class labelRequest
    {

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string custCode;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string serviceId;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string labelSource;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public labelRequestTypeResponseFormat responseFormat;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public labelRequestTypeLabelSize labelSize;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string parcelId;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string airWaybill;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipperReference;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public labelRequestTypeLabelType labelType;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public labelRequestTypeDeclaration declaration;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pkgWeight;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pkgLength;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pkgWidth;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pkgHeight;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public labelRequestTypeShipper shipper;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public labelRequestTypeConsignee consignee;

        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("commodity", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public labelRequestTypeCommodity[] commodities;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2053.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.shipfims.com/pkgFedex3/schemas/")]
    public class labelRequestTypeShipper
    {

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string name;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string company;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string address1;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string address2;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string city;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string state;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string zipCode;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string country;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string phone;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string email;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string taxNo;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2053.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.shipfims.com/pkgFedex3/schemas/")]
    public class labelResponseType
    {

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public labelResponseTypeResponseFormat responseFormat;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public labelResponseTypeLabelSize labelSize;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string parcelId;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackingNo;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string responseCode;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "base64Binary")]
        public byte[] attached_label;

        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("error", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public string[] errors;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2053.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.shipfims.com/pkgFedex3/schemas/")]
    public class labelRequestTypeConsignee
    {

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string name;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string company;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string address1;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string address2;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string preCode;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string city;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string state;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string zipCode;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string country;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string phone;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string email;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2053.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.shipfims.com/pkgFedex3/schemas/")]
    public class labelRequestTypeCommodity
    {

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string description;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string value;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string currency;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string weight;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string tariffNo;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string originCountry;
    }
}
