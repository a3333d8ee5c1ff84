/*
 * Code-behind for a Web Forms page that lists Assurant conditions in a paged grid and edits one
 * condition at a time in a side pane. On first load, ClearEditPane rebinds every dropdown in
 * dependency order: sites, then carriers for the selected site, then services for that site and
 * carrier, then the fixed lists. Selecting a grid row loads the record named by the "ID"
 * query-string value into the pane and shows Save/Delete. Add New and Save run FormIsValid, build
 * a record with GetConditionFromPage and write it through AssurantSettingsDataSource.Instance.
 * After any write or cancel, the grid is rebound and the pane is cleared and disabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using WeltaZo.Plugins.Assurant;
using WeltaZo.Web.Components;
using WeltaZo.Web.Core;

namespace WeltaZo.Web.Extensions
{
    public partial class AssurantConditions : BasePage
    {
        /// <summary>
        /// Source for the site, carrier and service lookups behind the cascading dropdowns.
        /// </summary>
        private readonly DataServices dataServices = new DataServices();
        /// <summary>
        /// BindOperators uses the enum key as each item's value, so GetConditionFromPage can
        /// Enum.Parse it back. ToggleValueVisibility and FormIsValid compare the display labels
        /// themselves, so renaming a label changes those checks.
        /// </summary>
        protected Dictionary<ConditionOperators, string> DisplayableOperators = new Dictionary<ConditionOperators, string>
        {
            {ConditionOperators.Has, "Has Value"},
            {ConditionOperators.True, "Is True"},
            {ConditionOperators.Begins, "Begins With"},
            {ConditionOperators.Ends, "Ends With"},
            {ConditionOperators.Equals, "Equals"},
            {ConditionOperators.Less, "Less Than"},
            {ConditionOperators.More, "Greater Than"}
        };

        /// <summary>
        /// Bound like the operators: the enum name becomes the item value, which
        /// GetConditionFromPage parses and BindSelectedToForm matches.
        /// </summary>
        protected Dictionary<DeclaredValueType, string> DeclaredValueTypes = new Dictionary<DeclaredValueType, string>
        {
            {DeclaredValueType.Declared, "Declared Value"},
            {DeclaredValueType.NegotiatedRates, "Declared Value + Neg Rate"},
            {DeclaredValueType.PublicRates, "Declared Value + Pub Rate"}
        };

        /// <summary>
        /// Static, so one list is shared by every request. EvaluateBundleId maps a stored number to
        /// its label through it, e.g. "8" gives "Chargeback &amp; Price Protection". It holds more
        /// bundles than BindBundleIds offers for selection.
        /// </summary>
        protected static List<ListItem> bundleIds = new List<ListItem>
        {
            new ListItem {Text = "Chargeback Protection", Value = "1"},
            new ListItem {Text = "Return Label Protection", Value = "2"},
            new ListItem {Text = "Return Protection", Value = "3"},
            new ListItem {Text = "Price Protection", Value = "4"},
            new ListItem {Text = "Purchase Protection", Value = "5"},
            new ListItem {Text = "Extended Protection", Value = "6"},
            new ListItem {Text = "Chargeback & Return Label Protection", Value = "7"},
            new ListItem {Text = "Chargeback & Price Protection", Value = "8"},
            new ListItem {Text = "Price & Purchase Protection", Value = "9"},
            new ListItem {Text = "Purchase & Return Protection", Value = "10"}
        };

        protected void Page_Load(object sender, EventArgs e)
        {
            // Lists are built only on the first request; on postbacks their items and selections
            // come back from view state.
            if (!Page.IsPostBack)
            {
                ClearEditPane(false);
                SetAddNewButtons();
            }
        }

        protected void BindSites()
        {
            // Leaves the site list untouched when the query returns no dataset or no tables.
            var ds = dataServices.ListSites();
            if (ds != null && ds.Tables.Count > 0)
            {
                SiteName.DataSource = ds.Tables[0];
                SiteName.DataTextField = "SiteName";
                SiteName.DataMember = "SiteName";

                SiteName.DataBind();
                // Inserted after DataBind so "--ALL--" sits at index 0 and is the fallback
                // selection.
                SiteName.Items.Insert(0, "--ALL--");

                // Preselects the site whose text equals CurrentSiteName; if none matches,
                // "--ALL--" stays selected.
                var listitem = SiteName.Items.FindByText(CurrentSiteName);

                if (listitem != null)
                {
                    SiteName.SelectedIndex = SiteName.Items.IndexOf(listitem);
                }
            }
        }

        protected void BindCarriers()
        {
            if (SiteName.Items != null)
            {
                if (SiteName.Items.Count > 0)
                {
                    // Uses the selected site's text, so the literal "--ALL--" is passed when that
                    // entry is chosen. With no dataset, the previous carrier items stay in the
                    // list.
                    var ds = dataServices.ListCarrierAbbreviationBySite(SiteName.SelectedItem.Text);
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        Carrier.DataSource = ds.Tables[0];
                        Carrier.DataTextField = "CarrierAbbreviation";
                        Carrier.DataMember = "CarrierAbbreviation";

                        Carrier.DataBind();
                        Carrier.Items.Insert(0, "--ALL--");
                    }
                }
            }
        }

        /// <summary>
        /// Unlike BindCarriers, this empties the service list whenever there are no carriers or no
        /// result. FormIsValid then flags ServiceValidator because the list count is zero.
        /// </summary>
        protected void BindServices()
        {
            if (Carrier.Items != null)
            {
                if (Carrier.Items.Count > 0)
                {
                    var ds = dataServices.ListSiteServiceCodesBySiteCarrier(SiteName.SelectedItem.Text,
                        Carrier.SelectedItem.Text);
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        Service.DataSource = ds.Tables[0];
                        Service.DataTextField = "SiteServiceCode";
                        Service.DataMember = "SiteServiceCode";

                        Service.DataBind();
                        Service.Items.Insert(0, "--ALL--");
                        // Skips the empty binding below once real services are bound.
                        return;
                    }
                }
            }

            Service.DataSource = new string[] { };
            Service.DataBind();
        }

        protected void BindBundleIds()
        {
            // Offers only three of the bundles in bundleIds, plus a "--Select--" placeholder at
            // index 0. GetConditionFromPage stores the selected text, and BindSelectedToForm finds
            // the item by that same text.
            var items = new List<ListItem>{
                new ListItem {Text = "--Select--", Value = null},
                new ListItem {Text = "Return Protection", Value = "3"},
                new ListItem {Text = "Purchase Protection", Value = "5"},
                new ListItem {Text = "Purchase & Return Protection", Value = "10"}
            };

            BundleId.DataSource = items;
            BundleId.DataTextField = "Text";
            BundleId.DataValueField = "Value";
            BundleId.DataBind();
            BundleId.SelectedIndex = 0;
        }

        protected void BindConditions()
        {
            // No placeholder here, so index 0 ("OrderNumber") is the default condition field.
            var items = new List<string>
            {
                "OrderNumber",
                "ShipmentNumber",
                "InternalShipmentNumber",
                "CustomerPreference",
                "ActualService",
                "RequestedService",
                "ProductCode",
                "ActualWeight",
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

            Condition.DataSource = items;
            Condition.DataBind();
            Condition.SelectedIndex = 0;
        }

        protected void BindTransactionReferences()
        {
            // "--Select--" comes first; NullOrValue turns it into an empty string when the form is
            // read.
            var items = new List<string>
            {
                "--Select--",
                "OrderNumber",
                "ShipmentNumber",
                "InternalShipmentNumber",
                "ProductCode",
                "ShipToCustomer",
                "ShipToReference",
                "FromReference",
                "ReferenceP1",
                "ReferenceP2",
                "ReferenceS1",
                "ReferenceS2",
                "ReferenceS3",
                "ReferenceS4"
            };

            TransactionReference.DataSource = items;
            TransactionReference.DataBind();
            TransactionReference.SelectedIndex = 0;
        }

        protected void BindReportingReferences()
        {
            // Same entries as the transaction references, with the same placeholder handling.
            var items = new List<string>
            {
                "--Select--",
                "OrderNumber",
                "ShipmentNumber",
                "InternalShipmentNumber",
                "ProductCode",
                "ShipToCustomer",
                "ShipToReference",
                "FromReference",
                "ReferenceP1",
                "ReferenceP2",
                "ReferenceS1",
                "ReferenceS2",
                "ReferenceS3",
                "ReferenceS4"
            };

            ReportingReference.DataSource = items;
            ReportingReference.DataBind();
            ReportingReference.SelectedIndex = 0;
        }

        protected void BindOperators()
        {
            // Binding a dictionary yields key/value pairs: "Value" is the label shown and "Key" is
            // the enum name stored as the item value, e.g. text "Is True", value "True".
            Operator.DataSource = DisplayableOperators;
            Operator.DataTextField = "Value";
            Operator.DataValueField = "Key";
            Operator.DataBind();
            Operator.SelectedIndex = 0;
        }

        protected void BindDeclaredValueType()
        {
            DeclaredValueTypeDD.DataSource = DeclaredValueTypes;
            DeclaredValueTypeDD.DataTextField = "Value";
            DeclaredValueTypeDD.DataValueField = "Key";
            DeclaredValueTypeDD.DataBind();
            DeclaredValueTypeDD.SelectedIndex = 0;
        }

        /// <summary>
        /// Must run after FormIsValid, which rewrites an empty minimum to "0" and rejects
        /// non-numeric input, so decimal.Parse here does not fail. Site, carrier and service are
        /// read by item value, which for these text-only bindings equals the text, so "--ALL--" is
        /// stored literally.
        /// </summary>
        protected AssurantCondition GetConditionFromPage()
        {
            // Placeholder selections become empty strings; any other selection passes through as
            // its text.
            var transactionReference = NullOrValue(TransactionReference.SelectedItem.Text);
            var reportingReference = NullOrValue(ReportingReference.SelectedItem.Text);
            var bundleId = NullOrValue(BundleId.SelectedItem.Text);

            var condition = new AssurantCondition
            {
                SiteName = SiteName.SelectedItem.Value,
                Carrier = Carrier.SelectedItem.Value,
                Service = Service.SelectedItem.Value,
                Condition = Condition.SelectedItem.Text,
                Operator = (ConditionOperators) Enum.Parse(typeof (ConditionOperators), Operator.SelectedItem.Value),
                Value = ConditionValue.Text,
                MinimumDeclaredValue = decimal.Parse(MinimumDeclaredValue.Text),
                BundleId = bundleId,
                TransactionReference = transactionReference,
                ReportingReference = reportingReference,
                Enabled = bool.Parse(Enabled.SelectedItem.Text),
                Description = Description.Text,
                DeclaredValueType = (DeclaredValueType) Enum.Parse(typeof (DeclaredValueType), DeclaredValueTypeDD.SelectedItem.Value)
            };

            return condition;
        }

        /// <summary>
        /// Returns string.Empty rather than null for "--Select--" in any letter case; all other
        /// text is returned unchanged.
        /// </summary>
        protected string NullOrValue(string text)
        {
            return text.Equals("--Select--", StringComparison.InvariantCultureIgnoreCase) ? string.Empty : text;
        }

        /// <summary>
        /// Builds the condition from the current form state and hands it to the data source.
        /// </summary>
        protected void AddCondition(AssurantSettingsDataSource datasource, IEnumerable<AssurantCondition> conditions,
            string siteName, string carrier, string service)
        {
            var condition = GetConditionFromPage();
            datasource.AddCondition(condition);
        }

        /// <summary>
        /// "Has Value" and "Is True" take no operand, so the value box is disabled for them; the
        /// match is made on the displayed label.
        /// </summary>
        protected void ToggleValueVisibility()
        {
            if (new[] {"Has Value", "Is True"}.Contains(Operator.SelectedItem.Text, StringComparer.InvariantCultureIgnoreCase))
                ConditionValue.Enabled = false;
            else
                ConditionValue.Enabled = true;
        }

        /// <summary>
        /// Each failed check marks its own CustomValidator and keeps going, so every error shows at
        /// once instead of only the first.
        /// </summary>
        protected bool FormIsValid()
        {
            var isValid = true;

            // An empty carrier list means the selected site has no carriers to attach the
            // condition to.
            if (Carrier.Items == null || Carrier.Items.Count == 0)
            {
                CarrierValidator.IsValid = false;
                isValid = false;
            }

            if (Service.Items == null || Service.Items.Count == 0)
            {
                ServiceValidator.IsValid = false;
                isValid = false;
            }

            // The five operators that compare against an operand require a non-empty value.
            if (new[] { "Begins With", "Ends With", "Equals", "Less Than", "Greater Than" }.Contains(Operator.SelectedItem.Text, StringComparer.InvariantCultureIgnoreCase))
            {
                if (string.IsNullOrEmpty(ConditionValue.Text))
                {
                    ValueValidator.IsValid = false;
                    isValid = false;
                }

                // Ordered comparisons also need a numeric operand, e.g. "12.5" passes and "abc"
                // fails.
                if (Operator.SelectedItem.Text.Equals("Less Than") || Operator.SelectedItem.Text.Equals("Greater Than"))
                {
                    decimal value;
                    if (!decimal.TryParse(ConditionValue.Text, out value))
                    {
                        ValueValidator.IsValid = false;
                        isValid = false;
                    }
                }
            }

            // An empty box is rewritten to "0" so the record always has a minimum and the later
            // decimal.Parse succeeds.
            var minimum = new decimal();
            if (string.IsNullOrEmpty(MinimumDeclaredValue.Text))
            {
                MinimumDeclaredValue.Text = minimum.ToString();
            }
            // When TryParse fails, minimum is left at 0, so the negative check below does not flag
            // the same input a second time.
            if (!decimal.TryParse(MinimumDeclaredValue.Text, out minimum))
            {
                MinimumDeclaredValueValidator.IsValid = false;
                isValid = false;
            }
            // Negative minimums are rejected: "-5" parses to -5 and fails, while "0" passes.
            if (minimum < 0)
            {
                MinimumDeclaredValueValidator.IsValid = false;
                isValid = false;
            }

            return isValid;
        }

        protected void AssurantConditionsGrid_PageIndexChanging(object sender, System.Web.UI.WebControls.GridViewPageEventArgs e)
        {
            // Only the page index is set; the grid rebinds through its data source control.
            AssurantConditionsGrid.PageIndex = e.NewPageIndex;
        }

        protected void SiteName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A new site changes the carrier list, so services are rebound too by reusing the
            // carrier handler.
            BindCarriers();

            Carrier_SelectedIndexChanged(sender, e);
        }

        protected void Carrier_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindServices();
        }

        /// <summary>
        /// Maps a stored bundle number to its label, e.g. "10" gives "Purchase &amp; Return
        /// Protection". An empty value, or a number not in bundleIds such as "11", gives an empty
        /// string.
        /// </summary>
        protected string EvaluateBundleId(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                var bundle = bundleIds.FirstOrDefault(x => x.Value == value);
                if (bundle != null)
                {
                    return bundle.Text;
                }
            }

            return string.Empty;
        }

        protected void BindSelectedToForm()
        {
            // A missing or non-integer ID returns quietly, leaving the pane as ClearEditPane left
            // it.
            var idText = Request.QueryString.Get("ID");
            if (string.IsNullOrEmpty(idText)) return;
            int id;
            if (!int.TryParse(idText, out id)) return;

            // If no condition has this ID, the pane stays cleared.
            var condition = AssurantSettingsDataSource.Instance.GetConditionByID(id);
            if (condition != null)
            {
                AssurantConditionID.Text = condition.AssurantConditionID.ToString();

                Description.Text = condition.Description;
                // Order matters: the site is selected before BindCarriers, and the carrier before
                // BindServices, because each list is loaded from the selection before it.
                AppHelper.SetListSelectionByText(SiteName, condition.SiteName);

                BindCarriers();
                AppHelper.SetListSelectionByText(Carrier, condition.Carrier);

                BindServices();
                AppHelper.SetListSelectionByText(Service, condition.Service);

                AppHelper.SetListSelectionByText(Condition, condition.Condition);
                // Operators are matched by enum name against item values, not by label.
                AppHelper.SetListSelectionByValue(Operator, condition.Operator.ToString());

                AppHelper.SetListSelectionByValue(DeclaredValueTypeDD, condition.DeclaredValueType.ToString());

                ConditionValue.Text = condition.Value;

                MinimumDeclaredValue.Text = condition.MinimumDeclaredValue.ToString();

                // Matched by text because the bundle text is what gets saved; an unknown value
                // falls back to the placeholder at index 0.
                var item = BundleId.Items.FindByText(condition.BundleId);
                BundleId.SelectedIndex = item == null ? 0 : BundleId.Items.IndexOf(item);

                AppHelper.SetListSelectionByText(TransactionReference, condition.TransactionReference);
                AppHelper.SetListSelectionByText(ReportingReference, condition.ReportingReference);
                // bool.ToString gives "True" or "False", so the Enabled list must contain items
                // with exactly that text.
                AppHelper.SetListSelectionByText(Enabled, condition.Enabled.ToString());
            }
        }

        protected void assurantConditionsDataSource_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            // Passes the filter box text to the data source's select method as its "filterText"
            // parameter.
            e.InputParameters["filterText"] = filter.Text;
        }

        protected void AssurantConditionsGrid_PreRender(object sender, EventArgs e)
        {
            // Forces the bottom pager row to show even when the grid would hide it, such as when
            // all rows fit on one page.
            var pagerRow = AssurantConditionsGrid.BottomPagerRow;
            if (pagerRow != null && !pagerRow.Visible)
            {
                pagerRow.Visible = true;
            }
        }

        protected void AssurantConditionsGrid_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Enables the pane, loads the selected record into it, then swaps to the Save/Delete
            // buttons.
            ClearEditPane(true);
            BindSelectedToForm();
            SetEditButtons();
        }

        protected void addNewCondition_Click(object sender, EventArgs e)
        {
            // Shows a single placeholder row labelled "New Condition" so the grid has a selected
            // row while the pane is used for input.
            ClearEditPane(true);

            var conditions = new List<AssurantCondition>();
            var newCondition = new AssurantCondition
            {
                SiteName = "New Condition"
            };
            conditions.Add(newCondition);
            AssurantConditionsGrid.DataSource = conditions;
            // DataSourceID must be cleared before DataSource is assigned; ASP.NET rejects a
            // control that has both set.
            AssurantConditionsGrid.DataSourceID = null;
            AssurantConditionsGrid.DataBind();
            // Hides the fourth cell of the placeholder row, which depends on the column order
            // defined in the page markup.
            AssurantConditionsGrid.Rows[0].Cells[3].Visible = false;
            AssurantConditionsGrid.SelectedIndex = 0;

            SetAddNewButtons();
        }

        protected void filterButton_Click(object sender, EventArgs e)
        {
            ClearEditPane(false);
            // Reattaches the grid to its data source control, then returns to the first page of
            // the filtered results.
            AssurantConditionsGrid.SelectedIndex = -1;
            AssurantConditionsGrid.DataSourceID = "assurantConditionsDataSource";
            AssurantConditionsGrid.DataBind();
            AssurantConditionsGrid.SetPageIndex(0);
        }

        protected void ButtonAddNew_Click(object sender, System.EventArgs e)
        {
            // Nothing is written unless every validator passes.
            if (!FormIsValid()) return;

            var ds = AssurantSettingsDataSource.Instance;

            var conditions = ds.GetConditions();
            // The new condition is added only when GetConditions returns a list.
            if (conditions != null)
            {
                AddCondition(ds, conditions, SiteName.SelectedItem.Text, Carrier.SelectedItem.Text, Service.SelectedItem.Text);
            }

            // Resets the pane and reattaches the grid so the list shows stored data again.
            ClearEditPane(false);
            AssurantConditionsGrid.SelectedIndex = -1;
            AssurantConditionsGrid.DataSourceID = "assurantConditionsDataSource";
            AssurantConditionsGrid.DataBind();
        }

        protected void ButtonSave_Click(object sender, System.EventArgs e)
        {
            if (!FormIsValid()) return;

            var updateCondition = GetConditionFromPage();
            // The ID comes from the label filled by BindSelectedToForm; an empty label makes
            // Convert.ToInt32 throw.
            updateCondition.AssurantConditionID = Convert.ToInt32(AssurantConditionID.Text);
            AssurantSettingsDataSource.Instance.UpdateCondition(updateCondition);

            ClearEditPane(false);
            AssurantConditionsGrid.SelectedIndex = -1;
            AssurantConditionsGrid.DataSourceID = "assurantConditionsDataSource";
            AssurantConditionsGrid.DataBind();
        }

        protected void ButtonCancel_Click(object sender, System.EventArgs e)
        {
            ClearEditPane(false);
            AssurantConditionsGrid.SelectedIndex = -1;
            AssurantConditionsGrid.DataSourceID = "assurantConditionsDataSource";
            AssurantConditionsGrid.DataBind();
        }

        protected void ButtonDeleteCommand_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
        {
            // Removes the record whose ID was loaded into the pane, then rebinds the grid through
            // its current data source.
            AssurantSettingsDataSource.Instance.RemoveCondition(Convert.ToInt32(AssurantConditionID.Text));

            ClearEditPane(false);
            AssurantConditionsGrid.SelectedIndex = -1;
            AssurantConditionsGrid.DataBind();
        }

        /// <summary>
        /// Rebinds sites, carriers and services in that order because each depends on the previous
        /// selection. The fixed lists are then reset to their defaults and the text boxes are
        /// emptied.
        /// </summary>
        protected void ClearEditPane(bool enabled)
        {
            BindSites();
            BindCarriers();
            BindServices();
            BindConditions();
            BindOperators();
            BindDeclaredValueType();
            BindBundleIds();
            BindTransactionReferences();
            BindReportingReferences();

            ConditionValue.Text = string.Empty;
            MinimumDeclaredValue.Text = string.Empty;
            Description.Text = string.Empty;

            // Disabling the container turns off input for the whole edit pane when enabled is
            // false.
            EditPane.Disabled = !enabled;
        }

        /// <summary>
        /// Shows Add New and Cancel and hides Save and Delete, which need a loaded record.
        /// </summary>
        protected void SetAddNewButtons()
        {
            ButtonAddNew.Visible = true;
            ButtonAddNew.Enabled = true;
            ButtonCancel.Visible = true;
            ButtonCancel.Enabled = true;
            ButtonSave.Enabled = false;
            ButtonSave.Visible = false;
            ButtonDelete.Enabled = false;
            ButtonDelete.Visible = false;
        }

        /// <summary>
        /// Shows Save and Delete for the loaded record and hides Add New and Cancel.
        /// </summary>
        protected void SetEditButtons()
        {
            ButtonAddNew.Enabled = false;
            ButtonAddNew.Visible = false;
            ButtonCancel.Enabled = false;
            ButtonCancel.Visible = false;
            ButtonSave.Visible = true;
            ButtonSave.Enabled = true;
            ButtonDelete.Visible = true;
            ButtonDelete.Enabled = true;
        }
    }
}
