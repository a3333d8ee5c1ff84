/*
 * Drives the four-step Total Order Rate Shop wizard: shipment details, shipping details, package
 * details and rate details. A fresh GET stores a new dsBaseClass built from session values under
 * Session["Order"], which is the order the print page reads. Next validates the current step's
 * control and cancels the move on failure. Leaving PackageDetails runs the rate shop through
 * RateDetailsControl1. Going back to an earlier input step clears the stored rate results, and the
 * sidebar only enables links to steps before the active one. Finish clears the results and
 * redirects here to start a new request.
 */
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Web.Components;
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WeltaZo.Web.TotalOrderRateShop
{
    [ViewableForm("Total Order Rate Shop", @"TotalOrderRateShop/TotalOrderRateShopper")]
    public class TotalOrderRateShopper : BasePage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected dsHeaderLite DSHeader1;

        protected global::System.Web.UI.WebControls.Wizard TotalOrderRatingWizard;

        protected global::System.Web.UI.WebControls.WizardStep ShipmentDetails;

        protected global::WeltaZo.Web.TotalOrderRateShop.ShipmentDetails ShipmentDetailsControl1;

        protected global::System.Web.UI.WebControls.WizardStep ShippingDetails;

        protected global::WeltaZo.Web.TotalOrderRateShop.ShippingDetails ShippingDetailsControl1;

        protected global::System.Web.UI.WebControls.WizardStep PackageDetails;

        protected global::WeltaZo.Web.TotalOrderRateShop.PackageDetails PackageDetailsControl1;

        protected global::System.Web.UI.WebControls.WizardStep RateDetails;

        protected global::WeltaZo.Web.TotalOrderRateShop.RateDetails RateDetailsControl1;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Event handlers attached in code are not kept between requests, so the PreRender
            // handler is attached on every load, including postbacks.
            TotalOrderRatingWizard.PreRender += TotalOrderRatingWizard_PreRender;

            if (!Page.IsPostBack)
            {
                // Session.Add overwrites any existing "Order", so each non-postback visit starts
                // from a fresh order, and stale rate results are dropped with it.
                Session.Add("Order", CreateBaseClass());
                ClearSessionRateResults();
            }
        }

        /// <summary>
        /// Runs after the postback events have moved the wizard, so the sidebar is bound against
        /// the final ActiveStepIndex. Enabling the buttons must come after DataBind, because
        /// binding recreates the repeater items.
        /// </summary>
        protected void TotalOrderRatingWizard_PreRender(object sender, EventArgs e)
        {
            var repeater = TotalOrderRatingWizard.FindControl("HeaderContainer").FindControl("SideBarList") as Repeater;
            repeater.DataSource = TotalOrderRatingWizard.WizardSteps;
            repeater.DataBind();
            SetSidBarVisibility(repeater);
        }

        /// <summary>
        /// Classifies a step by its position relative to the active step. With step 2 active, step
        /// 0 gives "prevStep", step 2 gives "currentStep" and step 3 gives "nextStep". Anything
        /// that is not a WizardStep gives an empty class.
        /// </summary>
        protected string GetClassForWizardStep(object wizardStep)
        {
            var step = wizardStep as WizardStep;

            if (step == null)
            {
                return "";
            }

            int stepIndex = TotalOrderRatingWizard.WizardSteps.IndexOf(step);

            if (stepIndex < TotalOrderRatingWizard.ActiveStepIndex)
            {
                return "prevStep";
            }
            else if (stepIndex > TotalOrderRatingWizard.ActiveStepIndex)
            {
                return "nextStep";
            }
            else
            {
                return "currentStep";
            }
        }

        /// <summary>
        /// Each branch checks the ID of the step being left. A failed validation sets e.Cancel, so
        /// the wizard stays on that step and nothing is written to the session.
        /// </summary>
        protected void TotalOrderRatingWizard_NextButtonClick(object sender, WizardNavigationEventArgs e)
        {
            if (TotalOrderRatingWizard.WizardSteps[e.CurrentStepIndex].ID == "ShipmentDetails")
            {
                ShipmentDetailsControl1.ValidateFields();

                if (!Page.IsValid)
                {
                    e.Cancel = true;
                    return;
                }

                ShipmentDetailsControl1.MapToSession();
            }

            if (TotalOrderRatingWizard.WizardSteps[e.CurrentStepIndex].ID == "ShippingDetails")
            {
                ShippingDetailsControl1.ValidateFields();

                if (!Page.IsValid)
                {
                    e.Cancel = true;
                    return;
                }

                ShippingDetailsControl1.MapToSession();
            }

            if (TotalOrderRatingWizard.WizardSteps[e.CurrentStepIndex].ID == "PackageDetails")
            {
                PackageDetailsControl1.ValidateFields();

                if (!Page.IsValid)
                {
                    e.Cancel = true;
                    return;
                }

                // Leaving PackageDetails builds the rate request and runs the rate shop before the
                // RateDetails step is shown. The feature notification is sent only after both
                // calls return.
                RateDetailsControl1.InitializeRateRequest();
                RateDetailsControl1.TotalOrderRateShop();

                FeatureNotifier.Notify("totalorderrateshop");
            }
        }

        /// <summary>
        /// Enables only the sidebar LinkButtons whose CssClass is "prevStep" and disables all other
        /// buttons. As a result, users can jump back from the sidebar but never forward past
        /// validation.
        /// </summary>
        protected void SetSidBarVisibility(Repeater repeater)
        {
            if (repeater != null && repeater.Items != null && repeater.Items.Count > 0)
            {
                foreach (var item in repeater.Items)
                {
                    foreach (var control in (item as RepeaterItem).Controls)
                    {
                        var button = control as LinkButton;
                        if (button != null)
                        {
                            if (button.CssClass == "prevStep")
                            {
                                button.Enabled = true;
                            }
                            else
                            {
                                button.Enabled = false;
                            }
                        }
                    }
                }
            }
        }

        protected void SideBarButton_Click(object sender, EventArgs e)
        {
            var button = sender as LinkButton;

            if (button != null)
            {
                string commandName = button.CommandName;

                // This check repeats the sidebar rule on the server, so a click from a button that
                // is not a previous step does nothing.
                if (button.CssClass == "prevStep") // Only allow going to the previous step, not any others!
                {
                    switch (commandName)
                    {
                        case "ShipmentDetails":
                            {
                                // Returning to any input step drops the computed rates, because
                                // they may no longer match the edited values. Moving to
                                // RateDetails keeps them.
                                ClearSessionRateResults();
                                TotalOrderRatingWizard.MoveTo(ShipmentDetails);
                                break;
                            }
                        case "ShippingDetails":
                            {
                                ClearSessionRateResults();
                                TotalOrderRatingWizard.MoveTo(ShippingDetails);
                                break;
                            }
                        case "PackageDetails":
                            {
                                ClearSessionRateResults();
                                TotalOrderRatingWizard.MoveTo(PackageDetails);
                                break;
                            }
                        case "RateDetails":
                            {
                                TotalOrderRatingWizard.MoveTo(RateDetails);
                                break;
                            }
                    }
                }
            }
        }

        protected void TotalOrderRatingWizard_PreviousButtonClick(object sender, WizardNavigationEventArgs e)
        {

            // On the first step there is nothing to go back to, so the click is ignored.
            if (e.CurrentStepIndex > 0)
            {
                ClearSessionRateResults();
                TotalOrderRatingWizard.MoveTo(TotalOrderRatingWizard.WizardSteps[e.CurrentStepIndex - 1]);
            }
        }

        /// <summary>
        /// Removes the four rate-related session entries and deletes the message state whose ID is
        /// kept in ViewState["StateID"].
        /// </summary>
        protected void ClearSessionRateResults()
        {
            Session.Remove("RateShopRequest");
            Session.Remove("RateRequest");            
            Session.Remove("HasMore");
            Session.Remove("TotalOrderRates");            

            var stateController = new Plugins.MessageState.MessageStateController();
            stateController.Delete((string)(ViewState["StateID"]));
        }

        protected void TotalOrderRatingWizard_FinishButtonClick(object sender, WizardNavigationEventArgs e)
        {
            // Call back to page to create another rate request
            ClearSessionRateResults();
            // The redirect is a fresh GET, so Page_Load creates a new order for the next rate
            // request.
            Response.Redirect("../TotalOrderRateShop/TotalOrderRateShopper.aspx");
        }

        /// <summary>
        /// Builds the starting order from session values. Any missing session string becomes an
        /// empty string, so none of these properties are left null.
        /// </summary>
        public dsBaseClass CreateBaseClass()
        {
            var order = new dsBaseClass
            {
                SiteName = (Session["SiteName"] as string) ?? string.Empty,
                WorkstationName = (Session["WorkstationName"] as string) ?? string.Empty,
                PeripheralName = (Session["PeripheralName"] as string) ?? string.Empty,
                PeripheralPort = (Session["PeripheralPort"] as string) ?? string.Empty,
                UserName = (Session["UserName"] as string) ?? string.Empty,
                UserGroup = (Session["UserGroup"] as string) ?? string.Empty,
            };

            var siteAddress = Session["SiteAddress"] as Core.SiteAddress;
            // Site address fields are copied only when a SiteAddress is in the session. Otherwise
            // they keep the dsBaseClass defaults.
            if (siteAddress != null)
            {
                order.SiteAddressLine1 = siteAddress.AddressLine1;
                order.SiteAddressLine2 = siteAddress.AddressLine2;
                order.SiteAddressLine3 = siteAddress.AddressLine3;
                order.SiteAlias = siteAddress.CompanyName;
                order.SiteCity = siteAddress.City;
                order.SiteContact = siteAddress.ContactName;
                order.SiteCountryName = siteAddress.CountryName;
                order.SiteEmailAddress = siteAddress.EmailAddress;
                order.SitePhoneNumber = siteAddress.PhoneNumber;
                order.SitePostalCode = siteAddress.PostalCode;
                order.SiteState = siteAddress.State;
                order.SiteTimezone = siteAddress.Timezone;
                order.SiteLocationID = siteAddress.LocationID;
                order.SiteLocationRef1 = siteAddress.LocationRef1;
                order.SiteLocationRef2 = siteAddress.LocationRef2;
            }

            // The order is flagged with IsPlanning set to true before it is returned.
            order.IsPlanning = true;
            return order;
        }
    }
}
