using System.CodeDom.Compiler;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Runtime.InteropServices;


namespace TELMELIN.Devices
{

	[Serializable]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Unicode)]
	[GeneratedCode("xsd", "4.6.1055.0")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://renriren.com/WebServices/QubeVu")]
	public class CapturedData
	{
		private ExternalData externalDataField;

		private string dateTimeField;

		private decimal weightField;

		private ScaleData scaleDataField;

		private Dimensions dimensionsField;

		private RawDimensions rawDimensionsField;

		private TrackerImage trackerImageField;

		private LowResImage[] lowResImagesField;

		private HighResImage[] highResImagesField;

		private string captureDefinitionNameField;

		private string captureIdField;

		public ExternalData ExternalData
		{
			get
			{
				return externalDataField;
			}
			set
			{
				externalDataField = value;
			}
		}

		public string DateTime
		{
			get
			{
				return dateTimeField;
			}
			set
			{
				dateTimeField = value;
			}
		}

		public decimal Weight
		{
			get
			{
				return weightField;
			}
			set
			{
				weightField = value;
			}
		}

		public ScaleData ScaleData
		{
			get
			{
				return scaleDataField;
			}
			set
			{
				scaleDataField = value;
			}
		}

		public Dimensions Dimensions
		{
			get
			{
				return dimensionsField;
			}
			set
			{
				dimensionsField = value;
			}
		}

		public RawDimensions RawDimensions
		{
			get
			{
				return rawDimensionsField;
			}
			set
			{
				rawDimensionsField = value;
			}
		}

		public TrackerImage TrackerImage
		{
			get
			{
				return trackerImageField;
			}
			set
			{
				trackerImageField = value;
			}
		}

		public LowResImage[] LowResImages
		{
			get
			{
				return lowResImagesField;
			}
			set
			{
				lowResImagesField = value;
			}
		}

		public HighResImage[] HighResImages
		{
			get
			{
				return highResImagesField;
			}
			set
			{
				highResImagesField = value;
			}
		}

		[XmlAttribute]
		public string CaptureDefinitionName
		{
			get
			{
				return captureDefinitionNameField;
			}
			set
			{
				captureDefinitionNameField = value;
			}
		}

		[XmlAttribute]
		public string CaptureId
		{
			get
			{
				return captureIdField;
			}
			set
			{
				captureIdField = value;
			}
		}
	}
}
