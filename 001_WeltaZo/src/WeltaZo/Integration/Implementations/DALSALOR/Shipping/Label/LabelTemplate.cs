/*
 * Label building contracts. BuildLabelTemplate picks a template for a LabelType, and
 * BuildPrintableLabelData then takes that template along with the shipment and package, so the
 * template is built first. The template exposes read-only text blocks for label sections and a
 * MaxiCode formatter.
 */
using WeltaZo.Integration.DataObjects.Shipping;

namespace WeltaZo.Integration.Implementations.DALSALOR.Shipping.Label {
	internal interface ILabelBuilder {
		ILabelTemplate BuildLabelTemplate(LabelType labelType);

		string BuildPrintableLabelData(Shipment shipment, Package package, ILabelTemplate template);
	}

	internal interface ILabelTemplate {
		string BlackBox { get; }

		string ServiceIcon { get; }

		string RefrigerationIndicator { get; }

		string MaxiCodePlaceHolder { get; }

		string HeavyweightOverrideMaxicode { get; }

		string WarsawAgreement { get; }

		string SecondPageWarsawAgreement { get; }

		string Paperless { get; }

		string PaperlessInvoiceContent { get; }

		string WorldEaseOverLabel { get; }

		/// <summary>
		/// The only settable member, so code holding a template can replace the label text.
		/// </summary>
		string ShippingLabel { get; set; }

		string FormatMaxiCode(string maxiCode);

		string AccessPointContent { get; }

		string SecondPageAccessPointLabel { get; }
	}
}
