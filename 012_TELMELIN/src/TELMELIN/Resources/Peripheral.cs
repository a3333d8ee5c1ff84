using System;
using System.IO.Ports;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

using TELMELIN.CubiScan.Mt.Client;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using TELMELIN.Postea;
#endif
using WeltaZo.Plugins.Devices;
using TELMELIN.Responses;

using static TELMELIN.Resources.SerialHelper;

namespace TELMELIN.Resources
{
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Unicode)]
    internal class Peripheral
    {
        private static Peripheral _instance;
        public static Peripheral Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Peripheral();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Accepts any letter case. An unknown name throws ArgumentException with ParamName
        /// "parity", which the callers' catch blocks turn into the parity message.
        /// </summary>
        private Parity GetParityFromString(string parity)
        {
            switch (parity.ToUpper())
            {
                case "NONE":
                    return Parity.None;
                case "EVEN":
                    return Parity.Even;
                case "MARK":
                    return Parity.Mark;
                case "ODD":
                    return Parity.Odd;
                case "SPACE":
                    return Parity.Space;
                default:
                    throw new ArgumentException("Invalid Parity:", "parity");
            }
        }

        private string ReadNChars(SerialPort port, int n)
        {
            return ReadNChars(port, n, 2.5);
        }

        private string ReadNChars(SerialPort port, int n, double readTimeoutSeconds)
        {
            return ReadNChars(port, n, readTimeoutSeconds, null);
        }

        private string ReadNChars(SerialPort port, int n, string stopIdentifer)
        {
            return ReadNChars(port, n, 2.5, stopIdentifer);
        }

        /// <summary>
        /// Polls ReadExisting, which does not wait, until at least n characters arrive or
        /// readTimeoutSeconds pass; the result can be longer than n. A chunk containing
        /// stopIdentifier returns at once, even under n characters. A partial reply throws
        /// InvalidOperationException and an empty one TimeoutException, which ReadScale reports as
        /// codes 6 and 2.
        /// </summary>
        private string ReadNChars(SerialPort port, int n, double readTimeoutSeconds, string stopIdentifier)
        {
            string buf = string.Empty;
            DateTime startTime = DateTime.Now;
            TimeSpan timeDiff = new TimeSpan(DateTime.Now.Ticks - startTime.Ticks);
            while (buf.Length < n && timeDiff.TotalSeconds < readTimeoutSeconds)
            {
                string readStr = port.ReadExisting();
                buf += readStr;
                if (!string.IsNullOrEmpty(stopIdentifier))
                {
                    if (readStr.IndexOf(stopIdentifier) > -1)
                    {
                        return buf;
                    }
                }
                timeDiff = new TimeSpan(DateTime.Now.Ticks - startTime.Ticks);
            }
            if (buf.Length < n)
            {
                if (buf.Length > 0)
                {
                    throw new InvalidOperationException(
                        string.Format("Unexpected Response.  Expected {0} chars and received {1} chars.  Please verify device configuration.", n, buf.Length));
                }
                throw new TimeoutException(
                    string.Format("Recieved {0} chars. Expected {1} chars", buf.Length, n));
            }
            return buf;
        }

        /// <summary>
        /// This never throws for lack of data. It returns what arrived, possibly an empty string,
        /// once a chunk holds the stop text or the time runs out.
        /// </summary>
        private string ReadInTime(SerialPort port, double readTimeoutSeconds, string stopIdentifier)
        {
            string buf = string.Empty;
            DateTime startTime = DateTime.Now;
            TimeSpan timeDiff = new TimeSpan(DateTime.Now.Ticks - startTime.Ticks);
            while (timeDiff.TotalSeconds < readTimeoutSeconds)
            {
                string readStr = port.ReadExisting();
                buf += readStr;
                if (!string.IsNullOrEmpty(stopIdentifier))
                {
                    if (readStr.IndexOf(stopIdentifier) > -1)
                    {
                        return buf;
                    }
                }
                timeDiff = new TimeSpan(DateTime.Now.Ticks - startTime.Ticks);
            }
            return buf;
        }

        private SerialPort BuildPort(string portName, int baudRate, int databits, string parityString, string stopbitsParam)
        {
            Parity parity = GetParityFromString(parityString);
            StopBits stopBits = Converters.ToStopBits(stopbitsParam);
            SerialPort serialPort = new SerialPort(portName, baudRate, parity, databits, stopBits);
            return serialPort;
        }

        public PeripheralResponse GetDimensions(string portName, int baudRate, int databits, string parityString, string stopbitsParam)
        {
            PeripheralResponse response = new PeripheralResponse();
            // BuildPort and Open run outside the try, so a bad setting or a busy port throws to
            // the caller instead of filling ErrorMessage.
            using (SerialPort serialPort = BuildPort(portName, baudRate, databits, parityString, stopbitsParam))
            {
                serialPort.Open();
                serialPort.ReadTimeout = 1000; // 1 second
                serialPort.Write("D\r");
                try
                {
                    // The reply needs at least 11 characters. The first is skipped, and the next
                    // nine form three 3-character fields kept as text with their leading zeros.
                    // Example: second to tenth characters "012034056" give length "012", width
                    // "034" and height "056".
                    string rawData = ReadNChars(serialPort, 11);
                    rawData = rawData.Substring(1, 9);
                    response.Length = rawData.Substring(0, 3);
                    response.Width = rawData.Substring(3, 3);
                    response.Height = rawData.Substring(6, 3);
                }
                catch (Exception ex)
                {
                    response.Error = true;
                    response.ErrorMessage = "Invalid data received from device. " + Environment.NewLine + ex.Message;
                }
            }
            return response;
        }

        public PeripheralResponse GetDimensionsByNamedDevice(string deviceName, string portName, int baudRate, int databits, string parityString, string stopbitsParam)
        {
            PeripheralResponse response = new PeripheralResponse();

            var serviceConnectedDevices = new List<string>
            {
                "Postea QubeVu Dimensioner", 
                "Rice Lake iDimension Series",
            };

            // This check runs before any SerialPort is built. For these names no port is opened,
            // the serial settings are ignored, and portName goes to DeviceReader as is. The match
            // ignores case under the current culture.
            if (serviceConnectedDevices.Any(s => s.Equals(deviceName, StringComparison.CurrentCultureIgnoreCase)))
            {
                return GetDimensionsByNamedDeviceForServiceConnectedDevices(deviceName, portName);
            }

            using (SerialPort serialPort = BuildPort(portName, baudRate, databits, parityString, stopbitsParam))
            {
                serialPort.Open();
                // This 20-second ReadTimeout is only the window of the CubiScan loop below. The
                // other cases pass their own timeouts to ReadNChars or ReadInTime.
                serialPort.ReadTimeout = 20 * 1000; // 20 seconds

                // Matching here is exact and case-sensitive. Any name not listed, including "Data
                // Trak Dimmer", gets the "D" poll and the 11-character layout of the default case.
                switch (deviceName)
                {
                    case "Mettler Toledo Integrated Dimensioner":
                        serialPort.Write("\r");
                        try
                        {
                            // Waits up to 24 seconds for 256 characters, returning early on a
                            // chunk containing ETX. Dimensions are padded to at least three
                            // digits.
                            MtIntegrated mtIntegrated = MtIntegrated.Parse(ReadNChars(serialPort, 256, 24, "\u0003"));
                            response.Length = string.Format("{0:000}", mtIntegrated.Length);
                            response.Width = string.Format("{0:000}", mtIntegrated.Width);
                            response.Height = string.Format("{0:000}", mtIntegrated.Height);
                            response.Weight = string.Format("{0}", mtIntegrated.Weight);
                        }
                        catch (Exception ex)
                        {
                            response.Error = true;
                            response.ErrorMessage = ex.Message.ToString();
                        }

                        break;
                    case "CubiScan 110":
                    case "CubiScan Static Dimensioning Systems":
                        serialPort.Write("\x02" + "M" + "\x03" + "\r\n");

                        try
                        {
                            DateTime startTime = DateTime.Now;
                            DateTime currentTime = DateTime.Now;
                            TimeSpan timeDiff = new TimeSpan(currentTime.Ticks - startTime.Ticks);
                            bool isReading = false;
                            string dimensionResponse = string.Empty;

                            // Chunks before the one holding STX are dropped. From then on, each
                            // chunk is appended trimmed, and chunks holding only whitespace are
                            // skipped. A chunk holding ETX ends the loop, even when STX was never
                            // seen.
                            while (timeDiff.TotalMilliseconds < serialPort.ReadTimeout)
                            {
                                string response1 = serialPort.ReadExisting();

                                if (!string.IsNullOrEmpty(response1))
                                {
                                    if (!isReading)
                                    {
                                        if (response1.Contains("\x02"))
                                        {
                                            isReading = true;
                                        }
                                    }

                                    if (isReading)
                                    {
                                        if (!string.IsNullOrEmpty(response1.Replace("\n", string.Empty).Replace("\r\n", string.Empty).Trim()))
                                        {
                                            dimensionResponse += response1.Trim();
                                        }
                                    }

                                    if (response1.Contains("\x03"))
                                    {
                                        break;
                                    }
                                }
                                currentTime = DateTime.Now;
                                timeDiff = new TimeSpan(currentTime.Ticks - startTime.Ticks);
                            }

                            // This break leaves the switch, so no parsing runs and the response
                            // carries only the error. The text collected after STX must contain
                            // "MAH" somewhere.
                            if (string.IsNullOrEmpty(dimensionResponse) || !dimensionResponse.Contains("MAH"))
                            {
                                response.Error = true;
                                response.ErrorMessage = "Invalid data received from device.";
                                break;
                            }

                            dimensionResponse = dimensionResponse.Replace("\n", string.Empty).Replace("\r\n", string.Empty)
                                    .Replace("\x02", string.Empty).Replace("\x03", string.Empty).Replace(" ", string.Empty);

                            // By this point STX, ETX, line breaks and every space are removed. The
                            // text is split on commas, dropping empty entries.
                            string[] dims = dimensionResponse.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                            decimal weight = 0;
                            int height = 0;
                            int length = 0;
                            int width = 0;

                            // A field is picked when it contains the letter anywhere, not only as
                            // a prefix, and a field that then fails to parse is skipped. For
                            // weight, every parseable match overwrites the previous one, so the
                            // last wins. Length, width and height below stop at the first
                            // parseable match.
                            var weightDims = dims.Where(x => x.Contains("K") && x.Length > 1);

                            foreach (var w in weightDims)
                            {
                                if (string.IsNullOrEmpty(w))
                                    continue;

                                decimal wi = 0;

                                if (decimal.TryParse(w.Replace("K", string.Empty), out wi))
                                {
                                    weight = wi;
                                }
                            }


                            var lengthDims = dims.Where(x => x.Contains("L") && x.Length > 1);

                            foreach (var l in lengthDims)
                            {
                                if (string.IsNullOrEmpty(l))
                                    continue;

                                decimal li = 0;

                                if (decimal.TryParse(l.Replace("L", string.Empty), out li))
                                {
                                    length = ConvertToDimension(li);
                                    break;
                                }
                            }


                            var widthDims = dims.Where(x => x.Contains("W") && x.Length > 1);

                            foreach (var w in widthDims)
                            {
                                if (string.IsNullOrEmpty(w))
                                    continue;

                                decimal wi = 0;

                                if (decimal.TryParse(w.Replace("W", string.Empty), out wi))
                                {
                                    width = ConvertToDimension(wi);
                                    break;
                                }
                            }


                            var heightDims = dims.Where(x => x.Contains("H") && x.Length > 1);

                            foreach (var h in heightDims)
                            {
                                if (string.IsNullOrEmpty(h))
                                    continue;

                                decimal hi = 0;

                                if (decimal.TryParse(h.Replace("H", string.Empty), out hi))
                                {
                                    height = ConvertToDimension(hi);
                                    break;
                                }
                            }

                            // A dimension that was never found stays 0 and prints as "000". Found
                            // values went through ConvertToDimension and are at least 1. Weight is
                            // printed as parsed, with no unit conversion.
                            response.Length = string.Format("{0:000}", length);
                            response.Width = string.Format("{0:000}", width);
                            response.Height = string.Format("{0:000}", height);
                            response.Weight = string.Format("{0}", weight);
                            break;
                        }
                        catch (Exception ex)
                        {
                            response.Error = true;
                            response.ErrorMessage = ex.Message.ToString();
                            break;
                        }
                    case "Mettler Toledo CNS810":
                        serialPort.Write("D\r");
                        try
                        {
                            // Waits up to 15 seconds for at least 29 characters. It then keeps
                            // only uppercase letters, digits, spaces and periods, so control
                            // characters are dropped before the length check.
                            string mtString = ReadNChars(serialPort, 29, 15);
                            mtString = Regex.Replace(mtString, @"[^A-Z\d \.]", string.Empty);
                            // Only an exact 27-character result is parsed. The unit letter is at
                            // index 8, then length, width and height follow as three 6-character
                            // fields at 9, 15 and 21. Any other length returns the response with
                            // no dimensions.
                            if (mtString.Length == 27)
                            {
                                string unit = mtString.Substring(8, 1);
                                string length = ToDimension(unit, mtString.Substring(9, 6));
                                string width = ToDimension(unit, mtString.Substring(15, 6));
                                string height = ToDimension(unit, mtString.Substring(21, 6));
                                response.Length = length;
                                response.Width = width;
                                response.Height = height;
                            }
                        }
                        catch (Exception ex)
                        {
                            response.Error = true;
                            response.ErrorMessage = ex.Message.ToString();
                        }
                        break;
                    case "ExpressCube":
                        serialPort.Write("EC,GET,41,42,45,46,47,48,\r\n");
                        try
                        {
                            // ReadInTime never throws on timeout. With no chunk holding CRLF it
                            // returns after the full 30 seconds with whatever arrived, possibly
                            // nothing. An empty or too-short reply leaves HasData false and the
                            // response without dimensions.
                            ExpressCubeDims cd = new ExpressCubeDims(ReadInTime(serialPort, 30, "\r\n"));
                            if (cd.HasData)
                            {
                                if (cd.HasWeight)
                                {
                                    response.Weight = string.Format("{0}", cd.WeightInPounds);
                                }
                                response.Length = string.Format("{0:000}", cd.LengthInInches);
                                response.Width = string.Format("{0:000}", cd.WidthInInches);
                                response.Height = string.Format("{0:000}", cd.HeightInInches);
                            }
                        }
                        catch (Exception ex)
                        {
                            response.Error = true;
                            response.ErrorMessage = ex.Message.ToString();
                        }
                        break;
                    case "Data Trak Dimmer":
                    default:
                        serialPort.Write("D\r");
                        try
                        {
                            string rawData = ReadNChars(serialPort, 11);
                            rawData = rawData.Substring(1, 9);
                            response.Length = rawData.Substring(0, 3);
                            response.Width = rawData.Substring(3, 3);
                            response.Height = rawData.Substring(6, 3);
                        }
                        catch (Exception ex)
                        {
                            response.Error = true;
                            response.ErrorMessage = "Invalid data received from device. " + Environment.NewLine + ex.Message;
                        }
                        break;
                }
            }
            return response;
        }

        private PeripheralResponse GetDimensionsByNamedDeviceForServiceConnectedDevices(string deviceName, string portName)
        {
            PeripheralResponse response = new PeripheralResponse();
            if (deviceName == "Postea QubeVu Dimensioner" || deviceName == "Rice Lake iDimension Series")
            {
                try
                {
                    if (string.IsNullOrEmpty(portName))
                    {
                        response.Error = true;
                        response.ErrorMessage = "Port Name is required for this device";
                        return response;
                    }

                    ReadDimsResult result = DeviceReader.ReadDims(deviceName, portName);

                    // Only status 0 fills the response. Dimensions are written unpadded, so 7
                    // comes out as "7" rather than the "007" of the serial devices. Weight is
                    // written only when present and above zero, with two to four decimals: 2.5
                    // gives "2.50" and 1.23456 gives "1.2346".
                    if (result.Status == 0)
                    {
                        response.Length = result.LengthInt.ToString();
                        response.Width = result.WidthInt.ToString();
                        response.Height = result.HeightInt.ToString();
                        if (result.Weight != null)
                        {
                            if (result.Weight > 0)
                            {
                                response.Weight = result.Weight.Value.ToString("#0.00##");
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    response.Error = true;
                    response.ErrorMessage = ex.Message.ToString();
                }
            }

            return response;
        }

        /// <summary>
        /// Rounds half away from zero, then clamps to at least 1: 12.5 gives 13, 0.4 gives 1, and
        /// -3 gives 1. A value beyond the int range makes Convert.ToInt32 throw OverflowException,
        /// which the caller's catch reports.
        /// </summary>
        private static int ConvertToDimension(decimal value)
        {
            int dim = Convert.ToInt32(Math.Round(value, MidpointRounding.AwayFromZero));
            return (dim <= 0 ? 1 : dim);
        }

        /// <summary>
        /// Only unit "M", in any case, is scaled; any other unit is taken as inches. Example:
        /// "050.00" with M gives 50 × 0.3937008 = 19.69, rounded to 20 and formatted "020".
        /// "012.40" with another unit gives "012". A field that is not a number makes double.Parse
        /// throw, and the caller reports that as the error message.
        /// </summary>
        private string ToDimension(string unit, string value)
        {
            double dim = double.Parse(value);
            if (String.Compare(unit, "M", true) == 0)
                dim = dim * 0.3937008;
            return string.Format("{0:000}", Convert.ToInt32(Math.Round(dim, MidpointRounding.AwayFromZero)));
        }

        public PeripheralResponse ReadSerialScale(string portName, string scaleName, int baudRate, int databits, string parity, string stopBits, string readTimeout, string cmdPrefix, string cmd, string cmdSuffix)
        {
            // For this name the caller's timeout and command settings are replaced with timeout
            // "3", no prefix, command "W" and a carriage-return suffix. The port settings are
            // still the caller's.
            if (String.Compare(scaleName, "Mettler Toledo PS60 Serial Scale", true) == 0)
                return DoReadSerialScale(portName, baudRate, databits, parity, stopBits, "3","","W", ControlValues.CR.ToString());
            return DoReadSerialScale(portName, baudRate, databits, parity, stopBits, readTimeout, cmdPrefix, cmd, cmdSuffix);
        }

        private PeripheralResponse DoReadSerialScale(string portName, int baudRate, int databits, string parity, string stopBits, string readTimeout, string cmdPrefix, string cmd, string cmdSuffix)
        {
            PeripheralResponse response = new PeripheralResponse();

            ReadRequest readRequest = new ReadRequest();
            readRequest.PortName = portName;
            readRequest.BaudRate = baudRate;
            readRequest.DataBits = databits;
            readRequest.StopBits = Converters.ToStopBits(stopBits);
            readRequest.Parity = Converters.ToParity(parity);
            readRequest.ReadTimeOut = Converters.ToReadTimeout(readTimeout);
            readRequest.CmdPrefix = Converters.ToControlValue(cmdPrefix);
            readRequest.Cmd = cmd;
            readRequest.CmdSuffix = Converters.ToControlValue(cmdSuffix);

            try
            {
                ReadResponse serialPortResponse = SerialHelper.ReadWeight(readRequest);
                if (serialPortResponse.Success)
                {
                    response.Weight = serialPortResponse.ReadResult;
                }
                else
                {
                    // Both checks run, so when a read error and a write error are both present,
                    // the write error's text is the one kept.
                    if (serialPortResponse.ReadError != null)
                    {
                        response.Error = true;
                        response.ErrorMessage = ReadScaleExptionResult(serialPortResponse.ReadError);
                    }
                    if (serialPortResponse.WriteError != null)
                    {
                        response.Error = true;
                        response.ErrorMessage = ReadScaleExptionResult(serialPortResponse.WriteError);
                    }
                }
            }
            catch (Exception exception)
            {
                string errorMessage = string.Format("Unknown Exception. Source:{0} Message:{1}", exception.Source, exception.Message);
                response.Error = true;
                response.ErrorMessage = errorMessage;
            }
            return response;
        }

        public PeripheralResponse ReadUSBScale(string scaleName, string vendorID, string productID)
        {
            PeripheralResponse response = new PeripheralResponse();
            try
            {
                // The named Mettler Toledo models are checked first, ignoring case. Next comes a
                // vendor and product ID pair, both required. Otherwise the weight comes from the
                // first USB scale found.
                if (!string.IsNullOrEmpty(scaleName))
                {
                    if (String.Compare(scaleName, "Mettler Toledo PS60 USB Scale", true) == 0)
                    {
                        string mt_ps60_Weight = UsbHelper.GetMettlerToledoPS60Weight();
                        response.Weight = mt_ps60_Weight;
                        return response;
                    }
                    if (String.Compare(scaleName, "Mettler Toledo PS Series USB Scale", true) == 0)
                    {
                        string mt_psSeriesWeight = UsbHelper.GetMettlerToledoPSSeriesWeight();
                        response.Weight = mt_psSeriesWeight;
                        return response;
                    }
                }
                if (!string.IsNullOrEmpty(vendorID) && !string.IsNullOrEmpty(productID))
                {
                    string currentWeight = UsbHelper.GetWeight(vendorID, productID);
                    response.Weight = currentWeight;
                    return response;
                }
                string weight = UsbHelper.GetFirstUSBScaleWeight();
                response.Weight = weight;
                return response;
            }
            catch (Exception ex)
            {
                // This path writes "code: message" with a colon, not the "code/message" form of
                // the serial paths.
                response.ErrorMessage = string.Format("{0}: {1}", (int)ScaleResponseCodes.UnknownException, ex.Message);
                response.Error = true;
                return response;
            }
        }

        /// <summary>
        /// Produces "code/message" with the same codes as ReadScale: 1 access, 2 timeout, 3
        /// unsupported, 4 bad argument, 5 I/O, 6 invalid operation, 7 anything else. A null
        /// exception gives 8. Subclasses match their base type's check, so an
        /// ArgumentOutOfRangeException reports as 4.
        /// </summary>
        private static string ReadScaleExptionResult(Exception ex)
        {
            if (ex == null)
                return "8/Unknown exception";

            int errorCode = 0;
            string errorMessage = string.Empty;

            if (ex is UnauthorizedAccessException)
            {
                errorCode = 1;
                errorMessage = "Unauthorized Access Exception.  This could mean that another application is using the serial port";
                return string.Format("{0}/{1}", errorCode, errorMessage);
            }
            if (ex is TimeoutException)
            {
                errorCode = 2;
                errorMessage = "Timeout Exception. This could mean that the selected scale or current settings do not match the scale in place.";
                return string.Format("{0}/{1}", errorCode, errorMessage);
            }
            if (ex is NotImplementedException)
            {
                errorCode = 3;
                errorMessage = "The requested scale is not supported.";
                return string.Format("{0}/{1}", errorCode, errorMessage);
            }
            if (ex is ArgumentException)
            {
                var aex = ex as ArgumentException;

                errorCode = 4;
                switch (aex.ParamName)
                {
                    case "portName":
                        errorMessage = "The requested port is not valid.";
                        break;
                    case "parity":
                        errorMessage = "The requested parity is not valid.";
                        break;
                    case "stopBits":
                        errorMessage = "The requested stopBits is not valid.";
                        break;
                    default:
                        errorMessage = string.Format("The parameter '{0}' is not valid", aex.ParamName);
                        break;
                }
                return string.Format("{0}/{1}", errorCode, errorMessage);
            }
            if (ex is System.IO.IOException)
            {
                errorCode = 5;
                errorMessage = ex.Message;
                return string.Format("{0}/{1}", errorCode, errorMessage);
            }
            if (ex is InvalidOperationException)
            {
                errorCode = 6;
                errorMessage = ex.Message;
                return string.Format("{0}/{1}", errorCode, errorMessage);
            }

            errorCode = 7;
            errorMessage = string.Format("Unknown Exception. Source:{0} Message:{1}", ex.Source, ex.Message);
            return string.Format("{0}/{1}", errorCode, errorMessage);
        }

        public PeripheralResponse ReadScale(string portName, string scaleName, int baudRate, int databits, string parityString, string stopbitsParam)
        {
            int errorCode = 0;
            string errorMessage = string.Empty;
            string weight = string.Empty;
            string scaleReadInput = string.Empty;
            SerialPort serialPort;
            PeripheralResponse response = new PeripheralResponse();
            try
            {
                using (serialPort = BuildPort(portName, baudRate, databits, parityString, stopbitsParam))
                {
                    serialPort.Open();
                    serialPort.ReadTimeout = 1000; // 1 second
                    switch (scaleName)
                    {
                        case "Mettler Toledo SICS":
                            serialPort.Write("S\r\n");
                            scaleReadInput = ReadNChars(serialPort, 21);
                            MettlerToledoSICSWeight mtw = new MettlerToledoSICSWeight(scaleReadInput);
                            weight = mtw.Weight.ToString();
                            break;
                        case "Weightronix 7800 Series Scale":
                            serialPort.Write("W\r");
                            scaleReadInput = ReadNChars(serialPort, 11);
                            weight = FindDecimalInString(scaleReadInput);
                            break;
                        case "Detecto":
                            serialPort.Write("~"); // send poll char
                            scaleReadInput = ReadNChars(serialPort, 21);
                            DetectoWeight dw = new DetectoWeight(scaleReadInput);
                            weight = dw.Weight.ToString();
                            break;
                        case "Toledo PS90 Series Scale":
                            serialPort.Write("W");
                            scaleReadInput = ReadNChars(serialPort, 11);
                            weight = FindDecimalInString(scaleReadInput);
                            break;
                        case "Toledo PS Series Scale":
                            serialPort.Write("W*");
                            scaleReadInput = ReadNChars(serialPort, 11);
                            weight = FindDecimalInString(scaleReadInput);
                            break;
                        default:
                            // This is thrown inside the using block, so the port is closed before
                            // the catch sets code 3.
                            throw new NotImplementedException("Scalename not implemented.");
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
                errorCode = 1;
                errorMessage = string.Format("Unauthorized Access Exception.  This could mean that another application is using the serial port({0}).", portName);
            }
            catch (TimeoutException)
            {
                errorCode = 2;
                errorMessage = string.Format("Timeout Exception.  This could mean that the selected scale name ({0}), port ({1}), data bits ({2}) or parity ({3}) does not match the scale in place.",
                    scaleName, portName, databits, parityString);
            }
            catch (NotImplementedException)
            {
                errorCode = 3;
                errorMessage = string.Format("Unsupported Exception.  The requested scale name ({0}) is not supported.", scaleName);
            }
            catch (ArgumentException exception)
            {
                errorCode = 4;
                switch (exception.ParamName)
                {
                    case "portName":
                        errorMessage = string.Format("Argument Exception.  The requested port ({0}) is not valid.", portName);
                        break;
                    case "parity":
                        errorMessage = string.Format("Argument Exception.  The requested parity ({0}) is not valid.", parityString);
                        break;
                    case "stopBits":
                        errorMessage = string.Format("Argument Exception.  The requested stopBits ({0}) is not valid.", stopbitsParam);
                        break;
                    default:
                        errorMessage = string.Format("Argument Exception.  The parameter {0} is not valid", exception.ParamName);
                        break;
                }
            }
            catch (System.IO.IOException exception)
            {
                errorCode = 5;
                errorMessage = string.Format("IO Exception. {1}", exception.Source, exception.Message);
            }
            catch (InvalidOperationException exception)
            {
                errorCode = 6;
                errorMessage = exception.Message;
            }
            catch (Exception exception)
            {
                errorCode = 7;
                errorMessage = string.Format("Unknown Exception. Source:{0} Message:{1}", exception.Source, exception.Message);
            }
            if (errorCode == 0)
            {
                response.Weight = weight;
            }
            else
            {
                response.Error = true;
                // The code comes first, so a timeout reads "2/Timeout Exception. ...".
                response.ErrorMessage = string.Format("{1}/{0}", errorMessage, errorCode);
            }
            return response;
        }

        public PeripheralResponse GenericScale(string portName, int baudRate, int databits, string parityString, string stopbitsParam,
                    string scaleInput, bool sendCR, int outputLength, string outputMask1, string outputMask2, string outputMask3, string outputMask4,
                    int indexStart, int inputLength)
        {
            int errorCode = 0;
            string errorMessage = string.Empty;
            string weight = string.Empty;
            string genericInput = string.Empty;
            SerialPort serialPort;
            PeripheralResponse response = new PeripheralResponse();
            try
            {
                using (serialPort = BuildPort(portName, baudRate, databits, parityString, stopbitsParam))
                {
                    // Set before Open, so the port opens with XOn/XOff handshaking and RTS and DTR
                    // raised.
                    if(!string.IsNullOrEmpty(outputMask1) && outputMask1.Equals("XOnXOff", StringComparison.InvariantCultureIgnoreCase))
                    {
                        serialPort.RtsEnable = true;
                        serialPort.DtrEnable = true;
                        serialPort.Handshake = Handshake.XOnXOff;
                    }

                    serialPort.Open();
                    serialPort.ReadTimeout = 1000; // 1 second
                    if (sendCR)
                    {
                        serialPort.Write(scaleInput + "\r");
                    }
                    else
                    {
                        serialPort.Write(scaleInput);
                    }
                    genericInput = ReadNChars(serialPort, outputLength);

                    // String.Replace throws on a null or empty old value, so all four masks must
                    // be non-empty strings; an empty one ends the read as error code 4 naming the
                    // parameter oldValue. When outputMask1 is the XOnXOff flag, that text is also
                    // stripped from the reply, matching case.
                    genericInput = genericInput.Replace(outputMask1, "");
                    genericInput = genericInput.Replace(outputMask2, "");
                    genericInput = genericInput.Replace(outputMask3, "");
                    genericInput = genericInput.Replace(outputMask4, "");
                    genericInput = genericInput.Trim();
                    // indexStart is 1-based. With inputLength above zero, the field is cut only
                    // when it ends strictly before the text does; otherwise everything from
                    // indexStart is kept. Example: trimmed "GS 0012.5 lb", indexStart 4,
                    // inputLength 6: 3 + 6 = 9 < 12, so Substring(3, 6) gives "0012.5". An
                    // indexStart below 1 or past Length + 1 makes Substring throw
                    // ArgumentOutOfRangeException, reported as code 4.
                    if (inputLength > 0)
                    {
                        if ((indexStart - 1 + inputLength) < genericInput.Length)
                        {
                            genericInput = genericInput.Substring(indexStart - 1, inputLength);
                        }
                        else
                        {
                            genericInput = genericInput.Substring(indexStart - 1);
                        }
                    }
                    else
                    {
                        genericInput = genericInput.Substring(indexStart - 1);
                    }
                    weight = FindDecimalInString(genericInput);
                    serialPort.Close();
                }
            }
            catch (UnauthorizedAccessException)
            {
                errorCode = 1;
                errorMessage = string.Format("Unauthorized Access Exception.  This could mean that another application is using the serial port({0}).", portName);
            }
            catch (TimeoutException)
            {
                errorCode = 2;
                errorMessage = string.Format("Timeout Exception.  This could mean that the selected port ({0}), data bits ({1}) or parity ({2}) does not match the scale in place.", portName, databits, parityString);
            }
            catch (ArgumentException exception)
            {
                errorCode = 4;
                switch (exception.ParamName)
                {
                    case "portName":
                        errorMessage = string.Format("Argument Exception.  The requested port ({0}) is not valid.", portName);
                        break;
                    case "parity":
                        errorMessage = string.Format("Argument Exception.  The requested parity ({0}) is not valid.", parityString);
                        break;
                    case "stopBits":
                        errorMessage = string.Format("Argument Exception.  The requested stopBits ({0}) is not valid.", stopbitsParam);
                        break;
                    default:
                        errorMessage = string.Format("Argument Exception.  The parameter {0} is not valid", exception.ParamName);
                        break;
                }
            }
            catch (System.IO.IOException exception)
            {
                errorCode = 5;
                errorMessage = string.Format("IO Exception. Source:{0} Message:{1}", exception.Source, exception.Message);
            }
            catch (Exception exception)
            {
                errorCode = 6;
                errorMessage = string.Format("Unknown Exception. Source:{0} Message:{1}", exception.Source, exception.Message);
            }
            if (errorCode == 0)
            {
                response.Weight = weight;
            }
            else
            {
                response.Error = true;
                response.ErrorMessage = string.Format("{1}/{0}", errorMessage, errorCode);
            }
            return response;
        }

        /// <summary>
        /// Returns the first number found, with an optional leading minus. Example: "  -1.25 lb"
        /// gives "-1.25", and "5+" is kept as "5+". With no match Match.Value is empty, so an empty
        /// string comes back.
        /// </summary>
        private string FindDecimalInString(string input)
        {
            Regex generalDecimalPattern = new Regex(@"-?(\d+((\.\d+)|\+)?)|(\.\d+)");
            var match = generalDecimalPattern.Match(input);
            if (match != null)
            {
                return match.Value;
            }
            return string.Empty;
        }

        [StructLayout(LayoutKind.Auto, CharSet=CharSet.Unicode)]
        private class MettlerToledoSICSWeight
		{
            public MettlerToledoSICSWeight(string input)
            {
                string formattedInput = FormatInput(input);
                Weight = new ScaleWeight(formattedInput).Weight;
            }

            /// <summary>
            /// The first four characters are dropped before parsing. Input under four characters is
            /// trimmed and passed whole, and null or empty input becomes an empty string.
            /// </summary>
            private static string FormatInput(string input)
            {
                if (string.IsNullOrEmpty(input))
                {
                    return string.Empty;
                }
                if (input.Length < 4)
                {
                    return input.Trim();
                }
                return input.Substring(4).Trim();
            }

            public decimal Weight { get; set; }
        }

        [StructLayout(LayoutKind.Auto, CharSet=CharSet.Unicode)]
        private class DetectoWeight
        {
            public DetectoWeight(string input)
            {
                if (string.IsNullOrEmpty(input))
                {
                    return;
                }

                // Spaces are removed first, so "5 LB 8.0 OZ" becomes "5LB8.0OZ". The ounces part
                // is required and pounds are optional. With empty input or no match, both stay 0
                // and Weight is 0.
                var collection = detectoRegex.Matches(input.Replace(" ", string.Empty));
                if (collection.Count > 0)
                {
                    Pounds = GetValue(collection[0].Groups["pounds"].Value);
                    Ounces = GetValue(collection[0].Groups["ounces"].Value);
                }
            }

            private static decimal GetValue(string input)
            {
                if(string.IsNullOrEmpty(input))
                {
                    return 0;
                }

                Match m = decimalValueRegex.Match(input);
                decimal d;
                if (m != null && decimal.TryParse(m.Value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out d))
                {
                    return d;
                }
                return decimal.Zero;
            }

            public decimal Pounds { get; private set; }
            public decimal Ounces { get; private set; }
            public decimal Weight
            {
                get 
                {
                    // Ounces are converted to pounds and rounded to four places. Example: 5 LB 8.0
                    // OZ gives 5 + 0.5 = 5.5, and 3 OZ alone gives 0.1875.
                    var decimalResult = decimal.Round((this.Ounces/16), 4);
                    return this.Pounds + decimalResult;
                }
            }
            private static Regex detectoRegex = new Regex(@"(?<pounds>\d+LB)?(?<ounces>\d+.\d+OZ|\d+OZ)", System.Text.RegularExpressions.RegexOptions.None);
            private static Regex decimalValueRegex = new Regex(@"\d+.\d+|\d+", RegexOptions.Compiled);
        }

        [StructLayout(LayoutKind.Auto, CharSet=CharSet.Unicode)]
        private class ExpressCubeDims
        {
            private static decimal G_ToPounds_Factor = 0.00220462262185m;
            private static decimal OZ_ToPounds_Factor = 0.0625m;
            private static decimal KG_ToPounds_Factor = 2.20462262185m;

            private static decimal CM_ToInches_Factor = 0.3937007874m;
            private static decimal M_ToInches_Factor = 39.37007874m;
            private static decimal MM_ToInches_Factor = 0.03937007874m;

            public ExpressCubeDims(string response)
            {
                ParseResponse(response);
            }

            /// <summary>
            /// A reply starting with "PC" is the short form, always in inches and pounds. Anything
            /// else is the long form, which carries its own unit fields.
            /// </summary>
            public void ParseResponse(string response)
            {
                if (string.IsNullOrEmpty(response))
                    return;

                if (response.StartsWith("PC"))
                {
                    ParseShortFormat(response);
                }
                else
                {
                    ParseLongFormat(response);
                }
                
            }

            /// <summary>
            /// The long form needs at least 11 comma fields: length, width and height at 5, 7 and
            /// 9, all using the unit at 6. Weight needs 13 fields, with the value at 11 and the
            /// unit at 12. Without them HasData is set but HasWeight stays false.
            /// </summary>
            public void ParseLongFormat(string response)
            {
                string[] cd = response.Split(new char[] { ',' });
                if (cd.Length < 11)
                    return;

                RawLength = GetDecimalValue(cd[5]);
                RawWidth = GetDecimalValue(cd[7]);
                RawHeight = GetDecimalValue(cd[9]);

                DimUOM = cd[6];

                HasData = true;

                LengthInInches = GetDimInInches(RawLength, DimUOM);
                WidthInInches = GetDimInInches(RawWidth, DimUOM);
                HeightInInches = GetDimInInches(RawHeight, DimUOM);

                if (cd.Length < 13)
                    return;

                RawWeight = GetDecimalValue(cd[11]);

                WeightUOM = cd[12];

                WeightInPounds = GetWeightInPounds(RawWeight, WeightUOM);

                HasWeight = true;

            }

            /// <summary>
            /// The short form needs at least 12 fields: length, width and height at 7, 9 and 11.
            /// Weight at 13 needs 14 fields.
            /// </summary>
            public void ParseShortFormat(string response)
            {
                string[] cd = response.Split(new char[] { ',' });
                if (cd.Length < 12)
                    return;
                
                RawLength = GetDecimalValue(cd[7]);
                RawWidth = GetDecimalValue(cd[9]);
                RawHeight = GetDecimalValue(cd[11]);

                DimUOM = "in";

                HasData = true;

                LengthInInches = GetDimInInches(RawLength, DimUOM);
                WidthInInches = GetDimInInches(RawWidth, DimUOM);
                HeightInInches = GetDimInInches(RawHeight, DimUOM);

                if (cd.Length < 14)
                    return;
                
                RawWeight = GetDecimalValue(cd[13]);
                WeightUOM = "lb";

                WeightInPounds = GetWeightInPounds(RawWeight, WeightUOM);

                HasWeight = true;
            }

            public bool HasWeight { get; set; }
            public bool HasData { get; set; }

            public decimal RawWeight { get; set; }
            public decimal WeightInPounds { get; set; }
            public string WeightUOM { get; set; }
            
            public decimal RawLength { get; set; }
            public decimal RawWidth { get; set; }
            public decimal RawHeight { get; set; }

            public int LengthInInches { get; set; }
            public int WidthInInches { get; set; }
            public int HeightInInches { get; set; }
            public string DimUOM { get; set; }

            /// <summary>
            /// Units compare ignoring case; an unknown or empty unit returns the value unchanged,
            /// as pounds. Decimal keeps the factor's scale: 2 KG gives 4.40924524370 and 16 OZ
            /// gives 1.0000. The caller prints these digits as they are.
            /// </summary>
            private static decimal GetWeightInPounds(decimal weight, string uom)
            {
                if (!string.IsNullOrEmpty(uom))
                {
                    if (uom.Equals("KG",StringComparison.InvariantCultureIgnoreCase))
                    {
                        return weight * KG_ToPounds_Factor;
                    }
                    if (uom.Equals("G", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return weight * G_ToPounds_Factor;
                    }
                    if (uom.Equals("OZ", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return weight * OZ_ToPounds_Factor;
                    }
                }
                return weight;
            }

            /// <summary>
            /// Example: 30 CM gives 30 × 0.3937007874 = 11.81, rounded to 12. An unknown or empty
            /// unit treats the value as inches.
            /// </summary>
            private static int GetDimInInches(decimal dim, string uom)
            {
                if (!string.IsNullOrEmpty(uom))
                {
                    if (uom.Equals("CM", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return ConvertToDimension(dim * CM_ToInches_Factor);
                    }
                    if (uom.Equals("M", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return ConvertToDimension(dim * M_ToInches_Factor);
                    }
                    if (uom.Equals("MM", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return ConvertToDimension(dim * MM_ToInches_Factor);
                    }
                }
                return ConvertToDimension(dim);
            }

            private static int ConvertToDimension(decimal value)
            {
                int dim = Convert.ToInt32(Math.Round(value, MidpointRounding.AwayFromZero));
                return (dim <= 0 ? 1 : dim);
            }

            /// <summary>
            /// A missing or unparseable field yields 0, since TryParse sets the out value to 0 on
            /// failure. ConvertToDimension then turns that 0 into a 1-inch dimension. Parsing uses
            /// the current culture.
            /// </summary>
            private static decimal GetDecimalValue(string value)
            {
                if (string.IsNullOrEmpty(value))
                {
                    return (decimal)0;
                }
                decimal d = (decimal)0;
                decimal.TryParse(value, out d);
                return d;
            }
        }
	}
}
