/*
 * Supplies a label builder that produces no label content. PackageWithNoLabel.BuildLabelTemplate
 * returns a new PackageWithNoLabelLabelTemplate for every label type. That template returns an
 * empty string for every section. BuildPrintableLabelData ignores its shipment, package and
 * template and also returns an empty string, so a caller following the usual
 * build-template-then-print path ends with nothing to print.
 */
using System;
using WeltaZo.Integration.DataObjects.Shipping;

namespace WeltaZo.Carriers.Dalsalor.Label
{
    [System.Reflection.Obfuscation(ApplyToMembers = true)]
    class PackageWithNoLabelLabelTemplate : WeltaZo.Integration.Implementations.DALSALOR.Shipping.Label.ILabelTemplate
    {
        /// <summary>
        /// The one member that passes data through: the MaxiCode text comes back unchanged rather
        /// than empty.
        /// </summary>
        public string FormatMaxiCode(string maxiCode)
        {
            return maxiCode;
        }

        /// <summary>
        /// This and every other section property returns String.Empty, so a caller composing a
        /// label from them gets no text.
        /// </summary>
        public string BlackBox
        {
            get
            {
                return String.Empty;
            }
        }

        public string ShippingLabel
        {
            get
            {
                return String.Empty;
            }
            // Assigned values are discarded; the getter keeps returning an empty string.
            set
            {
            }
        }

        public string ServiceIcon
        {
            get
            {
                return String.Empty;
            }
        }

        public string RefrigerationIndicator
        {
            get
            {
                return String.Empty;
            }
        }

        public string MaxiCodePlaceHolder
        {
            get
            {
                return String.Empty;
            }
        }

        public string HeavyweightOverrideMaxicode
        {
            get
            {
                return String.Empty;
            }
        }

        public string WarsawAgreement
        {
            get
            {
                return String.Empty;
            }
        }

        public string SecondPageWarsawAgreement
        {
            get
            {
                return String.Empty;
            }
        }

        public string SecondPageAccessPointLabel
        {
            get
            {
                return String.Empty;
            }
        }

        public string Paperless
        {
            get
            {
                return String.Empty;
            }
        }

        public string WorldEaseOverLabel
        {
            get
            {
                return String.Empty;
            }
        }

        public string PaperlessInvoiceContent
        {
            get
            {
                return string.Empty;
            }
        }

        public string AccessPointContent
        {
            get
            {
                return string.Empty;
            }
        }
    }

    [System.Reflection.Obfuscation(ApplyToMembers = true)]
    class PackageWithNoLabel : WeltaZo.Integration.Implementations.DALSALOR.Shipping.Label.ILabelBuilder
    {
        /// <summary>
        /// Ignores labelType; each call returns a new template instance.
        /// </summary>
        public WeltaZo.Integration.Implementations.DALSALOR.Shipping.Label.ILabelTemplate BuildLabelTemplate(LabelType labelType)
        {
            return new PackageWithNoLabelLabelTemplate();
        }

        /// <summary>
        /// Ignores all three arguments and returns String.Empty.
        /// </summary>
        public string BuildPrintableLabelData(Shipment shipment, Package package, WeltaZo.Integration.Implementations.DALSALOR.Shipping.Label.ILabelTemplate template)
        {
            return String.Empty;
        }
    }

}
