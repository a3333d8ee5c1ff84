/*
 * A COM-visible WinForms control that prints labels and reads dimensioners and scales over serial
 * ports or USB. Each serial read builds a port with BuildPort from the caller's settings, opens
 * it, writes a device-specific request and collects the reply with ReadNChars or ReadInTime. Every
 * read method returns a string "code/payload", where code 0 means success and codes 1 to 8 carry
 * an error message. Dimension reads pack length, width and height as three-digit fields, sometimes
 * followed by weight, and report any failure as "1/000000000". Device-specific reply parsing is
 * handed to the nested weight and dimension classes.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using WeltaZo.Workstation.Resources;
using TELMELIN.Resources;

namespace WeltaZo.Workstation {
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("14EF3328-6AD9-4903-9FA2-B189D0489632")]
	public partial class PeripheralUserControl : UserControl, IObjectSafety {
		
		public PeripheralUserControl() {
			InitializeComponent();
		}

		/// <summary>
		/// These two option bits are ORed into the value 3 by GetInterfaceSafetyOptions, and S_OK
		/// is its return code.
		/// </summary>
		private const Int32 INTERFACESAFE_FOR_UNTRUSTED_CALLER = 0x00000001;
		private const Int32 INTERFACESAFE_FOR_UNTRUSTED_DATA = 0x00000002;
		private const Int32 S_OK = 0;

		/// <param name="url">The http url to the .Net printing web service (LabelSpitter).  This is the path to the 'GetLabelData' service</param>
		/// <param name="workstation">The name of the workstation</param>
		/// <param name="port">The printer port by name (LPT1, COM1, etc)</param>
		/// <param name="peripheral">The name of the peripheral</param>
		/// <param name="site">The site facility ID</param>
		/// <param name="order">The order DSOrderIdentifier</param>
		/// <param name="shipment">The shipment DSOrderSequence</param>
		/// <param name="packageNumber">The package number</param>
		/// <param name="prefix">The prefix to be printed on all labels</param>
		/// <param name="postfix">The postfix to be printed on all labels</param>
		/// <param name="numberOfLabels">The number of labels to print</param>
		public void PrintLabel(string url, string workstation, string port, string peripheral, string site, string order, string shipment, string packageNumber, string prefix, string postfix, string numberOfLabels) {

			// The port and the label count are not passed to the HTTP helper; they are used only
			// when printing.
			byte[] data = HttpLabelDataGetter.GetLabelData(url, workstation, peripheral, site, order, shipment, packageNumber, prefix, postfix);

			// A null or empty payload skips printing entirely, so nothing is written to the port.
			if (data != null && data.Length > 0) {

				PrintHelper.Print(port, data, GetNumberOfLabels(numberOfLabels));
			}
		}

		/// <summary>
		/// Safely parse a string into an Integer to be used as no-of-labels
		/// Returns 1 if the string cannot be parsed or null
		/// </summary>
		/// <param name="value">The string value representing a number of labels</param>
		/// <returns>The number of labels as an integer</returns>
		private int GetNumberOfLabels(string value) {

			if (string.IsNullOrEmpty(value)) return 1;
			int val;

			// Only a parse failure falls back to 1. For example, "3" gives 3, while "abc" or ""
			// gives 1.
			return int.TryParse(value, out val) ? val : 1;
		}

		private System.IO.Ports.Parity GetParityFromString(string parity) {

			// Matching ignores case through ToUpper. An unknown name throws ArgumentException with
			// ParamName "parity", which the catch blocks in ReadScale and GenericScale turn into
			// error type 4 with the parity message.
			switch (parity.ToUpper()) {

				case "NONE": return Parity.None;
				case "EVEN": return Parity.Even;
				case "MARK": return Parity.Mark;
				case "ODD": return Parity.Odd;
				case "SPACE": return Parity.Space;
				default: throw new ArgumentException("Invalid Parity:", "parity");

			}
		}

		/// <summary>
		/// Reads in one byte at a time until the number of requested chars have been read or the operation times out
		/// </summary>
		/// <param name="port">The serial port instance to read from</param>
		/// <param name="n">The number of chars to read</param>
		/// <returns>The string of output output as read from port</returns>
		private string ReadNChars(SerialPort port, int n) {
			// Uses the default 2.5-second budget and no stop marker, so only the character count
			// or the timeout ends the read.
			return ReadNChars(port, n, 2.50d);
		}

		private string ReadNChars(SerialPort port, int n, double readTimeoutSeconds) {
			return ReadNChars(port, n, readTimeoutSeconds, null);
		}

		private string ReadNChars(SerialPort port, int n, string stopIdentifer) {
			return ReadNChars(port, n, 2.50d, stopIdentifer);
		}

		/// <summary>
		/// Polls ReadExisting in a loop and appends each chunk until at least n characters have
		/// arrived or the time budget runs out. The stop marker is looked for only inside each new
		/// chunk, and when found the whole message is returned at once, even if it is shorter than
		/// n. Because whole chunks are appended, the result can be longer than n.
		/// </summary>
		private string ReadNChars(SerialPort port, int n, double readTimeoutSeconds, string stopIdentifier) {

			string message = string.Empty;

			DateTime readStart = DateTime.Now;
			TimeSpan duration = new TimeSpan(DateTime.Now.Ticks - readStart.Ticks);

			while ((message.Length < n) && (duration.TotalSeconds < readTimeoutSeconds)) {

				string output = port.ReadExisting();

				message += output;
				if (!string.IsNullOrEmpty(stopIdentifier) && output.IndexOf(stopIdentifier) > -1) return message;

				duration = new TimeSpan(DateTime.Now.Ticks - readStart.Ticks);
			}

			// A short read with some data throws InvalidOperationException, which ReadScale
			// reports as code 6. A read with no data throws TimeoutException, which is code 2.
			if (message.Length < n) {
				if (message.Length > 0)
					throw new InvalidOperationException(string.Format("Unexpected Response.  Expected {0} chars and received {1} chars.  Please verify device configuration.", n, message.Length));
				else
					throw new TimeoutException(string.Format("Recieved {0} chars. Expected {1} chars", message.Length, n));
			}

			return message;
		}

		/// <summary>
		/// Unlike ReadNChars, this has no length target and never throws on a short read. It reads
		/// until a chunk contains the stop marker or the time is up, and returns whatever arrived,
		/// possibly an empty string.
		/// </summary>
		private string ReadInTime(SerialPort port, double readTimeoutSeconds, string stopIdentifier) {

			string message = string.Empty;

			DateTime readStart = DateTime.Now;
			TimeSpan duration = new TimeSpan(DateTime.Now.Ticks - readStart.Ticks);

			while (duration.TotalSeconds < readTimeoutSeconds) {

				string output = port.ReadExisting();

				message += output;
				if (!string.IsNullOrEmpty(stopIdentifier) && output.IndexOf(stopIdentifier) > -1) break;

				duration = new TimeSpan(DateTime.Now.Ticks - readStart.Ticks);
			}

			return message;
		}

		private SerialPort BuildPort(string portName, int baudRate, int databits, string parityString, int stopbitsParam) {

			var pParity = GetParityFromString(parityString);
			StopBits stopBits = StopBits.None;

			// Accepts only 0, 1 or 2. Any other value throws ArgumentException with ParamName
			// "stopBits", which callers catching ArgumentException report as code 4.
			switch (stopbitsParam) {

				case 0: stopBits = StopBits.None;
					break;
				case 1: stopBits = StopBits.One;
					break;
				case 2: stopBits = StopBits.Two;
					break;
				default: throw new ArgumentException("Invalid Stopbits", "stopBits");
			}

			// The port is returned closed; each caller opens it and disposes of it.
			return new SerialPort(portName, baudRate, pParity, databits, stopBits);
		}

		public string GetDimensions(string portName, int baudRate, int databits, string parityString, int stopbitsParam) {

			string dims;

			// Open and Write sit outside the try, so their exceptions reach the caller instead of
			// becoming "1/000000000".
			using (SerialPort port = BuildPort(portName, baudRate, databits, parityString, stopbitsParam)) {

				port.Open();
				port.ReadTimeout = 1000;
				port.Write("D\r");

				try {

					dims = ReadNChars(port, 11);
					// Keeps the nine characters after the first one of the 11-character reply. For
					// example, if characters 2 to 10 are "020015010", the result is "0/020015010".
					// A read or Substring failure falls to the catch below.
					return string.Format("0/{0}", dims.Substring(1, 9));

				} catch (Exception) {

					return "1/000000000";
				}
			}
		}

		/// <summary>
		/// Chooses the protocol by exact, case-sensitive device name, and any name not listed uses
		/// the default 11-character exchange. Every branch sets result, so only Open or Write can
		/// throw out of this method.
		/// </summary>
		public string GetDimensionsByNamedDevice(string deviceName, string portName, int baudRate, int databits, string parityString, int stopbitsParam) {

			string result;

			using (SerialPort port = BuildPort(portName, baudRate, databits, parityString, stopbitsParam)) {

				port.Open();
				port.ReadTimeout = 20000; //This could very from 8 to 26 seconds, give it plenty of time before timing out.

				switch (deviceName) {

					case "Mettler Toledo Integrated Dimensioner": {

							port.Write("\x0D"); //send a data request for newly formatted data.  Formatted in their proprietary XML format
							//eg.:  <?xml version=\"1.0\"?>\n<DATA TYPE=\"D\" VERSION=\"2.0\"><LENGTH U=\"CM\">34.12</LENGTH><WIDTH U=\"CM\">17.85</WIDTH><HEIGHT U=\"CM\">11.57</HEIGHT></DATA>
							MtIntegrated response;

							try {

								// Reads up to 256 characters within 24 seconds and stops early at
								// the first chunk holding ETX ("\x03"). If neither happens,
								// ReadNChars throws and the catch returns the failure code.
								response = MtIntegrated.Parse(ReadNChars(port, 256, 24.0d, "\x03"));
								// The "000" format pads each dimension to at least three digits
								// but does not cut longer values, and weight is appended as is.
								// Values of 34, 18 and 12 with weight 2.5 give "0/0340180122.5".
								result = string.Format("0/{0:000}{1:000}{2:000}{3}", response.Length, response.Width, response.Height, response.Weight);

							} catch (Exception) {

								result = "1/000000000";
							}

							break;
						}

					case "CubiScan 110":
					case "CubiScan Static Dimensioning Systems": {

							port.Write("\x02M\x03\r\n");
							//response FORMAT =>  "\r\x02MAH,U,C,L100,D0,TN,PN,P0,H0,W0,T0,FN;0,0,0,0,0,\n\n\r\x03\r"
							//Where the following items are as such:
							//	NO-READ	L: 0, D: 0, H: 0, W: 0, T: 0
							//	READ L#.##, D#.##, H#.##, W#.##, T#.##
							//	L#.## (Read CM) or L#### (Read IN)   = Length
							//	D#.## (Read CM) or D#### (Read IN) = Girth
							//	H#.## (Read CM) or H#### (Read IN) = Height
							//	W#.## or W#### = Weight
							//	T#.##= Total Dim
							//	example:  "\x02MAH,U,C,L100,D0,TN,PN,P0,H0,W0,T0,FN;29.38,18.73,16.07,0.00,0,\n\n\r\x03\r"
							//	So, we need to read all the way to the second \x03 as was informed in old code from C++ dims ocx (now WinPeriflex/PwPeriflex projects).
							//	We need to read the requested measurements and check to see if they are no-reads or if they're valid.
							DateTime readStart = DateTime.Now;
							// The loop's budget is port.ReadTimeout, the 20000 ms set above,
							// measured in milliseconds; unlike ReadNChars it ends without
							// throwing.
							TimeSpan duration = new TimeSpan(DateTime.Now.Ticks - readStart.Ticks);
							bool response2CRReceived = false;
							string capturedResponse = string.Empty;

							try {

								while (duration.TotalMilliseconds < port.ReadTimeout) {

									string output = port.ReadExisting();
									if (!string.IsNullOrEmpty(output)) {//stop identifiers

										// Chunks are ignored until one contains STX ("\x02"), and
										// that chunk itself is the first one kept.
										if (!response2CRReceived && output.Contains("\x02"))
											response2CRReceived = true;

										// After STX, each chunk that is not blank is trimmed and
										// appended.
										if (response2CRReceived) {

											//add to our result string
											if (!string.IsNullOrEmpty(output.Replace("\n", string.Empty).Replace("\r\n", string.Empty).Trim()))
												capturedResponse += output.Trim();
										}

										// The loop ends at the first chunk holding ETX, whether or
										// not STX has been seen. An ETX before any STX therefore
										// leaves nothing captured, and the reply is reported as a
										// failure.
										if (output.Contains("\x03"))
											break;
									}

									duration = new TimeSpan(DateTime.Now.Ticks - readStart.Ticks);
								}

								// A reply counts only if something was captured and it contains
								// "MAH"; a timeout with no usable data lands here as a failure.
								if (string.IsNullOrEmpty(capturedResponse) || !capturedResponse.Contains("MAH"))
									result = "1/000000000";
								else {

									//reset response
									capturedResponse = capturedResponse.Replace("\n", string.Empty)
																			.Replace("\r\n", string.Empty)
																				.Replace("\x02", string.Empty)
																					.Replace("\x03", string.Empty)
																						.Replace(" ", string.Empty);

									//split response on commas;  response value will be a CSV
									string[] responseParts = capturedResponse.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
									// After control characters and spaces are stripped, the CSV
									// parts are scanned by letter. Every part containing K that
									// parses overwrites weight, so the last one wins. For L, W and
									// H, the first part that parses after removing its letter
									// wins. Parts whose remainder does not parse, such as the
									// "MAH" header, are skipped.
									decimal weight = 0;
									int length = 0;
									int width = 0;
									int height = 0;
									decimal dim = 0;

									//first scan for weight
									foreach (string part in responseParts.Where(x => x.Contains("K") && x.Length > 1)) {

										if (!string.IsNullOrEmpty(part)) {

											decimal value = 0;

											if (decimal.TryParse(part.Replace("K", string.Empty), out value))
												weight = value;
										}
									}

									//next look for Length
									foreach (string part in responseParts.Where(x => x.Contains("L") && x.Length > 1)) {

										if (!string.IsNullOrEmpty(part)) {

											dim = 0;

											if (decimal.TryParse(part.Replace("L", string.Empty), out dim)) {
												// Parts "L12.4", "W8.5", "H3" and "K2.5" give 12, 9
												// and 3, since halves round away from zero, and the
												// result is "0/0120090032.5".
												length = ConvertToDimension(dim);
												break;
											}
										}
									}

									//next look for Width
									foreach (string part in responseParts.Where(x => x.Contains("W") && x.Length > 1)) {

										if (!string.IsNullOrEmpty(part)) {

											dim = 0;

											if (decimal.TryParse(part.Replace("W", string.Empty), out dim)) {
												width = ConvertToDimension(dim);
												break;
											}
										}
									}

									//next look for height
									foreach (string part in responseParts.Where(x => x.Contains("H") && x.Length > 1)) {

										if (!string.IsNullOrEmpty(part)) {

											dim = 0;

											if (decimal.TryParse(part.Replace("H", string.Empty), out dim)) {
												height = ConvertToDimension(dim);
												break;
											}
										}
									}

									result = string.Format("0/{0:000}{1:000}{2:000}{3}", length, width, height, weight);
								}

							} catch (Exception) {

								result = "1/000000000";
							}

							break;
						}

					case "Mettler Toledo CNS810": {

							port.Write("D\r");
							string xml;
							try {

								// Reads 29 characters within 15 seconds, then keeps only uppercase
								// letters, digits, spaces and periods. The reply is accepted only
								// if exactly 27 characters remain.
								xml = Regex.Replace(ReadNChars(port, 29, 15D), @"[^A-Z\d \.]", string.Empty);
								if (xml.Length == 27) {

									// In the filtered text, index 8 holds the unit letter,
									// followed by three six-character values at indexes 9, 15 and
									// 21.
									string sourceUnit = xml.Substring(8, 1);
									string sX = ToDimension(sourceUnit, xml.Substring(9, 6));
									string sY = ToDimension(sourceUnit, xml.Substring(15, 6));
									string sZ = ToDimension(sourceUnit, xml.Substring(21, 6));
									result = string.Format("0/{0}{1}{2}", sX, sY, sZ);

								} else {
									result = "1/000000000";
								}

							} catch (Exception) {

								result = "1/000000000";
							}

							break;
						}

					case "ExpressCube": {

							port.Write("EC,GET,41,42,45,46,47,48,\r\n");
							ExpressCubeDims expCubeDims;
							try {

								// ReadInTime waits up to 30 seconds for a chunk containing CRLF
								// and never throws on a short read. An empty reply makes
								// ExpressCubeDims return early with HasData false, which gives the
								// failure code.
								expCubeDims = new ExpressCubeDims(this.ReadInTime(port, 30, "\r\n"));

								if (expCubeDims.HasData) {
									// Without weight, the result has only the nine dimension
									// digits and nothing after them.
									if (expCubeDims.HasWeight)
										result = string.Format("0/{0:000}{1:000}{2:000}{3}", expCubeDims.LengthInInches, expCubeDims.WidthInInches, expCubeDims.HeightInInches, expCubeDims.WeightInPounds);
									else
										result = string.Format("0/{0:000}{1:000}{2:000}", expCubeDims.LengthInInches, expCubeDims.WidthInInches, expCubeDims.HeightInInches);
								} else {
									result = "1/000000000";
								}

							} catch (Exception) {

								result = "1/000000000";
							}

							break;
						}
					//Data Trak Dimmer
					default: {

							// Same exchange as GetDimensions: write "D\r", read 11 characters, and
							// keep characters 2 to 10.
							port.Write("D\r");

							try {

								string dims = ReadNChars(port, 11);
								result = string.Format("0/{0}", dims.Substring(1, 9));

							} catch (Exception) {

								result = "1/000000000";
							}

							break;
						}
				}
			}

			return result;
		}

		/// <summary>
		/// Rounds half away from zero and raises any result of zero or less to 1. For example, 2.5
		/// gives 3, 0.4 gives 1 and -3 gives 1.
		/// </summary>
		private static int ConvertToDimension(decimal value) {

			int result = (int)Math.Round(value, MidpointRounding.AwayFromZero);
			return result <= 0 ? 1 : result;
		}

		private string ToDimension(string unit, string value) {

			// double.Parse uses the current culture and throws on text it cannot read; the
			// caller's catch turns that into the failure code.
			double dimVal = double.Parse(value);

			if (string.Compare(unit, "M", true) == 0)
				dimVal *= 0.3937008D;

			// For unit "M", "034.12" becomes 34.12 × 0.3937008 = 13.43, which is formatted as
			// "013". Any other unit leaves 12.5 as "013" after rounding away from zero.
			return string.Format("{0:000}", (int)Math.Round(dimVal, MidpointRounding.AwayFromZero));
		}

		public string ReadSerialScale(string portName, string scaleName, int baudRate, int databits, string parity, string stopBits, string readTimeout, string cmdPrefix, string cmd, string cmdSuffix) {

			// The name is compared without case, and for this one scale the caller's timeout,
			// prefix, command and suffix are replaced by fixed values.
			if (string.Compare(scaleName, "Mettler Toledo PS60 Serial Scale", true) == 0) {//Hard code this

				return DoReadSerialScale(portName, baudRate, databits, parity, stopBits, "3", string.Empty, "W", ControlValues.CR.ToString());

			} else {

				return DoReadSerialScale(portName, baudRate, databits, parity, stopBits, readTimeout, cmdPrefix, cmd, cmdSuffix);
			}
		}

		private string DoReadSerialScale(string portName, int baudRate, int databits, string parity, string stopBits, string readTimeout, string cmdPrefix, string cmd, string cmdSuffix) {

			// The converter calls run before the try, so anything they throw reaches the caller
			// instead of becoming a code-7 result.
			ReadRequest request = new ReadRequest();
			request.PortName = portName;
			request.BaudRate = baudRate;
			request.DataBits = databits;
			request.StopBits = SerialHelper.Converters.ToStopBits(stopBits);
			request.Parity = SerialHelper.Converters.ToParity(parity);
			request.ReadTimeOut = SerialHelper.Converters.ToReadTimeout(readTimeout);
			request.CmdPrefix = SerialHelper.Converters.ToControlValue(cmdPrefix);
			request.Cmd = cmd;
			request.CmdSuffix = SerialHelper.Converters.ToControlValue(cmdSuffix);

			try {

				ReadResponse response = SerialHelper.ReadWeight(request);

				// A read error is reported before a write error. If the response is unsuccessful
				// but carries neither error, control falls through to the success format with
				// ReadResult.
				if (!response.Success) {

					if (response.ReadError != null)
						return ReadScaleExptionResult(response.ReadError);
					else if (response.WriteError != null)
						return ReadScaleExptionResult(response.WriteError);
				}

				return string.Format("0/{0}", response.ReadResult);

			} catch (Exception ex) {

				// Code 7 here matches the catch-all code used by ReadScaleExptionResult.
				const int errorType = 7;
				string errorDetail = string.Format("Unknown Exception. Source:{0} Message:{1}", ex.Source, ex.Message);
				return string.Format("{0}/{1}", errorType, errorDetail);
			}
		}

		public string ReadUSBScale(string scaleName, string vendorID, string productID) {

			try {

				// Precedence is: known model names first, compared without case, then an explicit
				// vendor and product ID pair, and finally the first USB scale found.
				if (!string.IsNullOrEmpty(scaleName)) {

					if (string.Compare(scaleName, "Mettler Toledo PS60 USB Scale", true) == 0) {

						string weight = UsbHelper.GetMettlerToledoPS60Weight();
						return string.Format("0/{0}", weight);

					} else if (string.Compare(scaleName, "Mettler Toledo PS Series USB Scale", true) == 0) {

						string weight = UsbHelper.GetMettlerToledoPSSeriesWeight();
						return string.Format("0/{0}", weight);
					}
				}

				if (!string.IsNullOrEmpty(vendorID) && !string.IsNullOrEmpty(productID)) {

					string weight = UsbHelper.GetWeight(vendorID, productID);
					return string.Format("0/{0}", weight);
				}

				string miscWeight = UsbHelper.GetFirstUSBScaleWeight();
				return string.Format("0/{0}", miscWeight);

			} catch (Exception ex) {

				// Any exception, including one from the helper calls, becomes code 7 with only the
				// exception message.
				return string.Format("{0}/{1}", 7, ex.Message);
			}
		}

		#region ScaleHelpers

		private static string ReadScaleExptionResult(Exception ex) {

			// A null exception gives code 8. Otherwise the is-checks map the type to a code, so
			// subclasses take their parent's code: ArgumentNullException gives 4, and
			// ObjectDisposedException, which derives from InvalidOperationException, gives 6.
			if (ex == null) return "8/Unknown exception";
			int errorType = 0;
			string errorDetail = string.Empty;

			if (ex is UnauthorizedAccessException) {
				{
					errorType = 1;
					errorDetail = "Unauthorized Access Exception.  This could mean that another application is using the serial port";
					return string.Format("{0}/{1}", errorType, errorDetail);
				}

			} else if (ex is TimeoutException) {
				{
					errorType = 2;
					errorDetail = "Timeout Exception. This could mean that the selected scale or current settings do not match the scale in place.";
					return string.Format("{0}/{1}", errorType, errorDetail);
				}

			} else if (ex is NotImplementedException) {
				{
					errorType = 3;
					errorDetail = "The requested scale is not supported.";
					return string.Format("{0}/{1}", errorType, errorDetail);
				}

			} else if (ex is ArgumentException) {
				{
					ArgumentException argEx = ex as ArgumentException;

					errorType = 4;

					// ParamName picks a fixed message for the three known parameters; any other
					// name is quoted in a generic one.
					switch (argEx.ParamName) {

						case "portName":
							errorDetail = "The requested port is not valid.";
							break;
						case "parity":
							errorDetail = "The requested parity is not valid.";
							break;
						case "stopBits":
							errorDetail = "The requested stopBits is not valid.";
							break;
						default:
							errorDetail = string.Format("The parameter '{0}' is not valid", argEx.ParamName);
							break;
					}

					return string.Format("{0}/{1}", errorType, errorDetail);
				}

			} else if (ex is System.IO.IOException) {
				{
					errorType = 5;
					errorDetail = ex.Message;
					return string.Format("{0}/{1}", errorType, errorDetail);
				}

			} else if (ex is System.InvalidOperationException) {
				{
					errorType = 6;
					errorDetail = ex.Message;
					return string.Format("{0}/{1}", errorType, errorDetail);
				}

			} else {
				{
					errorType = 7;
					errorDetail = string.Format("Unknown Exception. Source:{0} Message:{1}", ex.Source, ex.Message);
					return string.Format("{0}/{1}", errorType, errorDetail);
				}
			}
		}

		public string ReadScale(string portName, string scaleName, int baudRate, int databits, string parityString, int stopbitsParam) {

			int errorType = 0;
			string errorDetail = string.Empty;
			string cleanedWeight = string.Empty;
			string resultValue = string.Empty;

			try {

				// BuildPort is inside the try, so a bad parity or stop-bit value comes back as a
				// code-4 string rather than an exception.
				using (var port = BuildPort(portName, baudRate, databits, parityString, stopbitsParam)) {

					port.Open();
					port.ReadTimeout = 1000;

					// Scale names must match exactly. Each case writes its own request and reads a
					// fixed character count, and an unlisted name throws NotImplementedException,
					// which becomes code 3.
					switch (scaleName) {

						case "Mettler Toledo SICS":

							port.Write("S\r\n");
							resultValue = this.ReadNChars(port, 21);
							// The reply is passed whole to the parser, which removes its first
							// four characters itself.
							cleanedWeight = new MettlerToledoSICSWeight(resultValue).Weight.ToString();
							break;

						case "Weightronix 7800 Series Scale":

							port.Write("W\r");
							resultValue = this.ReadNChars(port, 11);
							// Keeps only the first number in the reply, as text, so signs and
							// leading zeros are kept.
							cleanedWeight = FindDecimalInString(resultValue);
							break;

						case "Detecto":

							port.Write("~");
							resultValue = this.ReadNChars(port, 21);
							cleanedWeight = new DetectoWeight(resultValue).Weight.ToString();
							break;

						case "Toledo PS90 Series Scale":

							port.Write("W");
							resultValue = this.ReadNChars(port, 11);
							cleanedWeight = FindDecimalInString(resultValue);
							break;

						case "Toledo PS Series Scale":

							port.Write("W*");
							resultValue = this.ReadNChars(port, 11);
							cleanedWeight = FindDecimalInString(resultValue);
							break;

						default:
							throw new NotImplementedException("Scalename not implemented.");
					}

				}

			} catch (UnauthorizedAccessException) {
				{
					// The codes here match those of ReadScaleExptionResult: 1 access, 2 timeout, 3
					// unsupported, 4 argument, 5 IO, 6 invalid operation and 7 anything else. The
					// messages, however, add the caller's settings.
					errorType = 1;
					errorDetail = string.Format("Unauthorized Access Exception.  This could mean that another application is using the serial port({0}).", portName);
				}

			} catch (TimeoutException) {
				{
					errorType = 2;
					errorDetail = string.Format("Timeout Exception.  This could mean that the selected scale name ({0}), port ({1}), data bits ({2}) or parity ({3}) does not match the scale in place.", scaleName, portName, databits, parityString);
				}

			} catch (NotImplementedException) {
				{
					errorType = 3;
					errorDetail = string.Format("Unsupported Exception.  The requested scale name ({0}) is not supported.", scaleName);
				}

			} catch (ArgumentException argException) {
				{
					errorType = 4;

					switch (argException.ParamName) {

						case "portName":
							errorDetail = string.Format("Argument Exception.  The requested port ({0}) is not valid.", portName);
							break;

						case "parity":
							errorDetail = string.Format("Argument Exception.  The requested parity ({0}) is not valid.", parityString);
							break;

						case "stopBits":
							errorDetail = string.Format("Argument Exception.  The requested stopBits ({0}) is not valid.", stopbitsParam);
							break;

						default:
							errorDetail = string.Format("Argument Exception.  The parameter {0} is not valid", argException.ParamName);
							break;
					}
				}

			} catch (System.IO.IOException ioException) {
				{
					errorType = 5;
					errorDetail = string.Format("IO Exception. {1}", ioException.Source, ioException.Message);
				}

			} catch (System.InvalidOperationException invocEx) {
				{
					errorType = 6;
					errorDetail = invocEx.Message;
				}

			} catch (Exception ex) {
				{
					errorType = 7;
					errorDetail = string.Format("Unknown Exception. Source:{0} Message:{1}", ex.Source, ex.Message);
				}
			}

			// errorType stays 0 only if every step finished, so cleanedWeight is returned only on
			// success.
			if (errorType == 0) {
				return string.Format("0/{0}", cleanedWeight);
			} else {
				return string.Format("{0}/{1}", errorType, errorDetail);
			}
		}

		public string GenericScale(string portName
																	, int baudRate
																	, int databits
																	, string parityString
																	, int stopbitsParam
																	, string scaleInput
																	, bool sendCR
																	, byte outputLength
																	, string outputMask1
																	, string outputMask2
																	, string outputMask3
																	, string outputMask4
																	, int indexStart
																	, int inputLength) {

			int errorType = 0;
			string errorDetail = string.Empty;
			string cleanedWeight = string.Empty;
			string resultValue = string.Empty;

			// The port is built before the try, so a bad parity or stop-bit value throws to the
			// caller instead of returning code 4. The finally block still closes and disposes of
			// the port on every path after this point.
			SerialPort port = BuildPort(portName, baudRate, databits, parityString, stopbitsParam);
			try {

				if (!string.IsNullOrEmpty(outputMask1)) {
					// Only when outputMask1 equals "XOnXOff", ignoring case, are RTS, DTR and
					// XOn/XOff handshaking switched on before Open.
					if (outputMask1.Equals("XOnXOff", StringComparison.InvariantCultureIgnoreCase)) {
						port.RtsEnable = true;
						port.DtrEnable = true;
						port.Handshake = Handshake.XOnXOff;
					}

				}

				port.Open();
				port.ReadTimeout = 1000;

				if (sendCR) {
					port.Write(scaleInput + "\r");
				} else {
					port.Write(scaleInput);
				}
				// outputLength is a byte, so at most 255 characters are expected.
				resultValue = this.ReadNChars(port, outputLength);

				// Every mask, including the "XOnXOff" value, is removed from the reply. Each mask
				// must be non-null and non-empty, because string.Replace rejects such values with
				// an ArgumentException that is reported here as code 4.
				resultValue = resultValue.Replace(outputMask1, "");
				resultValue = resultValue.Replace(outputMask2, "");
				resultValue = resultValue.Replace(outputMask3, "");
				resultValue = resultValue.Replace(outputMask4, "");
				resultValue = resultValue.Trim();
				if (inputLength > 0) {
					// indexStart is 1-based, and a value of 0 or less makes Substring throw, which
					// also becomes code 4. With "+0012.50LB", indexStart 2 and inputLength 7, 1 +
					// 7 < 10, so Substring(1, 7) gives "0012.50". Otherwise the rest of the text
					// from indexStart is kept.
					if (indexStart-1 + inputLength < resultValue.Length) {
				resultValue = resultValue.Substring(indexStart - 1, inputLength);
					} else {
				resultValue = resultValue.Substring(indexStart - 1);
					}
				} else {
				resultValue = resultValue.Substring(indexStart - 1);
				}
				cleanedWeight = FindDecimalInString(resultValue);
				port.Close();

			} catch (UnauthorizedAccessException) {
				{
					errorType = 1;
					errorDetail = string.Format("Unauthorized Access Exception.  This could mean that another application is using the serial port({0}).", portName);
				}

			} catch (TimeoutException) {
				{
					errorType = 2;
					errorDetail = string.Format("Timeout Exception.  This could mean that the selected port ({0}), data bits ({1}) or parity ({2}) does not match the scale in place.", portName, databits, parityString);
				}

			} catch (ArgumentException argException) {
				{
					errorType = 4;

					switch (argException.ParamName) {

						case "portName":
							errorDetail = string.Format("Argument Exception.  The requested port ({0}) is not valid.", portName);
							break;

						case "parity":
							errorDetail = string.Format("Argument Exception.  The requested parity ({0}) is not valid.", parityString);
							break;

						case "stopBits":
							errorDetail = string.Format("Argument Exception.  The requested stopBits ({0}) is not valid.", stopbitsParam);
							break;

						default:
							errorDetail = string.Format("Argument Exception.  The parameter {0} is not valid", argException.ParamName);
							break;
					}
				}

			} catch (System.IO.IOException ioException) {
				{
					errorType = 5;
					errorDetail = string.Format("IO Exception. Source:{0} Message:{1}", ioException.Source, ioException.Message);
				}

			}  catch (Exception ex) {
				{
					// Here the catch-all uses code 6, and there is no separate
					// InvalidOperationException case. A ReadNChars short read with partial data
					// therefore appears as code 6 with the "Unknown Exception" text.
					errorType = 6;
					errorDetail = string.Format("Unknown Exception. Source:{0} Message:{1}", ex.Source, ex.Message);
				}

			} finally {
				if (port != null) {
					if (port.IsOpen) port.Close();
					port.Dispose();
				}
			}

			if (errorType == 0) {
				return string.Format("0/{0}", cleanedWeight);
			} else {
				return string.Format("{0}/{1}", errorType, errorDetail);
			}
		}

		/// <summary>
		/// Returns the first float or decimal found in a string
		/// Returns string.Empty if none found
		/// </summary>
		/// <param name="input"></param>
		/// <returns></returns>
		private string FindDecimalInString(string input) {

			// Matches an optional minus sign, then digits with an optional fraction or a trailing
			// "+", or else a bare ".digits" form. For example, "W  -3.25 lb" yields "-3.25", and
			// text with no digits yields the empty Match value "".
			Regex re = new Regex(@"-?(\d+((\.\d+)|\+)?)|(\.\d+)");
			Match match = re.Match(input);

			if (match != null) return match.Value;
			return string.Empty;
		}

		#endregion//ScaleHelpers

		#region class pvt

		///
		/// The following is from this article from Microsoft: http://support.microsoft.com/kb/q182569/ *
		/// 
		/// These items allow the security context to be established so that network communication works in the customer environment. 
		/// This code is mostly the standard COM implementation of the IObjectSafety interface.
		public int GetInterfaceSafetyOptions(ref Guid riid, out int pdwSupportedOptions, out int pdwEnabledOptions) {

			// Reports both option bits (value 3) as supported and enabled for every interface ID
			// passed in.
			pdwSupportedOptions = INTERFACESAFE_FOR_UNTRUSTED_CALLER | INTERFACESAFE_FOR_UNTRUSTED_DATA;
			pdwEnabledOptions = INTERFACESAFE_FOR_UNTRUSTED_CALLER | INTERFACESAFE_FOR_UNTRUSTED_DATA;

			return S_OK;
		}

		public int SetInterfaceSafetyOptions(ref Guid riid, int dwOptionSetMask, int dwEnabledOptions) {
			// Accepts any requested mask, stores nothing and always returns S_OK.
			return S_OK;
		}
		#endregion //class prv
	}// eof class
}// eof namespace
