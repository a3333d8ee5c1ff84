using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using SkiaSharp;
using WeltaZo.Services.Labels;
using Xunit;

namespace WeltaZo.Tests.Services
{
    /// <summary>
    /// The facades' label conversions: a carrier's PDF label into a ZPL Z64 graphic, and ZPL into a label image.
    /// The converters are internal to WeltaZo.Services, so they are reached by name.
    /// </summary>
    public class LabelConversionTests
    {
        private static Type Converter(string name)
        {
            return typeof(PdfRotation).Assembly.GetType("WeltaZo.Services.Labels." + name, true);
        }

        [Fact]
        public void PdfPageBecomesAZ64GraphicFieldOfItsDarkPixels()
        {
            // A page 1 inch wide and half an inch high (203 x 101 dots), black in its first 100 dots.
            byte[] pdf;
            using (var stream = new MemoryStream())
            {
                using (var document = SKDocument.CreatePdf(stream))
                {
                    document.BeginPage(72, 36).DrawRect(0, 0, 72f * 100 / 203, 36, new SKPaint { Color = SKColors.Black });
                    document.EndPage();
                }
                pdf = stream.ToArray();
            }

            var zpl = Encoding.ASCII.GetString((byte[])Converter("DSPdfToZPLConverter").GetMethod("ConvertPDFToZ64")
                .Invoke(null, new object[] { pdf, 203, null, null, (byte)128, PdfRotation.Rotate0 }));

            Match field = Regex.Match(zpl, @"^\^XA\^FO0,0\^GFA,(\d+),\1,(\d+),:Z64:([A-Za-z0-9+/=]+):[0-9A-F]{4}\^FS\^XZ$");
            Assert.True(field.Success, zpl);
            int total = int.Parse(field.Groups[1].Value), rowBytes = int.Parse(field.Groups[2].Value);
            Assert.Equal(26, rowBytes);

            // zlib data: a two-byte header before the deflate stream.
            byte[] z64 = Convert.FromBase64String(field.Groups[3].Value), bits;
            using (var deflated = new MemoryStream(z64, 2, z64.Length - 2))
            using (var inflater = new DeflateStream(deflated, CompressionMode.Decompress))
            using (var inflated = new MemoryStream())
            {
                inflater.CopyTo(inflated);
                bits = inflated.ToArray();
            }
            Assert.Equal(total, bits.Length);
            byte[] middleRow = bits.Skip(total / rowBytes / 2 * rowBytes).Take(rowBytes).ToArray();
            Assert.Equal(Enumerable.Repeat((byte)0xFF, 12).Concat(new byte[] { 0xF0 }).Concat(new byte[13]), middleRow);
        }

        [Fact]
        public void ZplTextBecomesAPngOfTheLabelSize()
        {
            byte[] zpl = Encoding.UTF8.GetBytes("^XA^FO100,200^A0N,60,60^FDWELTAZO^FS^XZ");

            byte[] png;
            using (var converter = (IDisposable)Activator.CreateInstance(Converter("DSZplConverter")))
                png = (byte[])converter.GetType().GetMethod("FourBySix203dpiConvertToPng").Invoke(converter, new object[] { zpl });

            using (SKBitmap label = SKBitmap.Decode(png))
            {
                Assert.Equal(4 * 203, label.Width);
                Assert.Equal(6 * 203, label.Height);
                Func<int, int, bool> dark = (x, y) => label.GetPixel(x, y).Red < 128;
                Assert.Contains(Enumerable.Range(100, 300), x => Enumerable.Range(200, 60).Any(y => dark(x, y)));
                Assert.DoesNotContain(Enumerable.Range(0, 812), x => dark(x, 150) || dark(x, 300));
            }
        }
    }
}
