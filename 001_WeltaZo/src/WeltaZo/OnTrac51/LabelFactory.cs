using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using WeltaZo.Core;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Core.Operations;
using WeltaZo.Integration.BusinessEntities;
#endif
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using Shipment = WeltaZo.Core.Shipment;
using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;

namespace WeltaZo.OnTrac51
{
    internal class LabelLayoutData
    {
        private SiteService _siteservice;
        private bool _fodCharge;
        private bool _fodCODCheck;
        private string _fodCODValue;
        private bool _isSatDelivery;
        private bool _sig;
        private string _specialInstructions;
        private string _shipName;
        private string _shipAddr1;
        private string _shipCity;
        private string _shipState;
        private string _shipPCode;
        private string _shipPhone;
        private string _shipToName;
        private string _toContact;
        private string _toAddr1;
        private string _toAddr2;
        private string _toAddr3;
        private string _toCity;
        private string _toState;
        private string _toPCode;
        private string _toPhone;
        private string _shipCountry;
        private string _packageNum;
        private string _totalPackages;
        private string _weight;
        private string _refNum;
        private string _routeCode;
        private string _trackingNum;
        private string _label1Prefix;
        private string _label1Value;
        private string _label2Prefix;
        private string _label3Prefix;
        private string _label3Value;
        private bool _isResidential;
        private bool _isAdultSigRequired;
        private string _label2Value;
        public LabelLayoutData()
        {
        }


        public SiteService ShippingService
        {
            get { return _siteservice; }
            set { _siteservice = value; }
        }

        /// <summary>
        /// Each uppercasing getter calls ToUpper on its field with no null check. Every one of
        /// these properties must be assigned a non-null value before a label is rendered, or
        /// rendering throws.
        /// </summary>
        public string ShipName1
        {
            get { return _shipName.ToUpper(); }
            set { _shipName = value; }
        }

        public string ShipAddress1
        {
            get { return _shipAddr1.ToUpper(); }
            set { _shipAddr1 = value; }
        }

        public string ShipState1
        {
            get { return _shipState.ToUpper(); }
            set { _shipState = value; }
        }

        public string ShipPostCode1
        {
            get { return _shipPCode.ToUpper(); }
            set { _shipPCode = value; }
        }

        public string ShipPhoneNum1
        {
            get { return _shipPhone.ToUpper(); }
            set { _shipPhone = value; }
        }

        public string ShipToName2
        {
            get { return _shipToName.ToUpper(); }
            set { _shipToName = value; }
        }

        public string ToContact2
        {
            get { return _toContact.ToUpper(); }
            set { _toContact = value; }
        }

        public string ToAddress2
        {
            get { return _toAddr1.ToUpper(); }
            set { _toAddr1 = value; }
        }

        public string ToAddress21
        {
            get { return _toAddr2.ToUpper(); }
            set { _toAddr2 = value; }
        }

        public string ToAddress22
        {
            get { return _toAddr3.ToUpper(); }
            set { _toAddr3 = value; }
        }

        public string ToCity2
        {
            get { return _toCity.ToUpper(); }
            set { _toCity = value; }
        }

        public string ToState2
        {
            get { return _toState.ToUpper(); }
            set { _toState = value; }
        }

        public string ToPostCode2
        {
            get { return _toPCode.ToUpper(); }
            set { _toPCode = value; }
        }

        public string ToPhoneNum2
        {
            get { return _toPhone.ToUpper(); }
            set { _toPhone = value; }
        }

        public string ShipCountry1
        {
            get { return _shipCountry.ToUpper(); }
            set { _shipCountry = value; }
        }

        public string SeqNum1
        {
            get
            {
                return _packageNum.ToUpper();
            }
            set { _packageNum = value; }
        }

        public string TotalPackages1
        {
            get
            {
                return _totalPackages.ToUpper();
            }
            set { _totalPackages = value; }
        }

        public string Weight1
        {
            get { return _weight.ToUpper(); }
            set { _weight = value; }
        }

        public string ReferenceNum1
        {
            get { return _refNum.ToUpper(); }
            set { _refNum = value; }
        }

        public string RouteCode1
        {
            get { return _routeCode.ToUpper(); }
            set { _routeCode = value; }
        }

        public string TrackingNumber
        {
            get { return _trackingNum.ToUpper(); }
            set { _trackingNum = value; }
        }


        /// <summary>
        /// When the account gives no prefix, REF 1:, REF 2: or REF 3: is printed instead. A value
        /// that is null prints as empty rather than as the text null.
        /// </summary>
        public string Label1Prefix
        {
            get { return _label1Prefix ?? "REF 1:"; }
            set { _label1Prefix = value; }
        }

        public string Label2Prefix
        {
            get { return _label2Prefix ?? "REF 2:"; }
            set { _label2Prefix = value; }
        }

        public string Label3Prefix
        {
            get { return _label3Prefix ?? "REF 3:"; }
            set { _label3Prefix = value; }
        }

        public string Label1Value
        {
            get { return _label1Value ?? string.Empty; }
            set { _label1Value = value; }
        }

        public string Label2Value
        {
            get { return _label2Value ?? string.Empty; }
            set { _label2Value = value; }
        }

        public string Label3Value
        {
            get { return _label3Value ?? string.Empty; }
            set { _label3Value = value; }
        }



        public bool FodNotificationCharge
        {
            get { return _fodCharge; }
            set { _fodCharge = value; }
        }

        public bool FoodCODCheckBox
        {
            get { return _fodCODCheck; }
            set { _fodCODCheck = value; }
        }

        /// <summary>
        /// This value is not uppercased and has no default. It is null unless a collect-on-delivery
        /// service is present.
        /// </summary>
        public string FoodCODValue
        {
            get { return _fodCODValue; }
            set { _fodCODValue = value; }
        }

        public bool IsSatDelivery
        {
            get { return _isSatDelivery; }
            set { _isSatDelivery = value; }
        }

        public bool IsSignatureRequired
        {
            get { return _sig; }
            set { _sig = value; }
        }

        public bool IsResidential
        {
            get
            {
                return _isResidential;
            }
            set { _isResidential = value; }
        }

        public bool IsAdultSignatureRequired
        {
            get
            {
                return _isAdultSigRequired;
            }
            set { _isAdultSigRequired = value; }
        }

        /// <summary>
        /// Only set when special-instruction notes are present. When it is null or empty, it adds
        /// no option line.
        /// </summary>
        public string SpecialInstructions
        {
            get { return _specialInstructions; }
            set { _specialInstructions = value; }
        }

        /// <summary>
        /// This property is never null-checked. If ShippingService was not assigned, reading it
        /// throws. Any code that is not G, S or H, including null, prints GROUND.
        /// </summary>
        public string LocalService
        {
            get
            {
                if (_siteservice.ServiceTypeCode == "G")
                {
                    return "SUNRISE GOLD";
                }
                else if (_siteservice.ServiceTypeCode == "S")
                {
                    return "SUNRISE";
                }
                else if (_siteservice.ServiceTypeCode == "H")
                {
                    return "HEAVYWEIGHT";
                }

                return "GROUND";
            }
        }

        public string ShipCity1
        {
            get { return _shipCity.ToUpper(); }
            set { _shipCity = value; }
        }

        public string ToZPLLabel()
        {
            // This is ZPL despite the builder being named epl. Positions in ^FO are x,y in dots
            // measured from the top-left. Ship-to lines step down 35 dots at a time starting at
            // 161, and the city line follows at 338.
            string[] shipToLines = InitShipToLines(ToContact2, ToPhoneNum2, ShipToName2, ToAddress2, ToAddress21, ToAddress22);

            StringBuilder epl = new StringBuilder();
            epl.Append("^XA^LH000,000");
            epl.AppendFormat("^FO040,0040^ADN,18,10^FD{0}^FS", ShipName1);
            epl.AppendFormat("^FO040,0060^ADN,18,10^FD{0}^FS", ShipAddress1);
            epl.AppendFormat("^FO040,0080^ADN,18,10^FD{0}, {1} {2}^FS", ShipCity1, ShipState1, ShipPostCode1);
            epl.AppendFormat("^FO040,0100^ADN,18,10^FD{0}^FS", ShipPhoneNum1);
            epl.Append("^FO685,0040^A0N,60,38^FDOnTrac^FS");
            epl.Append("^FO590,0100^A0N,60,38^FD800.334.5000^FS");
            epl.Append("^FO625,0160^A0N,60,38^FDontrac.com^FS");
            epl.Append("^FO040,0142^A0N,45,38^FDSHIP^FS");
            epl.Append("^FO040,0182^A0N,45,38^FDTO:^FS");
            epl.AppendFormat("^FO150,0141^ADN,18,10^FD{0}^FS", shipToLines[0]);
            epl.AppendFormat("^FO150,0161^ADN,36,10^FD{0}^FS", shipToLines[1]);
            epl.AppendFormat("^FO150,0196^ADN,36,10^FD{0}^FS", shipToLines[2]);
            epl.AppendFormat("^FO150,0231^ADN,36,10^FD{0}^FS", shipToLines[3]);
            epl.AppendFormat("^FO150,0266^ADN,36,10^FD{0}^FS", shipToLines[4]);
            epl.AppendFormat("^FO150,0301^ADN,36,10^FD{0}^FS", shipToLines[5]);
            epl.AppendFormat("^FO148,0338^A0N,50,27^FD{0} {1} {2}^FS", ToCity2, ToState2, ToPostCode2);
            epl.AppendFormat("^FO040,0420^ADN,36,10^FDREF #: {0}^FS", ReferenceNum1);
            epl.Append("^FO030,0460^GB790,0,4^FS");
            epl.AppendFormat("^FO080,0500^ADN,72,20^FD{0}^FS", LocalService);
            // The filled box is drawn first, and ^FR on the route code reverses the field so the
            // code prints light on the dark box. Changing either position separately misaligns the
            // two.
            epl.Append("^FO600,0465^GB210,135,135^FS");
            epl.AppendFormat("^FR^FO625,0470^ADN,135,46^FD{0}^FS", RouteCode1);
            epl.Append("^FO030,0590^GB790,0,10^FS");
            // The >: in the field data selects Code 128 subset B at the start of the barcode.
            epl.AppendFormat("^FO110,0640^BY3^BCN,200,N,N,N^FD>:{0}^FS", TrackingNumber);
            epl.AppendFormat("^FO210,855^ADN,40,15^FD{0}^FS", TrackingNumber);
            epl.Append("^FO030,900^GB790,0,10^FS");
            List<string> options = GetDeliveryItemsList();
            epl.AppendFormat("^FO040,940^ADN,18,10^FD{0}^FS", sliceList(options, 0));
            epl.AppendFormat("^FO040,970^ADN,18,10^FD{0}^FS", sliceList(options, 1));
            epl.AppendFormat("^FO040,1000^ADN,18,10^FD{0}^FS", sliceList(options, 2));
            epl.AppendFormat("^FO040,1030^ADN,18,10^FD{0}^FS", sliceList(options, 3));
            epl.AppendFormat("^FO040,1060^ADN,18,10^FD{0}^FS", sliceList(options, 4));
            epl.AppendFormat("^FO040,1090^ADN,18,10^FD{0}^FS", sliceList(options, 5));
            epl.AppendFormat("^FO040,1140^ADN,18,10^FD{0} {1}^FS", Label1Prefix, Label1Value);
            epl.AppendFormat("^FO040,1170^ADN,18,10^FD{0} {1}^FS", Label2Prefix, Label2Value);
            epl.AppendFormat("^FO040,1200^ADN,18,10^FD{0} {1}^FS", Label3Prefix, Label3Value);
            epl.Append("^FO600,1200^ABN,11,07^FDDSE V5.0 Z200dpi 05/11^FS");
            epl.Append("^XZ");

            return epl.ToString();
        }

        public string ToEPLLabel()
        {
            // This is EPL despite the builder being named zpl. Q sets the label length and gap, D
            // the density, S the speed, and ZB prints from the bottom orientation.
            string[] shipToLines = InitShipToLines(ToContact2, ToPhoneNum2, ShipToName2, ToAddress2, ToAddress21, ToAddress22);

            StringBuilder zpl = new StringBuilder();
            zpl.Append("M132,5,5\n");
            zpl.Append("N\n");
            zpl.Append("Q1230,24\n");
            zpl.Append("D10\n");
            zpl.Append("S6\n");
            zpl.Append("ZB\n");
            zpl.AppendFormat("A040,040,0,2,1,1,N,\"{0}\"\n", ShipName1);
            zpl.AppendFormat("A040,060,0,2,1,1,N,\"{0}\"\n", ShipAddress1);
            zpl.AppendFormat("A040,080,0,2,1,1,N,\"{0} {1} {2}\"\n", ShipCity1, ShipState1, ShipPostCode1);
            zpl.AppendFormat("A040,100,0,2,1,1,N,\"{0}\"\n", ShipPhoneNum1);
            zpl.Append("A623,040,0,3,2,3,N,\"OnTrac\"\n");
            zpl.Append("A456,105,0,3,2,3,N,\"800.334.5000\"\n");
            zpl.Append("A649,160,0,3,1,2,N,\"ontrac.com\"\n");
            zpl.Append("A030,190,0,3,1,2,N,\"SHIP\"\n");
            zpl.Append("A030,235,0,3,1,2,N,\"TO:\"\n");
            zpl.AppendFormat("A110,190,0,2,1,2,N,\"{0}\"\n", shipToLines[0]);
            zpl.AppendFormat("A110,225,0,2,1,2,N,\"{0}\"\n", shipToLines[1]);
            zpl.AppendFormat("A110,260,0,2,1,2,N,\"{0}\"\n", shipToLines[2]);
            zpl.AppendFormat("A110,295,0,2,1,2,N,\"{0}\"\n", shipToLines[3]);
            zpl.AppendFormat("A110,330,0,2,1,2,N,\"{0}\"\n", shipToLines[4]);
            zpl.AppendFormat("A110,365,0,2,1,2,N,\"{0}\"\n", shipToLines[5]);
            zpl.AppendFormat("A110,400,0,3,1,2,N,\"{0} {1} {2}\"\n", ToCity2, ToState2, ToPostCode2);
            zpl.Append("A040,465,0,3,1,2,N,\"REF #:\"\n");
            zpl.AppendFormat("A140,465,0,3,1,2,N,\"{0}\"\n", ReferenceNum1);
            zpl.Append("LE030,505,760,3\n");
            zpl.AppendFormat("A0060,535,0,3,2,3,N,\"{0}\"\n", LocalService);
            // The R flag prints the route code in reverse video. The single spaces on each side
            // pad the dark background around the code.
            zpl.AppendFormat("A516,508,0,3,4,5,R,\"{0}{1}{2}\"\n", " ", RouteCode1, " ");
            zpl.Append("LE030,610,760,16\n");
            zpl.AppendFormat("B120,660,0,1B,3,3,220,N,\"{0}\"\n", TrackingNumber);
            zpl.AppendFormat("A250,890,0,3,1,2,N,\"{0}\"\n", TrackingNumber);
            zpl.Append("LE030,950,760,16\n");
            List<string> options = GetDeliveryItemsList();
            zpl.AppendFormat("A040,980,0,2,1,1,N,\"{0}\"\n", sliceList(options, 0));
            zpl.AppendFormat("A040,1000,0,2,1,1,N,\"{0}\"\n", sliceList(options, 1));
            zpl.AppendFormat("A040,1020,0,2,1,1,N,\"{0}\"\n", sliceList(options, 2));
            zpl.AppendFormat("A040,1040,0,2,1,1,N,\"{0}\"\n", sliceList(options, 3));
            zpl.AppendFormat("A040,1060,0,2,1,1,N,\"{0}\"\n", sliceList(options, 4));
            zpl.AppendFormat("A040,1080,0,2,1,1,N,\"{0}\"\n", sliceList(options, 5));
            zpl.AppendFormat("A0040,1145,0,2,1,1,N,\"{0} {1}\"\n", Label1Prefix, Label1Value);
            zpl.AppendFormat("A0040,1165,0,2,1,1,N,\"{0} {1}\"\n", Label2Prefix, Label2Value);
            zpl.AppendFormat("A0040,1185,0,2,1,1,N,\"{0} {1}\"\n", Label3Prefix, Label3Value);
            zpl.Append("A0550,1190,0,1,1,1,N,\"PELRETO V5.0 E200DPI 05/11\"\n");
            zpl.Append("P1\n");

            return zpl.ToString();
        }

        public string ToDPLLabel()
        {
            // DPL lays out fields by their y position counted up from the bottom. That is why the
            // rows here have decreasing row numbers where the ZPL and EPL versions have increasing
            // ones.
            string[] shipToLines = InitShipToLines(ToContact2, ToPhoneNum2, ShipToName2, ToAddress2, ToAddress21, ToAddress22);

            StringBuilder zpl = new StringBuilder();
            // The label format begins with the STX control character followed by L, and ends with
            // E to print.
            zpl.Append("\u0002L\r");
            zpl.Append("W\r");
            zpl.Append("D11\r");
            zpl.AppendFormat("121100005700007{0}\r", ShipName1);
            zpl.AppendFormat("121100005580007{0}\r", ShipAddress1);
            zpl.AppendFormat("121100005460007{0}, {1} {2}\r", ShipCity1, ShipState1, ShipPostCode1);
            zpl.AppendFormat("121100005340007{0}\r", ShipPhoneNum1);
            zpl.Append("122200005600316OnTrac\r");
            zpl.Append("122200005350244800.334.5000\r");
            zpl.Append("122200005100267ontrac.com\r");
            zpl.Append("131100004930007SHIP\r");
            zpl.Append("131100004770007TO:\r");
            zpl.AppendFormat("121100005100050{0}\r", shipToLines[0]);
            zpl.AppendFormat("131100004930050{0}\r", shipToLines[1]);
            zpl.AppendFormat("131100004770050{0}\r", shipToLines[2]);
            zpl.AppendFormat("131100004610050{0}\r", shipToLines[3]);
            zpl.AppendFormat("131100004450050{0}\r", shipToLines[4]);
            zpl.AppendFormat("131100004290050{0}\r", shipToLines[5]);
            zpl.AppendFormat("131200003990050{0} {1} {2}\r", ToCity2, ToState2, ToPostCode2);
            zpl.AppendFormat("131100003790007REF #: {0}\r", ReferenceNum1);
            zpl.Append("1X1100003720004L380002\r");
            zpl.Append("3X1100003120274B110060110060\r");
            zpl.AppendFormat("134400003160282{0}\r", RouteCode1);
            zpl.AppendFormat("151100003320030{0}\r", LocalService);
            zpl.Append("1X1100003070004L380005\r");
            zpl.AppendFormat("1e9310001900050B{0}\r", TrackingNumber);
            zpl.AppendFormat("131100001700140{0}\r", TrackingNumber);
            zpl.Append("1X1100001550004L380005\r");
            List<string> options = GetDeliveryItemsList();
            zpl.AppendFormat("121100001350007{0}\r", sliceList(options, 0));
            zpl.AppendFormat("121100001200007{0}\r", sliceList(options, 1));
            zpl.AppendFormat("121100001050007{0}\r", sliceList(options, 2));
            zpl.AppendFormat("121100000900007{0}\r", sliceList(options, 3));
            zpl.AppendFormat("121100000750007{0}\r", sliceList(options, 4));
            zpl.AppendFormat("121100000600007{0}\r", sliceList(options, 5));
            zpl.AppendFormat("121100000350007{0} {1}\r", Label1Prefix, Label1Value);
            zpl.AppendFormat("121100000200007{0} {1}\r", Label2Prefix, Label2Value);
            zpl.AppendFormat("121100000050007{0} {1}\r", Label3Prefix, Label3Value);
            zpl.Append("101200000050320PELRETO V5.0 DPM 05/11\r");
            zpl.Append("E\r");

            return zpl.ToString();
        }

        /// <summary>
        /// Returns an empty string for a null or empty list or an index past the end. Each label
        /// can then always write all six option rows, and unused rows print as empty fields.
        /// </summary>
        private string sliceList(List<string> items, int index)
        {
            if (items == null || items.Count == 0)
            {
                return string.Empty;
            }
            else if (index > items.Count - 1)
            {
                return string.Empty;
            }
            else
            {
                return items[index];
            }
        }

        private List<string> GetDeliveryItemsList()
        {
            List<string> options = new List<string>();

            // Options are shown in the order they are added. Only six slots are printed, so any
            // entry past index 5 never appears on the label.
            if(!string.IsNullOrEmpty(_specialInstructions))
            {
                options.Add(_specialInstructions);
            }
            if(_isSatDelivery)
            {
                options.Add("SATURDAY");
            }
            if(_sig)
            {
                options.Add("SIGNATURE REQUIRED");
            }
            if(_isAdultSigRequired)
            {
                options.Add("ADULT SIGNATURE REQUIRED");
            }
            if(_isResidential)
            {
                options.Add("RESIDENTIAL SIGNATURE REQUIRED");
            }
            if(_fodCharge)
            {
                // The value comes from FoodCODValue, and FoodCODCheckBox chooses between COD-S and
                // COD-U. If FodNotificationCharge is set without a value, only the prefix and a
                // trailing space are printed.
                options.Add(string.Format("{0} {1}", _fodCODCheck ? "COD-S" : "COD-U", _fodCODValue));
            }
            // This weight and package-count line is always added, and it is always the last entry.
            // With no special instructions and no options it is the only entry and prints in the
            // first option slot. Its ToUpper calls throw if weight, package number or package
            // total was never set.
            options.Add(string.Format("LBS: {0}    {1} of {2}", Weight1, SeqNum1, TotalPackages1));

            return options;
        }

        private string[] InitShipToLines(string contact, string phone, string name, string one, string two, string three)
        {
            // Entries are listed in reverse visual order: contact, phone and company first, then
            // address line 3, 2, 1. After padding, the last slot holds address line 1, so address
            // line 1 always prints on the bottom ship-to line, directly above the city line.
            List<string> nums = new List<string>(new string[] { contact, phone, name, three, two, one });
            // Null or empty entries are dropped, so unused address lines leave no gaps between
            // printed lines.
            List<string> filtered = nums.Where(x => !string.IsNullOrEmpty(x)).ToList();
            int diff = nums.Count - filtered.Count;
            if (diff > 0)
            {
                for(int i=0;i<diff;i++)
                {
                    // One empty string is inserted at the front for each dropped entry, so the
                    // array always has six entries and the text sits at the bottom of the block.
                    // For example, with no contact, phone or address line 3, the result is ["",
                    // "", "", NAME, ADDR2, ADDR1].
                    filtered.Insert(0, string.Empty);
                }
            }
            return filtered.ToArray();
        }
    }


    internal class LabelFactory
    {
        private Shipment _shipment;
        private Package _package;
        private LabelType _labelType;
        private LabelLayoutData _layoutData = new LabelLayoutData();

        /// <summary>
        /// All label data is collected in the constructor. Any missing shipment, package, address,
        /// ship result or account data therefore throws at construction, before a label type is
        /// chosen.
        /// </summary>
        public LabelFactory(Shipment shipment, Package package, LabelType labelType)
        {
            _shipment = shipment;
            _package = package;
            _labelType = labelType;
            InitLabelData();
        }

        /// <summary>
        /// Renders the label in the command language chosen at construction. Any type other than
        /// ZPL, EPL or DPL throws CarrierModuleException.
        /// </summary>
        public override string ToString()
        {
            if(_labelType == LabelType.ZPL)
            {
                return _layoutData.ToZPLLabel();
            }
            else if(_labelType == LabelType.EPL)
            {
                return _layoutData.ToEPLLabel();
            }
            else if(_labelType == LabelType.DPL)
            {
                return _layoutData.ToDPLLabel();
            }
            else
            {
                throw new CarrierModuleException("Label Type not supported.");
            }
        }

        private void InitLabelData()
        {
            App.Shipping.Support.ShipmentReferenceLookup pkgServices = new App.Shipping.Support.ShipmentReferenceLookup(_package);
            App.Shipping.Support.ShipmentReferenceLookup shipServices = new App.Shipping.Support.ShipmentReferenceLookup(_shipment.ShipmentInfo);

            _layoutData.ShipName1 = _shipment.ShipmentInfo.ShipFromAddress.CompanyName;
            _layoutData.ShipAddress1 = _shipment.ShipmentInfo.ShipFromAddress.AddressLine1;
            _layoutData.ShipCity1 = _shipment.ShipmentInfo.ShipFromAddress.City;
            _layoutData.ShipState1 = _shipment.ShipmentInfo.ShipFromAddress.State;
            _layoutData.ShipPostCode1 = _shipment.ShipmentInfo.ShipFromAddress.PostalCode;
            _layoutData.ShipPhoneNum1 = _shipment.ShipmentInfo.ShipFromAddress.PhoneNumber;
            _layoutData.ShipToName2 = _shipment.ShipmentInfo.ShipToAddress.CompanyName;
            _layoutData.ToContact2 = _shipment.ShipmentInfo.ShipToAddress.ContactName;
            _layoutData.ToAddress2 = _shipment.ShipmentInfo.ShipToAddress.AddressLine1;
            _layoutData.ToAddress21 = _shipment.ShipmentInfo.ShipToAddress.AddressLine2;
            _layoutData.ToAddress22 = _shipment.ShipmentInfo.ShipToAddress.AddressLine3;
            _layoutData.ToCity2 = _shipment.ShipmentInfo.ShipToAddress.City;
            _layoutData.ToState2 = _shipment.ShipmentInfo.ShipToAddress.State;
            _layoutData.ToPostCode2 = _shipment.ShipmentInfo.ShipToAddress.PostalCode;
            _layoutData.ToPhoneNum2 = _shipment.ShipmentInfo.ShipToAddress.PhoneNumber;
            _layoutData.ShipCountry1 = _shipment.ShipmentInfo.ShipToAddress.CountryName;
            _layoutData.SeqNum1 = _package.PackageIdentifier.PackageNumber.ToString();
            _layoutData.TotalPackages1 = _shipment.ShipmentInfo.PackageCountForLabels.ToString();
            _layoutData.Weight1 = _package.ShipResult.ShipWeight.ToString();
            _layoutData.ShippingService = _shipment.ShipmentInfo.ShipResult.ShippingService;
            _layoutData.RouteCode1 = _shipment.ShipmentInfo.ShipResult.RouteCode;
            _layoutData.TrackingNumber = _package.ShipResult.TrackingNumber;

            // Each flag is matched by its own name. A shipment can carry Residential, Adult and
            // plain Signature Required together, and each one adds its own line to the label.
            _layoutData.IsResidential = shipServices.ContainsName("Residential Signature Required");
            _layoutData.IsAdultSignatureRequired = shipServices.ContainsName("Adult Signature Required");
            _layoutData.IsSignatureRequired = shipServices.ContainsName("Signature Required");
            _layoutData.IsSatDelivery = pkgServices.ContainsName("Saturday Delivery");

            App.Shipping.Support.ReferenceValue cod = pkgServices.FindByName("Collect On Delivery");
            if (cod != null)
            {
                _layoutData.FodNotificationCharge = true;
                _layoutData.FoodCODCheckBox = IsServiceValueMandatory(cod.Service);
                // decimal.Parse uses the current culture and throws on a null or non-numeric
                // amount. The result is formatted with a dollar sign and thousands separators; for
                // example, 1234.5 becomes $1,234.50.
                _layoutData.FoodCODValue = decimal.Parse(cod.Amount).ToString("$#,##0.00");
            }

            App.Shipping.Support.ReferenceValue specService = shipServices.FindByName("Special Instructions");
            if((specService != null) && !string.IsNullOrEmpty(specService.ThirdValue))
            {
                _layoutData.SpecialInstructions = specService.ThirdValue.ToUpper();
            }

            // This is the default reference number. It is replaced below when the account has
            // carrier-specific properties.
            _layoutData.ReferenceNum1 = _shipment.ShipmentInfo.ShipToAddress.ReferenceNumber;

            WeltaZo.Integration.Managers.Site dsSite = at.dD.dK.eA(_shipment.SiteName);
            Account account = dsSite.GetAccount(_shipment.ShipmentInfo.SiteAccount);
            // When the account properties are not CalAccountProperties, the reference lines keep
            // their default prefixes and empty values.
            CalAccountProperties acct = account.AccountProperties.Item as CalAccountProperties;
            if(acct != null)
            {
                _layoutData.ReferenceNum1 = App.Shipping.Support.ShipmentHelpers.GetFieldValue(_shipment.ShipmentInfo, _package, acct.ReferenceField);
                _layoutData.Label1Prefix = acct.LabelRef1Text;
                _layoutData.Label1Value = App.Shipping.Support.ShipmentHelpers.GetFieldValue(_shipment.ShipmentInfo, _package, acct.LabelRef1Field);

                _layoutData.Label2Prefix = acct.LabelRef2Text;
                _layoutData.Label2Value = App.Shipping.Support.ShipmentHelpers.GetFieldValue(_shipment.ShipmentInfo, _package, acct.LabelRef2Field);

                _layoutData.Label3Prefix = acct.LabelRef3Text;
                _layoutData.Label3Value = App.Shipping.Support.ShipmentHelpers.GetFieldValue(_shipment.ShipmentInfo, _package, acct.LabelRef3Field);
            }
        }

        /// <summary>
        /// Returns true only when the first option declares an Amount parameter and its value is M,
        /// case-insensitively. A service with no options, or no Amount parameter, returns false and
        /// prints COD-U.
        /// </summary>
        private bool IsServiceValueMandatory(SpecialService cod)
        {
            if ((cod != null) && (cod.SpecialServiceOptions.Length > 0))
            {
                if ((cod.SpecialServiceOptions[0].SpecialServiceParameters.FirstOrDefault(p => p.Name.Equals("Amount", StringComparison.CurrentCultureIgnoreCase)) != null) &&
                    cod.SpecialServiceOptions[0].Value.Equals("M", StringComparison.CurrentCultureIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
