/*
 * Defines helper types nested in the Shipments page. The CommonSettings part has an Init method
 * that copies application, shipping and client configuration values into its members. The other
 * types are a label-and-control pair, event arguments carrying an address book lookup id or a
 * message, and enums for error categories and for whether an exception is logged.
 */
using WeltaZo.Plugins;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Web.Components;
using WeltaZo.Web.Management;
using Newtonsoft.Json;
using System;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WeltaZo.Web
{
    public partial class Shipments : BasePage
    {
        partial class CommonSettings
        {
            /// <summary>
            /// Reads every value from SettingsHelper each time it is called, so call it before
            /// reading these members.
            /// </summary>
            public void Init()
            {
                // Each flag is the result of comparing the stored text with bool.TrueString
                // ("True").
                AddressBookSelected = SettingsHelper.ApplicationSettingEquals("AddressBookSelected", bool.TrueString);

                AutoIncrementShipmentNumber = SettingsHelper.ShippingSettingEquals("AutoIncrementShipmentNumber", bool.TrueString);
                // Kept as a raw string rather than a flag, so any stored text passes through
                // unchanged.
                ShipmentNumberWhenEmpty = SettingsHelper.GetShippingSetting("ShipmentNumberWhenEmpty");

                UseNegRateForPackageTotalAmt = SettingsHelper.ShippingSettingEquals("UseNegRateForPackageTotalAmt", bool.TrueString);
                AfterLookupNextField = SettingsHelper.GetApplicationSetting("AfterLookupNextField");

                PrintLabel = SettingsHelper.ApplicationSettingEquals("PrintLabel", bool.TrueString);
                PrintToFile = SettingsHelper.ApplicationSettingEquals("PrintLabelsToFile", bool.TrueString);

                EnableStopOrderChecking = SettingsHelper.ApplicationSettingEquals("EnableStopOrderChecking", bool.TrueString);

                RequireDimensionsForParcelCarriers = SettingsHelper.ApplicationSettingEquals("RequireDimensionsForParcelCarriers", bool.TrueString);
                RequireDimensionsForGenericCarriers = SettingsHelper.ApplicationSettingEquals("RequireDimensionsForGenericCarriers", bool.TrueString);

                // The stored setting names the disabled state and is negated, so any value other
                // than "True" leaves address patterns enabled.
                AddressPatternsEnabled = !SettingsHelper.ApplicationSettingEquals("AddressPatternsDisabled", bool.TrueString);

                // These use the generic Get with an explicit section path and compare against the
                // literal "True" instead of using the typed helpers.
                RecentSettingsEnabled = SettingsHelper.Get("RecentShipmentsEnabled", "WeltaZo/ClientSettings") == "True";
                RecentSettingsTemplate = SettingsHelper.Get("RecentShipmentsTemplate", "Weltazo/ClientSettings");

                ShowRecallAndReturnsOptions = SettingsHelper.Get("ShowRecallAndReturnsOptions", "Weltazo/ClientSettings") == "True";
                CarrierDropDownGrouping = SettingsHelper.Get("CarrierDropDownGrouping", "Weltazo/ClientSettings");

                ShowPackageContents = SettingsHelper.ShippingSettingEquals("ShowPackageContents", bool.TrueString);

                // Compared with "Hide" rather than bool.TrueString, so the stored value is a mode
                // word, not a boolean.
                HideQuickRate    = SettingsHelper.ShippingSettingEquals("QuickRate", "Hide");

                UseLastShipDate = SettingsHelper.ShippingSettingEquals("UseLastShipDate", bool.TrueString);

                DoTotalOrderRateShop = SettingsHelper.ShippingSettingEquals("TotalOrderRateShop", bool.TrueString);

                DisableShipmentPageBrowserAutocomplete = SettingsHelper.ApplicationSettingEquals("DisableShipmentPageBrowserAutocomplete", bool.TrueString);

                OnlyPowerUsersCanShipHazmat = SettingsHelper.ShippingSettingEquals("OnlyPowerUsersCanShipHazmat", bool.TrueString);
            }
        }

        /// <summary>
        /// Pairs a label with the web control it belongs to.
        /// </summary>
        class ControlItem
        {
            public Label Label { get; set; }
            public WebControl Control { get; set; }
        }

        class AddressBookLookupEventArgs : EventArgs
        {
            public String AddressBookLookupId;
        }

        class ShipLinkLookupEventArgs : EventArgs
        {
            public String Message;
        }

        enum ErrorType
        {
            Error,
            Warning,
            Information,
            PluginError,
            PluginInformation,
            PluginRule
        }

        enum ExceptionLogMode
        {
            LogException,
            DoNotLogException
        }
    }
}
