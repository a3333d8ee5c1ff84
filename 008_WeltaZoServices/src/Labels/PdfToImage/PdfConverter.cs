using System.IO;
using SkiaSharp;

namespace WeltaZo.Services.Labels.PdfToImage
{
    /// <summary>
    /// Draws one page of a PDF into a bitmap; PDFtoImage (PDFium) does the drawing.
    /// </summary>
    public static class PdfConverter
    {
        /// <summary>
        /// Page <paramref name="page"/> (from 0) at <paramref name="dpi"/>, or at <paramref name="width"/> and
        /// <paramref name="height"/> dots where they are given, turned by <paramref name="rotation"/>. The stream is
        /// closed afterwards.
        /// </summary>
        public static SKBitmap ToImage(Stream pdfStream, string password = null, int page = 0, int dpi = 300, int? width = null, int? height = null,
            bool withAnnotations = false, bool withFormFill = false, bool withAspectRatio = false, PdfRotation rotation = PdfRotation.Rotate0)
        {
            var options = new PDFtoImage.RenderOptions(dpi, width, height, withAnnotations, withFormFill, withAspectRatio, (PDFtoImage.PdfRotation)rotation);
            return PDFtoImage.Conversion.ToImage(pdfStream, page, false, password, options);
        }
    }
}
