/*
 * Drives a page that lists freight-out conditions in a filtered, paged grid and edits one at a
 * time in a pane below it. The first request binds every list to its default and disables the
 * pane. Selecting a row clears the pane, loads the record named by the ID query-string value and
 * shows Save, Delete and Cancel; the add-new link shows a blank row with Add and Cancel. Save and
 * Add check FormIsValid, build the entity with GetConditionFromPage, write through
 * FreightOutDataSource.Instance, then reset the pane and rebind the grid. SetFormFieldsVisibility
 * needs the lists bound before it runs.
 */
using WeltaZo.Plugins.FreightOut;
using WeltaZo.Web.Components;
using WeltaZo.Web.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WeltaZo.Web.Extensions
{
    [ViewableFormAttribute("Freight Out", "Extensions/FreightOut", true)]
    public partial class FreightOut : BasePage
    {
        /// <summary>
        /// Used only by BindCarriers to list the carrier abbreviations for the current site.
        /// </summary>
        private DataServices dataServices = new DataServices();

        /// <summary>
        /// Keys are enum values, and binding with DataValueField "Key" stores each enum name as the
        /// list item value. Enum.Parse in SetFormFieldsVisibility and GetConditionFromPage reads
        /// that name back, and BindSelectedToForm selects by the same name.
        /// </summary>
        protected Dictionary<FreightOutConditionType, String> DisplayableConditionTypes = new Dictionary<FreightOutConditionType, string>() {
            { FreightOutConditionType.CarrierBase, "Carrier Base" },
            { FreightOutConditionType.OrderBase, "Order Base" }
        };

        /// <summary>
        /// The display texts double as logic: ToggleValueVisibility and FormIsValid compare
        /// Operator.SelectedItem.Text against these exact strings, so renaming one here changes
        /// which operators disable or require a value.
        /// </summary>
        protected Dictionary<FreightOutOperator, String> DisplayableOperators = new Dictionary<FreightOutOperator, string>() {
            { FreightOutOperator.HasValue, "Has Value" },
            { FreightOutOperator.IsTrue, "Is True" },
            { FreightOutOperator.BeginsWith, "Begins With" },
            { FreightOutOperator.EndsWith, "Ends With" },
            { FreightOutOperator.Equals, "Equals" },
            { FreightOutOperator.LessThan, "Less Than" },
            { FreightOutOperator.GreaterThan, "Greater Than" }
        };

        /// <summary>
        /// SetFormFieldsVisibility disables the matching value box whenever None ("No Action") is
        /// the selected billing action.
        /// </summary>
        protected Dictionary<FreightOutAction, String> DisplayableActions = new Dictionary<FreightOutAction, string>() {
            { FreightOutAction.None, "No Action" },
            { FreightOutAction.FixedAmount, "Add Fixed Amount" },
            { FreightOutAction.Percentage, "Add Percentage" },
            { FreightOutAction.SetAmount, "Set Amount" }
        };

        /// <summary>
        /// Lists are bound only on the first request; on postbacks they return from view state, and
        /// SetFormFieldsVisibility re-derives field states from the posted selections. Running it
        /// before any binding would hit a null SelectedItem.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
                ClearEditPane(false);

            SetFormFieldsVisibility();
        }

        protected void BindDestinationTypes()
        {
            // Only the item text is used: GetConditionFromPage saves the selected text and
            // BindSelectedToForm selects by text, so these strings must match the stored values.
            List<string> destinationTypes = new List<string>
            {
                "Domestic",
                "International"
            };

            DestinationType.DataSource = destinationTypes;
            DestinationType.DataBind();
            DestinationType.SelectedIndex = 0;
        }

        protected void BindOrderBaseConditions()
        {
            // Stored by text in the condition's Condition field and reselected by text, so
            // renaming an entry here leaves records saved under the old name with no matching
            // item.
            List<string> conditions = new List<string>
            {
                "OrderValue",
                "OrderNumber",
                "ShipmentNumber",
                "InternalShipmentNumber",
                "CustomerPreference",
                "CarrierAbbrev",
                "ActualService",
                "RequestedService",
                "ProductCode",
                "ActualWeight",
                "CodAmount",
                "ShipToState",
                "ShipToZip",
                "FromCompany",
                "ShipToCustomer",
                "ReferenceP1",
                "ReferenceP2",
                "ReferenceS1",
                "ReferenceS2",
                "ReferenceS3",
                "ReferenceS4"
            };

            Condition.DataSource = conditions;
            Condition.DataBind();
            Condition.SelectedIndex = 0;
        }

        protected void BindCarriers()
        {
            // With no current site name, or no table in the result, the carrier list is not
            // rebound.
            if (!string.IsNullOrEmpty(CurrentSiteName))
            {
                var carriers = dataServices.ListCarrierAbbreviationBySite(CurrentSiteName);
                if (carriers != null && carriers.Tables.Count > 0)
                {
                    Carrier.DataSource = carriers.Tables[0];
                    // No DataValueField is set, so each item's value is its abbreviation text, and
                    // Carrier.Text, which is the selected value, reads and writes the
                    // abbreviation.
                    Carrier.DataTextField = "CarrierAbbreviation";
                    Carrier.DataMember = "CarrierAbbreviation";
                    Carrier.DataBind();
                    Carrier.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Recomputes which edit-pane controls are shown and which accept input from the current
        /// selections. It runs on every request and after a record loads, and needs ConditionType,
        /// Operator and the four action lists to each have a selected item.
        /// </summary>
        protected void SetFormFieldsVisibility()
        {
            // Carrier-based conditions match on destination type and carrier; any other type
            // matches a field with an operator and a value instead.
            if ((FreightOutConditionType)Enum.Parse(typeof(FreightOutConditionType), ConditionType.SelectedItem.Value) == FreightOutConditionType.CarrierBase)
            {
                DestinationTypeLabel.Visible = true;
                DestinationType.Visible = true;
                CarrierLabel.Visible = true;
                Carrier.Visible = true;
                ConditionLabel.Visible = false;
                Condition.Visible = false;
                OperatorLabel.Visible = false;
                Operator.Visible = false;
                ConditionValueLabel.Visible = false;
                ConditionValue.Visible = false;
            }
            else
            {
                DestinationTypeLabel.Visible = false;
                DestinationType.Visible = false;
                CarrierLabel.Visible = false;
                Carrier.Visible = false;
                ConditionLabel.Visible = true;
                Condition.Visible = true;
                OperatorLabel.Visible = true;
                Operator.Visible = true;
                ConditionValueLabel.Visible = true;
                ConditionValue.Visible = true;
            }

            // The operator is parsed even when its list is hidden for carrier-based conditions.
            var op = ((FreightOutOperator)Enum.Parse(typeof(FreightOutOperator), Operator.SelectedItem.Value));

            // These two operators test the field alone and take no comparison value, so the value
            // box is disabled.
            if (op == FreightOutOperator.HasValue || op == FreightOutOperator.IsTrue)
            {
                ConditionValue.Enabled = false;
            }
            else
            {
                ConditionValue.Enabled = true;
            }

            // Unchecking the prepaid box disables its whole group; when it is checked, each rate's
            // value box is enabled only if that rate's action is not None.
            if (ApplyPrepaidBillingActions.Checked)
            {
                BillingPrepaidPubRateAction.Enabled = true;
                BillingPrepaidNegRateAction.Enabled = true;
                BillingPrepaidPubRateMinimum.Enabled = true;
                BillingPrepaidNegRateMinimum.Enabled = true;

                if ((FreightOutAction)Enum.Parse(typeof(FreightOutAction), BillingPrepaidPubRateAction.SelectedItem.Value) == FreightOutAction.None)
                {
                    BillingPrepaidPubRateValue.Enabled = false;
                }
                else
                {
                    BillingPrepaidPubRateValue.Enabled = true;
                }

                if ((FreightOutAction)Enum.Parse(typeof(FreightOutAction), BillingPrepaidNegRateAction.SelectedItem.Value) == FreightOutAction.None)
                {
                    BillingPrepaidNegRateValue.Enabled = false;
                }
                else
                {
                    BillingPrepaidNegRateValue.Enabled = true;
                }
            }
            else
            {
                BillingPrepaidPubRateAction.Enabled = false;
                BillingPrepaidPubRateValue.Enabled = false;
                BillingPrepaidPubRateMinimum.Enabled = false;
                BillingPrepaidNegRateAction.Enabled = false;
                BillingPrepaidNegRateValue.Enabled = false;
                BillingPrepaidNegRateMinimum.Enabled = false;
            }

            // The other-party group follows the same rules as the prepaid group.
            if (ApplyOtherPartyBillingActions.Checked)
            {
                BillingOtherPubRateAction.Enabled = true;
                BillingOtherNegRateAction.Enabled = true;
                BillingOtherPubRateMinimum.Enabled = true;
                BillingOtherNegRateMinimum.Enabled = true;

                if ((FreightOutAction)Enum.Parse(typeof(FreightOutAction), BillingOtherPubRateAction.SelectedItem.Value) == FreightOutAction.None)
                {
                    BillingOtherPubRateValue.Enabled = false;
                }
                else
                {
                    BillingOtherPubRateValue.Enabled = true;
                }

                if ((FreightOutAction)Enum.Parse(typeof(FreightOutAction), BillingOtherNegRateAction.SelectedItem.Value) == FreightOutAction.None)
                {
                    BillingOtherNegRateValue.Enabled = false;
                }
                else
                {
                    BillingOtherNegRateValue.Enabled = true;
                }
            }
            else
            {
                BillingOtherPubRateAction.Enabled = false;
                BillingOtherPubRateValue.Enabled = false;
                BillingOtherPubRateMinimum.Enabled = false;
                BillingOtherNegRateAction.Enabled = false;
                BillingOtherNegRateValue.Enabled = false;
                BillingOtherNegRateMinimum.Enabled = false;
            }

        }

        /// <summary>
        /// Selecting index 0 makes the first bound entry the default for a new condition.
        /// </summary>
        protected void BindConditionTypes()
        {
            ConditionType.DataSource = DisplayableConditionTypes;
            ConditionType.DataTextField = "Value";
            ConditionType.DataValueField = "Key";
            ConditionType.DataBind();
            ConditionType.SelectedIndex = 0;
        }

        protected void BindOperators()
        {
            Operator.DataSource = DisplayableOperators;
            Operator.DataTextField = "Value";
            Operator.DataValueField = "Key";
            Operator.DataBind();
            Operator.SelectedIndex = 0;
        }

        /// <summary>
        /// All four action lists share one dictionary, so every billing slot offers the same
        /// actions and parses back to FreightOutAction by name.
        /// </summary>
        protected void BindActions()
        {
            BillingPrepaidPubRateAction.DataSource = DisplayableActions;
            BillingPrepaidPubRateAction.DataTextField = "Value";
            BillingPrepaidPubRateAction.DataValueField = "Key";
            BillingPrepaidPubRateAction.DataBind();
            BillingPrepaidPubRateAction.SelectedIndex = 0;

            BillingPrepaidNegRateAction.DataSource = DisplayableActions;
            BillingPrepaidNegRateAction.DataTextField = "Value";
            BillingPrepaidNegRateAction.DataValueField = "Key";
            BillingPrepaidNegRateAction.DataBind();
            BillingPrepaidNegRateAction.SelectedIndex = 0;

            BillingOtherPubRateAction.DataSource = DisplayableActions;
            BillingOtherPubRateAction.DataTextField = "Value";
            BillingOtherPubRateAction.DataValueField = "Key";
            BillingOtherPubRateAction.DataBind();
            BillingOtherPubRateAction.SelectedIndex = 0;

            BillingOtherNegRateAction.DataSource = DisplayableActions;
            BillingOtherNegRateAction.DataTextField = "Value";
            BillingOtherNegRateAction.DataValueField = "Key";
            BillingOtherNegRateAction.DataBind();
            BillingOtherNegRateAction.SelectedIndex = 0;
        }

        /// <summary>
        /// Builds an entity from the form without validating it, so callers run FormIsValid first.
        /// Values are read even from disabled or hidden controls.
        /// </summary>
        protected FreightOutCondition GetConditionFromPage()
        {
            var condition = new FreightOutCondition();

            // An empty ID label means the form holds no stored record, marked by -1;
            // Convert.ToInt32 throws on non-numeric text.
            condition.FreightOutConditionID = string.IsNullOrEmpty(FreightOutConditionID.Text) ? -1 : Convert.ToInt32(FreightOutConditionID.Text);
            condition.Description = Description.Text;
            condition.ConditionType = (FreightOutConditionType)Enum.Parse(typeof(FreightOutConditionType), ConditionType.SelectedItem.Value);
            condition.Operator = (FreightOutOperator)Enum.Parse(typeof(FreightOutOperator), Operator.SelectedItem.Value);

            // Only the fields for the selected type are copied; the other type's fields keep
            // whatever a new FreightOutCondition holds.
            if (condition.ConditionType == FreightOutConditionType.CarrierBase)
            {
                condition.DestinationType = DestinationType.SelectedItem.Text;
                condition.Carrier = Carrier.Text;
            }

            if (condition.ConditionType == FreightOutConditionType.OrderBase)
            {
                condition.Condition = Condition.SelectedItem.Text;
                condition.ConditionValue = ConditionValue.Text;
            }

            condition.BillingPrepaidPubRateAction = (FreightOutAction)Enum.Parse(typeof(FreightOutAction), BillingPrepaidPubRateAction.SelectedItem.Value);
            condition.BillingPrepaidPubRateValue = BillingPrepaidPubRateValue.Text;
            // A blank or unparsable minimum becomes null rather than zero.
            condition.BillingPrepaidPubRateMinimum = ConvertToNullabelDecimal(BillingPrepaidPubRateMinimum.Text);

            condition.BillingPrepaidNegRateAction = (FreightOutAction)Enum.Parse(typeof(FreightOutAction), BillingPrepaidNegRateAction.SelectedItem.Value);
            condition.BillingPrepaidNegRateValue = BillingPrepaidNegRateValue.Text;
            condition.BillingPrepaidNegRateMinimum = ConvertToNullabelDecimal(BillingPrepaidNegRateMinimum.Text);

            condition.BillingOtherPubRateAction = (FreightOutAction)Enum.Parse(typeof(FreightOutAction), BillingOtherPubRateAction.SelectedItem.Value);
            condition.BillingOtherPubRateValue = BillingOtherPubRateValue.Text;
            condition.BillingOtherPubRateMinimum = ConvertToNullabelDecimal(BillingOtherPubRateMinimum.Text);

            condition.BillingOtherNegRateAction = (FreightOutAction)Enum.Parse(typeof(FreightOutAction), BillingOtherNegRateAction.SelectedItem.Value);
            condition.BillingOtherNegRateValue = BillingOtherNegRateValue.Text;
            condition.BillingOtherNegRateMinimum = ConvertToNullabelDecimal(BillingOtherNegRateMinimum.Text);

            // Boolean.Parse reads the item text, so the Enabled list's texts must be "True" or
            // "False" in any casing, matching how BindSelectedToForm selects from bool.ToString().
            condition.Enabled = Boolean.Parse(Enabled.SelectedItem.Text);
            condition.ApplyPrepaidBillingActions = ApplyPrepaidBillingActions.Checked;
            condition.ApplyOtherPartyBillingActions = ApplyOtherPartyBillingActions.Checked;

            return condition;
        }

        /// <summary>
        /// Returns null for null, empty or non-numeric text: "12.5" gives 12.5, while "abc" and ""
        /// give null. decimal.TryParse uses the current thread culture, so the accepted decimal
        /// separator follows it.
        /// </summary>
        private decimal? ConvertToNullabelDecimal(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                decimal value1;
                if (decimal.TryParse(value, out value1))
                {
                    return value1;
                }
            }

            return null;
        }

        /// <summary>
        /// Maps the "--Select--" placeholder, in any casing, to an empty string and returns other
        /// text unchanged; a null argument throws.
        /// </summary>
        protected string NullOrValue(string text)
        {
            if (!text.Equals("--Select--", StringComparison.InvariantCultureIgnoreCase))
            {
                return text;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Applies the same value-box rule as SetFormFieldsVisibility, but matches the operator's
        /// display text instead of its parsed enum value.
        /// </summary>
        protected void ToggleValueVisibility()
        {
            if (new string[] { "Has Value", "Is True" }.Contains(Operator.SelectedItem.Text, StringComparer.InvariantCultureIgnoreCase))
            {
                ConditionValue.Enabled = false;
            }
            else
            {
                ConditionValue.Enabled = true;
            }
        }

        /// <summary>
        /// Builds the condition from the form and hands it to the data source; a blank ID label
        /// reaches the data source as -1.
        /// </summary>
        protected void AddCondition(FreightOutDataSource datasource, IEnumerable<FreightOutCondition> conditions)
        {
            FreightOutCondition condition = GetConditionFromPage();

            datasource.AddCondition(condition);
        }

        /// <summary>
        /// Runs every check rather than stopping at the first failure, so each failing validator is
        /// marked for display. The validators' IsValid flags are set by hand here.
        /// </summary>
        protected bool FormIsValid()
        {
            bool formIsValid = true;

            // Only operators that compare against a value need one; "Has Value" and "Is True" skip
            // these checks.
            if (new string[] { "Begins With", "Ends With", "Equals", "Less Than", "Greater Than" }.Contains(Operator.SelectedItem.Text, StringComparer.InvariantCultureIgnoreCase))
            {
                if(String.IsNullOrEmpty(ConditionValue.Text))
                {
                    ValueValidator.IsValid = false;
                    formIsValid = false;
                }

                // Numeric comparisons also need a decimal: "Greater Than" with "10kg" fails, while
                // "10.5" passes.
                if (Operator.SelectedItem.Text.Equals("Less Than") || Operator.SelectedItem.Text.Equals("Greater Than"))
                {
                    Decimal value;
                    if(!Decimal.TryParse(ConditionValue.Text, out value))
                    {
                        ValueValidator.IsValid = false;
                        formIsValid = false;
                    }
                }
            }

            // The record being edited is named by the ID query-string value, or -1 when there is
            // none; int.Parse throws if the value is present but not numeric. The description and
            // that ID go to FilterConditionExists, and a true result marks the description as
            // taken.
            string id = Request.QueryString.Get("ID");
            int conditionId = -1;
            if(!String.IsNullOrEmpty(id))
            {
                conditionId = int.Parse(id);
            }

            if(FreightOutDataSource.Instance.FilterConditionExists(Description.Text, conditionId))
            {
                NewDescriptionValidator.IsValid = false;
                formIsValid = false;
            }

            return formIsValid;
        }

        /// <summary>
        /// Loads the condition named by the ID query-string value into the pane. A missing or
        /// non-numeric ID returns early without refreshing field states, and an unknown ID leaves
        /// the freshly cleared fields in place.
        /// </summary>
        protected void BindSelectedToForm()
        {
            string id = Request.QueryString.Get("ID");
            if (string.IsNullOrEmpty(id))
                return;

            int cID;
            if (!int.TryParse(id, out cID))
                return;

            FreightOutCondition condition = FreightOutDataSource.Instance.GetConditionByID(cID);

            if (condition != null)
            {
                FreightOutConditionID.Text = condition.FreightOutConditionID.ToString();
                // Enum-valued lists are selected by enum name, matching the values bound from the
                // display dictionaries; text-bound lists are selected by text.
                AppHelper.SetListSelectionByValue(ConditionType, condition.ConditionType.ToString());
                Description.Text = condition.Description;
                AppHelper.SetListSelectionByValue(Operator, condition.Operator.ToString());

                if (condition.ConditionType == FreightOutConditionType.CarrierBase)
                {
                    AppHelper.SetListSelectionByText(DestinationType, condition.DestinationType);
                    Carrier.Text = condition.Carrier;
                }

                if (condition.ConditionType == FreightOutConditionType.OrderBase)
                {
                    AppHelper.SetListSelectionByText(Condition, condition.Condition);
                    ConditionValue.Text = condition.ConditionValue;
                }

                AppHelper.SetListSelectionByValue(BillingPrepaidPubRateAction, condition.BillingPrepaidPubRateAction.ToString());
                BillingPrepaidPubRateValue.Text = condition.BillingPrepaidPubRateValue;
                // A null minimum shows as an empty box, which ConvertToNullabelDecimal turns back
                // into null on save.
                BillingPrepaidPubRateMinimum.Text = condition.BillingPrepaidPubRateMinimum.HasValue ? condition.BillingPrepaidPubRateMinimum.Value.ToString() : string.Empty;

                AppHelper.SetListSelectionByValue(BillingPrepaidNegRateAction, condition.BillingPrepaidNegRateAction.ToString());
                BillingPrepaidNegRateValue.Text = condition.BillingPrepaidNegRateValue;
                BillingPrepaidNegRateMinimum.Text = condition.BillingPrepaidNegRateMinimum.HasValue ? condition.BillingPrepaidNegRateMinimum.Value.ToString() : string.Empty;

                AppHelper.SetListSelectionByValue(BillingOtherPubRateAction, condition.BillingOtherPubRateAction.ToString());
                BillingOtherPubRateValue.Text = condition.BillingOtherPubRateValue;
                BillingOtherPubRateMinimum.Text = condition.BillingOtherPubRateMinimum.HasValue ? condition.BillingOtherPubRateMinimum.Value.ToString() : string.Empty;

                AppHelper.SetListSelectionByValue(BillingOtherNegRateAction, condition.BillingOtherNegRateAction.ToString());
                BillingOtherNegRateValue.Text = condition.BillingOtherNegRateValue;
                BillingOtherNegRateMinimum.Text = condition.BillingOtherNegRateMinimum.HasValue ? condition.BillingOtherNegRateMinimum.Value.ToString() : string.Empty;

                AppHelper.SetListSelectionByText(Enabled, condition.Enabled.ToString());

                ApplyPrepaidBillingActions.Checked = condition.ApplyPrepaidBillingActions;
                ApplyOtherPartyBillingActions.Checked = condition.ApplyOtherPartyBillingActions;
            }

            // Runs last so the shown and enabled fields follow the loaded type, operator, actions
            // and checkboxes.
            SetFormFieldsVisibility();
        }

        /// <summary>
        /// Clearing first rebinds all lists to their defaults; loading afterwards lets the record's
        /// selections win.
        /// </summary>
        protected void FreightOutConditionsGrid_SelectedIndexChanged(object sender, EventArgs e)
        {
            ClearEditPane(true);
            BindSelectedToForm();
            SetEditButtons();
        }

        /// <summary>
        /// Setting the page index is enough, because the grid rebinds through its data source for
        /// the new page.
        /// </summary>
        protected void FreightOutConditionsGrid_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            FreightOutConditionsGrid.PageIndex = e.NewPageIndex;
        }

        /// <summary>
        /// Keeps the bottom pager visible even when the grid would hide it, for example when all
        /// rows fit on one page.
        /// </summary>
        protected void FreightOutConditionsGrid_PreRender(object sender, EventArgs e)
        {
            GridViewRow BottomPagerRow = FreightOutConditionsGrid.BottomPagerRow;
            if (BottomPagerRow != null && !BottomPagerRow.Visible)
            {
                BottomPagerRow.Visible = true;
            }
        }

        /// <summary>
        /// Feeds the filter box text to the data source's select call as the filterText argument,
        /// the parameter that FreightOutPagedFinder's methods take.
        /// </summary>
        protected void freightOutConditionsDataSource_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            e.InputParameters["filterText"] = filter.Text;
        }

        /// <summary>
        /// Rebinding resets every list to its first item. The value and description boxes are
        /// cleared, but the billing value boxes, the minimum boxes and the ID label keep their
        /// text. The pane's disabled state comes from the argument, and all action buttons are
        /// hidden so the caller can show the right set.
        /// </summary>
        protected void ClearEditPane(bool enabled)
        {
            BindConditionTypes();
            BindOrderBaseConditions();
            BindDestinationTypes();
            BindCarriers();
            BindOperators();
            BindActions();
            ConditionValue.Text = string.Empty;
            Description.Text = string.Empty;
            EditPane.Disabled = !enabled;
            ClearButtons();
        }

        protected void ClearButtons()
        {
            ButtonAddNew.Visible = false;
            ButtonSave.Visible = false;
            ButtonDelete.Visible = false;
            ButtonCancel.Visible = false;
        }

        /// <summary>
        /// Add mode: only Add and Cancel are shown.
        /// </summary>
        protected void SetAddNewButtons()
        {
            ButtonAddNew.Visible = true;
            ButtonAddNew.Enabled = true;
            ButtonSave.Enabled = false;
            ButtonSave.Visible = false;
            ButtonDelete.Enabled = false;
            ButtonDelete.Visible = false;
            ButtonCancel.Visible = true;
            ButtonCancel.Enabled = true;
        }

        /// <summary>
        /// Edit mode: Save, Delete and Cancel are shown and Add is hidden.
        /// </summary>
        protected void SetEditButtons()
        {
            ButtonAddNew.Enabled = false;
            ButtonAddNew.Visible = false;
            ButtonSave.Visible = true;
            ButtonSave.Enabled = true;
            ButtonDelete.Visible = true;
            ButtonDelete.Enabled = true;
            ButtonCancel.Visible = true;
            ButtonCancel.Enabled = true;
        }

        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            if (!FormIsValid())
                return;

            FreightOutCondition newCondition = GetConditionFromPage();
            // The ID label set by BindSelectedToForm names the record to update, and an empty
            // label makes Convert.ToInt32 throw.
            newCondition.FreightOutConditionID = Convert.ToInt32(FreightOutConditionID.Text);

            FreightOutDataSource.Instance.UpdateCondition(newCondition);

            ClearEditPane(false);
            FreightOutConditionsGrid.SelectedIndex = -1;
            // Reattaching the data source ID undoes addNewCondition, which bound the grid to a
            // placeholder list with no source ID.
            FreightOutConditionsGrid.DataSourceID = "freightOutConditionsDataSource";
            FreightOutConditionsGrid.DataBind();
        }

        protected void ButtonDeleteCommand_Command(object sender, CommandEventArgs e)
        {
            // Deletes by the ID label, then clears and deselects; the grid keeps its current data
            // source ID.
            FreightOutDataSource.Instance.RemoveCondition(Convert.ToInt32(FreightOutConditionID.Text));

            ClearEditPane(false);
            FreightOutConditionsGrid.SelectedIndex = -1;
            FreightOutConditionsGrid.DataBind();
        }

        protected void ButtonAddNew_Click(object sender, EventArgs e)
        {
            if (!FormIsValid())
                return;

            FreightOutDataSource instance = FreightOutDataSource.Instance;
            IEnumerable<FreightOutCondition> conditions = instance.GetConditions();

            // The condition is added only when the data source returns a list; a null list skips
            // the add but still resets the form.
            if (conditions != null)
            {
                AddCondition(instance, conditions);
            }

            ClearEditPane(false);
            FreightOutConditionsGrid.SelectedIndex = -1;
            FreightOutConditionsGrid.DataSourceID = "freightOutConditionsDataSource";
            FreightOutConditionsGrid.DataBind();
        }

        /// <summary>
        /// Abandons an edit or a pending add by resetting the pane and rebinding the grid to its
        /// data source.
        /// </summary>
        protected void ButtonCancel_Click(object sender, EventArgs e)
        {
            ClearEditPane(false);
            FreightOutConditionsGrid.SelectedIndex = -1;
            FreightOutConditionsGrid.DataSourceID = "freightOutConditionsDataSource";
            FreightOutConditionsGrid.DataBind();
        }

        protected void filterButton_Click(object sender, EventArgs e)
        {
            ClearEditPane(false);
            FreightOutConditionsGrid.SelectedIndex = -1;
            FreightOutConditionsGrid.DataSourceID = "freightOutConditionsDataSource";
            FreightOutConditionsGrid.DataBind();
            // Returns to the first page so that a narrower filter does not leave the grid on a
            // page beyond its new results.
            FreightOutConditionsGrid.SetPageIndex(0);
        }

        protected void addNewCondition_Click(object sender, EventArgs e)
        {
            ClearEditPane(true);

            //Create a fake entity to use for the new blank row.
            FreightOutConditionsGrid.DataSource = new List<FreightOutCondition>() { new FreightOutCondition() };
            // The source ID must be cleared before binding to an in-memory list, because a
            // GridView rejects having both DataSource and DataSourceID set.
            FreightOutConditionsGrid.DataSourceID = null;
            FreightOutConditionsGrid.DataBind();
            // Selecting the only row highlights the blank entry while the Add and Cancel buttons
            // are shown.
            FreightOutConditionsGrid.SelectedIndex = 0;

            SetAddNewButtons();
        }
    }
}
