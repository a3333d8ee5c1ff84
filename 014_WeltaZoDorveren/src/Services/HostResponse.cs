using System;
using System.Collections.Specialized;
using System.Linq;
using System.Web;
using HtmlAgilityPack;

namespace WeltaZo.Dorveren.Services
{
    /// <summary>
    /// Represents a basic response from the host
    /// </summary>
    [Serializable]
    public class HostResponse : IHostResponse
    {
        private readonly string companyNumber;
        private readonly string operatorName;
        private readonly int errorNumber;
        private readonly string warningMessage;
        private readonly string errorMessage;

        private string custom;

        /// <summary>
        /// Initializes a new instance of the <see cref="HostResponse" /> class.
        /// </summary>
        /// <param name="companyNumber">The company number.</param>
        /// <param name="operatorName">Name of the operator.</param>
        /// <param name="errorNumber">The error number.</param>
        /// <param name="warningMessage">The warning message.</param>
        /// <param name="custom">Custom data returned by host, if specified.</param>
        public HostResponse(string companyNumber, string operatorName, string errorNumber, string warningMessage, string custom)
        {
            // The string is checked as an integer before int.Parse so a bad value raises
            // ArgumentException rather than FormatException; a value like "99999999999" passes
            // this check but still overflows int.Parse below.
            double num;
            if (!double.TryParse(errorNumber, System.Globalization.NumberStyles.Integer, null, out num))
                throw new ArgumentException("Invalid error Number", "errorNumber");

            this.companyNumber = companyNumber;
            this.operatorName = operatorName;
            this.errorNumber = int.Parse(errorNumber);
            this.warningMessage = warningMessage;

            this.custom = custom;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HostResponse" /> class.
        /// </summary>
        /// <param name="companyNumber">The company number.</param>
        /// <param name="operatorName">Name of the operator.</param>
        /// <param name="errorNumber">The error number.</param>
        /// <param name="warningMessage">The warning message.</param>
        /// <param name="custom">Custom data returned by host, if specified.</param>
        public HostResponse(string companyNumber, string operatorName, int errorNumber, string warningMessage, string custom)
        {
            this.companyNumber = companyNumber;
            this.operatorName = operatorName;
            this.errorNumber = errorNumber;
            this.warningMessage = warningMessage;

            this.custom = custom;
        }

        /// <summary>
        /// The cono, oper, errno and warnmsg elements are required and throw ArgumentException when
        /// absent; errmsg is optional and becomes an empty string.
        /// </summary>
        public HostResponse(HtmlNode node)
        {
            companyNumber = GetInnerText(node, "cono", true);
            operatorName = GetInnerText(node, "oper", true);
            // A present but non-numeric errno throws FormatException here, not ArgumentException.
            errorNumber = int.Parse(GetInnerText(node, "errno", true));
            errorMessage = GetInnerText(node, "errmsg");
            warningMessage = GetInnerText(node, "warnmsg", true);
            // Custom keeps the whole custom element's markup, tags included, so callers can parse
            // its children later.
            custom = GetMarkUpText(node, "custom", "//", false);

        }

        /// <summary>
        /// Gets the inner text of a node that is directly under the node specified.
        /// For example:
        /// HtmlNode header = node.SelectSingleNode("header");
        /// sting operatorName = GetInnerText(header, "oper");
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="nodeName">Name of the node.</param>
        /// <returns></returns>
        protected string GetInnerText(HtmlNode node, string nodeName)
        {
            return GetInnerText(node, nodeName, false);
        }

        /// <summary>
        /// Missing optional elements yield an empty string, never null.
        /// </summary>
        protected string GetInnerText(HtmlNode node, string nodeName, bool required)
        {
            return GetInnerText(node, nodeName, "//", required);
        }
        protected string GetInnerText(HtmlNode node, string nodeName, string path, bool required)
        {
            if (node == null)
                throw new ArgumentNullException("Node");

            // The search is rooted at the document ("//"), not at node, so the first matching
            // element anywhere in the document wins; the path argument is not used.
            HtmlNode subNode = node.SelectSingleNode("//" + nodeName);
            if (subNode != null)
                return HttpUtility.HtmlDecode(subNode.InnerText);

            if (required)
                throw new ArgumentException(String.Format("HtmlNode {0} is required and not found.", nodeName), "nodeName");

            return string.Empty;
        }

        /// <summary>
        /// Gets the MarkUp text of a node that is directly under the node specified.
        /// For example:
        /// HtmlNode custom = node.SelectSingleNode("custom");
        /// sting customMarkUp = GetMarkUpText(custom, "track");
        /// This will return the complete markup for the track node, to be used for other methods.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="nodeName">Name of the node.</param>
        /// <returns>string of the complete mark up.</returns>
        protected string GetMarkUpText(HtmlNode node, string nodeName, string path, bool required)
        {
            if (node == null)
                throw new ArgumentNullException("Node");

            // Like GetInnerText, this searches the whole document and ignores path.
            HtmlNode subNode = node.SelectSingleNode("//" + nodeName);
            if (subNode != null)
                return HttpUtility.HtmlDecode(subNode.OuterHtml);

            if (required)
                throw new ArgumentException(String.Format("HtmlNode {0} is required and not found.", nodeName), "nodeName");

            return string.Empty;
        }

        /// <summary>
        /// Gets the decoded inner text of a node that is directly under the node specified.
        /// For example:
        /// HtmlNode custom = node.SelectSingleNode("custom");
        /// sting trackerText = GetInnerXml(track, "loadtracker");
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="nodeName">Name of the node.</param>
        /// <returns>the decoded inner text of the specified node.</returns>
        protected string GetInnerXml(HtmlNode node, string nodeName, bool required)
        {
            return GetInnerXml(node, nodeName, "//", required);
        }
        /// <summary>
        /// This returns the same decoded inner text as GetInnerText; it is not inner markup.
        /// </summary>
        protected string GetInnerXml(HtmlNode node, string nodeName, string path, bool required)
        {
            if (node == null)
                throw new ArgumentNullException("Node");

            HtmlNode subNode = node.SelectSingleNode("//" + nodeName);
            if (subNode != null)
                return HttpUtility.HtmlDecode(subNode.InnerText);

            if (required)
                throw new ArgumentException(String.Format("HtmlNode {0} is required and not found.", nodeName), "nodeName");

            return string.Empty;
        }

        public string CompanyNumber
        {
            get { return companyNumber; }
        }

        public string Operator
        {
            get { return operatorName; }
        }

        public int ErrorNumber
        {
            get { return errorNumber; }
        }

        /// <summary>
        /// Success means errno is exactly 0; any other value, including a negative one, counts as
        /// failure.
        /// </summary>
        public bool Sucess
        {
            get { return ErrorNumber == 0; }
        }

        public string WarningMessage
        {
            get { return warningMessage; }
        }

        public string ErrorMessage
        {
            get { return errorMessage; }
        }

        public string Custom
        {
            get { return custom; }
            set { custom = value; }
        }
    }

    /// <summary>
    /// Adds the totals a totalize reply returns; both are optional and stay empty strings when
    /// missing.
    /// </summary>
    [Serializable]
    public class TotalizeHostResponse : HostResponse
    {
        public string codamt;           // order codamt
        public string addonamt;         // order addonamt

        /// <summary>
        /// Initializes a new instance of the <see cref="TotalizeHostResponse" /> class.
        /// </summary>
        /// <param name="node">The node.</param>
        public TotalizeHostResponse(HtmlNode node)
            : base(node)
        {
            this.codamt = GetInnerText(node, "codamt");
            this.addonamt = GetInnerText(node, "addonamt");
        }
    }

    /// <summary>
    /// Reads the order fields of a get-order style reply; every field is optional and is an empty
    /// string when missing.
    /// </summary>
    [Serializable]
    public class OrderHostResponse : HostResponse
    {
        public string whse;             // order dwh
        public string orderno;          // order dofordno
        public string ordersuf;         // order dofordsuf
        public string cust;             // order dacustno or btadr#
        public string shipto1;          // order shipto address 1
        public string shipto2;          // order shipto address 2
        public string shipto3;          // order shipto city
        public string shipto4;          // order shipto state
        public string shipto5;          // order shipto country
        public string zip;              // order shipto z
        public string shipviaty;        // order shipvia (Dorveren SX.e)
        public string shipviadesc;
        public string transty;          // order transtyp
        public string email;
        public string phone;            // order shipphone
        public string pono;             // order dpono
        public string stagecd;          // order staging station (Dorveren Ware)
        public string codfl;            // order codfl
        public string codamt;           // order pkgrelease codamt
        public string hazmat;           // order hazardous deliver fl
        public string shipinst;         // warehouse instructions
        public string routedaystop;     // order routedaystop
        public string declcost;         // order declcost
        public string declret;          // order pkgrelease declret
        public string nolines;          // order nonewlines fl
        public string chgfreightfl;     // order chgfreightfl
        public string billacct;         // order freightbillacct (Dorveren SX.e)
        public string addonorder;       // order addonorder?
        public string addonpkg;         // order addonpkg
        public string addonperc;        // order addonpercentage
        public string arsaamt;          // order aronhandamt
        public string codcash;          // order checkseq
        public string inuseby;          // user that has the order open (Dorveren SX.e)
        public string prevpkg;          // pkgrelease prevpkgno
        public string desc;             // pkgrelease description
        public string desc2;            // pkgrelease desc2
        public string totpkgs;          // pkgrelease totpkgs
        public string lastpkg;          // pkgrelease islastpkg
        public string pkgno;            // pkgrelease pkgno printed last
        public string curpkgno;         // pkgrelease curpkgno

        // named values in response
        private StringDictionary AllNodes = new StringDictionary();

        public OrderHostResponse(HtmlNode node)
            : base(node)
        {
            this.whse = GetInnerText(node, "whse");
            this.orderno = GetInnerText(node, "orderno");
            this.ordersuf = GetInnerText(node, "ordersuf");
            this.cust = GetInnerText(node, "cust");
            this.shipto1 = GetInnerText(node, "shipto1");
            this.shipto2 = GetInnerText(node, "shipto2");
            this.shipto3 = GetInnerText(node, "shipto3");
            this.shipto4 = GetInnerText(node, "shipto4");
            this.shipto5 = GetInnerText(node, "shipto5");
            this.zip = GetInnerText(node, "zip");
            this.shipviaty = GetInnerText(node, "shipviaty");
            this.shipviadesc = GetInnerText(node, "shipviadesc");
            this.transty = GetInnerText(node, "transty");
            this.email = GetInnerText(node, "email");
            this.phone = GetInnerText(node, "phone");
            this.pono = GetInnerText(node, "pono");
            this.stagecd = GetInnerText(node, "stagecd");
            this.codfl = GetInnerText(node, "codfl");
            this.codamt = GetInnerText(node, "codamt");
            this.hazmat = GetInnerText(node, "hazmat");
            this.shipinst = GetInnerText(node, "shipinst");
            this.routedaystop = GetInnerText(node, "routedaystop");
            this.declcost = GetInnerText(node, "declcost");
            this.declret = GetInnerText(node, "declret");
            this.nolines = GetInnerText(node, "nolines");
            this.chgfreightfl = GetInnerText(node, "chgfreightfl");
            this.billacct = GetInnerText(node, "billacct");
            this.addonorder = GetInnerText(node, "addonorder");
            this.addonpkg = GetInnerText(node, "addonpkg");
            this.addonperc = GetInnerText(node, "addonperc");
            this.arsaamt = GetInnerText(node, "arsaamt");
            this.codcash = GetInnerText(node, "codcash");
            this.inuseby = GetInnerText(node, "inuseby");
            this.totpkgs = GetInnerText(node, "totpkgs");
            this.prevpkg = GetInnerText(node, "prevpkg");
            this.desc = GetInnerText(node, "desc");
            this.desc2 = GetInnerText(node, "desc2");
            this.lastpkg = GetInnerText(node, "lastpkg");
            this.pkgno = GetInnerText(node, "pkgno");
            this.curpkgno = GetInnerText(node, "curpkgno");

            // This must run after the base constructor, because the named-item lookup depends on
            // the same node.
            SetNamedItems(node);
        }

        /// <summary>
        /// Missing or non-numeric totpkgs falls back to 1, so an order is always treated as having
        /// at least one package.
        /// </summary>
        public int TotalPackages
        {
            get
            {
                int tp;

                // query totpkgs directly from order xml
                if (!string.IsNullOrEmpty(this.totpkgs) && int.TryParse(totpkgs, out tp))
                    return tp;

                return 1;

            }
        }

        /// <summary>
        /// Only a case-insensitive "yes" counts as true; "y", "1" and "true" do not.
        /// </summary>
        public bool IsLastPackage
        {
            get
            {
                // query lastpkg directly from order xml
                if (!string.IsNullOrEmpty(this.lastpkg) && string.Compare(this.lastpkg, "yes", true) == 0)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Missing or non-numeric curpkgno falls back to 1.
        /// </summary>
        public int CurrentPackageNumber
        {
            get
            {
                int cpn;

                // query curpkgno directly from order xml
                if (!string.IsNullOrEmpty(this.curpkgno) && int.TryParse(curpkgno, out cpn))
                    return cpn;

                return 1;

            }
        }

        /// <summary>
        /// Names are compared without regard to case.
        /// </summary>
        public bool HasNamedItem(string nodeName)
        {
            if (string.IsNullOrEmpty(nodeName))
                return false;

            return AllNodes.ContainsKey(nodeName.ToLower());
        }

        public string GetNamedItemValue(string nodeName)
        {
            if (!HasNamedItem(nodeName))
                return null;
            return AllNodes[nodeName.ToLower()];
        }

        /// <summary>
        /// Gathers every element in the document under its name so fields without a property can
        /// still be read.
        /// </summary>
        private void SetNamedItems(HtmlNode node)
        {
            if (node == null)
                throw new ArgumentNullException("Node");

            // Select all nodes
            foreach (HtmlNode nd in node.SelectNodes(@"//*"))
            {
                // Only the first element with a given name is kept; later duplicates, such as a
                // second desc, are ignored.
                if (!HasNamedItem(nd.Name))
                    AllNodes.Add(nd.Name, HttpUtility.HtmlDecode(nd.InnerText));
            }
        }
    }
}
