/*
 * Turns internal special service names into display text for two carriers' services, either as a
 * raw string or as a web list item whose value keeps the internal name. Each class lazily builds
 * one static dictionary on its first lookup and reuses it for the life of the process; any name
 * not in the map is shown as is. The Fdx map reads the IsFwsCertification app setting once while
 * it is built, which decides the One Rate text, and its two-argument list item overload adds a
 * hard-coded Ground C.O.D. text. Stored texts contain HTML entities, which only the list item
 * methods decode.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.WebControls;

namespace WeltaZo.Web.Components
{
    public sealed class FdxCompliantSpecialServiceDescriptions
    {
        static FdxCompliantSpecialServiceDescriptions() { }
        private FdxCompliantSpecialServiceDescriptions() { }

        /// <summary>
        /// Built once by InitMap and then only read; keys are exact, case-sensitive internal names.
        /// </summary>
        private static Dictionary<string, string> map;

        /// <summary>
        /// 'Ship Alert' gives the stored text with its '&amp;reg;' entity intact, while an unknown
        /// name such as 'Foo' comes back unchanged. A null name throws, since the dictionary
        /// rejects null keys.
        /// </summary>
        public static string GetDescription(string specialServiceName)
        {
            InitMap();
            if (map.ContainsKey(specialServiceName))
            {
                return map[specialServiceName];
            }
            else
            {
                return specialServiceName;
            }
        }

        /// <summary>
        /// Value always holds the internal name; Text is the decoded description, so '&amp;reg;'
        /// becomes the ® sign, or it is the name itself when unmapped.
        /// </summary>
        public static ListItem GetListItem(string specialServiceName)
        {
            InitMap();
            if (map.ContainsKey(specialServiceName))
            {
                return new ListItem { Value = specialServiceName, Text = HttpUtility.HtmlDecode(map[specialServiceName]) };
            }
            else
            {
                return new ListItem { Value = specialServiceName, Text = specialServiceName };
            }
        }


        public static ListItem GetListItem(string serviceCode, string specialServiceName)
        {
            InitMap();

            //Coll No option does not receive coll on del desc, handling it here
            if (serviceCode.Equals("FDXG", StringComparison.InvariantCultureIgnoreCase) && specialServiceName.Equals("Collect On Delivery", StringComparison.InvariantCultureIgnoreCase))
            {
                // Only service code FDXG with 'Collect On Delivery', both matched ignoring case,
                // takes this text instead of the map's general C.O.D. description; Value still
                // holds the name as passed.
                string ssDescCOD = "FedEx Ground&reg; C.O.D.";
                return new ListItem { Value = specialServiceName, Text = HttpUtility.HtmlDecode(ssDescCOD) };
            }
            else
            {
                // Any other code or name falls back to the same lookup as the one-argument
                // overload. A null serviceCode throws before this point because Equals is called
                // on it.
                if (map.ContainsKey(specialServiceName))
                {
                    return new ListItem { Value = specialServiceName, Text = HttpUtility.HtmlDecode(map[specialServiceName]) };
                }
                else
                {
                    return new ListItem { Value = specialServiceName, Text = specialServiceName };
                }
            }
        }


        private static void InitMap()
        {

            // The map counts as built once it has entries; a built map returns early, so the
            // setting read below only affects the first build in a process.
            if (map != null && map.Count > 0)
            {
                return;
            }

            // A new dictionary replaces the field before it is filled, so the Add calls below run
            // against an empty map and no key is added twice.
            map = new Dictionary<string, string>();


            // In certification mode One Rate gets its display text; otherwise it maps to an empty
            // string, so GetDescription returns empty text for it rather than the name. Hold At
            // Location is the same in both branches.
            if (IsFwsCertification)
            {
                map.Add("FedEx One Rate", "FedEx One Rate&reg;");
                map.Add("Hold At Location", "Hold at Location");
            }
            else
            {
                map.Add("Hold At Location", "Hold at Location");
                map.Add("FedEx One Rate", string.Empty);
            }

            map.Add("Nafta Roles", "NAFTA Roles");
            map.Add("Broker Select", "FedEx International Broker Select&reg;");
            // 'Broker Select' and 'Broker Options' are separate keys that share one display text.
            map.Add("Broker Options", "FedEx International Broker Select&reg;");
            map.Add("FedEx Trade Networks Billing Options", "FedEx Trade Networks&reg; Billing Options");
            map.Add("FedEx Trade Networks Broker Option", "FedEx Trade Networks&reg; Broker Option");
            map.Add("Date Certain Home Delivery", "FedEx Date Certain Home Delivery&reg;");
            map.Add("Appointment Home Delivery", "FedEx Appointment Home Delivery&reg;");
            map.Add("Evening Home Delivery", "FedEx Evening Home Delivery&reg;");
            map.Add("FedEx Insight", "FedEx InSight&reg;");
            map.Add("FedEx International Connect Plus", "FedEx&reg; International Connect Plus");
            map.Add("FedEx International Priority Express", "FedEx International Priority&reg; Express");
            map.Add("Print Return Label", "FedEx&reg; Returns");
            // The internal name "Insurance" is shown under the carrier's term "Declared Value".
            // The DALSALOR map does the same.
            map.Add("Insurance", "Declared Value");
            map.Add("Nonstandard container", "Non-standard Container");
            map.Add("Priority Alert", "FedEx Priority Alert&reg;");
            map.Add("Priority Alert Plus", "FedEx Priority Alert Plus&trade;");
            map.Add("Signature Release", "FedEx&reg; Delivery Signature Options Signature Release");
            map.Add("Collect On Delivery", "FedEx&reg; Collect On Delivery (C.O.D.)");
            //COD Courier
            map.Add("C.O.D. Add Freight Charges", "FedEx&reg; Collect On Delivery (C.O.D.) - Add Freight Charges");
            //COD Ground
            map.Add("Electronic Collect On Delivery", "FedEx Ground&reg; Electronic C.O.D. (E.C.O.D.)");
            map.Add("Ship Alert", "FedEx Ship Alert&reg;");
            map.Add("Ship Alert for Shipper", "FedEx Ship Alert&reg; for Shipper");

            // Each signature option and Ship Alert notification variant has its own key; names
            // must match these strings exactly, including case and spacing, or they display as is.
            map.Add("Signature Options No Signature Required", "FedEx&reg; Delivery Signature Options - No Signature Required");
            map.Add("Signature Options Indirect Signature Required", "FedEx&reg; Delivery Signature Options - Indirect Signature Required");
            map.Add("Signature Options Direct Signature Required", "FedEx&reg; Delivery Signature Options - Direct Signature Required");
            map.Add("Signature Options Adult Signature Required", "FedEx&reg; Delivery Signature Options - Adult Signature Required");
            map.Add("Ship Alert Shipment Notification", "FedEx ShipAlert&reg; Shipment Notification");
            map.Add("Ship Alert Delivery Notification", "FedEx ShipAlert&reg; Delivery Notification");
            map.Add("Ship Alert Shipment and Delivery Notification", "FedEx ShipAlert&reg; Shipment and Delivery Notification");
            map.Add("Ship Alert for Shipper Shipment Notification", "FedEx ShipAlert&reg; for Shipper Shipment Notification");
            map.Add("Ship Alert for Shipper Delivery Notification", "FedEx ShipAlert&reg; for Shipper Delivery Notification");
            map.Add("Ship Alert for Shipper Shipment and Delivery Notification", "FedEx ShipAlert&reg; for Shipper Shipment and Delivery Notification");
            map.Add("Ship Alert for Other Shipment Notification", "FedEx ShipAlert&reg; for Other Shipment Notification");
            map.Add("Ship Alert for Other Delivery Notification", "FedEx ShipAlert&reg; for Other Delivery Notification");
            map.Add("Ship Alert for Other Shipment and Delivery Notification", "FedEx ShipAlert&reg; for Other Shipment and Delivery Notification");
        }

        /// <summary>
        /// Reads the IsFwsCertification app setting; only a value that bool.TryParse accepts as
        /// true, such as 'true' or 'True', yields true, and a missing or unparsable value yields
        /// false.
        /// </summary>
        private static bool IsFwsCertification
        {
            get
            {
                string value = System.Configuration.ConfigurationManager.AppSettings["IsFwsCertification"];
                if (value != null)
                {
                    bool isTrue;
                    if (bool.TryParse(value, out isTrue))
                    {
                        return isTrue;
                    }
                }

                return false;
            }
        }
    }

    /// <summary>
    /// DALSALOR counterpart of the FedEx descriptions. It has one fixed map and no
    /// configuration-dependent entries.
    /// </summary>
    public sealed class DalsalorCompliantSpecialServiceDescriptions
    {
        static DalsalorCompliantSpecialServiceDescriptions() { }
        private DalsalorCompliantSpecialServiceDescriptions() { }

        /// <summary>
        /// Its own cache, independent of the Fdx map and filled by this class's InitMap on first
        /// use.
        /// </summary>
        private static Dictionary<string, string> map;

        /// <summary>
        /// Same rules as the Fdx version: stored text is returned entity-encoded, unknown names
        /// come back unchanged, and a null name is rejected by the dictionary.
        /// </summary>
        public static string GetDescription(string specialServiceName)
        {
            InitMap();
            if (map.ContainsKey(specialServiceName))
            {
                return map[specialServiceName];
            }
            else
            {
                return specialServiceName;
            }
        }

        /// <summary>
        /// Value is the internal name and Text the decoded description, e.g. the 'DALSALOR
        /// Synchronized Delivery' item shows the ™ sign where the map holds '&amp;trade;'.
        /// </summary>
        public static ListItem GetListItem(string specialServiceName)
        {
            InitMap();

            if (map.ContainsKey(specialServiceName))
            {
                return new ListItem { Value = specialServiceName, Text = HttpUtility.HtmlDecode(map[specialServiceName]) };
            }
            else
            {
                return new ListItem { Value = specialServiceName, Text = specialServiceName };
            }
        }


        public static ListItem GetListItem(string serviceCode, string specialServiceName)
        {
            InitMap();

            if (map.ContainsKey(specialServiceName))
            {
                return new ListItem { Value = specialServiceName, Text = HttpUtility.HtmlDecode(map[specialServiceName]) };
            }
            else
            {
                return new ListItem { Value = specialServiceName, Text = specialServiceName };
            }
        }


        private static void InitMap()
        {
            // Same build-once check as the Fdx map: once the map is filled, later calls return
            // here.
            if (map != null && map.Count > 0)
            {
                return;
            }
            map = new Dictionary<string, string>();

            // Keys mix forms with and without the DALSALOR prefix, e.g. 'Returns Print Return
            // Label' and 'DALSALOR Returns Exchange'; lookups need the exact key.
            map.Add("Exchange Collect Comments", "DALSALOR Exchange Collect&reg; Comments");
            map.Add("Hundredweight SinglePiece Rating", "DALSALOR Hundredweight Service&reg;");
            map.Add("Insurance", "Declared Value");
            map.Add("Import Control Electronic Label", "DALSALOR Import Control&reg; Electronic Label");
            map.Add("Import Control One Attempt", "DALSALOR Import Control&reg; One Attempt");
            map.Add("Import Control Print and Mail Label", "DALSALOR Import Control&reg; Print and Mail Label");
            map.Add("Import Control Print Label", "DALSALOR Import Control&reg; Print Label");
            map.Add("Import Control Three Attempts", "DALSALOR Import Control&reg; Three Attempts");
            map.Add("Paperless Invoice", "DALSALOR Paperless &reg;");
            map.Add("Proactive Response", "DALSALOR Proactive Response&reg;");
            map.Add("Quantum View Delivery Notification", "Quantum View&reg; Delivery Notification");
            map.Add("Quantum View Exception Notification", "Quantum View&reg; Exception Notification");
            map.Add("Quantum View In-Transit Notification", "Quantum View&reg; In-Transit Notification");
            map.Add("Quantum View Inbound Notification", "Quantum View&reg; Inbound Notification");
            map.Add("Quantum View Location ID", "Quantum View&reg; Location ID");
            map.Add("Quantum View Pre-Alert Notification", "Quantum View&reg; Pre-Alert Notification");
            map.Add("Quantum View Ship Notification", "Quantum View&reg; Ship Notification");
            map.Add("Returns Electronic Return Label", "DALSALOR Returns&reg; Electronic Return Label");
            map.Add("Returns Plus 1 Service", "DALSALOR Returns&reg; Plus 1 Service");
            map.Add("Returns Plus 3 Service", "DALSALOR Returns&reg; Plus 3 Service");
            map.Add("Returns Plus Call Tag Service", "DALSALOR Returns&reg; Plus Call Tag Service");
            map.Add("Returns Print and Mail Return Label", "DALSALOR Returns&reg; Print and Mail Return Label");
            map.Add("Returns Print Return Label", "DALSALOR Returns&reg; Print Return Label");
            map.Add("DALSALOR Returns Flexible Access", "DALSALOR Returns&reg; Flexible Access");
            map.Add("DALSALOR Returns Exchange", "DALSALOR Returns&reg; Exchange");
            map.Add("DALSALOR Returns Exchange Print Return Label", "DALSALOR Returns&reg; Exchange Print Return Label");
            map.Add("Company Display Name for DALSALOR My Choice", "Company Display Name for DALSALOR My Choice&reg;");
            map.Add("DALSALOR Access Point", "DALSALOR Access Point&trade;");
            map.Add("DALSALOR Trade Direct", "DALSALOR Trade Direct&reg;");
            map.Add("DALSALOR Synchronized Delivery", "DALSALOR Synchronized Delivery&trade;");
        }
    }

}
