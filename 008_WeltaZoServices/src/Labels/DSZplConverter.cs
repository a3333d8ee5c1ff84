/*
 * Renders ZPL label commands into PNG or PDF output through one reusable ZPLPrinter instance. Each
 * fixed-size wrapper calls ConvertToPng or ConvertToPdf at 203 dpi with a 4-inch width. Both of
 * those funnel into Convert, which reconfigures the printer before every render and returns one
 * byte array per rendered label. Because every render rewrites that one printer's settings, all
 * calls on an instance share its state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SkiaSharp;
using Neodynamic.SDK.ZPLPrinter;

namespace WeltaZo.Services.Labels
{
    internal class DSZplConverter : IDisposable
    {
        private bool disposed = false;
        /// <summary>
        /// Shared renderer; Convert overwrites its size, format and colour settings on each call.
        /// </summary>
        private readonly ZPLPrinter zplPrinter;

        public DSZplConverter()
        {
            zplPrinter = new ZPLPrinter("<LICENSE_OWNER>", "<LICENSE_KEY>");
        }
        /// <summary>
        /// Keeps only the first rendered label, so a ZPL stream holding several labels loses the
        /// rest; a null or empty result, or a null first entry, gives an empty array instead of
        /// null.
        /// </summary>
        public byte[] FourByTwelve203dpiConvertToPng(byte[] zpl)
        {
            var renderOutput = ConvertToPng(zpl, 203, 4, 12, true);
            if(renderOutput != null && renderOutput.Count() > 0 && renderOutput.ElementAt(0) != null)
                return renderOutput.ElementAt(0).ToArray();
            return new byte[0];
        }
        public byte[] FourByEight203dpiConvertToPng(byte[] zpl)
        {
            var renderOutput = ConvertToPng(zpl, 203, 4, 8, true);
            if(renderOutput != null && renderOutput.Count () > 0 && renderOutput.ElementAt(0) != null)
                return renderOutput.ElementAt(0).ToArray();
            return new byte[0];
        }
        public byte[] FourBySix203dpiConvertToPng(byte[] zpl)
        {
            var renderOutput = ConvertToPng(zpl, 203, 4, 6, true);
            if (renderOutput != null && renderOutput.Count() > 0 && renderOutput.ElementAt(0) != null)
                return renderOutput.ElementAt(0).ToArray();
            return new byte[0];
        }
        /// <summary>
        /// Same first-label rule as the PNG wrappers, with PDF bytes in place of PNG.
        /// </summary>
        public byte[] FourByTwelve203dpiConvertToPdf(byte[] zpl)
        {
            var renderOutput = ConvertToPdf(zpl, 203, 4, 12, true);
            if (renderOutput != null && renderOutput.Count() > 0 && renderOutput.ElementAt(0) != null)
                return renderOutput.ElementAt(0).ToArray();
            return new byte[0];
        }
        public byte[] FourByEight203dpiConvertToPdf(byte[] zpl)
        {
            var renderOutput = ConvertToPdf(zpl, 203, 4, 8, true);
            if (renderOutput != null && renderOutput.Count() > 0 && renderOutput.ElementAt(0) != null)
                return renderOutput.ElementAt(0).ToArray();
            return new byte[0];
        }
        public byte[] FourBySix203dpiConvertToPdf(byte[] zpl)
        {
            var renderOutput = ConvertToPdf(zpl, 203, 4, 6, true);
            if (renderOutput != null && renderOutput.Count() > 0 && renderOutput.ElementAt(0) != null)
                return renderOutput.ElementAt(0).ToArray();
            return new byte[0];
        }
        public IEnumerable<byte[]> ConvertToPdf(byte[] zpl, int dpi, int width, int height, bool resetPrinter)
        {
            return Convert(zpl, dpi, width, height, resetPrinter, RenderOutputFormat.PDF);
        }
        public IEnumerable<byte[]> ConvertToPng(byte[] zpl, int dpi, int width, int height, bool resetPrinter)
        {
            return Convert(zpl, dpi, width, height, resetPrinter, RenderOutputFormat.PNG);
        }
        /// <summary>
        /// Width and height are in inches: at 203 dpi, a 4 by 6 label becomes 812 by 1218 dots.
        /// </summary>
        public IEnumerable<byte[]> Convert(byte[] zpl, int dpi, int width, int height, bool resetPrinter, RenderOutputFormat renderOutputFormat)
        {
            // Resetting first clears printer state left by earlier commands before the new
            // settings are applied.
            if(resetPrinter)
            {
                zplPrinter.PowerOnReset();
            }
            zplPrinter.Dpi = dpi;
            zplPrinter.LabelWidth = width * zplPrinter.Dpi;
            zplPrinter.LabelHeight = height * zplPrinter.Dpi;
            // Forcing width and height holds the output at the size computed above.
            zplPrinter.ForceLabelWidth = true;
            zplPrinter.ForceLabelHeight = true;
            zplPrinter.AntiAlias = true;

            zplPrinter.RenderOutputFormat = renderOutputFormat;
            zplPrinter.RenderOutputRotation = RenderOutputRotation.No;

            zplPrinter.RibbonColor = "#000000";
            zplPrinter.LabelBackColor = "#FFFFFF";

            // Zero opacity keeps any watermark from showing.
            zplPrinter.WatermarkOpacity = 0;

            // Commands are decoded as UTF-8.
            return zplPrinter.ProcessCommands(zpl, Encoding.UTF8, false);
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag turns repeated calls into no-ops; the printer is released only through
        /// an explicit Dispose, not from the finalizer.
        /// </summary>
        public void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // The empty using block disposes zplPrinter as it exits.
                    using (zplPrinter)
                    {

                    }
                }
            }
            this.disposed = true;
        }
        /// <summary>
        /// Passes false, so finalization touches no managed object.
        /// </summary>
        ~DSZplConverter()
        {
            this.Dispose(false);
        }
    }
}
