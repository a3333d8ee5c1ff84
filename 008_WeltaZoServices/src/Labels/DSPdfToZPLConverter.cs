/*
 * Renders a PDF label to a bitmap, turns that bitmap into hex text and then raw bytes, deflates
 * the bytes, and wraps the Base64 of the result with a checksum in a single ZPL ^GFA graphic field
 * at origin 0,0, returned as ASCII bytes.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using WeltaZo.Services.Labels.PdfToImage;

namespace WeltaZo.Services.Labels
{
    internal class DSPdfToZPLConverter
    {
        public static byte[] ConvertPDFToZ64(byte[] label, int dpi = 203, int? width = null, int? height = null, byte threshold = 128, PdfRotation rotation = PdfRotation.Rotate0)
        {
            MemoryStream pdfStream = new MemoryStream(label);

            PdfRotation userPdfRotation = (PdfRotation)rotation;
            var bitmap = PdfToImage.PdfConverter.ToImage(pdfStream, null, 0, dpi, width, height, false, false, false, userPdfRotation);

            int total;
            int rowByte;
            var text = TiffToZplTest.ConversionUtils.ConvertBitmapToHex(bitmap, threshold, out total, out rowByte);

            // Line breaks are removed from the hex text before it is turned back into bytes for
            // compression.
            var hexArray = TiffToZplTest.ConversionUtils.HexToByteArray(text.Replace("\n", String.Empty));
            var compressText = Deflate(hexArray);
            var compB64 = Convert.ToBase64String(compressText);

            // Z64 payload: the Base64 of the deflated data, then its checksum as four uppercase
            // hex digits.
            var z64Graphic = $":Z64:{compB64}:{TiffToZplTest.ConversionUtils.ComputeBitmapChecksum(compB64):X4}";

            // total fills both byte-count fields; rowByte is the bytes per bitmap row.
            var retText = $"^XA^FO0,0^GFA,{total},{total},{rowByte},{z64Graphic}^FS^XZ";

            return Encoding.ASCII.GetBytes(retText);
        }

        private static byte[] Deflate(byte[] input)
        {
            var output = new MemoryStream();

            var deflater = new LZ77.Deflater(9);
            deflater.SetInput(input);
            deflater.Finish();

            var buffer = new byte[1024];

            // Finish was already called, so output is drained in 1024-byte chunks until the
            // deflater reports it is finished.
            while (!deflater.IsFinished)
            {
                int count = deflater.Deflate(buffer);
                output.Write(buffer, 0, count);
            }

            return output.ToArray();
        }
    }
}
