/*
 * Answers shipment lookups, completions and declines from fixed data chosen by the order number,
 * so the mock service agent can return host-shaped responses without a network. GetShipment turns
 * an order number into a ShipResponseData, either read from an XML file beside the application or
 * built inline. OutputShipmentToHost and DeclinePackage accept or reject largely the same order
 * numbers, and on success each writes a text record to disk. Where no exact number or prefix
 * matches, all three methods decide by the parity of the first run of digits in the order number.
 * Nothing is kept between calls; the only side effects are the files written by LogRequest and
 * DeclinePackage.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;


namespace WeltaZo.EvsaDex
{
    /// <summary>
    /// A mock host that can be used instead of the real thing when the EvsaDex gets
    /// their act together and offers up a simulated environment for testing.
    /// </summary>
    public sealed class MockHost
    {
        /// <summary>
        /// The private constructor means the class is never instantiated, so every member is
        /// reached statically.
        /// </summary>
        private MockHost() { }

        /// <summary>
        /// The static constructor is empty because the class has no static fields to set up.
        /// </summary>
        static MockHost() { }
        
        /// <summary>
        /// Gets a canned shipment response chosen by the order number.
        /// </summary>
        public static ShipResponseData GetShipment(ShipRequestData data)
        {
            // This variable is assigned only on the "Test File" path. Every other branch returns
            // its own response directly, so the final return is reached only after the file has
            // been read.
            ShipResponseData response;

            // This exact, case-sensitive match is checked before every prefix and number rule
            // below. A null OrderNumber passes this comparison but throws NullReferenceException
            // at the first StartsWith call, and this method has no catch. A null data throws here
            // already.
            if (data.OrderNumber == "Test File")
            {
                // The file is read from Plugins\Shipments\ShipResponseData.xml under the
                // application base directory. If the file or folder is missing, the exception
                // leaves this method uncaught. The using block closes the reader even when
                // deserialization throws.
                using (StreamReader reader = new StreamReader(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugins\\Shipments\\ShipResponseData.xml")))
                {
                    // A new serializer for ShipResponseType is built on each call. XML whose root
                    // does not fit that type makes Deserialize throw InvalidOperationException.
                    XmlSerializer serializer = new XmlSerializer(typeof(ShipResponseType));
                    // The deserialized ShipResponseType is wrapped by the ShipResponseData
                    // constructor, so callers get the same type as every inline case.
                    response = new ShipResponseData(serializer.Deserialize(reader) as ShipResponseType);
                }
            }
            else
            {
                // This prefix test uses the invariant culture and ignores case, so "tte42" and
                // "TTE42" both land here. It runs before the exact matches, so any order starting
                // with TTE is answered by this block whatever digits follow.
                if (data.OrderNumber.StartsWith("TTE", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Unlike the FDX/DALSALOR/END/PT PAY COST cases, this response carries a
                    // RawResponse with StatusCode 0. Consumers that read RawResponse get data only
                    // for TTE, A00001 and even-numbered orders.
                    return new ShipResponseData
                    {
                        ShipmentInfo = new ShipmentInfo
                        {
                            Carrier = "TTE",
                            CarrierShipInstructions = "TTE Use bubble wraps!",
                            DeaClass = "III",
                            DeliveryDate = DateTime.Now.AddDays(5),
                            PackageCount = 1,
                            RequestedService = "NEXTDAY",
                            SignatureRequired = "ANY RESIDENT",
                            SpecialShipInstructions = "Sample instructions for TTE",
                            ShipToCustomer = new ShipToCustomer
                            {
                                ShipToAddress1 = "100 Sample St",
                                ShipToAddress2 = "",
                                ShipToCity = "Saint Paul",
                                ShipToContact = "WeltaZo",
                                ShipToCountry = "United States",
                                ShipToEmail = "support@mailhost.example",
                                ShipToPhone = "5550100100",
                                ShipToReferences = "Tester",
                                ShipToState = "MN",
                                ShipToZip = "55110"
                            },
                            RawResponse = new GetShipResponse
                            {
                                StatusMsg = new ShipStatusMessage
                                {
                                    MessageText = "Order is ready",
                                    StatusCode = 0
                                },
                                DeaClass = "III",
                                ShipCourier = "TTE",
                                ExpectedDeliveryDate = DateTime.Now.AddDays(5).ToString("yyyy-MM-dd"),
                                NumberOfPackages = 1,
                                ShipCustomer = new ShipCustomer
                                {
                                    ShipAddress = new ShipAddress
                                    {
                                        ShipAddress1 = "100 Sample St",
                                        ShipAddress2 = "",
                                        ShipCity = "Saint Paul",
                                        ShipState = "MN",
                                        ShipZip = "55110"
                                    },
                                    ShipFirstName = "WeltaZo"
                                },
                                ShipCourierMethod = "NEXTDAY",
                                ShipSpecialInstructions = "Sample instructions for TTE",
                                ShipCourierInstructions = "Use bubble wraps!"
                            }
                        },
                        ShipResponse = new ShipResponse
                        {
                            Message = "",
                            Result = true
                        }
                    };
                }

                // Each exact sample order below returns a ShipmentInfo whose carrier, service and
                // signature text are specific to that order. DeliveryDate is DateTime.Now plus
                // five days, so it moves with the clock; tests should not compare it with a fixed
                // date. The digits of "000001" parse to 1, which is odd, so completing and
                // declining it depend on its explicit entries in the other two methods.
                if (data.OrderNumber == "000001")
                {
                    return new ShipResponseData
                    {
                        ShipmentInfo = new ShipmentInfo
                        {
                            Carrier = "FDX",
                            CarrierShipInstructions = "Please wear gloves!",
                            DeaClass = "II",
                            DeliveryDate = DateTime.Now.AddDays(5),
                            PackageCount = 1,
                            RequestedService = "FDXG",
                            SignatureRequired = "None",
                            SpecialShipInstructions = "Keep Refrigerated",
                            ShipToCustomer = new ShipToCustomer
                            {
                                ShipToAddress1 = "100 Sample St",
                                ShipToAddress2 = "",
                                ShipToCity = "Saint Paul",
                                ShipToContact = "WeltaZo",
                                ShipToCountry = "United States",
                                ShipToEmail = "support@mailhost.example",
                                ShipToPhone = "5550100100",
                                ShipToReferences = "WeltaZo",
                                ShipToState = "MN",
                                ShipToZip = "55110"
                            }
                        },
                        ShipResponse = new ShipResponse
                        {
                            Message = "",
                            Result = true
                        }
                    };
                }

                // A00001 is the only exact-match case whose RawResponse has StatusCode 1 with a
                // not-ready message, while ShipResponse.Result is still true. A caller that checks
                // only Result sees success; one that reads the status code sees a non-zero value.
                // ExpectedDeliveryDate is a yyyy-MM-dd string, whereas DeliveryDate is a DateTime.
                if (data.OrderNumber == "A00001")
                {
                    return new ShipResponseData
                    {
                        ShipmentInfo = new ShipmentInfo
                        {
                            Carrier = "FEDX",
                            CarrierShipInstructions = "Please wear gloves!",
                            DeaClass = "II",
                            DeliveryDate = DateTime.Now.AddDays(5),
                            PackageCount = 1,
                            RequestedService = "GRND",
                            SignatureRequired = "ADDRESSEE ONLY",
                            SpecialShipInstructions = "Keep Refrigerated",
                            ShipToCustomer = new ShipToCustomer
                            {
                                ShipToAddress1 = "100 Sample St",
                                ShipToAddress2 = "",
                                ShipToCity = "Saint Paul",
                                ShipToContact = "WeltaZo",
                                ShipToCountry = "United States",
                                ShipToEmail = "support@mailhost.example",
                                ShipToPhone = "5550100100",
                                ShipToReferences = "WeltaZo",
                                ShipToState = "MN",
                                ShipToZip = "55110"
                            },
                            RawResponse = new GetShipResponse
                            {
                                StatusMsg = new ShipStatusMessage
                                {
                                    MessageText = "Order is not ready for shipping",
                                    StatusCode = 1
                                },
                                ShipCourier = "FEDX",
                                ShipCourierInstructions = "Please wear gloves!",
                                ExpectedDeliveryDate = DateTime.Now.AddDays(5).ToString("yyyy-MM-dd"),
                                SignatureRequired = "ADDRESSEE ONLY",
                                ShipCourierMethod = "GRND",
                                ShipCustomer = new ShipCustomer
                                {
                                    ShipAddress = new ShipAddress
                                    {
                                        ShipAddress1 = "100 Sample St",
                                        ShipCity = "Saint Paul",
                                        ShipState = "MN",
                                        ShipZip = "55110"
                                    },
                                    ShipFirstName = "WeltaZo",
                                    PriPhone = "5550100100"
                                },
                                DeaClass = "II",
                                ShipSpecialInstructions = "Keep Refrigerated"
                            }
                        },
                        ShipResponse = new ShipResponse
                        {
                            Message = "",
                            Result = true
                        }
                    };
                }

                // B00001 gets a shipment here, but OutputShipmentToHost does not list it. Its
                // digits "00001" parse to 1, which is odd, so completing it is rejected even
                // though the lookup succeeds; the same parity check also rejects declining it.
                if (data.OrderNumber == "B00001")
                {
                    return new ShipResponseData
                    {
                        ShipmentInfo = new ShipmentInfo
                        {
                            Carrier = "DALSALOR",
                            CarrierShipInstructions = "Please wear gloves!",
                            DeaClass = "II",
                            DeliveryDate = DateTime.Now.AddDays(5),
                            PackageCount = 1,
                            RequestedService = "UPSG",
                            SignatureRequired = "ANT RESIDENT",
                            SpecialShipInstructions = "Keep Refrigerated",
                            ShipToCustomer = new ShipToCustomer
                            {
                                ShipToAddress1 = "100 Sample St",
                                ShipToAddress2 = "",
                                ShipToCity = "Saint Paul",
                                ShipToContact = "WeltaZo",
                                ShipToCountry = "United States",
                                ShipToEmail = "support@mailhost.example",
                                ShipToPhone = "5550100100",
                                ShipToReferences = "WeltaZo",
                                ShipToState = "MN",
                                ShipToZip = "55110"
                            }
                        },
                        ShipResponse = new ShipResponse
                        {
                            Message = "",
                            Result = true
                        }
                    };
                }

                // B00002 completes through its explicit entry in OutputShipmentToHost.
                // DeclinePackage does not list it, but "00002" parses to 2, which is even, so
                // declining it also succeeds.
                if (data.OrderNumber == "B00002")
                {
                    return new ShipResponseData
                    {
                        ShipmentInfo = new ShipmentInfo
                        {
                            Carrier = "END",
                            CarrierShipInstructions = "Please wear gloves!",
                            DeaClass = "II",
                            DeliveryDate = DateTime.Now.AddDays(5),
                            PackageCount = 1,
                            RequestedService = "ENDPOS2P",
                            SignatureRequired = "by any resident",
                            SpecialShipInstructions = "Keep Refrigerated",
                            ShipToCustomer = new ShipToCustomer
                            {
                                ShipToAddress1 = "100 Sample St",
                                ShipToAddress2 = "",
                                ShipToCity = "Saint Paul",
                                ShipToContact = "WeltaZo",
                                ShipToCountry = "United States",
                                ShipToEmail = "support@mailhost.example",
                                ShipToPhone = "5550100100",
                                ShipToReferences = "WeltaZo",
                                ShipToState = "MN",
                                ShipToZip = "55110"
                            }
                        },
                        ShipResponse = new ShipResponse
                        {
                            Message = "",
                            Result = true
                        }
                    };
                }

                // B00003 completes through its explicit entry. For DeclinePackage, however,
                // "00003" parses to 3, which is odd, so a decline of this order is rejected.
                if (data.OrderNumber == "B00003")
                {
                    return new ShipResponseData
                    {
                        ShipmentInfo = new ShipmentInfo
                        {
                            Carrier = "FDX",
                            CarrierShipInstructions = "Please wear gloves!",
                            DeaClass = "II",
                            DeliveryDate = DateTime.Now.AddDays(5),
                            PackageCount = 1,
                            RequestedService = "FDXG",
                            SignatureRequired = "by addressee only",
                            SpecialShipInstructions = "Keep Refrigerated",
                            ShipToCustomer = new ShipToCustomer
                            {
                                ShipToAddress1 = "100 Sample St",
                                ShipToAddress2 = "",
                                ShipToCity = "Saint Paul",
                                ShipToContact = "WeltaZo",
                                ShipToCountry = "United States",
                                ShipToEmail = "support@mailhost.example",
                                ShipToPhone = "5550100100",
                                ShipToReferences = "WeltaZo",
                                ShipToState = "MN",
                                ShipToZip = "55110"
                            }
                        },
                        ShipResponse = new ShipResponse
                        {
                            Message = "",
                            Result = true
                        }
                    };
                }

                // C00001 is listed explicitly in all three methods, so its lookup, completion and
                // decline all succeed without reaching the parity rule.
                if (data.OrderNumber == "C00001")
                {
                    return new ShipResponseData
                    {
                        ShipmentInfo = new ShipmentInfo
                        {
                            Carrier = "PT PAY COST",
                            CarrierShipInstructions = "Please wear gloves!",
                            DeaClass = "II",
                            DeliveryDate = DateTime.Now.AddDays(5),
                            PackageCount = 1,
                            RequestedService = "555555",
                            SignatureRequired = "by any resident",
                            SpecialShipInstructions = "Keep Refrigerated",
                            ShipToCustomer = new ShipToCustomer
                            {
                                ShipToAddress1 = "100 Sample St",
                                ShipToAddress2 = "",
                                ShipToCity = "Saint Paul",
                                ShipToContact = "WeltaZo",
                                ShipToCountry = "United States",
                                ShipToEmail = "support@mailhost.example",
                                ShipToPhone = "5550100100",
                                ShipToReferences = "WeltaZo",
                                ShipToState = "MN",
                                ShipToZip = "55110"
                            }
                        },
                        ShipResponse = new ShipResponse
                        {
                            Message = "",
                            Result = true
                        }
                    };
                }

                //GSO
                if (data.OrderNumber.StartsWith("G", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Any order starting with G or g that matched nothing above gets the GSO
                    // shipment, with a different destination. The prefix test comes before the
                    // parity rule, so "G00003" is answered here although 3 is odd.
                    // OutputShipmentToHost and DeclinePackage also accept every G order before
                    // testing parity, so a G order without digits never reaches int.Parse there.
                    return new ShipResponseData
                    {
                        ShipmentInfo = new ShipmentInfo
                        {
                            Carrier = "GSO",
                            CarrierShipInstructions = "Please wear gloves!",
                            DeaClass = "II",
                            DeliveryDate = DateTime.Now.AddDays(5),
                            PackageCount = 1,
                            RequestedService = "GSOP",
                            SignatureRequired = "by addressee only",
                            SpecialShipInstructions = "Keep Refrigerated",
                            ShipToCustomer = new ShipToCustomer
                            {
                                ShipToAddress1 = "200 Sample Ave",
                                ShipToAddress2 = "",
                                ShipToCity = "San Jose",
                                ShipToContact = "Pat Example",
                                ShipToCountry = "United States",
                                ShipToEmail = "support@mailhost.example",
                                ShipToPhone = "5550100100",
                                ShipToReferences = "WeltaZo",
                                ShipToState = "CA",
                                ShipToZip = "95116"
                            }
                        },
                        ShipResponse = new ShipResponse
                        {
                            Message = "",
                            Result = true
                        }
                    };
                }

                //PMD
                if (data.OrderNumber.StartsWith("P", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Orders starting with P or p get the PMD shipment. OutputShipmentToHost
                    // accepts every P order, but DeclinePackage has no P rule. Declining therefore
                    // falls to parity: "P00003" is rejected and "P00002" succeeds.
                    return new ShipResponseData
                    {
                        ShipmentInfo = new ShipmentInfo
                        {
                            Carrier = "PMD",
                            CarrierShipInstructions = "Please wear gloves!",
                            DeaClass = "II",
                            DeliveryDate = DateTime.Now.AddDays(5),
                            PackageCount = 1,
                            RequestedService = "PMDND",
                            SignatureRequired = "by any resident",
                            SpecialShipInstructions = "Keep Refrigerated",
                            ShipToCustomer = new ShipToCustomer
                            {
                                ShipToAddress1 = "300 Example Rd",
                                ShipToAddress2 = "",
                                ShipToCity = "Troy",
                                ShipToContact = "Pat Example",
                                ShipToCountry = "United States",
                                ShipToEmail = "support@mailhost.example",
                                ShipToPhone = "5550100100",
                                ShipToReferences = "WeltaZo",
                                ShipToState = "MI",
                                ShipToZip = "48007"
                            }
                        },
                        ShipResponse = new ShipResponse
                        {
                            Message = "",
                            Result = true
                        }
                    };
                }

                // This is the fallback for every order not matched above: it takes the first run
                // of digits and tests its parity, and the value is never negative because \d+
                // takes no sign. "X0042" yields "0042", which parses to 42, so it gets the
                // DALSALOR shipment; "Q7" yields 7 and gets the failure. An order with no digits
                // leaves Match.Value empty, so int.Parse throws FormatException. A run beyond int
                // range, such as "99999999999", throws OverflowException. This method catches
                // neither.
                if (int.Parse(Regex.Match(data.OrderNumber.Trim(), @"\d+").Value) % 2 == 0)
                {
                    // Even numbers get a DALSALOR shipment with RawResponse; odd numbers get the
                    // failure below.
                    return new ShipResponseData
                    {
                        ShipmentInfo = new ShipmentInfo
                        {
                            Carrier = "DALSALOR",
                            CarrierShipInstructions = "Use bubble wraps!",
                            DeaClass = "III",
                            DeliveryDate = DateTime.Now.AddDays(5),
                            PackageCount = 1,
                            RequestedService = "UPSG",
                            SignatureRequired = "ANY RESIDENT",
                            SpecialShipInstructions = "Explodes on contact!",
                            ShipToCustomer = new ShipToCustomer
                            {
                                ShipToAddress1 = "100 Sample St",
                                ShipToAddress2 = "",
                                ShipToCity = "Saint Paul",
                                ShipToContact = "WeltaZo",
                                ShipToCountry = "United States",
                                ShipToEmail = "support@mailhost.example",
                                ShipToPhone = "5550100100",
                                ShipToReferences = "Tester",
                                ShipToState = "MN",
                                ShipToZip = "55110"
                            },
                            RawResponse = new GetShipResponse
                            {
                                StatusMsg = new ShipStatusMessage
                                {
                                    MessageText = "Order is ready",
                                    StatusCode = 0
                                },
                                DeaClass = "III",
                                ShipCourier = "DALSALOR",
                                ExpectedDeliveryDate = DateTime.Now.AddDays(5).ToString("yyyy-MM-dd"),
                                NumberOfPackages = 1,
                                ShipCustomer = new ShipCustomer
                                {
                                    ShipAddress = new ShipAddress
                                    {
                                        ShipAddress1 = "100 Sample St",
                                        ShipAddress2 = "",
                                        ShipCity = "Saint Paul",
                                        ShipState = "MN",
                                        ShipZip = "55110"
                                    },
                                    ShipFirstName = "WeltaZo"
                                },
                                ShipCourierMethod = "UPSG",
                                ShipSpecialInstructions = "Explodes on contact!",
                                ShipCourierInstructions = "Use bubble wraps!"
                            }
                        },
                        ShipResponse = new ShipResponse
                        {
                            Message = "",
                            Result = true
                        }
                    };
                }
                else
                {
                    // This response leaves ShipmentInfo unset and sets ShipResponse.Result to
                    // false. Its Message is a fixed host-style error text that does not include
                    // the requested order number.
                    return new ShipResponseData
                    {
                        ShipResponse = new ShipResponse
                        {
                            Message = "Message error, Exception Message follows. :ORA-20000: SHIPINFO: The Facility Order Number and Shipper/Facility ID passed in do not identify a valid Order: Fac Order 111; Shipper 042313 ORA-06512: at \"TREXONE_PROXY.TREXTWO\", line 14412 ORA-06512: at line 8",
                            Result = false
                        }
                    };
                }
            }

            return response;
        }

        /// <summary>
        /// A completion is accepted when the order number matches one of the listed families; the
        /// request is then logged to a file and MANIFEST COMPLETE is returned. Any other order gets
        /// a fixed rejection. Every exception, whether from parsing or from logging, becomes a
        /// failed response whose Message begins "Host output failed: ".
        /// </summary>
        public static CompleteResponseData OutputShipmentToHost(CompleteRequestData data)
        {
            try
            {
                // The conditions are tested in this order with short-circuit ||, so int.Parse runs
                // only when no earlier test matched. StartsWith("TTE") has no comparison argument
                // and is case-sensitive: "tte42" gets a TTE shipment from GetShipment but is
                // accepted here only because 42 is even, while "tte41" is rejected. "Test File"
                // has no digits, so int.Parse throws and the catch returns "Host output failed:
                // ...".
                if (data.OrderNumber.StartsWith("TTE")
                    || data.OrderNumber == "000001"
                    || data.OrderNumber == "A00001"
                    || data.OrderNumber == "B00002"
                    || data.OrderNumber == "B00003"
                    || data.OrderNumber == "C00001"
                    || data.OrderNumber.StartsWith("P", StringComparison.InvariantCultureIgnoreCase)
                    || data.OrderNumber.StartsWith("G", StringComparison.InvariantCultureIgnoreCase)
                    || int.Parse(Regex.Match(data.OrderNumber.Trim(), @"\d+").Value) % 2 == 0)
                {
                    // The log is written before the success response is built. If the write fails,
                    // for example because the Log folder is missing, the catch below returns
                    // Result false instead of MANIFEST COMPLETE.
                    LogRequest(data);
                    return new CompleteResponseData
                    {
                        Message = "MANIFEST COMPLETE",
                        Result = true
                    };
                }
                else
                {
                    // The rejection text is fixed and does not contain the order number from the
                    // request.
                    return new CompleteResponseData
                    {
                        Message = "Unable to Process See Exception Message. :SHIP_DETAILS: The Facility Order Number and Shipper/Facility ID passed in do not identify a valid Order: Fac Order 111; Shipper 042313",
                        Result = false
                    };
                }
            }
            catch (Exception ex)
            {
                // This catches everything thrown above, such as a null data or OrderNumber, an
                // order with no digits (FormatException), a digit run beyond int range
                // (OverflowException) or an IO error raised inside LogRequest.
                return new CompleteResponseData
                {
                    Message = "Host output failed: " + ex.Message,
                    Result = false
                };
            }
        }
        /// <summary>
        /// Each CompleteRequestData field is written on its own line to a new file named after the
        /// current local time down to milliseconds.
        /// </summary>
        private static void LogRequest(CompleteRequestData data)
        {
            StringBuilder sb = new StringBuilder();
            // OrderNumber is written first here and again as the ninth line, so the file has
            // fourteen lines, each ending with Environment.NewLine.
            sb.Append(data.OrderNumber + Environment.NewLine);
            sb.Append(data.ActualCarrier + Environment.NewLine);
            // double.ToString() follows the current culture, so a cost of 12.5 can appear as
            // "12,5" on a machine whose decimal separator is a comma.
            sb.Append(data.ActualShippingCost.ToString() + Environment.NewLine);
            sb.Append(data.ActualShippingMethod + Environment.NewLine);
            sb.Append(data.DateShipped + Environment.NewLine);
            sb.Append(data.DestinationID + Environment.NewLine);
            sb.Append(data.EstimatedDeliveryDate + Environment.NewLine);
            sb.Append(data.MessageID.ToString() + Environment.NewLine);
            sb.Append(data.OrderNumber + Environment.NewLine);
            // PackageWeight is formatted by the same culture rule as the cost.
            sb.Append(data.PackageWeight.ToString() + Environment.NewLine);
            sb.Append(data.PackageWeightUnits + Environment.NewLine);
            sb.Append(data.ShipperID + Environment.NewLine);
            sb.Append(data.SourceID + Environment.NewLine);
            sb.Append(data.TrackingNumber + Environment.NewLine);

            // The file goes under Log in the application base directory, which must already exist
            // because StreamWriter does not create folders. Append is false, so two calls within
            // the same millisecond produce the same name and the second overwrites the first.
            using (StreamWriter sw = new StreamWriter(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log/Request_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".txt"), false))
            {
                // The whole buffer is written in one call; the using block flushes and closes the
                // file even if Write throws.
                sw.Write(sb.ToString());
            }
        }

        /// <summary>
        /// A decline is accepted for 000001, A00001, C00001, any order starting with G and any
        /// order whose first digit run is even; acceptance appends a VOIDED line to a per-order
        /// file. Other orders get a fixed rejection. Exceptions become a failed response whose
        /// Message begins "Failed to void package: ".
        /// </summary>
        public static DeclineResponseData DeclinePackage(DeclineRequestData data)
        {
            try
            {
                // TTE orders have no entry here, so they are decided by parity: "TTE12" is
                // accepted because 12 is even, and "TTE13" is rejected.
                if (data.OrderNumber == "000001"
                    || data.OrderNumber == "A00001"
                    || data.OrderNumber == "C00001"
                    || data.OrderNumber.StartsWith("G", StringComparison.InvariantCultureIgnoreCase)
                    || int.Parse(Regex.Match(data.OrderNumber.Trim(), @"\d+").Value) % 2 == 0)
                {
                    // The folder is the fixed absolute path C:\temp, not the application
                    // directory. Append is true, so declining the same order twice leaves two
                    // VOIDED lines in one file. The order number becomes part of the file name, so
                    // a missing folder or a character not allowed in paths raises an exception,
                    // which the catch below turns into a failed response.
                    using (StreamWriter sw = new StreamWriter(@"C:\temp\MockOrder-" + data.OrderNumber + ".txt", true))
                    {
                        sw.Write(data.OrderNumber + " VOIDED" + Environment.NewLine);
                    }
                    return new DeclineResponseData
                    {
                        Message = "DECLINE RECEIVED",
                        Result = true
                    };
                }
                else
                {
                    // The rejection message is fixed text and does not depend on the order number
                    // in the request.
                    return new DeclineResponseData
                    {
                        Message = "Message error, Exception Message follows. :ORA-20000: This order is not in a Decline Ready state: RX 6000027 - Sold; ORA-06512: at \"TREXONE_PROXY.TREXTWO\", line 14937 ORA-06512: at line 9",
                        Result = false
                    };
                }
            }
            catch (Exception ex)
            {
                // Parsing errors and file errors end up here alike; only the exception's Message
                // text reaches the caller.
                return new DeclineResponseData
                {
                    Message = "Failed to void package: " + ex.Message,
                    Result = false
                };
            }
        }

    }

    /// <summary>
    /// These are plain settable properties with the same thirteen names that LogRequest reads from
    /// CompleteRequestData; the class has no behaviour of its own.
    /// </summary>
    public class OutputData
    {
        public string ActualCarrier { get; set; }
        public double ActualShippingCost { get; set; }
        public string ActualShippingMethod { get; set; }
        /// <summary>
        /// DateShipped and EstimatedDeliveryDate are strings, so no date format or time zone is
        /// enforced on them.
        /// </summary>
        public string DateShipped { get; set; }
        public string DestinationID { get; set; }
        public string EstimatedDeliveryDate { get; set; }
        public long MessageID { get; set; }
        public string OrderNumber { get; set; }
        public double PackageWeight { get; set; }
        public string PackageWeightUnits { get; set; }
        public string ShipperID { get; set; }
        public string SourceID { get; set; }
        public string TrackingNumber { get; set; }
    }
}
