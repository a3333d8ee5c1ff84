/*
 * Turns a shipping label returned by the Merchant Fulfillment service into printable bytes. The
 * constructor checks the base64 content, decodes it and gunzips it into memory, then chooses an
 * output by file type or label format. ZPL is kept as it is, PNG is redrawn as a ZPL graphic, PDF
 * is kept, and any other image is wrapped in a one-page PDF. On the PNG path the picture is
 * reduced to 1-bit pixels at 800 by 1200 and each row is written as hex inside a ^GFA field.
 */
using System;
using System.Drawing.Imaging;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using iTextSharp.text.pdf;
using iTextSharp.text;
using Image = System.Drawing.Image;
using Rectangle = System.Drawing.Rectangle;

namespace WeltaZo.Plugins.Amazon.MWS
{
    public class MWSLabel
    {
        public MWSLabel(MWSMerchantFulfillmentService.Model.Label label)
        {
            if (label == null || label.FileContents == null || string.IsNullOrEmpty(label.FileContents.Contents))
                throw new ArgumentNullException("Missing Label Data");

            // Base64 encodes every 3 bytes as 4 characters, with padding, so a length not
            // divisible by 4 is rejected before decoding.
            if (label.FileContents.Contents.Length % 4 != 0)
                throw new ArgumentException("base64 Label Data cannot be decoded");

            // An empty file type keeps the EndsWith call below from being made on null.
            if (label.FileContents.FileType == null)
                label.FileContents.FileType = string.Empty;

            // decode from base64
            using (var memoryStream = new MemoryStream(Convert.FromBase64String(label.FileContents.Contents)))
            using (var zipStream = new GZipStream(memoryStream, CompressionMode.Decompress))
            using (var output = new MemoryStream())
            {
                CopyTo(zipStream, output);

                // convert label type
                if (string.Compare(label.FileContents.FileType, "application/zpl", true) == 0 || string.Compare (label.LabelFormat, "ZPL", true) == 0)
                {
                    this.Zpl = output.ToArray();
                }
                else if (string.Compare(label.FileContents.FileType, "image/png", true) == 0 || String.Compare(label.LabelFormat, "PNG", true) == 0)
                {
                    this.Zpl = PngToZPL(output);
                }
                else if (label.FileContents.FileType.EndsWith("pdf", StringComparison.OrdinalIgnoreCase) || string.Compare(label.LabelFormat, "PDF", true) == 0)
                {
                    this.Pdf = output.ToArray();
                }
                else
                {
                    // Anything not recognised is handed to iTextSharp as an image and placed on
                    // its own PDF page.
                    this.Pdf = ToPDF(output);
                }
            }
        }
        /// <summary>
        /// Copies in 16 KB chunks until Read returns 0, which for the decompression stream means
        /// the gzip data has been fully read.
        /// </summary>
        static void CopyTo(Stream input, Stream output)
        {
            byte[] buffer = new byte[16 * 1024]; // Fairly arbitrary size
            int bytesRead;

            while ((bytesRead = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.Write(buffer, 0, bytesRead);
            }
        }

        private static byte[] PngToZPL(Stream image)
        {
            if (image == null)
                throw new ArgumentNullException("Missing label image to convert to ZPL!");

            // The image is saved to BMP in memory and reloaded as a Bitmap for FormatAndConvert;
            // the offsets 0 and 15 become the ^FO field origin in the ZPL.
            using (var source = Image.FromStream(image))
            {
                using (MemoryStream ms1 = new MemoryStream())
                {
                    source.Save(ms1, ImageFormat.Bmp); // You can save to other formats as well!
                    using (Bitmap bmp = new Bitmap(ms1))
                    {
                        return Encoding.ASCII.GetBytes(FormatAndConvert(bmp, 0, 15));
                    }
                }
            }
        }

        private static string FormatAndConvert(Bitmap image, int xOffset, int yOffset)
        {
            using (var monochrome = image.Clone(new Rectangle(0, 0, image.Width, image.Height), PixelFormat.Format1bppIndexed))
            {
                
                // Resizing stretches the image to exactly 800 by 1200 without keeping the aspect
                // ratio; at 1 bit per pixel that makes a row stride of 100 bytes over 1200 rows.
                using (Bitmap resized = new Bitmap(monochrome, new Size(800, 1200)))
                {
                    string s = ConvertToZPL(resized, xOffset, yOffset);
                    return s;
                }
            }
        }

        private static string ConvertToZPL(Bitmap image, int xOffset, int yOffset)
        {
            // Locking the bits in 1-bit-per-pixel form packs eight pixels into each byte, which is
            // the layout a ^GFA field carries.
            var maps = image.LockBits(new Rectangle(0, 0, image.Size.Width, image.Size.Height), ImageLockMode.ReadOnly, PixelFormat.Format1bppIndexed);
            var stride = (image.Width + 7) / 8; // Round bits up to the next byte

            StringBuilder sb = new StringBuilder(stride * image.Height * 2); // allocate the string buffer

            int b, bits;

            try
            {
                var buffer = new byte[stride];
                var address = maps.Scan0;
                for (b = 0; b < image.Height; ++b)
                {
                    Marshal.Copy(address, buffer, 0, stride);
                    for (bits = 0; bits < stride; ++bits)
                        sb.AppendFormat("{0:X2}", (byte)(~buffer[bits])); // Format as hex. Storing the image in negative actually gets better compression, so inverting the normal 0xFF to 0x00.
                    // Advances by the bitmap's own stride, which may include padding, while only
                    // stride bytes were copied for each row; at width 800 both are 100.
                    address = (IntPtr)((Int64)address + maps.Stride);
                }
            }
            finally
            {
                if (image != null && maps != null)
                    image.UnlockBits(maps);
            }

            // In ^GFA the first two numbers are the total byte count and the third is the number
            // of bytes per row, so 1200 rows of 100 bytes give 120000,120000,100. ^PW812 and
            // ^LL1218 set a print width and label length slightly larger than the 800 by 1200
            // image.
            return string.Format("^XA^LL1218^PW812^PON^LH0,0^CI27^FO{0},{1}^GFA,{2},{2},{3},"
                , xOffset
                , yOffset
                , stride * b
                , stride)
                + sb.ToString()
                + "^FS^XZ";
        }

        private static byte[] ToPDF(MemoryStream imageStream)
        {
            // After CopyTo the source stream's position sits at its end, so the data is read from
            // a fresh stream built with ToArray, which ignores the position.
            var image = iTextSharp.text.Image.GetInstance(new MemoryStream(imageStream.ToArray()));
            using (MemoryStream ms = new MemoryStream())
            {
                // The page is sized to the image and the margins are set to zero so that the label
                // fills the page exactly.
                Document doc = new Document(new iTextSharp.text.Rectangle(image.Width, image.Height));
                doc.SetMargins(0, 0, 0, 0);
                PdfWriter.GetInstance(doc, ms);
                doc.Open();
                doc.Add(image);
                doc.Close();
                return ms.ToArray();
            }
        }

        /// <summary>
        /// True when any of the three outputs holds bytes; the constructor sets one of Pdf or Zpl.
        /// </summary>
        public bool HasLabelData { get { return this.Pdf != null || this.Png != null || this.Zpl != null; } }
        public byte[] Pdf { get; set; }
        public byte[] Png { get; set; }
        public byte[] Zpl { get; set; }
    }
}
