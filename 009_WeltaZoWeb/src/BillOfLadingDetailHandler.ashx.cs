/*
 * Serves JSON to the Bill of Lading screen. Page_Load reads requestType, siteName and itemId from
 * the request and sends the call to one of four builders. Init and InitFreightUnit list the
 * freight items or freight units already held in the session's dsBase object. AddItem and
 * AddFreightUnit build one row, either blank or filled from a stored global BOL item or a
 * looked-up freight unit. Every builder returns its result through GetJsonResponse. A failure is
 * thrown as an exception, logged in Page_Load, and leaves the response body empty.
 */
namespace WeltaZo.Web
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.Serialization.Json;
    using System.Text;
    using System.Web.Services;
    using Plugins.dsBaseClass;
    using Plugins.Helpers;
    using Plugins.Settings;
    using Support;

    public class BillOfLadingDetailsHandler : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The response is stripped of any earlier content and headers and sent unbuffered, so
            // only the JSON written below reaches the client.
            Response.Clear();
            Response.Buffer = false;
            Response.ClearContent();
            Response.ClearHeaders();
            Response.ContentType = "application/json; charset=utf-8";

            // A missing parameter becomes an empty string. An absent requestType therefore matches
            // none of the branches, and the page returns an empty body.
            string requestType = Request["requestType"] ?? string.Empty;
            string siteName = Request["siteName"] ?? string.Empty;
            string itemId = Request["itemId"] ?? string.Empty;

            try
            {
                // The four checks are separate ifs, but requestType holds one value, so at most
                // one branch runs.
                if (requestType == "Init")
                {
                    string response = GetCurrentList();
                    Response.Write(response);
                }

                if (requestType == "AddItem")
                {
                    string response = GetItem(siteName, itemId);
                    Response.Write(response);
                }

                if (requestType == "InitFreightUnit")
                {
                    string response = GetFreightUnitCurrentList();
                    Response.Write(response);
                }

                if (requestType == "AddFreightUnit")
                {
                    string response = GetFreightUnitItem(siteName, itemId);
                    Response.Write(response);
                }
            }
            catch (Exception ex)
            {
                // An exception from a builder is logged as a transaction exception and not
                // rethrown. Nothing was written before the failure, so the client gets an empty
                // body rather than an error page.
                TransactionExceptionLogger logger = new TransactionExceptionLogger();
                logger.Log(new TransactionException(ex));
            }

            // Ends the response after the JSON so nothing else from the page is appended.
            Response.End();
        }

        private string GetCurrentList()
        {
            // Unlike GetItem, listing requires the dsBase session object and throws without it.
            dsBaseClass dsBase = Session["dsBase"] as dsBaseClass;
            if (dsBase == null)
            {
                throw new Exception("Failed to retrieve freight items. dsBase session value is null");
            }

            bool hideHandlingUnitsForRails = false;
            bool subUnitsRequired = false;
            // A case-insensitive match on the carrier abbreviation "UPG" turns on both client
            // flags; for any other carrier both stay false.
            if (string.Compare(dsBase.CarrierAbbrev, "UPG", true) == 0)
            {
                hideHandlingUnitsForRails = true;
                subUnitsRequired = true;
            }

            var items = dsBase.FreightDetails.FreightItems;
            // An empty collection serializes as an empty JSON array, [].
            if (items.Count() == 0)
            {
                return GetJsonResponse(new JsonBolItem[] { });                
            }

            List<JsonBolItem> jsonItems = new List<JsonBolItem>();
            foreach (FreightItem item in dsBase.FreightDetails.FreightItems)
            {
                // FreightItem carries no hazmat contact, so each item takes the shipment-level
                // contact and phone from FreightDetails.
                jsonItems.Add(new JsonBolItem(item) { DisableHandlingUnits = hideHandlingUnitsForRails, SubUnitsRequired = subUnitsRequired, HazmatContact = dsBase.FreightDetails.HazmatContact, HazmatPhone = dsBase.FreightDetails.HazmatPhone });
            }

            return GetJsonResponse(jsonItems);
        }

        private string GetFreightUnitCurrentList()
        {
            dsBaseClass dsBase = Session["dsBase"] as dsBaseClass;
            if (dsBase == null)
            {
                throw new Exception("Failed to retrieve freight units. dsBase session value is null");
            }

            var items = dsBase.FreightDetails.FreightUnits;
            if (items.Count() == 0)
            {
                return GetJsonResponse(new JsonFreightUnit[] { });
            }

            List<JsonFreightUnit> jsonItems = new List<JsonFreightUnit>();
            foreach (FreightUnit item in dsBase.FreightDetails.FreightUnits)
            {
                jsonItems.Add(new JsonFreightUnit(item));
            }

            return GetJsonResponse(jsonItems);
        }

        private string GetItem(string siteName, string itemId)
        {
            // Here dsBase may be null; the carrier flags and the hazmat fallbacks then skip it.
            dsBaseClass dsBase = Session["dsBase"] as dsBaseClass;
            bool hideHandlingUnitsForRails = false;
            bool subUnitsRequired = false;
            if (dsBase != null && string.Compare(dsBase.CarrierAbbrev, "UPG", true) == 0)
            {
                hideHandlingUnitsForRails = true;
                subUnitsRequired = true;
            }

            // A blank itemId yields an empty item for a new row, carrying only the carrier flags.
            if (string.IsNullOrWhiteSpace(itemId))
            {
                return GetJsonResponse(new JsonBolItem() { DisableHandlingUnits = hideHandlingUnitsForRails, SubUnitsRequired = subUnitsRequired });
            }

            Core.Shipping shipping = new Core.Shipping();
            var dataSet = shipping.GetAllGlobalBOL(siteName);
            long globalBolId;
            // The stored item is looked up only when the first table has rows and itemId parses as
            // a whole number. For example, " 42 " trims to 42 and builds the filter "GlobalBOLID =
            // 42", while "abc" falls through to the exception at the end.
            if (dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0
                && long.TryParse(itemId.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out globalBolId))
            {
                var rows = dataSet.Tables[0].Select(string.Format(CultureInfo.InvariantCulture, "GlobalBOLID = {0}", globalBolId));
                if (rows != null && rows.Length > 0)
                {
                    JsonBolItem bolItem = new JsonBolItem(rows[0]) { DisableHandlingUnits = hideHandlingUnitsForRails, SubUnitsRequired = subUnitsRequired };
                    // For hazardous items, contact and phone are filled in order of preference:
                    // the stored row, then the session's FreightDetails, then the site's BOL
                    // settings. Each step fills only a field that is still empty. A row with a
                    // contact but no phone keeps its contact and takes only the phone from a later
                    // source.
                    if (bolItem.Hazardous)
                    {
                        if (string.IsNullOrEmpty(bolItem.HazmatContact) && dsBase != null && !string.IsNullOrEmpty(dsBase.FreightDetails.HazmatContact))
                        {
                            bolItem.HazmatContact = dsBase.FreightDetails.HazmatContact;
                        }

                        if (string.IsNullOrEmpty(bolItem.HazmatPhone) && dsBase != null && !string.IsNullOrEmpty(dsBase.FreightDetails.HazmatPhone))
                        {
                            bolItem.HazmatPhone = dsBase.FreightDetails.HazmatPhone;
                        }

                        if (string.IsNullOrEmpty(bolItem.HazmatContact) || string.IsNullOrEmpty(bolItem.HazmatPhone))
                        {
                            // Site settings are read for the session's site when there is a
                            // session object, otherwise for the requested siteName.
                            BillOfLadingSetting sitesettings = BOLSettingsHelper.GetSiteBOLSettingsFor(dsBase != null ? dsBase.SiteName : siteName);
                            if (sitesettings != null)
                            {
                                if (string.IsNullOrEmpty(bolItem.HazmatContact))
                                {
                                    bolItem.HazmatContact = sitesettings.HazmatContactName;
                                }

                                if (string.IsNullOrEmpty(bolItem.HazmatPhone))
                                {
                                    bolItem.HazmatPhone = sitesettings.HazmatContactPhone;
                                }
                            }
                        }
                    }

                    return GetJsonResponse(bolItem);
                }
            }

            // Reached when the dataset is empty, itemId does not parse, or no row matches;
            // Page_Load logs the exception.
            throw new Exception("Failed to retrieve freight item. Global BOL item not found");
        }

        private string GetFreightUnitItem(string siteName, string itemId)
        {
            string autoCreatedId = "";

            // With no mode in the session the default is "01". Only mode "04" generates a
            // six-character ID; every other mode leaves the ID empty.
            string freightIdMode = Session["FreightUnitIdMode"] as string ?? "01";
            if (freightIdMode == "04")
            {
                autoCreatedId = Core.Engine.SecureRandom.GetNextAlphaDigitSeries(6);
            }

            // A blank itemId, or the marker "--NEW--" in any letter case, returns a fresh unit
            // with default units of measure and the generated or empty ID.
            if (string.IsNullOrWhiteSpace(itemId) || string.Compare("--NEW--", itemId, true) == 0)
            {
                return GetJsonResponse(new JsonFreightUnit() { UnitId = autoCreatedId});
            }

            Core.DataServices dataServices = new Core.DataServices();
            FreightUnit unit = dataServices.LookupFreightUnit(siteName, itemId);
            if (unit != null)
            {
                // The looked-up unit's own UnitId is replaced before serializing: by the generated
                // value in mode "04", otherwise by an empty string.
                unit.UnitId = autoCreatedId;
                return GetJsonResponse(new JsonFreightUnit(unit));
            }

            // A null lookup result ends here as an exception that Page_Load logs.
            throw new Exception("Failed to retrieve freight unit. Global BOL unit not found");
        }

        /// <summary>
        /// Serializes using the declared type T. A List or array becomes a JSON array and a single
        /// object becomes a JSON object, and only members marked DataMember are written.
        /// </summary>
        private static string GetJsonResponse<T>(T data)
        {
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(T));

            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                serializer.WriteObject(ms, data);
                // The serializer's bytes are decoded with Encoding.Default into the string the
                // caller writes to the response.
                return Encoding.Default.GetString(ms.ToArray());
            }
        }
    }
}
