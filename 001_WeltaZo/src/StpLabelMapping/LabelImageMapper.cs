/*
 * Translates between printer peripheral names, the internal LabelType, the carrier proxy's
 * ImageType and label encodings. Each mapping is a fixed table of cases. Input that matches no
 * case falls back to Zpl, or to Binary for an encoding.
 */
using System;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Carriers.Stp.Proxy;

namespace StpLabelMapping
{
    internal sealed class LabelImageMapper
    {
        static LabelImageMapper()
        { }

        private LabelImageMapper()
        { }

        /// <summary>
        /// Names must match the whole string, ignoring case. "zebra200dpi epl" gives Epl, but
        /// "Zebra 200dpi" matches nothing and falls through to Zpl. Two printer names share the Epl
        /// result.
        /// </summary>
        public static ImageType ResolvePeripheralImageType(string peripheralName)
        {
            // Null or empty names take the same Zpl result as an unknown name.
            if (string.IsNullOrEmpty(peripheralName))
                return ImageType.Zpl;

            //valid values in stamps web page as they appear in the drop down of the Edit Peripherals
            if (peripheralName.Equals("Zebra200dpi", StringComparison.InvariantCultureIgnoreCase))
                return ImageType.Zpl;
            if (peripheralName.Equals("Zebra200dpi Epl", StringComparison.InvariantCultureIgnoreCase))
                return ImageType.Epl;
            if (peripheralName.Equals("Eltron200dpi", StringComparison.InvariantCultureIgnoreCase))
                return ImageType.Epl;
            if (peripheralName.Equals("Png", StringComparison.InvariantCultureIgnoreCase))
                return ImageType.Png;
            if (peripheralName.Equals("Pdf", StringComparison.InvariantCultureIgnoreCase))
                return ImageType.Pdf;

            return ImageType.Zpl;
        }

        /// <summary>
        /// This method and ToLabelType are inverses for Pdf, Png, Epl and Zpl, so those four
        /// round-trip unchanged. Any other value turns into Zpl in both directions.
        /// </summary>
        public static ImageType ToImageType(LabelType label)
        {
            switch (label)
            {
                case LabelType.Pdf:
                    return WeltaZo.Carriers.Stp.Proxy.ImageType.Pdf;
                case LabelType.Png:
                    return WeltaZo.Carriers.Stp.Proxy.ImageType.Png;
                case LabelType.Epl:
                    return WeltaZo.Carriers.Stp.Proxy.ImageType.Epl;
                case LabelType.Zpl:
                default:
                    return WeltaZo.Carriers.Stp.Proxy.ImageType.Zpl;
            }
        }        

        public static LabelType ToLabelType(ImageType image)
        {
            switch (image)
            {
                case ImageType.Pdf:
                    return LabelType.Pdf;
                case ImageType.Png:
                    return LabelType.Png;
                case ImageType.Epl:
                    return LabelType.Epl;
                case ImageType.Zpl:
                default:
                    return LabelType.Zpl;
            }
        }

        /// <summary>
        /// Each of the four known label types has its own encoding. Any other LabelType value gets
        /// Binary.
        /// </summary>
        public static LabelEncoding ToLabelEncoding(LabelType label)
        {
            if (label == LabelType.Pdf)
                return LabelEncoding.Base64;
            if (label == LabelType.Png)
                return LabelEncoding.Image;
            if (label == LabelType.Zpl)
                return LabelEncoding.Raw;
            if (label == LabelType.Epl)
                return LabelEncoding.String;

            return LabelEncoding.Binary;
        }
    }
}
