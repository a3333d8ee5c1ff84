/*
 * Maps carrier service codes to display text that carries HTML entities such as &reg;, and builds
 * a carrier notice, a logo path and list-box items from the same data. A shared static dictionary
 * holds the data, keyed first by upper-case carrier abbreviation and then by service code. InitMap
 * builds it lazily on first use, and GetCarrierMap reads it, so InitMap has to run first. IsMapped
 * limits lookups to three carriers. IsComplianceEnabled gates the notice, logo and list items on
 * two application settings, while the description methods check only IsMapped. Mapped text is
 * returned as markup, fallback text is HTML-encoded, and list-box text is decoded because the
 * control encodes it again.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace WeltaZo.Web.Components
{
    /// <summary>
    /// Holds only static members and static state. Sealed with a private constructor, so it is used
    /// through the type name and never instantiated or derived from.
    /// </summary>
    public sealed class CompliantServiceDescriptions
    {
        /// <summary>
        /// Carrier abbreviation in upper case ("FDX", "DALSALOR", "UMI"), then carrier service code,
        /// then display text. The text holds HTML entities such as &amp;reg; and is meant to be
        /// written as markup. It is filled once by InitMap and stays null until then.
        /// </summary>
        static Dictionary<string, Dictionary<string, string>> map;

        #region constructors

        /// <summary>
        /// Empty: the map field has no initializer, so nothing is prepared here and the table is
        /// built by InitMap on the first lookup that needs it.
        /// </summary>
        static CompliantServiceDescriptions()
        {
        }

        /// <summary>
        /// Private so that no instance can be created; every member is static.
        /// </summary>
        private CompliantServiceDescriptions()
        {
        }

        #endregion


        #region methods

        /// <summary>
        /// Determines Fedex Web Services Certification Changes applicability
        /// </summary>
        public static bool IsComplianceEnabled(string carrierAbbreviation)
        {
            // Returns true only when EnableComplianceCarrierDescriptions is true and
            // EnableComplianceCarrierList names at least one carrier that IsMapped accepts.
            // Convert.ToBoolean turns a missing setting into false and throws FormatException for
            // text other than true or false in any letter case. Both settings are read from
            // configuration on each call. For example, a switch of "True" with a list of "UPS,fdx"
            // yields true, because "fdx" matches FDX ignoring case while "UPS" matches none of the
            // three carriers.
            var flgv = System.Convert.ToBoolean(ConfigurationManager.AppSettings["EnableComplianceCarrierDescriptions"]);
            // With the switch off, the carrier list is never read and control falls through to the
            // final false.
            if (flgv)
            {
                // A comma-separated list such as "FDX,DALSALOR". Empty entries from doubled commas are
                // dropped by the split. Entries are not trimmed, so "FDX, DALSALOR" leaves " DALSALOR",
                // which IsMapped does not match.
                string FeatureCarriers = System.Configuration.ConfigurationManager.AppSettings["EnableComplianceCarrierList"];

                // A missing or empty list means no carrier is enabled, even when the switch is on.
                if (string.IsNullOrEmpty(FeatureCarriers))
                    return false;

                // A list made only of commas, such as ",,", yields no items, so the loop below
                // does nothing and the method returns false.
                string[] items = FeatureCarriers.Split(new string[] { "," }, System.StringSplitOptions.RemoveEmptyEntries);

                // The first entry that names a mapped carrier ends the search with true, and later
                // entries are not examined.
                foreach (var item in items)
                {
                    if (IsMapped(item))
                        return true;
                }
            }

            // By default never apply
            return false;
        }

        /// <summary>
        /// Decides whether InitMap adds the One Rate and sized-box FedEx codes. It is read only
        /// while the map is being built, so once the map exists, changing the setting does not
        /// change the FedEx entries.
        /// </summary>
        private static bool IsFwsCertification
        {
            get
            {
                string _Enabled_ConfigSetting = System.Configuration.ConfigurationManager.AppSettings["IsFwsCertification"];
                // A missing setting gives false without parsing.
                if (_Enabled_ConfigSetting != null)
                {
                    bool result = false;
                    // bool.TryParse accepts "true" or "false" in any letter case. Text such as
                    // "yes" or "1" fails to parse and ends at the false below, rather than
                    // throwing as Convert.ToBoolean would.
                    if (bool.TryParse(_Enabled_ConfigSetting, out result))
                        return result;
                }
                return false;
            }
        }



        /// <summary>
        /// Optional. Gets a compliance consistant Notice (License Agreement)
        /// </summary>
        /// <param name="carrierAbbreviation">The carrier abbreviation to check for compliance</param>
        public static string ComplianceNotice(string carrierAbbreviation)
        {
            // The notice depends on the compliance settings. When they are off, null comes back
            // for every carrier, FDX included.
            if (!IsComplianceEnabled(carrierAbbreviation))
                return null;

            // Compared ignoring case, so "fdx" also gets the notice. Once the check above passes,
            // the abbreviation must not be null, because Equals is called on it directly.
            if (carrierAbbreviation.Equals("FDX", System.StringComparison.InvariantCultureIgnoreCase))
                return "The FedEx service marks are owned by Federal Express Corporation and are used by permission.";

            // Carriers other than FDX have no notice, and null tells the caller there is nothing
            // to show.
            return null;
        }


        /// <summary>
        /// Optional. Gets a compliance ready logo (picture) that should be visible on every screen.
        /// </summary>
        public static string ComplianceLogo(string carrierAbbreviation)
        {
            // Uses the same gate and FDX test as ComplianceNotice. The returned path is
            // application-relative ("~/"), so it must be resolved against the application root
            // before it works as an image URL.
            if (!IsComplianceEnabled(carrierAbbreviation))
                return null;

            if (carrierAbbreviation.Equals("FDX", System.StringComparison.InvariantCultureIgnoreCase))
                return "~/Content/Images/FedExLogo.png";

            return null;
        }


        /// <summary>
        /// Gets the compliance-sensitive description for display on the screen.
        /// </summary>
        /// <param name="carrierAbbreviation">The carrier abbreviation to look up</param>
        /// <param name="carrierServiceCode">The carrier service code to look up</param>
        public static string GetComplianceDescription(string carrierAbbreviation, string carrierServiceCode)
        {
            // Only IsMapped is checked here, not the compliance settings, so a mapped description
            // comes back even when compliance is switched off. An unknown, null or empty
            // abbreviation goes straight to the empty string. For a mapped carrier the service
            // code must not be null, because Dictionary.ContainsKey throws ArgumentNullException
            // for a null key.
            if (IsMapped(carrierAbbreviation))
            {
                // Builds the shared table if needed. GetCarrierMap indexes it directly and would
                // hit a null map without this step.
                InitMap();

                // Get the carrier map...
                Dictionary<string, string> carrierMap = GetCarrierMap(carrierAbbreviation);

                // Lookup the friendly service description
                if (carrierMap.ContainsKey(carrierServiceCode))
                {
                    // Mapped text is returned as stored, with entities such as &reg;. It is meant
                    // to be written to the page without further encoding.
                    return carrierMap[carrierServiceCode]; // return new description
                }
            }

            // An empty string, not null, means no mapping exists, whether the carrier or the code
            // is unknown. For example, ("FDX", "XYZ") and ("ABC", "FDXG") both end here.
            return string.Empty;
        }


        /// <summary>
        /// Formats a description using its carrier abbreviation.
        /// </summary>
        /// <param name="carrierAbbreviation">The carrier abbreviation the description belongs to.</param>
        /// <param name="carrierServiceCode">The carrier service code the description belongs to.</param>
        /// <param name="defaultDescription">The description to return if a description isn't mapped.</param>
        public static string FormatDescription(string carrierAbbreviation, string carrierServiceCode, string defaultDescription)
        {
            // Unknown carriers never touch the map. Their default text is HTML-encoded so that it
            // can go into the same markup as mapped entries, which are already HTML. A null
            // default becomes an empty string before encoding, so the result is never null. The
            // false argument turns off named entities in the encoder.
            if (!IsMapped(carrierAbbreviation))
                return System.Web.Security.AntiXss.AntiXssEncoder.HtmlEncode(defaultDescription ?? string.Empty, false);

            // Must come before GetCarrierMap, which indexes the shared map. Service codes are
            // matched with case, while the carrier is upper-cased. So ("fdx", "FDXG", "Ground")
            // returns "FedEx Ground&reg;", but ("FDX", "fdxg", "Ground") returns the encoded
            // default "Ground". A null service code makes ContainsKey throw.
            InitMap();

            // Get the carrier map...
            Dictionary<string, string> carrierMap = GetCarrierMap(carrierAbbreviation);

            // Lookup the friendly service description
            if (carrierMap.ContainsKey(carrierServiceCode))
            {
                // Mapped values are already HTML and are not encoded again. Encoding them would
                // turn &reg; into &amp;reg; and show the entity text on the page. The result is
                // therefore always ready to emit as markup.
                return carrierMap[carrierServiceCode];
            }
            else
            {
                // return the default if we didn't find a mapping
                return System.Web.Security.AntiXss.AntiXssEncoder.HtmlEncode(defaultDescription ?? string.Empty, false);
            }
        }


        /// <summary>
        /// Gets a compliance-ready sorted list of items to consume with the browser list boxes.
        /// </summary>
        /// <param name="carrierAbbreviation">The carrier abbreviation to check for compliance</param>
        public static System.Web.UI.WebControls.ListItem[] GetCompliantListItems(string carrierAbbreviation)
        {
            // Null, not an empty array, when compliance is off, so callers must check for null
            // before binding the result.
            if (!IsComplianceEnabled(carrierAbbreviation))
                return null;

            // Null as well for a carrier outside the three mapped ones. GetCarrierMap would hand
            // back an empty dictionary for such a carrier, and Max below throws
            // InvalidOperationException on an empty sequence, so this check has to stay ahead of
            // it.
            if (!IsMapped(carrierAbbreviation))
                return null;

            List<System.Web.UI.WebControls.ListItem> list = new List<System.Web.UI.WebControls.ListItem>();

            // The FedEx codes present depend on IsFwsCertification as it stood when the map was
            // first built, not as it stands now.
            InitMap();

            // Get the carrier map...
            Dictionary<string, string> carrierMap = GetCarrierMap(carrierAbbreviation);

            // Longest ID
            int length = carrierMap.Max(x => x.Key.Length);

            // Create the result
            foreach (var kvp in carrierMap.OrderBy(x => x.Key))
            {
                // The code is padded with non-breaking spaces (U+00A0) to the longest code plus
                // two, so descriptions start in one column in a fixed-width list box. Ordinary
                // spaces would be collapsed by the browser. For DALSALOR the longest code is
                // "UPSIWWEDDP" (10 characters), so the width is 12: "DALSALOR1" gets 8 non-breaking
                // spaces and "UPSIWWEDDP" gets 2. The description is HTML-decoded because ListItem
                // text is encoded when rendered. Left encoded, "&reg;" would show up literally.
                list.Add(new System.Web.UI.WebControls.ListItem()
                {
                    Value = kvp.Key,
                    Text = string.Format("{0}{1}", kvp.Key.PadRight(length + 2, '\u00A0'), System.Web.HttpUtility.HtmlDecode(kvp.Value))
                });
            }

            // Items come in ascending code order by the default culture-aware string comparison,
            // and each Value is the raw service code. For FDX the longest codes, such as
            // "FDXI110KG", have 9 characters. The padded width is therefore 11, so "FDXG" gets 7
            // non-breaking spaces and "FDXI110KG" gets 2.
            return list.ToArray();
        }

        #endregion


        #region helpers

        /// <summary>
        /// Accepts only FDX, DALSALOR and UMI, ignoring case, so "Fdx" passes, while null or empty
        /// input returns false. The array is rebuilt on each call. These names must match the keys
        /// InitMap adds, because GetCarrierMap indexes the map with the upper-cased abbreviation
        /// once this check passes.
        /// </summary>
        private static bool IsMapped(string carrierAbbreviation)
        {
            if (string.IsNullOrEmpty(carrierAbbreviation))
                return false;

            // Supported carriers
            string[] supported = new string[] { "FDX", "DALSALOR", "UMI" };

            // Check to see if it is mapped
            return supported.FirstOrDefault(x => x.Equals(carrierAbbreviation, System.StringComparison.InvariantCultureIgnoreCase)) != null;
        }


        /// <summary>
        /// Returns the code-to-text dictionary held in the shared map itself, not a copy. Any
        /// change a caller makes to it would show up in later lookups by every method.
        /// </summary>
        private static Dictionary<string, string> GetCarrierMap(string carrierAbbreviation)
        {
            // Unmapped carriers get a new empty dictionary instead of a KeyNotFoundException, and
            // the map is not read, so this path also works before InitMap has run.
            if (!IsMapped(carrierAbbreviation))
                return new Dictionary<string, string>();

            // Map keys are upper case, so "umi" is looked up as "UMI". The map must already be
            // built: if InitMap has not run, map is null and this indexer throws
            // NullReferenceException.
            return map[carrierAbbreviation.ToUpper()];
        }


        /// <summary>
        /// Builds the shared carrier table. A map that already holds entries is left alone, so
        /// repeated calls cost only the check, and the first build fixes the FedEx codes for as
        /// long as the static field lives. Every entry goes in through Dictionary.Add, which throws
        /// ArgumentException on a repeated key, so any new code must be unique within its carrier's
        /// dictionary.
        /// </summary>
        private static void InitMap()
        {
            // Make sure its initialized
            if (map != null && map.Count > 0)
                return;

            // Not mapped, initialize the map
            map = new Dictionary<string, Dictionary<string, string>>();

            #region FedEx US


            // FedEx Map
            Dictionary<string, string> dictFedEx = new Dictionary<string, string>();

            // With the setting on, FedEx also gets codes whose text names One Rate, such as
            // FDX1OBS, and sized-box codes such as FDX1BS. With it off, those codes are absent, so
            // FormatDescription falls back to its default text for them and
            // GetComplianceDescription returns an empty string.
            if(IsFwsCertification)
            {
                dictFedEx.Add("FDX1AOBS", "FedEx First Overnight&reg; , FedEx One Rate&reg; , FedEx&reg; Small Box");
                dictFedEx.Add("FDX1AOBM", "FedEx First Overnight&reg; , FedEx One Rate&reg; , FedEx&reg; Medium Box");
                dictFedEx.Add("FDX1AOBL", "FedEx First Overnight&reg; , FedEx One Rate&reg; , FedEx&reg; Large Box");
                dictFedEx.Add("FDX1AOBEL", "FedEx First Overnight&reg; , FedEx One Rate&reg; , FedEx&reg; Extra Large Box");
                dictFedEx.Add("FDX1AOL", "FedEx First Overnight&reg; , FedEx One Rate&reg; , FedEx&reg; Envelope");
                dictFedEx.Add("FDX1AOK", "FedEx First Overnight&reg; , FedEx One Rate&reg; , FedEx&reg; Pak");
                dictFedEx.Add("FDX1AOT", "FedEx First Overnight&reg; , FedEx One Rate&reg; , FedEx&reg; Tube");

                dictFedEx.Add("FDX1POBS", "FedEx Standard Overnight&reg; , FedEx One Rate&reg; , FedEx&reg; Small Box");
                dictFedEx.Add("FDX1POBM", "FedEx Standard Overnight&reg; , FedEx One Rate&reg; , FedEx&reg; Medium Box");
                dictFedEx.Add("FDX1POBL", "FedEx Standard Overnight&reg; , FedEx One Rate&reg; , FedEx&reg; Large Box");
                dictFedEx.Add("FDX1POBEL", "FedEx Standard Overnight&reg; , FedEx One Rate&reg; , FedEx&reg; Extra Large Box");
                dictFedEx.Add("FDX1POL", "FedEx Standard Overnight&reg; , FedEx One Rate&reg; , FedEx&reg; Envelope");
                dictFedEx.Add("FDX1POK", "FedEx Standard Overnight&reg; , FedEx One Rate&reg; , FedEx&reg; Pak");
                dictFedEx.Add("FDX1POT", "FedEx Standard Overnight&reg; , FedEx One Rate&reg; , FedEx&reg; Tube");

                dictFedEx.Add("FDX1OBS", "FedEx Priority Overnight&reg; , FedEx One Rate&reg; , FedEx&reg; Small Box");
                dictFedEx.Add("FDX1OBM", "FedEx Priority Overnight&reg; , FedEx One Rate&reg; , FedEx&reg; Medium Box");
                dictFedEx.Add("FDX1OBL", "FedEx Priority Overnight&reg; , FedEx One Rate&reg; , FedEx&reg; Large Box");
                dictFedEx.Add("FDX1OBEL", "FedEx Priority Overnight&reg; , FedEx One Rate&reg; , FedEx&reg; Extra Large Box");
                dictFedEx.Add("FDX1OL", "FedEx Priority Overnight&reg; , FedEx One Rate&reg; , FedEx&reg; Envelope");
                dictFedEx.Add("FDX1OK", "FedEx Priority Overnight&reg; , FedEx One Rate&reg; , FedEx&reg; Pak");
                dictFedEx.Add("FDX1OT", "FedEx Priority Overnight&reg; , FedEx One Rate&reg; , FedEx&reg; Tube");

                dictFedEx.Add("FDX2AOBS", "FedEx 2Day&reg; A.M. , FedEx One Rate&reg; , FedEx&reg; Small Box");
                dictFedEx.Add("FDX2AOBM", "FedEx 2Day&reg; A.M. , FedEx One Rate&reg; , FedEx&reg; Medium Box");
                dictFedEx.Add("FDX2AOBL", "FedEx 2Day&reg; A.M. , FedEx One Rate&reg; , FedEx&reg; Large Box");
                dictFedEx.Add("FDX2AOBEL", "FedEx 2Day&reg; A.M. , FedEx One Rate&reg; , FedEx&reg; Extra Large Box");
                dictFedEx.Add("FDX2AOL", "FedEx 2Day&reg; A.M. , FedEx One Rate&reg; , FedEx&reg; Envelope");
                dictFedEx.Add("FDX2AOK", "FedEx 2Day&reg; A.M. , FedEx One Rate&reg; , FedEx&reg; Pak");
                dictFedEx.Add("FDX2AOT", "FedEx 2Day&reg; A.M. , FedEx One Rate&reg; , FedEx&reg; Tube");

                dictFedEx.Add("FDX2OBS", "FedEx 2Day&reg; , FedEx One Rate&reg; , FedEx&reg; Small Box");
                dictFedEx.Add("FDX2OBM", "FedEx 2Day&reg; , FedEx One Rate&reg; , FedEx&reg; Medium Box");
                dictFedEx.Add("FDX2OBL", "FedEx 2Day&reg; , FedEx One Rate&reg; , FedEx&reg; Large Box");
                dictFedEx.Add("FDX2OBEL", "FedEx 2Day&reg; , FedEx One Rate&reg; , FedEx&reg; Extra Large Box");
                dictFedEx.Add("FDX2OL", "FedEx 2Day&reg; , FedEx One Rate&reg; , FedEx&reg; Envelope");
                dictFedEx.Add("FDX2OK", "FedEx 2Day&reg; , FedEx One Rate&reg; , FedEx&reg; Pak");
                dictFedEx.Add("FDX2OT", "FedEx 2Day&reg; , FedEx One Rate&reg; , FedEx&reg; Tube");

                dictFedEx.Add("FDX3OBS", "FedEx Express Saver&reg; , FedEx One Rate&reg; , FedEx&reg; Small Box");
                dictFedEx.Add("FDX3OBM", "FedEx Express Saver&reg; , FedEx One Rate&reg; , FedEx&reg; Medium Box");
                dictFedEx.Add("FDX3OBL", "FedEx Express Saver&reg; , FedEx One Rate&reg; , FedEx&reg; Large Box");
                dictFedEx.Add("FDX3OBEL", "FedEx Express Saver&reg; , FedEx One Rate&reg; , FedEx&reg; Extra Large Box");
                dictFedEx.Add("FDX3OL", "FedEx Express Saver&reg; , FedEx One Rate&reg; , FedEx&reg; Envelope");
                dictFedEx.Add("FDX3OK", "FedEx Express Saver&reg; , FedEx One Rate&reg; , FedEx&reg; Pak");
                dictFedEx.Add("FDX3OT", "FedEx Express Saver&reg; , FedEx One Rate&reg; , FedEx&reg; Tube");

                // From here the sized-box codes carry no One Rate: the endings BS, BM, BL and BEL
                // give Small, Medium, Large and Extra Large Box.
                dictFedEx.Add("FDX1ABS", "FedEx First Overnight&reg; , FedEx&reg; Small Box");
                dictFedEx.Add("FDX1ABM", "FedEx First Overnight&reg; , FedEx&reg; Medium Box");
                dictFedEx.Add("FDX1ABL", "FedEx First Overnight&reg; , FedEx&reg; Large Box");
                dictFedEx.Add("FDX1ABEL", "FedEx First Overnight&reg; , FedEx&reg; Extra Large Box");

                dictFedEx.Add("FDX1PBS", "FedEx Standard Overnight&reg; , FedEx&reg; Small Box");
                dictFedEx.Add("FDX1PBM", "FedEx Standard Overnight&reg; , FedEx&reg; Medium Box");
                dictFedEx.Add("FDX1PBL", "FedEx Standard Overnight&reg; , FedEx&reg; Large Box");
                dictFedEx.Add("FDX1PBEL", "FedEx Standard Overnight&reg; , FedEx&reg; Extra Large Box");

                dictFedEx.Add("FDX1BS", "FedEx Priority Overnight&reg; , FedEx&reg; Small Box");
                dictFedEx.Add("FDX1BM", "FedEx Priority Overnight&reg; , FedEx&reg; Medium Box");
                dictFedEx.Add("FDX1BL", "FedEx Priority Overnight&reg; , FedEx&reg; Large Box");
                dictFedEx.Add("FDX1BEL", "FedEx Priority Overnight&reg; , FedEx&reg; Extra Large Box");

                dictFedEx.Add("FDX2ABS", "FedEx 2Day&reg; A.M. , FedEx&reg; Small Box");
                dictFedEx.Add("FDX2ABM", "FedEx 2Day&reg; A.M. , FedEx&reg; Medium Box");
                dictFedEx.Add("FDX2ABL", "FedEx 2Day&reg; A.M. , FedEx&reg; Large Box");
                dictFedEx.Add("FDX2ABEL", "FedEx 2Day&reg; A.M. , FedEx&reg; Extra Large Box");

                dictFedEx.Add("FDX2BS", "FedEx 2Day&reg; , FedEx&reg; Small Box");
                dictFedEx.Add("FDX2BM", "FedEx 2Day&reg; , FedEx&reg; Medium Box");
                dictFedEx.Add("FDX2BL", "FedEx 2Day&reg; , FedEx&reg; Large Box");
                dictFedEx.Add("FDX2BEL", "FedEx 2Day&reg; , FedEx&reg; Extra Large Box");

                dictFedEx.Add("FDX3BS", "FedEx Express Saver&reg; , FedEx&reg; Small Box");
                dictFedEx.Add("FDX3BM", "FedEx Express Saver&reg; , FedEx&reg; Medium Box");
                dictFedEx.Add("FDX3BL", "FedEx Express Saver&reg; , FedEx&reg; Large Box");
                dictFedEx.Add("FDX3BEL", "FedEx Express Saver&reg; , FedEx&reg; Extra Large Box");
            
                // International

                dictFedEx.Add("FDXI1ABS", "FedEx International First&reg; , FedEx&reg; Small Box");
                dictFedEx.Add("FDXI1ABM", "FedEx International First&reg; , FedEx&reg; Medium Box");
                dictFedEx.Add("FDXI1ABL", "FedEx International First&reg; , FedEx&reg; Large Box");
                dictFedEx.Add("FDXI1ABEL", "FedEx International First&reg; , FedEx&reg; Extra Large Box");

                dictFedEx.Add("FDXI2BS", "FedEx International Economy&reg; , FedEx&reg; Small Box");
                dictFedEx.Add("FDXI2BM", "FedEx International Economy&reg; , FedEx&reg; Medium Box");
                dictFedEx.Add("FDXI2BL", "FedEx International Economy&reg; , FedEx&reg; Large Box");
                dictFedEx.Add("FDXI2BEL", "FedEx International Economy&reg; , FedEx&reg; Extra Large Box");

                dictFedEx.Add("FDXI1BS", "FedEx International Priority&reg; , FedEx&reg; Small Box");
                dictFedEx.Add("FDXI1BM", "FedEx International Priority&reg; , FedEx&reg; Medium Box");
                dictFedEx.Add("FDXI1BL", "FedEx International Priority&reg; , FedEx&reg; Large Box");
                dictFedEx.Add("FDXI1BEL", "FedEx International Priority&reg; , FedEx&reg; Extra Large Box");
            }

            // These entries are added whatever the certification setting, so the FedEx dictionary
            // is never empty and the Max taken in GetCompliantListItems always has codes to
            // compare.
            dictFedEx.Add("FDX1A", "FedEx First Overnight&reg; , Customer Package");
            dictFedEx.Add("FDX1AB", "FedEx First Overnight&reg; , FedEx&reg; Box");
            dictFedEx.Add("FDX1AH", "FedEx First Overnight&reg; Freight");
            dictFedEx.Add("FDX1AL", "FedEx First Overnight&reg; , FedEx&reg; Envelope");
            dictFedEx.Add("FDX1AK", "FedEx First Overnight&reg; , FedEx&reg; Pak");
            dictFedEx.Add("FDX1AT", "FedEx First Overnight&reg; , FedEx&reg; Tube");
            dictFedEx.Add("FDX1EHF", "FedEx First Overnight&reg; Extra Hours, Customer Package");
            dictFedEx.Add("FDX1EHP", "FedEx Priority Overnight&reg; Extra Hours, Customer Package");
            dictFedEx.Add("FDX1EHS", "FedEx Standard Overnight&reg; Extra Hours, Customer Package");

            dictFedEx.Add("FDX1P", "FedEx Standard Overnight&reg; , Customer Package");
            dictFedEx.Add("FDX1PB", "FedEx Standard Overnight&reg; , FedEx&reg; Box");
            dictFedEx.Add("FDX1PL", "FedEx Standard Overnight&reg; , FedEx&reg; Envelope");
            dictFedEx.Add("FDX1PK", "FedEx Standard Overnight&reg; , FedEx&reg; Pak");
            dictFedEx.Add("FDX1PT", "FedEx Standard Overnight&reg; , FedEx&reg; Tube");

            // FDX1 alone is Priority Overnight. The A and P in FDX1A and FDX1P select First and
            // Standard Overnight, and a trailing B, L, K or T selects Box, Envelope, Pak or Tube.
            dictFedEx.Add("FDX1", "FedEx Priority Overnight&reg; , Customer Package");
            dictFedEx.Add("FDX1B", "FedEx Priority Overnight&reg; , FedEx&reg; Box");
            dictFedEx.Add("FDX1L", "FedEx Priority Overnight&reg; , FedEx&reg; Envelope");
            dictFedEx.Add("FDX1K", "FedEx Priority Overnight&reg; , FedEx&reg; Pak");
            dictFedEx.Add("FDX1T", "FedEx Priority Overnight&reg; , FedEx&reg; Tube");

            dictFedEx.Add("FDX2A", "FedEx 2Day&reg; A.M. , Customer Package");
            dictFedEx.Add("FDX2AB", "FedEx 2Day&reg; A.M. , FedEx&reg; Box");
            dictFedEx.Add("FDX2AL", "FedEx 2Day&reg; A.M. , FedEx&reg; Envelope");
            dictFedEx.Add("FDX2AK", "FedEx 2Day&reg; A.M. , FedEx&reg; Pak");
            dictFedEx.Add("FDX2AT", "FedEx 2Day&reg; A.M. , FedEx&reg; Tube");

            dictFedEx.Add("FDX2", "FedEx 2Day&reg; , Customer Package");
            dictFedEx.Add("FDX2B", "FedEx 2Day&reg; , FedEx&reg; Box");
            dictFedEx.Add("FDX2L", "FedEx 2Day&reg; , FedEx&reg; Envelope");
            dictFedEx.Add("FDX2K", "FedEx 2Day&reg; , FedEx&reg; Pak");
            dictFedEx.Add("FDX2T", "FedEx 2Day&reg; , FedEx&reg; Tube");

            dictFedEx.Add("FDX3", "FedEx Express Saver&reg; , Customer Package");
            dictFedEx.Add("FDX3B", "FedEx Express Saver&reg; , FedEx&reg; Box");
            dictFedEx.Add("FDX3L", "FedEx Express Saver&reg; , FedEx&reg; Envelope");
            dictFedEx.Add("FDX3K", "FedEx Express Saver&reg; , FedEx&reg; Pak");
            dictFedEx.Add("FDX3T", "FedEx Express Saver&reg; , FedEx&reg; Tube");

            dictFedEx.Add("FDXFRP", "FedEx Freight&reg; Priority");
            dictFedEx.Add("FDXFRE", "FedEx Freight&reg; Economy");
            dictFedEx.Add("FDXG", "FedEx Ground&reg;");
            dictFedEx.Add("FDXH", "FedEx Home Delivery&reg;");

            // Some codes share the same text, such as FDXSPPS and FDXSPSTD, so display text alone
            // cannot be turned back into a unique code.
            dictFedEx.Add("FDXSPMM", "FedEx Ground&reg; Economy Media Mail, Customer Package");
            dictFedEx.Add("FDXSPPS", "FedEx Ground&reg; Economy, Customer Package");
            dictFedEx.Add("FDXSPBPM", "FedEx Ground&reg; Economy Bound Printed Matter, Customer Package");
            dictFedEx.Add("FDXSPPSL", "FedEx Ground&reg; Economy(Under 1lb), Customer Package");
            dictFedEx.Add("FDXSPSTD", "FedEx Ground&reg; Economy, Customer Package");
            dictFedEx.Add("FDXSPR", "FedEx Ground&reg; Economy Returns, Customer Package");

            dictFedEx.Add("FDX1H", "FedEx 1Day&reg; Freight");
            dictFedEx.Add("FDX2H", "FedEx 2Day&reg; Freight");
            dictFedEx.Add("FDX3H", "FedEx 3Day&reg; Freight");

            dictFedEx.Add("FDXIG", "FedEx International Ground&reg;");
            dictFedEx.Add("FDXIFRP", "FedEx International Priority&reg; Freight");
            dictFedEx.Add("FDXIFRE", "FedEx International Economy&reg; Freight ");

            dictFedEx.Add("FDXI1A", "FedEx International First&reg; , Customer Package");
            dictFedEx.Add("FDXI1AB", "FedEx International First&reg; , FedEx&reg; Box");
            dictFedEx.Add("FDXI1AL", "FedEx International First&reg; , FedEx&reg; Envelope");
            dictFedEx.Add("FDXI1AK", "FedEx International First&reg; , FedEx&reg; Pak");
            dictFedEx.Add("FDXI1AT", "FedEx International First&reg; , FedEx&reg; Tube");

            dictFedEx.Add("FDXI2K", "FedEx International Economy&reg; , FedEx&reg; Pak");
            dictFedEx.Add("FDXI2", "FedEx International Economy&reg; , Customer Package");
            dictFedEx.Add("FDXI2B", "FedEx International Economy&reg; , FedEx&reg; Box");
            dictFedEx.Add("FDXI2L", "FedEx International Economy&reg; , FedEx&reg; Envelope");
            dictFedEx.Add("FDXI2T", "FedEx International Economy&reg; , FedEx&reg; Tube");

            dictFedEx.Add("FDXI1", "FedEx International Priority&reg; , Customer Package");
            dictFedEx.Add("FDXI1B", "FedEx International Priority&reg; , FedEx&reg; Box");
            dictFedEx.Add("FDXI1L", "FedEx International Priority&reg; , FedEx&reg; Envelope");
            dictFedEx.Add("FDXI1K", "FedEx International Priority&reg; , FedEx&reg; Pak");
            dictFedEx.Add("FDXI1T", "FedEx International Priority&reg; , FedEx&reg; Tube");

            // Weight-specific boxes add 10KG or 25KG to the base code FDXI1. These and the
            // nine-character sized-box codes are the longest FedEx keys, and they set the list-box
            // padding.
            dictFedEx.Add("FDXI110KG", "FedEx International Priority&reg; , FedEx&reg; 10kg Box");
            dictFedEx.Add("FDXI125KG", "FedEx International Priority&reg; , FedEx&reg; 25kg Box");
            dictFedEx.Add("FDXI1H", "FedEx International Priority&reg; Freight");
            dictFedEx.Add("FDXI2H", "FedEx International Economy&reg; Freight");
            
            dictFedEx.Add("FDXIPD", "FedEx International Priority DirectDistribution&reg;");
            dictFedEx.Add("FDXIPDF", "FedEx International Priority DirectDistribution&reg; Freight");
            dictFedEx.Add("FDXIGD", "FedEx International Ground&reg; Distribution");
            dictFedEx.Add("FDXIGDD", "FedEx International  DirectDistribution Surface Solutions U.S. to Canada (Formerly IGDD)");

            dictFedEx.Add("FDXE", "FedEx Economy (Canada)");
            dictFedEx.Add("FDXIDDSS", "FedEx&reg; International DirectDistribution");
            dictFedEx.Add("FDXICP", "FedEx&reg; International Connect Plus");

            // Add to map
            map.Add("FDX", dictFedEx);

            #endregion


            #region DALSALOR US

            // DALSALOR Map
            Dictionary<string, string> dictDALSALOR = new Dictionary<string, string>();

            // Airlift
            dictDALSALOR.Add("DALSALOR1", "DALSALOR Next Day Air&reg;");
            // The map key is the full service code, carrier prefix included, such as "DALSALOR1A". It
            // is not the code with the carrier abbreviation removed.
            dictDALSALOR.Add("DALSALOR1A", "DALSALOR Next Day Air&reg; Early");
            dictDALSALOR.Add("DALSALOR1AL", "DALSALOR Next Day Air&reg; Early Letter");
            dictDALSALOR.Add("DALSALOR1L", "DALSALOR Next Day Air&reg; Letter");
            dictDALSALOR.Add("DALSALOR1P", "DALSALOR Next Day Air Saver&reg;");
            dictDALSALOR.Add("DALSALOR1PL", "DALSALOR Next Day Air Saver&reg; Letter");
            dictDALSALOR.Add("DALSALOR2", "DALSALOR 2nd Day Air&reg;");
            dictDALSALOR.Add("DALSALOR2A", "DALSALOR 2nd Day Air A.M.&reg;");
            dictDALSALOR.Add("DALSALOR2AL", "DALSALOR 2nd Day Air A.M.&reg; Letter");
            dictDALSALOR.Add("DALSALOR2L", "DALSALOR 2nd Day Air&reg; Letter");
            dictDALSALOR.Add("DALSALOR3", "DALSALOR 3 Day Select&reg;");

            // Ground
            dictDALSALOR.Add("UPSG", "DALSALOR&reg; Ground");
            // The ground and international codes that follow start with UPS, not DALSALOR, but
            // they are filed under the DALSALOR carrier. A code such as UPSGFP is found only when
            // the abbreviation given is DALSALOR.
            dictDALSALOR.Add("UPSGFP", "DALSALOR&reg; Ground (Freight Pricing)");
            dictDALSALOR.Add("UPSSP", "DALSALOR SurePost&reg; Less Than 1 lb");
            dictDALSALOR.Add("UPSSP1", "DALSALOR SurePost&reg; 1 lb or Greater");
            dictDALSALOR.Add("UPSSPBPM", "DALSALOR SurePost&reg; Bound Printed Matter");
            dictDALSALOR.Add("UPSSPM", "DALSALOR SurePost&reg; Media");

            // International
            dictDALSALOR.Add("UPSI1", "DALSALOR Worldwide Express&reg;");
            // Box-size variants add a 10KG or 25KG suffix to a base code, for example UPSI1A25KG
            // beside UPSI1A. Each variant is a key of its own.
            dictDALSALOR.Add("UPSI110KG", "DALSALOR Worldwide Express&reg; 10 KG Box");
            dictDALSALOR.Add("UPSI125KG", "DALSALOR Worldwide Express&reg; 25 KG Box");
            dictDALSALOR.Add("UPSI1A", "DALSALOR Worldwide Express Plus&reg;");
            dictDALSALOR.Add("UPSI1A10KG", "DALSALOR Worldwide Express Plus&reg; 10 KG Box");
            dictDALSALOR.Add("UPSI1A25KG", "DALSALOR Worldwide Express Plus&reg; 25 KG Box");
            dictDALSALOR.Add("UPSI1AL", "DALSALOR Worldwide Express Plus&reg; Letter");
            dictDALSALOR.Add("UPSI1F", "DALSALOR Worldwide Express Freight&reg;");
            dictDALSALOR.Add("UPSI1FM", "DALSALOR Worldwide Express Freight&reg; Midday");
            dictDALSALOR.Add("UPSI1L", "DALSALOR Worldwide Express&reg; Letter");
            dictDALSALOR.Add("UPSI1P", "DALSALOR Worldwide Saver&reg;");
            dictDALSALOR.Add("UPSI1P10KG", "DALSALOR Worldwide Saver&reg; 10 KG Box");
            dictDALSALOR.Add("UPSI1P25KG", "DALSALOR Worldwide Saver&reg; 25 KG Box");
            dictDALSALOR.Add("UPSI1PL", "DALSALOR Worldwide Saver&reg; Letter");
            dictDALSALOR.Add("UPSI2", "DALSALOR Worldwide Expedited&reg;");
            dictDALSALOR.Add("UPSIC", "DALSALOR&reg; Standard to Canada");
            dictDALSALOR.Add("UPSIM", "DALSALOR&reg; Standard to Mexico");
            // At 10 characters these are not the longest DALSALOR keys. DALSALOR1AL, DALSALOR1PL
            // and DALSALOR2AL have 11, so the list-box width for this carrier is 13 and
            // "DALSALOR1" gets 4 non-breaking spaces.
            dictDALSALOR.Add("UPSIWWEDDP", "DALSALOR&reg; Worldwide Economy DDP");
            dictDALSALOR.Add("UPSIWWEDDU", "DALSALOR&reg; Worldwide Economy DDU");

            // Add to map
            map.Add("DALSALOR", dictDALSALOR);

            #endregion


            #region DALSALOR Mail Innovations

            // DALSALOR Mail Innovations Map
            Dictionary<string, string> dictUMI = new Dictionary<string, string>();

            // Domestic
            dictUMI.Add("UPSMI1", "DALSALOR Mail Innovations&reg; First Class");
            // Mail Innovations codes begin with "UPSMI" but are filed under the separate "UMI"
            // carrier. Looking them up under "DALSALOR" returns no mapping.
            dictUMI.Add("UPSMI2", "DALSALOR Mail Innovations&reg; Priority Mail");
            dictUMI.Add("UPSMISF", "DALSALOR Mail Innovations&reg; Flats");
            // UPSMIPSLWM and UPSMIPSLWI are the longest UMI codes at 10 characters, so this
            // carrier's list-box width is 12 and "UPSMI1" gets 6 non-breaking spaces.
            dictUMI.Add("UPSMIPSLWM", "DALSALOR Mail Innovations&reg; PSLW Machinable");
            dictUMI.Add("UPSMIPSLWI", "DALSALOR Mail Innovations&reg; PSLW Irregulars");
            dictUMI.Add("UPSMIPS", "DALSALOR Mail Innovations&reg; Parcel Select");
            dictUMI.Add("UPSMIBPM", "DALSALOR Mail Innovations&reg; BPM");
            dictUMI.Add("UPSMIBPMF", "DALSALOR Mail Innovations&reg; BPM Flats");
            dictUMI.Add("UPSMIMM", "DALSALOR Mail Innovations&reg; Media Mail");
            dictUMI.Add("UPSMIRS", "DALSALOR Mail Innovations&reg; Returns");

            // International
            dictUMI.Add("UPSMII2L", "DALSALOR Mail Innovations&reg; Letter - Priority International");
            dictUMI.Add("UPSMII2F", "DALSALOR Mail Innovations&reg; Flats - Priority International");
            dictUMI.Add("UPSMII2P", "DALSALOR Mail Innovations&reg; Packets - Priority International");
            dictUMI.Add("UPSMII2", "DALSALOR Mail Innovations&reg; Parcels - Priority International");
            dictUMI.Add("UPSMII3L", "DALSALOR Mail Innovations&reg; Letter - Economy International");
            dictUMI.Add("UPSMII3F", "DALSALOR Mail Innovations&reg; Flats - Economy International");
            dictUMI.Add("UPSMII3P", "DALSALOR Mail Innovations&reg; Packets - Economy International");
            dictUMI.Add("UPSMII3", "DALSALOR Mail Innovations&reg; Parcels - Economy International");

            // Add to map
            map.Add("UMI", dictUMI);

            #endregion

        }
        #endregion
    }
}
