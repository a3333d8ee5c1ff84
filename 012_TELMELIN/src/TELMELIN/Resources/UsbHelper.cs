using System;
using System.Globalization;
using System.Linq;
using HidLibrary;
using WeltaZo.Workstation.Resources;

namespace TELMELIN.Resources
{
    /// <summary>
    /// Reads USB scales, which report their weight as HID point-of-sale scale data: report 3
    /// holding status, unit, a power-of-ten exponent and the weight as a 16-bit number. The
    /// weight comes back in pounds, as text.
    /// </summary>
    internal static class UsbHelper
    {
        private const int MT_VENDOR_ID = 0x0EB8;
        private const int MT_PS60_PRODUCT_ID = 0xF000;
        private const int SCALE_USAGE_PAGE = 0x8D;
        private const int SCALE_DATA_REPORT = 3;
        private const int READ_TIMEOUT = 1000;
        private const int MAX_READS = 10;

        public static string GetMettlerToledoPS60Weight()
        {
            return ReadWeight(HidDevices.Enumerate(MT_VENDOR_ID, MT_PS60_PRODUCT_ID).FirstOrDefault());
        }

        public static string GetMettlerToledoPSSeriesWeight()
        {
            return ReadWeight(HidDevices.Enumerate(MT_VENDOR_ID).FirstOrDefault());
        }

        /// <summary>
        /// The ids are hexadecimal, with or without "0x": "0EB8" and "0xF000".
        /// </summary>
        public static string GetWeight(string vendorID, string productID)
        {
            return ReadWeight(HidDevices.Enumerate(ToId(vendorID, "vendorID"), ToId(productID, "productID")).FirstOrDefault());
        }

        public static string GetFirstUSBScaleWeight()
        {
            return ReadWeight(HidDevices.Enumerate().FirstOrDefault(d => d.Capabilities.UsagePage == SCALE_USAGE_PAGE));
        }

        private static int ToId(string value, string name)
        {
            int id;
            string hex = value.Trim();
            if (hex.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                hex = hex.Substring(2);
            }
            if (!int.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out id))
            {
                throw new ArgumentException("Invalid USB id", name);
            }
            return id;
        }

        private static string ReadWeight(IHidDevice scale)
        {
            if (scale == null)
            {
                throw new ScaleNotFoundException("No USB scale found");
            }

            using (scale)
            {
                scale.OpenDevice();
                // A scale in motion (status 3) is read again until it settles.
                for (int read = 0; read < MAX_READS; read++)
                {
                    HidDeviceData data = scale.Read(READ_TIMEOUT);
                    if (data.Status != HidDeviceData.ReadStatus.Success)
                    {
                        throw new TimeoutException("The USB scale did not report a weight");
                    }

                    byte[] report = data.Data;
                    if (report.Length < 6 || report[0] != SCALE_DATA_REPORT)
                    {
                        continue;
                    }

                    switch (report[1])
                    {
                        case 2: // stable at zero
                            return "0";
                        case 3: // in motion
                            continue;
                        case 4: // stable
                        case 5: // under zero
                            decimal weight = (report[4] | report[5] << 8) * (decimal)Math.Pow(10, (sbyte)report[3]);
                            return ToPounds(report[1] == 5 ? -weight : weight, report[2]).ToString(CultureInfo.InvariantCulture);
                        default:
                            throw new InvalidOperationException(string.Format("The USB scale reports status {0}", report[1]));
                    }
                }
                throw new TimeoutException("The USB scale did not settle");
            }
        }

        private static decimal ToPounds(decimal weight, byte unit)
        {
            switch (unit)
            {
                case 2: // grams
                    return Math.Round(weight * 0.00220462M, 4);
                case 3: // kilograms
                    return Math.Round(weight * 2.20462M, 4);
                case 11: // ounces
                    return Math.Round(weight / 16, 4);
                case 12: // pounds
                    return weight;
                default:
                    throw new NotSupportedException(string.Format("The USB scale reports unit {0}", unit));
            }
        }
    }
}
