/*
 * Turns one JSON request string into one JSON reply string. ProcessMessage first reads only the
 * command name, then routes it: order commands are relayed unchanged to a remote API, get_version
 * answers from the assembly version, get_weight reads a scale or dimensioner through Peripheral or
 * fakes values when simulation settings are on, and print_label decodes base64 label data and
 * sends it to a file, a printer or both as configured. Exceptions raised while handling a request
 * are caught and become a BaseResponse with Error set and ResponseType "error". Real device reads
 * share one static lock, so only one runs at a time across callers.
 */
using TELMELIN.Responses;
using TELMELIN.Resources;
using Newtonsoft.Json;
using System;
using System.Linq;

namespace TELMELIN
{
    /// <summary>
    /// All members are static, and the private constructor keeps the class from being instantiated.
    /// </summary>
    sealed class CommandMessageProcessor
    {
        /// <summary>
        /// Shared by every ProcessMessage caller so that only one real scale or dimensioner read
        /// runs at a time; simulated readings are produced before the lock is taken.
        /// </summary>
        private static readonly object deviceLock = new object();

        #region Constructor
        private CommandMessageProcessor() { }
        #endregion


        #region Public Methods
        /// <summary>
        /// Processes the incoming message command and returns an appropriate message response
        /// </summary>
        /// <param name="request">JSON format input</param>
        /// <returns>JSON format response</returns>
        public static string ProcessMessage(string request)
        {
            // Every switch branch and both catch blocks assign this before the single return at
            // the end.
            string response;

            // Immediately return a specific message if we receive an empty command string
            if (string.IsNullOrWhiteSpace(request))
            {
                return JsonConvert.SerializeObject(new BaseResponse() { Error = true, ErrorMessage = "Invalid Message", ResponseType = "error" });
            }

            try
            {                
                // Only the command name is needed to choose a branch; branches that need
                // parameters deserialize the request again into CommandMessage.
                var cmdPreview = JsonConvert.DeserializeObject<CommandMessagePreview>(request);

                // A request of literal JSON null deserializes to null, and a message with no data
                // object or a blank command also ends here.
                if (cmdPreview == null || cmdPreview.Data == null || string.IsNullOrWhiteSpace(cmdPreview.Data.Command))
                {
                    return JsonConvert.SerializeObject(new BaseResponse() { Error = true, ErrorMessage = "Invalid Message Command", ResponseType = "error" });
                }

                // Get the the appropriate response
                switch (cmdPreview.Data.Command)
                {
                    case "void_order":
                    case "update_order":
                    case "get_order":
                        // The original request text is forwarded unchanged, and .Result blocks
                        // until the relay finishes. An exception from the relay arrives wrapped
                        // and is handled by the general catch below.
                        var rv = APIConnector.RelayMessageAsync(request).Result;
                        if (rv != null)
                        {
                            response = rv;
                        }
                        else
                        {
                            response = JsonConvert.SerializeObject(new BaseResponse() { Error = true, ErrorMessage = "No response received", ResponseType = "error" });
                        }
                        break;
                    case "get_version":
                        {
                            response = JsonConvert.SerializeObject(DoGetVersion());
                            break;
                        }
                    case "get_weight":
                        {
                            // Parameters are read by key from Data, and the key "command" must be
                            // present with that exact spelling, or the reply is "Invalid Message
                            // Command".
                            CommandMessage cmd = JsonConvert.DeserializeObject<CommandMessage>(request);
                            if (cmd == null || cmd.Data == null || !cmd.Data.ContainsKey("command"))
                            {
                                response = JsonConvert.SerializeObject(new BaseResponse() { Error = true, ErrorMessage = "Invalid Message Command", ResponseType = "error" });
                                break;
                            }
                            // Simulation applies only when the method name contains "scale" or
                            // "dimensions" ignoring case; any other method falls through to a real
                            // device read even with simulation on.
                            if (SimulateWeight || SimulateDimensions)
                            {
                                // This is a substring test, so "genericscale", "readusbscale" and
                                // "readscale" all get a simulated weight here. The dimension
                                // values stay empty even if SimulateDimensions is also on.
                                if (cmd.GetStringValue("method").IndexOf("scale", StringComparison.OrdinalIgnoreCase) > -1)
                                {
                                    response = JsonConvert.SerializeObject(DoSimulateWeightDimensions(SimulateWeight, false));
                                    break;
                                }
                                else if (cmd.GetStringValue("method").IndexOf("dimensions", StringComparison.OrdinalIgnoreCase) > -1)
                                {
                                    response = JsonConvert.SerializeObject(DoSimulateWeightDimensions(false, SimulateDimensions));
                                    break;
                                }
                            }
                            // Both real-device paths run inside the lock so that concurrent
                            // requests cannot talk to the serial or USB hardware at once.
                            lock (deviceLock)
                            {
                                // Only an exact "genericscale" match, ignoring case, takes this
                                // path. Numeric fields are parsed here with IntOrZero, so a
                                // missing or non-numeric value becomes 0. intCR goes through
                                // BoolOrFalse, so it must read "true" or "false"; a value such as
                                // "1" gives false.
                                if (cmd.GetStringValue("method").Equals("genericscale", StringComparison.OrdinalIgnoreCase))
                                {
                                    // Generic Scale Read
                                    response = JsonConvert.SerializeObject(DoGetGenericScaleWeight(
                                        portName: cmd.GetStringValue("strScalePath"),
                                        baudRate: IntOrZero(cmd.GetStringValue("intBaudRate")),
                                        databits: IntOrZero(cmd.GetStringValue("intDataBits")),
                                        parityString: cmd.GetStringValue("strParity"),
                                        stopbitsParam: cmd.GetStringValue("strStopBits"),
                                        scaleInput: cmd.GetStringValue("strScaleInput"),
                                        sendCR: BoolOrFalse(cmd.GetStringValue("intCR")),
                                        outputLength: IntOrZero(cmd.GetStringValue("outputLength")),
                                        outputMask1: cmd.GetStringValue("mask1"),
                                        outputMask2: cmd.GetStringValue("mask2"),
                                        outputMask3: cmd.GetStringValue("mask3"),
                                        outputMask4: cmd.GetStringValue("mask4"),
                                        indexStart: IntOrZero(cmd.GetStringValue("subStart")),
                                        inputLength: IntOrZero(cmd.GetStringValue("subEnd"))
                                    ));
                                }
                                else
                                {
                                    // All parameters are passed as raw strings, and
                                    // DoGetWeightDimensions chooses which ones to parse for the
                                    // selected method.
                                    response = JsonConvert.SerializeObject(DoGetWeightDimensions(
                                    method: cmd.GetStringValue("method"),
                                    scalePath: cmd.GetStringValue("strScalePath"),
                                    baudRate: cmd.GetStringValue("intBaudRate"),
                                    dataBits: cmd.GetStringValue("intDataBits"),
                                    parity: cmd.GetStringValue("strParity"),
                                    stopBits: cmd.GetStringValue("strStopBits"),
                                    deviceName: cmd.GetStringValue("strDeviceName"),
                                    scaleName: cmd.GetStringValue("strScaleName"),
                                    vendorID: cmd.GetStringValue("strVendorID"),
                                    productID: cmd.GetStringValue("strProductID"),
                                    port: cmd.GetStringValue("strPort"),
                                    readTimeout: cmd.GetStringValue("strReadTimeout"),
                                    cmdPrefix: cmd.GetStringValue("strCmdPrefix"),
                                    cmd: cmd.GetStringValue("strCmd"),
                                    cmdSuffix: cmd.GetStringValue("strCmdSuffix")
                                    ));
                                }
                            }
                            break;
                        }
                    case "print_label":
                        {
                            CommandMessage cmd = JsonConvert.DeserializeObject<CommandMessage>(request);
                            if (cmd == null || cmd.Data == null || !cmd.Data.ContainsKey("command"))
                            {
                                response = JsonConvert.SerializeObject(new BaseResponse() { Error = true, ErrorMessage = "Invalid Message Command", ResponseType = "error" });
                                break;
                            }
                            // The printer path is URL-unescaped first, so "%5C%5Chost%5Cq" arrives
                            // as a UNC-style path with backslashes.
                            response = JsonConvert.SerializeObject(DoPrintLabel(cmd.GetStringValue("copies"), System.Uri.UnescapeDataString(cmd.GetStringValue("printerPath")), cmd.GetStringValue("contentType"), cmd.GetStringValue("content")));
                            break;
                        }
                    default:
                        {
                            // Commands that parsed correctly but match no case end here.
                            response = JsonConvert.SerializeObject(new BaseResponse() { Error = true, ErrorMessage = "Unknown Command", ResponseType = "error" });
                            break;
                        }
                }

            }
            catch (JsonException)
            {
                // Malformed JSON thrown by either deserialization lands here.
                response = JsonConvert.SerializeObject(new BaseResponse() { Error = true, ErrorMessage = "Invalid Message", ResponseType = "error" });
            }
            catch (Exception)
            {
                // Anything else, including a failed API relay, is reported with one generic
                // message.
                response = JsonConvert.SerializeObject(new BaseResponse() { Error = true, ErrorMessage = "Unkown or invalid message", ResponseType = "error" });
            }

            return response;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Checks that a printer path and content are present, decodes the content, and sends the
        /// bytes to a local file, the printer or both according to LabelOutputMode. Each exception
        /// type it knows becomes its own error message.
        /// </summary>
        private static BaseResponse DoPrintLabel(string copies, string printerPath, string contentType, string base64content)
        {
            if (string.IsNullOrWhiteSpace(printerPath))
            {
                return new LabelResponse() { Error = true, ErrorMessage = "Message does not include printer path", ResponseType = "error" };
            }

            if (string.IsNullOrWhiteSpace(base64content))
            {
                return new LabelResponse() { Error = true, ErrorMessage = "Message contains no base64 content", ResponseType = "error" };
            }

            // Default to printing one copy
            int numCopies = 1;
            int copiesResult;
            // A missing or non-numeric copies value keeps the default of 1; "3" prints three
            // copies.
            if (int.TryParse(copies, out copiesResult))
            {
                numCopies = copiesResult;
            }

            try
            {
                byte[] labelData = new byte[0];
                // Decode the base64 string
                switch ((contentType ?? string.Empty).ToLower())
                {
                    // Only this content type is decompressed after base64 decoding, compared in
                    // lower case so "GZIP/ZPL" also matches.
                    case "gzip/zpl":
                        labelData = Gzip.Uncompress(System.Convert.FromBase64String(base64content));
                        break;
                    case "binary/zpl":
                    case "text/zpl":
                    // Unknown or missing content types are treated like plain ZPL: the decoded
                    // bytes are used as they are.
                    default:
                        labelData = System.Convert.FromBase64String(base64content);
                        break;
                }


                // Do some basic checking to make sure printing is necessary
                if (labelData.Length > 0)
                {
                    //Output can be multiple, local file and label printer, or just one, as directed by the config
                    if (LabelOutputMode == "LocalFile" || LabelOutputMode == "LocalFileLabelPrinter")
                    {
                        SaveToFile(labelData);
                    }
                    // The mode is compared case-sensitively. "LocalFileLabelPrinter" does both
                    // steps, and any other value writes nothing.
                    if (LabelOutputMode == "LabelPrinter" || LabelOutputMode == "LocalFileLabelPrinter")
                    {
                        PrintHelper.Print(printerPath, labelData, numCopies);
                    }
                }
                // Success is returned even when the decoded data was empty or the mode caused
                // nothing to be written.
                return new LabelResponse();

            }
            catch (System.FormatException)
            {
                // Thrown by Convert.FromBase64String when the content is not valid base64.
                return new LabelResponse() { Error = true, ErrorMessage = "Message content is not a valid base64 string", ResponseType = "error" };
            }
            catch (System.IO.IOException)
            {
                // I/O failures while printing are reported as a printer-access problem.
                return new LabelResponse() { Error = true, ErrorMessage = "Unable to send label to printer. Verify printer access and settings", ResponseType = "error" };
            }
            catch (System.Net.Sockets.SocketException)
            {
                // A socket failure means the printer could not be reached over the network.
                return new LabelResponse() { Error = true, ErrorMessage = "Unable to connect to printer. Verify printer access and settings", ResponseType = "error" };
            }
            catch (Exception)
            {
                return new LabelResponse() { Error = true, ErrorMessage = "Unexpected error printing label", ResponseType = "error" };
            }
        }

        /// <summary>
        /// Selects the Peripheral read method from the method name, ignoring case, and converts
        /// baud rate and data bits with IntOrZero, so bad numbers become 0. The other settings are
        /// passed through as strings.
        /// </summary>
        private static BaseResponse DoGetWeightDimensions(string method, string scalePath, string baudRate, string dataBits, string parity, string stopBits, string deviceName,
          string scaleName, string vendorID, string productID, string port, string readTimeout,
          string cmdPrefix, string cmd, string cmdSuffix)
        {

            try
            {
                // A null method becomes an empty string and falls to the default "Unknown
                // measuring device" reply.
                switch ((method ?? string.Empty).ToLower())
                {
                    case "getdimensions":
                        return Peripheral.Instance.GetDimensions(scalePath, IntOrZero(baudRate), IntOrZero(dataBits), parity, stopBits);
                    case "getdimensionsbynameddevice":
                        return Peripheral.Instance.GetDimensionsByNamedDevice(deviceName, scalePath, IntOrZero(baudRate), IntOrZero(dataBits), parity, stopBits);
                    case "readusbscale":
                        return Peripheral.Instance.ReadUSBScale(scaleName, vendorID, productID);
                    case "readserialscale":
                        return Peripheral.Instance.ReadSerialScale(port, scaleName, IntOrZero(baudRate), IntOrZero(dataBits), parity, stopBits, readTimeout, cmdPrefix, cmd, cmdSuffix);
                    case "readscale":
                    case "readmyscale":
                        // Both names call the same read.
                        return Peripheral.Instance.ReadScale(scalePath, scaleName, IntOrZero(baudRate), IntOrZero(dataBits), parity, stopBits);
                    default:
                        return new PeripheralResponse() { Error = true, ErrorMessage = "Unknown measuring device", ResponseType = "error" };
                }

            }
            catch (Exception)
            {
                // Any exception from the device layer becomes a generic read error instead of
                // reaching ProcessMessage.
                return new PeripheralResponse() { Error = true, ErrorMessage = "Unexpected error. Unable to read measuring device", ResponseType = "error" };
            }
        }

        /// <summary>
        /// Passes the already parsed generic-scale settings straight to Peripheral.GenericScale and
        /// turns any exception into the same generic read error.
        /// </summary>
        private static BaseResponse DoGetGenericScaleWeight(string portName, int baudRate, int databits, string parityString, string stopbitsParam, string scaleInput, bool sendCR, int outputLength, string outputMask1, string outputMask2, string outputMask3, string outputMask4, int indexStart, int inputLength)
        {

            try
            {
                return Peripheral.Instance.GenericScale(portName, baudRate, databits, parityString, stopbitsParam, scaleInput, sendCR, outputLength, outputMask1, outputMask2, outputMask3, outputMask4, indexStart, inputLength);
            }
            catch (Exception)
            {
                return new PeripheralResponse() { Error = true, ErrorMessage = "Unexpected error. Unable to read measuring device", ResponseType = "error" };
            }
        }

        /// <summary>
        /// Builds fake readings from the current clock milliseconds, 0 to 999, so repeated calls
        /// give changing values without any hardware.
        /// </summary>
        private static BaseResponse DoSimulateWeightDimensions(bool weight, bool dimensions)
        {
            var response = new PeripheralResponse() { Error = false, ErrorMessage = "" };
            if (weight)
            {
                // Example: Millisecond 470 gives 470 / 23.5 = 20, sent as "20"; the largest
                // possible value, 999, gives 42.51.
                response.Weight = Math.Round(DateTime.Now.Millisecond / 23.5, 2).ToString();
            }
            if (dimensions)
            {
                // Integer division, so Millisecond 470 gives 12, 8 and 7, which become length,
                // width and height in that order.
                var dimensionArray = new[] { DateTime.Now.Millisecond / 37, DateTime.Now.Millisecond / 53, DateTime.Now.Millisecond / 61 };

                dimensionArray.OrderByDescending(x => x);

                response.Length = dimensionArray.ElementAt(0).ToString();
                response.Width = dimensionArray.ElementAt(1).ToString();
                response.Height = dimensionArray.ElementAt(2).ToString();
            }
            return response;
        }

        private static BaseResponse DoGetVersion()
        {
            // Only Major, Minor and Build are returned; the Revision part of the assembly version
            // is not included.
            Version ver = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;

            return new VersionResponse()
            {
                Build = ver.Build,
                Major = ver.Major,
                Minor = ver.Minor
            };
        }

        /// <summary>
        /// An unset or unparsable setting counts as false; bool.TryParse accepts only "true" or
        /// "false" in any case.
        /// </summary>
        private static bool SimulateWeight
        {
            get
            {
                bool output;
                if (bool.TryParse(SettingsManager.Instance.GetPropertyValue("Peripheral", "SimulateWeight"), out output))
                {
                    return output;
                }
                return false;
            }
        }

        /// <summary>
        /// Parsed the same way as SimulateWeight, so anything other than "true" or "false" counts
        /// as false.
        /// </summary>
        private static bool SimulateDimensions
        {
            get
            {
                bool output;
                if (bool.TryParse(SettingsManager.Instance.GetPropertyValue("Peripheral", "SimulateDimensions"), out output))
                {
                    return output;
                }
                return false;
            }
        }

        private static string GetCommand(string cmd)
        {
            if (!string.IsNullOrEmpty(cmd))
            {
                if (string.Compare("get_order", cmd.Trim(), true) == 0)
                {
                    return "get_order";
                }
                else if (string.Compare("get_weight", cmd.Trim(), true) == 0)
                {
                    return "get_weight";
                }
                else if (string.Compare("get_version", cmd.Trim(), true) == 0)
                {
                    return "get_version";
                }
                else if (string.Compare("print_label", cmd.Trim(), true) == 0)
                {
                    return "print_label";
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// A null, empty or non-numeric input, or one outside the int range, gives 0; "9600" gives
        /// 9600.
        /// </summary>
        private static int IntOrZero(string input)
        {
            int output;
            if (int.TryParse(input, out output))
            {
                return output;
            }
            return 0;
        }

        /// <summary>
        /// Only "true" or "false", ignoring case, parse; anything else, including "1", gives false.
        /// </summary>
        private static bool BoolOrFalse(string input)
        {
            bool output;
            if (bool.TryParse(input, out output))
            {
                return output;
            }
            return false;
        }

        /// <summary>
        /// A blank or missing setting means printer-only output; any non-blank value is returned
        /// unchanged.
        /// </summary>
        private static string LabelOutputMode
        {
            get
            {
                var output = SettingsManager.Instance.GetPropertyValue("Peripheral", "LabelOutputMode");
                if (string.IsNullOrWhiteSpace(output))
                {
                    return "LabelPrinter";
                }
                return output;
            }
        }

        /// <summary>
        /// Writes the label bytes into a "Label" folder under the application base directory.
        /// Failures to create the folder or write the file are swallowed, so a failed save never
        /// blocks printing.
        /// </summary>
        private static void SaveToFile(byte[] label)
        {
            var folderPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Label");
            if (!System.IO.Directory.Exists(folderPath))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(folderPath);
                }
                catch { }
            }
            // GetRandomFileName returns a random name, and each saved label gets a new file rather
            // than replacing an earlier one.
            var rndFileName = System.IO.Path.GetRandomFileName() + ".lbl";
            var filePath = System.IO.Path.Combine(folderPath, rndFileName);

            try
            {
                System.IO.File.WriteAllBytes(filePath, label);
            }
            catch { }
        }

        private static class Commands
        {
            #region Constants
            public const string UPDATE_ORDER = "update_order";
            public const string GET_ORDER = "get_order";
            public const string VOID_ORDER = "void_order";

            public const string GET_WEIGHT = "get_weight";
            public const string GET_VERSION = "get_version";
            public const string PRINT_LABEL = "print_label";

            #endregion
        }
        #endregion
    }
}
