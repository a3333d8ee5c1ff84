// Stand-in for the ZPL printer emulator of the Neodynamic SDK (Neodynamic.SDK.ZPLPrinter), a commercial library that
// no package registry serves: the members that 008's DSZplConverter uses, and a plain renderer, not the product. It
// draws the common ZPL commands with SkiaSharp onto a label-sized page, one page a label (^XA ... ^XZ): field origin
// (^FO), font height (^A, ^CF), field text (^FD, a barcode's data shows as text), boxes (^GB) and graphic fields
// (^GF, hex or Z64), and passes over the rest. It checks no licence (it is not the product): the owner and key
// given to it go unused.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using SkiaSharp;

namespace Neodynamic.SDK.ZPLPrinter
{
    public enum RenderOutputFormat
    {
        PNG,
        PDF
    }

    public enum RenderOutputRotation
    {
        No
    }

    public class ZPLPrinter : IDisposable
    {
        public ZPLPrinter(string licenseOwner, string licenseKey)
        {
            PowerOnReset();
        }

        public int Dpi { get; set; }
        /// <summary>Label width in dots.</summary>
        public int LabelWidth { get; set; }
        /// <summary>Label height in dots.</summary>
        public int LabelHeight { get; set; }
        /// <summary>Keep <see cref="LabelWidth"/> even where the commands set a width (^PW).</summary>
        public bool ForceLabelWidth { get; set; }
        /// <summary>Keep <see cref="LabelHeight"/> even where the commands set a length (^LL).</summary>
        public bool ForceLabelHeight { get; set; }
        public bool AntiAlias { get; set; }
        public RenderOutputFormat RenderOutputFormat { get; set; }
        public RenderOutputRotation RenderOutputRotation { get; set; }
        /// <summary>Colour of what is printed, as #RRGGBB.</summary>
        public string RibbonColor { get; set; }
        /// <summary>Colour of the label, as #RRGGBB.</summary>
        public string LabelBackColor { get; set; }
        /// <summary>Kept for the caller; this stand-in draws no watermark.</summary>
        public int WatermarkOpacity { get; set; }

        /// <summary>Back to the settings of a printer just switched on: 203 dpi, a 4 x 6 inch label.</summary>
        public void PowerOnReset()
        {
            Dpi = 203;
            LabelWidth = 4 * Dpi;
            LabelHeight = 6 * Dpi;
            ForceLabelWidth = false;
            ForceLabelHeight = false;
            AntiAlias = false;
            RenderOutputFormat = RenderOutputFormat.PNG;
            RenderOutputRotation = RenderOutputRotation.No;
            RibbonColor = "#000000";
            LabelBackColor = "#FFFFFF";
            WatermarkOpacity = 0;
        }

        /// <summary>
        /// Renders each label of the commands into one PNG or PDF (after <see cref="RenderOutputFormat"/>).
        /// The last argument, false from the caller, is not used here.
        /// </summary>
        public IEnumerable<byte[]> ProcessCommands(byte[] commands, Encoding encoding, bool option)
        {
            string text = encoding.GetString(commands).Replace("\r", "").Replace("\n", "");
            var pages = new List<byte[]>();
            int start = text.IndexOf("^XA", StringComparison.OrdinalIgnoreCase);
            while (start >= 0)
            {
                int end = text.IndexOf("^XZ", start + 3, StringComparison.OrdinalIgnoreCase);
                if (end < 0)
                    end = text.Length;
                pages.Add(RenderLabel(text.Substring(start + 3, end - start - 3).Split('^')));
                start = text.IndexOf("^XA", end, StringComparison.OrdinalIgnoreCase);
            }
            return pages;
        }

        private byte[] RenderLabel(string[] commands)
        {
            int width = LabelWidth, height = LabelHeight;
            foreach (string command in commands)
            {
                if (!ForceLabelWidth && Code(command) == "PW")
                    width = Number(Args(command), 0, width);
                if (!ForceLabelHeight && Code(command) == "LL")
                    height = Number(Args(command), 0, height);
            }

            if (RenderOutputFormat == RenderOutputFormat.PDF)
            {
                using (var stream = new MemoryStream())
                {
                    using (var document = SKDocument.CreatePdf(stream))
                    {
                        float scale = 72f / Dpi;
                        SKCanvas canvas = document.BeginPage(width * scale, height * scale);
                        canvas.Scale(scale);
                        Draw(canvas, commands);
                        document.EndPage();
                        document.Close();
                    }
                    return stream.ToArray();
                }
            }

            using (var bitmap = new SKBitmap(width, height))
            {
                using (var canvas = new SKCanvas(bitmap))
                    Draw(canvas, commands);
                using (SKImage image = SKImage.FromBitmap(bitmap))
                using (SKData data = image.Encode(SKEncodedImageFormat.Png, 100))
                    return data.ToArray();
            }
        }

        private void Draw(SKCanvas canvas, string[] commands)
        {
            SKColor ribbon = SKColor.Parse(RibbonColor), back = SKColor.Parse(LabelBackColor);
            canvas.Clear(back);
            int x = 0, y = 0, fontHeight = 20;
            using (var paint = new SKPaint { Color = ribbon, IsAntialias = AntiAlias })
            {
                foreach (string command in commands)
                {
                    string[] args = Args(command);
                    switch (Code(command))
                    {
                        case "FO":
                            x = Number(args, 0, 0);
                            y = Number(args, 1, 0);
                            break;
                        case "A":
                        case "CF":
                            fontHeight = Number(args, 1, fontHeight);
                            break;
                        case "FD":
                            using (var font = new SKFont(SKTypeface.Default, fontHeight))
                                canvas.DrawText(command.Substring(2), x, y - font.Metrics.Ascent, SKTextAlign.Left, font, paint);
                            break;
                        case "GB":
                            int thickness = Number(args, 2, 1);
                            int w = Math.Max(Number(args, 0, thickness), thickness), h = Math.Max(Number(args, 1, thickness), thickness);
                            paint.Color = args.Length > 3 && args[3].Trim().ToUpperInvariant() == "W" ? back : ribbon;
                            if (thickness * 2 >= Math.Min(w, h))
                                canvas.DrawRect(x, y, w, h, paint);
                            else
                            {
                                canvas.DrawRect(x, y, w, thickness, paint);
                                canvas.DrawRect(x, y + h - thickness, w, thickness, paint);
                                canvas.DrawRect(x, y, thickness, h, paint);
                                canvas.DrawRect(x + w - thickness, y, thickness, h, paint);
                            }
                            paint.Color = ribbon;
                            break;
                        case "GF":
                            using (SKBitmap graphic = GraphicField(command.Substring(2), ribbon))
                                if (graphic != null)
                                    canvas.DrawBitmap(graphic, x, y);
                            break;
                    }
                }
            }
        }

        // ^GFa,b,c,d,data: d bytes a row, data as hex (a = A), or as :Z64:base64:crc (deflated) or :B64:base64:crc.
        private static SKBitmap GraphicField(string parameters, SKColor ribbon)
        {
            string[] args = parameters.Split(new[] { ',' }, 5);
            int rowBytes = Number(args, 3, 0);
            if (args.Length < 5 || rowBytes <= 0)
                return null;

            string data = args[4].Trim();
            byte[] bits;
            if (data.StartsWith(":Z64:") || data.StartsWith(":B64:"))
            {
                string base64 = data.Substring(5);
                int colon = base64.IndexOf(':');
                bits = Convert.FromBase64String(colon < 0 ? base64 : base64.Substring(0, colon));
                if (data.StartsWith(":Z64:"))
                {
                    using (var inflated = new MemoryStream())
                    {
                        using (var inflater = new InflaterInputStream(new MemoryStream(bits)))
                            inflater.CopyTo(inflated);
                        bits = inflated.ToArray();
                    }
                }
            }
            else if (args[0].Trim().ToUpperInvariant() == "A")
            {
                bits = new byte[data.Length / 2];
                for (int i = 0; i < bits.Length; i++)
                    bits[i] = byte.Parse(data.Substring(i * 2, 2), NumberStyles.HexNumber);
            }
            else
                return null;

            int rows = bits.Length / rowBytes;
            if (rows == 0)
                return null;
            var pixels = new SKColor[rows * rowBytes * 8];
            for (int i = 0; i < pixels.Length; i++)
                pixels[i] = (bits[i / 8] & (0x80 >> (i % 8))) != 0 ? ribbon : SKColors.Transparent;
            return new SKBitmap(rowBytes * 8, rows) { Pixels = pixels };
        }

        // ^A takes its font as the letter after A (^A0N,30,30): the code is "A" and the rest the arguments.
        private static string Code(string command)
        {
            if (command.Length > 0 && char.ToUpperInvariant(command[0]) == 'A')
                return "A";
            return command.Length < 2 ? command : command.Substring(0, 2).ToUpperInvariant();
        }

        private static string[] Args(string command)
        {
            return command.Substring(Math.Min(2, command.Length)).Split(',');
        }

        private static int Number(string[] args, int index, int fallback)
        {
            int value;
            if (index < args.Length && int.TryParse(args[index].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                return value;
            return fallback;
        }

        public void Dispose()
        {
        }
    }
}
