/*
 * Reads a package's length, width, height and weight from a dimensioning device and reports the
 * outcome in a ReadDimsResult instead of throwing. ReadDims checks the peripheral name and port,
 * then returns simulated values when the SimulateQubeVu setting is on, or sends recognized device
 * names to ReadQubeVu. ReadQubeVu calls QubeVuService.StatusAsync with a configurable timeout,
 * converts dimensions to inches and the scale reading to pounds, and turns timeouts, empty replies
 * and exceptions into ERROR results. Both settings are read again from the application
 * configuration each time they are used.
 */
using System;
using System.Linq;
using System.Configuration;
using System.Threading.Tasks;

namespace WeltaZo.Plugins.Devices
{
    /// <summary>
    /// Result of one read: the measurement fields mean something only when Status is OK; otherwise
    /// they keep their defaults (0 and null) and ErrorDescription says what failed.
    /// </summary>
    public sealed class ReadDimsResult
    {
        public ReadDimsResult()
        {
        }

        public decimal Length { get; set; }
        public decimal Width { get; set; }
        public decimal Heigth { get; set; }
        /// <summary>
        /// Nullable so a reading without scale data, left null by ReadQubeVu, differs from a weight
        /// of zero.
        /// </summary>
        public decimal? Weight { get; set; }

        /// <summary>
        /// Math.Round uses banker's rounding by default, so 2.5 gives 2 and 3.5 gives 4 before the
        /// cast to int.
        /// </summary>
        public int LengthInt => (int)Math.Round(Length);
        public int WidthInt => (int)Math.Round(Width);
        public int HeightInt => (int)Math.Round(Heigth);

        public ReadStatus Status { get; set; }
        public string ErrorDescription { get; set; }
    }

    public sealed class DeviceReader
    {
        private const int DEVICE_READ_MAX_WAIT = 5000; // 5 seconds

        /// <summary>
        /// Timeout in milliseconds for the status call: "8000" gives 8000, while a missing, empty
        /// or non-numeric setting gives 5000; -1 makes Task.Wait wait without limit.
        /// </summary>
        private static int DeviceReadMaxWait
        {
            get
            {
                const string APPSETTING_READ_MAX_WAIT = "DeviceReadMaxWait";

                string appSetting = ConfigurationManager.AppSettings[APPSETTING_READ_MAX_WAIT];

                if (!string.IsNullOrEmpty(appSetting) && int.TryParse(appSetting, out int setting))
                {
                    return setting;
                }                    

                return DEVICE_READ_MAX_WAIT;
            }
        }

        /// <summary>
        /// bool.TryParse accepts "true" or "false" in any letter case; anything else, or no
        /// setting, leaves simulation off.
        /// </summary>
        private static bool SimulateQubeVu
        {
            get
            {
                const string APPSETTING = "SimulateQubeVu";

                string appSetting = ConfigurationManager.AppSettings[APPSETTING];

                if (!string.IsNullOrEmpty(appSetting) && bool.TryParse(appSetting, out bool setting))
                    return setting;

                return false;
            }
        }

        static DeviceReader()
        {
        }

        private DeviceReader()
        {
        }

        /// <summary>
        /// The checks run in this order, so simulation still needs a non-empty name and port. Names
        /// are compared ignoring case, both recognized names use the same device read, and any
        /// other name gives DEVICE_NOT_SUPPORTED with no description.
        /// </summary>
        public static ReadDimsResult ReadDims(
            string peripheralName, 
            string peripheralPort)
        {
            if (string.IsNullOrEmpty(peripheralName))
            {
                return new ReadDimsResult()
                {
                    Status = ReadStatus.ERROR,
                    ErrorDescription = "Peripheral Name is required"
                };
            }

            if (string.IsNullOrEmpty(peripheralPort))
            {
                return new ReadDimsResult()
                {
                    Status = ReadStatus.ERROR,
                    ErrorDescription = "Peripheral Port is required"
                };
            }

            if (SimulateQubeVu)
            {
                return SimulateQubeVuResponse();
            }

            if (peripheralName.Equals("Rice Lake iDimension Series", StringComparison.OrdinalIgnoreCase))
            {
                return ReadQubeVu(peripheralPort);
            }
            else if (peripheralName.Equals("Postea QubeVu Dimensioner", StringComparison.OrdinalIgnoreCase))
            {
                return ReadQubeVu(peripheralPort);
            }

            return new ReadDimsResult()
            {
                Status = ReadStatus.DEVICE_NOT_SUPPORTED
            };
        }

        /// <summary>
        /// Values come from the current millisecond (0–999): 470 gives weight 470/23.5 = 20.00 and
        /// dimensions 12, 8, 7. Sorting in descending order keeps Length ≥ Width ≥ Height even
        /// though DateTime.Now is read separately for each value.
        /// </summary>
        private static ReadDimsResult SimulateQubeVuResponse()
        {
            decimal weight = Math.Round(
                Convert.ToDecimal(DateTime.Now.Millisecond) / 23.5m,
                2);

            int[] dims = new int[] {
                DateTime.Now.Millisecond / 37,
                DateTime.Now.Millisecond / 53,
                DateTime.Now.Millisecond / 61
            };

            var orderedDims = dims.OrderByDescending(x => x);

            return new ReadDimsResult()
            {
                Status = ReadStatus.OK,
                Length = orderedDims.ElementAt(0),
                Width = orderedDims.ElementAt(1),
                Heigth = orderedDims.ElementAt(2),
                Weight = weight
            };
        }

        private static ReadDimsResult ReadQubeVu(string port)
        {
            QubeVuService qvDevice = new QubeVuService(port);

            try
            {
                // Task.Run puts the async call on the thread pool, so the blocking Wait below
                // cannot stall on a captured synchronization context.
                var statusTask = Task.Run(
                    async () => {
                        return await qvDevice.StatusAsync(); 
                    }
                );

                // false means the call is still pending when the timeout ends; a faulted call
                // makes Wait throw, and the catch below turns that into the unknown-error result.
                var taskReturned = statusTask.Wait(DeviceReadMaxWait);

                if (!taskReturned)
                {
                    return new ReadDimsResult()
                    {
                        Status = ReadStatus.ERROR,
                        ErrorDescription = "Unable to contact device. Communication timeout."
                    };
                }

                QVStatus qvStatus = statusTask.Result;

                if (qvStatus == null || qvStatus.CapturedData == null)
                {
                    return new ReadDimsResult()
                    {
                        Status = ReadStatus.ERROR,
                        ErrorDescription = "Device returned no results."
                    };
                }

                ReadDimsResult readResult = new ReadDimsResult()
                {
                    Status = ReadStatus.OK
                };

                // If the device sends no dimensions, Length, Width and Heigth stay 0 while Status
                // stays OK.
                if (qvStatus.CapturedData.Dimensions != null)
                {
                    readResult.Length = Convert.ToDecimal(UnitsConverter.ConvertToInches(
                        qvStatus.CapturedData.Dimensions.DimUnit,
                        qvStatus.CapturedData.Dimensions.Length));
                    readResult.Width = Convert.ToDecimal(UnitsConverter.ConvertToInches(
                        qvStatus.CapturedData.Dimensions.DimUnit,
                        qvStatus.CapturedData.Dimensions.Width));
                    readResult.Heigth = Convert.ToDecimal(UnitsConverter.ConvertToInches(
                        qvStatus.CapturedData.Dimensions.DimUnit,
                        qvStatus.CapturedData.Dimensions.Height));
                }

                // ScaleFactor is a power of ten applied to the raw reading: ScaleFactor -3 with
                // Weight 2500 gives 2500 × 0.001 = 2.5 in WeightUnit, which is then converted to
                // pounds and rounded for display.
                if (qvStatus.CapturedData.ScaleData != null)
                {
                    // unitfactor will usually return -3 (thousandths) 'This can be -3 (thousandths), -2 (hundredths), or -1 (tenths)' stated in docs
                    decimal unitFactor = Convert.ToDecimal(Math.Pow(10, Convert.ToDouble(qvStatus.CapturedData.ScaleData.ScaleFactor)));

                    // get coefficient and apply unit factor conversion in a single operation
                    decimal rawWeight = Convert.ToDecimal(qvStatus.CapturedData.ScaleData.Weight) * unitFactor;

                    // now convert to pounds:
                    readResult.Weight = ReadableScaleWeight(
                        UnitsConverter.ConvertToPounds(
                            qvStatus.CapturedData.ScaleData.WeightUnit,
                            rawWeight));
                }

                return readResult;
            }
            catch (Exception)
            {
                return new ReadDimsResult()
                {
                    Status = ReadStatus.ERROR,
                    ErrorDescription = "Unable to contact device. Unknown error."
                };
            }
        }

        /// <summary>
        /// Values below 1 keep four decimals (0.45678 gives 0.4568). Otherwise two decimals are
        /// returned when they equal the four-decimal value, since decimal equality ignores trailing
        /// zeros: 5.4800 returns 5.48, but 5.4812 rounds to 5.48, which differs, so 5.4812 is kept.
        /// </summary>
        private static decimal ReadableScaleWeight(decimal actualWeight)
        {
            if (actualWeight < 1)
            {
                // results that are < 1 lb are handled specifically as: 0.0000
                return Math.Round(actualWeight, 4);
            }

            decimal roundedToTwoDigits = Math.Round(actualWeight, 2);  // for example: ---> 1.50 or 5.48

            decimal roundedTo4Digits = Math.Round(actualWeight, 4);  // for example: ---> 1.5000 or 5.4812

            if (roundedToTwoDigits == roundedTo4Digits)
            {
                return roundedToTwoDigits;  // prefer to display 1.50 over 1.5000 since they are same value
            }

            return roundedTo4Digits;  // keep 4 digits when the extra precision is significant
        }
    }
}
