/*
 * Picks the LabelType for a printer or output name by comparing its upper-cased text against fixed
 * names, so the match ignores case. Null, empty or unrecognised names get Gif.
 */
using WeltaZo.Integration.DataObjects.Shipping;
using System;

namespace WeltaZo.Web.Core.Engine
{
    internal sealed class PeripheralType
    {

        /// <summary>
        /// The private constructor keeps the class from being instantiated, so it is used only
        /// through its static method.
        /// </summary>
        private PeripheralType()
        {
        }

        /// <summary>
        /// Label output based on printer type.
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public static LabelType MakeLabelType(String printer)
        {

            var labelFormat = (printer ?? String.Empty).ToUpper();

            if (labelFormat == "PDF")
            {
                return LabelType.Pdf;
            }

            if (labelFormat == "PNG")
            {
                return LabelType.Png;
            }

            // ELTRON
            if (labelFormat == "EPL200DPI" || labelFormat == "ZEBRA200DPI EPL" || labelFormat == "ELTRON200DPI" )
            {
                // All three Eltron and EPL names map to Zpl.
                return LabelType.Zpl;
            }

            // DATAMAX
            if (labelFormat == "PRODIGYMAX" || labelFormat == "DATAMAX PRODIGYMAX PRINTER")
            {
                return LabelType.DatamaxEpl;
            }

            return LabelType.Gif;

        }
    }
}
