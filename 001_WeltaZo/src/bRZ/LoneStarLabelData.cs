using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Integration.DataObjects.Shipping;

namespace bRZ
{
    /// <summary>
    /// The data of an LSO label, which LoneStarLabelBuilder fills from the shipment and package; the
    /// label layouts (ZPL, EPL, DPL) write it out.
    /// </summary>
    internal abstract class bSv
    {
        // Ship from: contact, company, address, city, state, postal code, phone.
        public string aXQ, azK, VQ, aSC, aSE, aSG, aSI;

        // Ship to: company, contact, address lines, city, state, postal code, phone, country.
        public string aSK, aSM, aSO, aSQ, aSS, aSU, aSW, aSY, aTa, aFZ;

        // Package number, package count, weight, route code and tracking number.
        public string aTc, ayA, aED, aTe, VZ;

        // References and the three label reference lines (text, value).
        public string aYg, aQE, aYo, aYx, aYr, aYA, aYu, aYD;

        /// <summary>The special instructions (upper case).</summary>
        public string bSA;

        /// <summary>The ship date.</summary>
        public DateTime Hj;

        /// <summary>The service the package shipped with.</summary>
        public SiteService ig;

        // Signature required, adult signature, direct signature, Saturday delivery.
        public bool bnr, aYG, aYJ, aHT;

        /// <summary>The ZPL label.</summary>
        public abstract string aUf();

        /// <summary>The EPL label.</summary>
        public abstract string bFe();

        /// <summary>The DPL label.</summary>
        public abstract string aUe();

        /// <summary>The service's carrier code (for example LSO1E), printed large on the label.</summary>
        protected string bEO
        {
            get { return ig == null ? string.Empty : ig.CarrierServiceCode ?? string.Empty; }
        }

        /// <summary>The service's type code, printed beside the route code.</summary>
        protected string kw
        {
            get { return ig == null ? string.Empty : ig.ServiceTypeCode ?? string.Empty; }
        }

        /// <summary>The ship date as the label prints it (MM/dd/yyyy).</summary>
        protected string bmJ
        {
            get { return Hj.ToString("MM/dd/yyyy"); }
        }

        /// <summary>The delivery options the package asks for (signatures, Saturday delivery).</summary>
        protected string bSC
        {
            get
            {
                var options = new List<string>();
                if (aYG) options.Add("ADULT SIGNATURE REQUIRED");
                else if (aYJ) options.Add("DIRECT SIGNATURE REQUIRED");
                else if (bnr) options.Add("SIGNATURE REQUIRED");
                if (aHT) options.Add("SATURDAY DELIVERY");
                return string.Join(" ", options);
            }
        }

        /// <summary>
        /// The lines given, the empty ones left out and the rest moved up; as many lines as given,
        /// the last ones empty.
        /// </summary>
        protected string[] aRJ(string[] lines)
        {
            var filled = lines.Where(line => !string.IsNullOrEmpty(line)).ToList();
            while (filled.Count < lines.Length) filled.Add(string.Empty);
            return filled.ToArray();
        }

        /// <summary>The address lines, the empty ones left out (as aRJ).</summary>
        protected string[] bSF(string[] lines)
        {
            return aRJ(lines);
        }

        /// <summary>
        /// The instruction lines of the label: the delivery options, then the special instructions
        /// in lines of at most 60 characters.
        /// </summary>
        protected List<string> bSE()
        {
            var lines = new List<string>();
            if (!string.IsNullOrEmpty(bSC)) lines.Add(bSC);
            string text = bSA ?? string.Empty;
            for (int start = 0; start < text.Length; start += 60)
            {
                lines.Add(text.Substring(start, Math.Min(60, text.Length - start)));
            }
            return lines;
        }

        /// <summary>The line at the index, or empty when there are fewer lines.</summary>
        protected string bSD(List<string> lines, int index)
        {
            return index < lines.Count ? lines[index] : string.Empty;
        }
    }
}
