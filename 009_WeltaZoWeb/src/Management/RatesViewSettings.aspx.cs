/*
 * Shows and saves three groups of rate-display settings as check boxes: quick-rate columns,
 * shipment-history rate visibility per role, and total-order rate-shop visibility per role.
 * BindSettings loads each group from its own manager and checks every box in a group that has no
 * stored settings. Save_Click builds a new settings object for each group straight from the check
 * boxes, saves the three one after another, rebinds from storage and registers a browser script
 * that shows a success message.
 */
using System;
using System.Web.UI;
using WeltaZo.Plugins.Settings;
using WeltaZo.Web.Components;

namespace WeltaZo.Web.Management
{
    [ViewableForm("Rate Display Settings", "Management/RatesViewSettings", true)]
    public partial class RatesViewSettings : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Loading only on the first request keeps the posted check box states intact for
            // Save_Click; the feature notification also fires only then.
            if (!IsPostBack)
            {
                FeatureNotifier.Notify("ratedisplaysettings");
                BindSettings();
            }
        }

        protected void BindSettings()
        {
            var rateSettings = new QuickRateSettingManager().Find<QuickRateSettings>();

            // A null result means nothing is stored for this group, and every box in it then
            // starts checked.
            if (rateSettings != null)
            {
                ShowServiceDays.Checked = rateSettings.ShowServiceDays;
                ShowFreightClass.Checked = rateSettings.ShowFreightClass;
                ShowZones.Checked = rateSettings.ShowZones;
                ShowPubRate.Checked = rateSettings.ShowPubRate;
                ShowNegRate.Checked = rateSettings.ShowNegRate;
                ShowDims.Checked = rateSettings.ShowDims;
            } else
            {
                ShowServiceDays.Checked = true;
                ShowFreightClass.Checked = true;
                ShowZones.Checked = true;
                ShowPubRate.Checked = true;
                ShowNegRate.Checked = true;
                ShowDims.Checked = true;
            }

            // Each of the CSR, STD, PWR and ADM roles gets a Pub box and a Neg box for shipment
            // history.
            var userSettings = new ShipmentHistoryRateViewManager().Find<ShipmentHistoryRateView>();
            if (userSettings != null)
            {
                CsrViewPub.Checked = userSettings.CSR_View_Pub;
                CsrViewNeg.Checked = userSettings.CSR_View_Neg;
                StdViewPub.Checked = userSettings.STD_View_Pub;
                StdViewNeg.Checked = userSettings.STD_View_Neg;
                PwrViewPub.Checked = userSettings.PWR_View_Pub;
                PwrViewNeg.Checked = userSettings.PWR_View_Neg;
                AdmViewPub.Checked = userSettings.ADM_View_Pub;
                AdmViewNeg.Checked = userSettings.ADM_View_Neg;
            } else {
                CsrViewPub.Checked = true;
                CsrViewNeg.Checked = true;
                StdViewPub.Checked = true;
                StdViewNeg.Checked = true;
                PwrViewPub.Checked = true;
                PwrViewNeg.Checked = true;
                AdmViewPub.Checked = true;
                AdmViewNeg.Checked = true;
            }

            // The same role pairs for total order rate shop, held in separate _TORS boxes.
            var torsSettings = new TotalOrderRateShopRateManager().Find<TotalOrderRateShopRateSettings>();

            if (torsSettings != null)
            {
                CSRViewPub_TORS.Checked = torsSettings.CSR_View_Pub;
                CSRViewNeg_TORS.Checked = torsSettings.CSR_View_Neg;
                STDViewPub_TORS.Checked = torsSettings.STD_View_Pub;
                STDViewNeg_TORS.Checked = torsSettings.STD_View_Neg;
                PWRViewPub_TORS.Checked = torsSettings.PWR_View_Pub;
                PWRViewNeg_TORS.Checked = torsSettings.PWR_View_Neg;
                ADMViewPub_TORS.Checked = torsSettings.ADM_View_Pub;
                ADMViewNeg_TORS.Checked = torsSettings.ADM_View_Neg;
            } else {
                CSRViewPub_TORS.Checked = true;
                CSRViewNeg_TORS.Checked = true;
                STDViewPub_TORS.Checked = true;
                STDViewNeg_TORS.Checked = true;
                PWRViewPub_TORS.Checked = true;
                PWRViewNeg_TORS.Checked = true;
                ADMViewPub_TORS.Checked = true;
                ADMViewNeg_TORS.Checked = true;
            }

        }

        protected void Save_Click(object sender, EventArgs e)
        {
            // Each group is built new from the boxes rather than loaded and edited, so the saved
            // object holds only the values set here.
            var rateSettings = new QuickRateSettings()
                {
                    ShowServiceDays = ShowServiceDays.Checked,
                    ShowFreightClass = ShowFreightClass.Checked,
                    ShowZones = ShowZones.Checked,
                    ShowPubRate = ShowPubRate.Checked,
                    ShowNegRate = ShowNegRate.Checked,
                    ShowDims = ShowDims.Checked
                };
            // The three saves are separate calls, so if a later one throws, the earlier groups
            // have already been saved.
            new QuickRateSettingManager().Save(rateSettings);

            var userSettings = new ShipmentHistoryRateView()
                                   {
                                       CSR_View_Pub = CsrViewPub.Checked,
                                       CSR_View_Neg = CsrViewNeg.Checked,
                                       STD_View_Pub = StdViewPub.Checked,
                                       STD_View_Neg = StdViewNeg.Checked,
                                       PWR_View_Pub = PwrViewPub.Checked,
                                       PWR_View_Neg = PwrViewNeg.Checked,
                                       ADM_View_Pub = AdmViewPub.Checked,
                                       ADM_View_Neg = AdmViewNeg.Checked
                                   };
            new ShipmentHistoryRateViewManager().Save(userSettings);

            var torsSettings = new TotalOrderRateShopRateSettings()
                                   {
                                       CSR_View_Neg = CSRViewNeg_TORS.Checked,
                                       CSR_View_Pub = CSRViewPub_TORS.Checked,
                                       STD_View_Neg = STDViewNeg_TORS.Checked,
                                       STD_View_Pub = STDViewPub_TORS.Checked,
                                       PWR_View_Neg = PWRViewNeg_TORS.Checked,
                                       PWR_View_Pub = PWRViewPub_TORS.Checked,
                                       ADM_View_Neg = ADMViewNeg_TORS.Checked,
                                       ADM_View_Pub = ADMViewPub_TORS.Checked
                                   };
            new TotalOrderRateShopRateManager().Save(torsSettings);

            // Rebinding reads back what was stored, so the boxes show the saved state.
            BindSettings();
            ShowMessage();
        }

        protected void ShowMessage()
        {
            // Calls ConnectionSuccess() once the document is ready; jQuery and that function must
            // be present on the page.
            string script = "$(document).ready(function() {ConnectionSuccess();})";
            // Registering with typeof(Page) and the key "TestConnection" adds the block once per
            // response; a second registration with the same type and key is ignored.
            Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "TestConnection", script, true);
        }
    }
}
