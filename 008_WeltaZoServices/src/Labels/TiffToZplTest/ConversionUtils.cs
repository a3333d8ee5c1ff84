using System;
using System.Text;
using SkiaSharp;

namespace WeltaZo.Services.Labels.TiffToZplTest
{
    /// <summary>
    /// Turns a bitmap into the data of a ZPL graphic field (^GF) and computes the check value of its Z64 form.
    /// </summary>
    public static class ConversionUtils
    {
        /// <summary>
        /// One bit a pixel, 1 for a dot to print (brightness below <paramref name="threshold"/>; transparent counts as
        /// white), the leftmost pixel in the high bit, each row padded to whole bytes. Returns the rows as uppercase hex,
        /// one row a line; <paramref name="rowByte"/> is the bytes a row and <paramref name="total"/> the bytes in all.
        /// </summary>
        public static string ConvertBitmapToHex(SKBitmap bitmap, byte threshold, out int total, out int rowByte)
        {
            rowByte = (bitmap.Width + 7) / 8;
            total = rowByte * bitmap.Height;

            SKColor[] pixels = bitmap.Pixels;
            var hex = new StringBuilder(total * 2 + bitmap.Height);
            for (int y = 0; y < bitmap.Height; y++)
            {
                for (int col = 0; col < rowByte; col++)
                {
                    int value = 0;
                    for (int bit = 0; bit < 8; bit++)
                    {
                        int x = col * 8 + bit;
                        if (x < bitmap.Width && IsDark(pixels[y * bitmap.Width + x], threshold))
                            value |= 0x80 >> bit;
                    }
                    hex.Append(value.ToString("X2"));
                }
                hex.Append('\n');
            }
            return hex.ToString();
        }

        private static bool IsDark(SKColor color, byte threshold)
        {
            // Laid over white, then weighted as the eye sees brightness.
            int white = 255 - color.Alpha;
            int r = color.Red * color.Alpha / 255 + white;
            int g = color.Green * color.Alpha / 255 + white;
            int b = color.Blue * color.Alpha / 255 + white;
            return (r * 299 + g * 587 + b * 114) / 1000 < threshold;
        }

        /// <summary>
        /// Bytes of a hex text, two digits a byte.
        /// </summary>
        public static byte[] HexToByteArray(string hex)
        {
            var bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            return bytes;
        }

        /// <summary>
        /// The CRC that closes a Z64 (and B64) field: CRC-16 with polynomial 0x1021 and start value 0 (the XMODEM form)
        /// over the base64 text.
        /// </summary>
        public static ushort ComputeBitmapChecksum(string base64)
        {
            int crc = 0;
            foreach (char c in base64)
            {
                crc ^= (byte)c << 8;
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 0x8000) != 0 ? (crc << 1) ^ 0x1021 : crc << 1;
                crc &= 0xFFFF;
            }
            return (ushort)crc;
        }
    }
}
