/*
 * Edits the settings of one carrier account in a web form. On the first request it fills the
 * drop-down lists from enum member names and a fixed set of reference fields. On every request
 * that has stored properties it copies them into the controls. It then turns control groups on or
 * off from the rating and tracking number type choices. GetAccountProperties reads the controls
 * back into a GenAccountProperties, and the reset button sends those values to a service. The
 * lists must be filled before values are loaded, because loading selects items by value and an
 * absent item cannot be selected.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources.Logging;
using WeltaZo.ManagementConsole.Components;

namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    public partial class GenAccountControl : AccountPropertiesUserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Lists are filled only on the first request; on postbacks their items come back from
            // view state, so binding again would throw away the posted selection.
            if (Page.IsPostBack == false)
            {
                // Runs before LoadAccountProperties because assigning SelectedValue on the
                // reference lists needs their items to exist already.
                InitReferenceLists();

                // Enum.GetNames makes each item's text and value the member name, which is what
                // RatingType and GetAccountProperties later hand to Enum.Parse.
                ratingDropDown.DataSource = 
                    Enum.GetNames(typeof(RatingTypeOptions));
                ratingDropDown.DataBind();

                packageRateWeightBreakDropDown.DataSource =
                    Enum.GetNames(typeof(PackageRateWeightBreakOption));
                packageRateWeightBreakDropDown.DataBind();

                trackingNumberTypeDropDown.DataSource =
                    Enum.GetNames(typeof(TrackingNumberTypeOption));
                trackingNumberTypeDropDown.DataBind();

                trackingNumberFormDropDown.DataSource =
                    Enum.GetNames(typeof(TrackingNumberFormOption));
                trackingNumberFormDropDown.DataBind();

                levelDropDown.DataSource =
                    Enum.GetNames(typeof (ProNumberAssignmentOption));
                levelDropDown.DataBind();

                checkDigitDropDown.DataSource =
                    Enum.GetNames(typeof (ProNumerCheckDigitOption));
                checkDigitDropDown.DataBind();

                labelTemplateDropDown.DataSource =
                    Enum.GetNames(typeof (LabelTemplateOption));
                labelTemplateDropDown.DataBind();

                dataFormatDropDown.DataSource =
                    Enum.GetNames(typeof (CloseDataOption));
                dataFormatDropDown.DataBind();

                transmissionTypeDropDown.DataSource =
                    Enum.GetNames(typeof (TransmissionType));
                transmissionTypeDropDown.DataBind();
            }

            // Runs on postbacks as well as the first request, whenever an account item is present.
            if (AccountProperties != null && AccountProperties.Item != null)
            {
                var properties = AccountProperties.Item as GenAccountProperties;

                LoadAccountProperties(properties);
            }

            // Comes after loading so enablement follows the loaded rating and tracking type; later
            // changes go through the two SelectedIndexChanged handlers.
            if (Page.IsPostBack == false)
            {
                SetAvailability();
            }
        }

        /// <summary>
        /// Resets IsValid on each call, so a form that failed before can pass once corrected; both
        /// prefix checks mark the same validator.
        /// </summary>
        public override void Validate()
        {
            IsValid = true;

            // A company name is required only when the rating type is Freight; with Package or
            // None an empty box passes.
            if (RatingType == RatingTypeOptions.Freight &&
                freightCompanyTextBox.Text.Length == 0)
            {
                FreightCompanyRequired.IsValid = false;

                IsValid = false;
            }

            // An empty prefix skips both checks, so no prefix is allowed.
            if (!string.IsNullOrEmpty(trackingNumberPrefixTextBox.Text))
            {
                // The limit is six characters, e.g. "ABC123" passes and "ABC1234" fails.
                if (trackingNumberPrefixTextBox.Text.Length > 6)
                {
                    TnPrefixAlphaNumeric6.IsValid = false;

                    IsValid = false;
                }

                // Any character that is not a letter or digit fails, e.g. "AB-12";
                // Char.IsLetterOrDigit also accepts non-Latin letters.
                if (trackingNumberPrefixTextBox.Text.Any(x => !Char.IsLetterOrDigit(x)))
                {
                    TnPrefixAlphaNumeric6.IsValid = false;

                    IsValid = false;
                }
            }
        }

        /// <summary>
        /// Replaces the account's properties with the current form values before validating, so
        /// this change happens even when validation then fails.
        /// </summary>
        protected void resetProNumbersButton_Click(object sender, EventArgs e)
        {
            Account.AccountProperties = new AccountProperties();

            Account.AccountProperties.Item = GetAccountProperties();
            var properties = Account.AccountProperties.Item as GenAccountProperties;

            if (properties == null) return;

            // When invalid, no request is sent and no script is registered; the marked validators
            // show the problem instead.
            Validate();
            
            if (IsValid)
            {
                var success = false;
                var message = string.Empty;

                // The pro number range is sent as a query-style string, e.g. Begin "1000" and End
                // "1999" give "Reset=true&Begin=1000&End=1999".
                var data = String.Format("Reset=true&Begin={0}&End={1}", properties.ProNumberBegin, properties.ProNumberEnd);

                try
                {
                    // Identifies the account by carrier abbreviation, name, number and site, and
                    // passes an empty string as the fifth argument.
                    var response = ServiceHelper.ProcessMessage(Account.CarrierAbbreviation, Account.AccountName, Account.AccountNumber, Account.SiteName, string.Empty, "Reset Pro Numbers", data);

                    // Four outcomes: no response, success, failure with messages, and failure
                    // without messages; only a true Result counts as success.
                    if (response == null)
                    {
                        message = "Transaction failed. No response from service.";
                    }
                    else if (response.Result)
                    {
                        message = "Connection Successful.";

                        success = true;
                    }
                    else if (response.Messages != null && response.Messages.Count() > 0)
                    {
                        // When the service returns several messages, only the last one's
                        // description is shown.
                        message = response.Messages.Last().Description;
                    }
                    else
                    {
                        message = "Transaction failed. No response from service.";
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are logged and turned into a generic message, so the page still
                    // registers the failure script instead of surfacing an error.
                    var logger = new SimpleLogging();

                    logger.Log(ex);

                    message = "Transaction failed. An unexpected error occurred.";
                }

                if (success)
                {
                    // Both branches use the same script key and type, so only one of the two
                    // scripts is registered per request; the button's client id is passed as a
                    // "#id" selector.
                    Page.ClientScript.RegisterStartupScript(GetType(),
                                                            "Javascript",
                                                            String.Format("javascript:ShowAccountDetailSuccess(\"#{0}\");",
                                                                          resetProNumbers.ClientID), true);
                }
                else
                {
                    // JavaScriptStringEncode escapes quotes and similar characters so a service
                    // message cannot break the generated script string.
                    Page.ClientScript.RegisterStartupScript(GetType(),
                                                            "Javascript",
                                                            String.Format("javascript:ShowAccountDetailFailure(\"#{0}\", \"{1}\");",
                                                                          resetProNumbers.ClientID, HttpUtility.JavaScriptStringEncode(message)),
                                                            true);   
                }
            }
        }

        /// <summary>
        /// Reads every control, disabled or not, into a new properties object. Each drop-down's
        /// Text is its selected value, an enum member name, and Enum.Parse throws if that text is
        /// not a member name. The three rating choices map onto two flags: None gives Rated false,
        /// Package gives Rated true with FreightRateActive false, and Freight sets both true.
        /// SetRatingType reverses this mapping. Pro number fields stay as raw strings, and the
        /// reference field lists give their stored table.column value, or an empty string for None.
        /// </summary>
        public override object GetAccountProperties()
        {
            return new GenAccountProperties
                       {
                           Rated = (RatingType != RatingTypeOptions.None),
                           PackageRateWeightBreak =
                               (PackageRateWeightBreakOption)
                               Enum.Parse(typeof (PackageRateWeightBreakOption),
                                          packageRateWeightBreakDropDown.Text),

                           TrackingNumberType =
                               (TrackingNumberTypeOption) Enum.Parse(typeof (TrackingNumberTypeOption),
                                                                     trackingNumberTypeDropDown.Text),

                           TrackingNumberForm =
                               (TrackingNumberFormOption) Enum.Parse(typeof(TrackingNumberFormOption),
                                                                     trackingNumberFormDropDown.Text),

                           TrackingNumberPrefix =
                               trackingNumberPrefixTextBox.Text,

                           FreightRateActive = (RatingType == RatingTypeOptions.Freight),

                           FreightCompany = freightCompanyTextBox.Text,

                           FreightDiscount =
                               FormHelper.GetDecimalValue(freightDiscountTextBox,
                                                          decimal.Zero),

                           ProNumberRequired = ProNumberRequired.Checked,

                           ProNumberRollover = proNumberRollover.Checked,

                           ProNumberBegin = proNumberBeginTextBox.Text,

                           ProNumberEnd = proNumberEndTextBox.Text,

                           ProNumberCurrent = proNumberCurrentTextBox.Text,

                           ProNumberLength = proNumberLengthTextBox.Text,

                           ProNumberFixedSuffix = suffixTextBox.Text,

                           ProNumberFixedPrefix = prefixTextBox.Text,

                           ProNumberIncrement = sequenceTextBox.Text,

                           ProNumberLevel =
                               (ProNumberAssignmentOption)
                               Enum.Parse(typeof (ProNumberAssignmentOption),
                                          levelDropDown.Text),

                           ProNumerCheckDigit =
                               (ProNumerCheckDigitOption)
                               Enum.Parse(typeof (ProNumerCheckDigitOption),
                                          checkDigitDropDown.Text),

                           MeterNumber = meterNumberTextBox.Text,

                           FtpUrl = ftpUrlTextBox.Text,

                           FtpUserName = ftpUserNameTextBox.Text,

                           FtpPassword = ftpPasswordTextBox.Text,

                           LabelRef1Text = labelRefText1TextBox.Text,
                           LabelRef1Field = labelRef1DropDownList.SelectedValue,

                           LabelRef2Text = labelRefText2TextBox.Text,
                           LabelRef2Field = labelRef2DropDownList.SelectedValue,

                           LabelRef3Text = labelRefText3TextBox.Text,
                           LabelRef3Field = labelRef3DropDownList.SelectedValue,

                           QRReferenceField = qrReferenceDropDown.SelectedValue,

                           LabelTemplateOption =
                               (LabelTemplateOption)
                               Enum.Parse(typeof (LabelTemplateOption),
                                          labelTemplateDropDown.Text),

                           CloseDataOption =
                               (CloseDataOption)
                               Enum.Parse(typeof (CloseDataOption),
                                          dataFormatDropDown.Text),

                           TransmissionType =
                               (TransmissionType)Enum.Parse(typeof (TransmissionType),
                                                            transmissionTypeDropDown.Text)
                       };
        }

        /// <summary>
        /// Copies stored values into the controls. Enum values are matched by name through
        /// SetListSelection, while the reference lists are set by SelectedValue and must hold a
        /// matching item.
        /// </summary>
        private void LoadAccountProperties(GenAccountProperties account)
        {
            SetRatingType(account);

            trackingNumberPrefixTextBox.Text = account.TrackingNumberPrefix;

            SetListSelection(trackingNumberFormDropDown,
                             account.TrackingNumberForm);

            SetListSelection(trackingNumberTypeDropDown,
                             account.TrackingNumberType);

            SetListSelection(packageRateWeightBreakDropDown,
                             account.PackageRateWeightBreak);

            freightCompanyTextBox.Text = account.FreightCompany;

            // A null discount shows as "0.00"; the format keeps two decimals and at least one
            // integer digit, e.g. 12.5 gives "12.50" and 0.5 gives "0.50".
            freightDiscountTextBox.Text = String.Format("{0:#0.00}", account.FreightDiscount.GetValueOrDefault());

            // Null flags show as unchecked because GetValueOrDefault returns false.
            ProNumberRequired.Checked = account.ProNumberRequired.GetValueOrDefault();

            proNumberRollover.Checked = account.ProNumberRollover.GetValueOrDefault();

            proNumberBeginTextBox.Text = account.ProNumberBegin;

            proNumberEndTextBox.Text = account.ProNumberEnd;

            proNumberCurrentTextBox.Text = account.ProNumberCurrent;

            proNumberLengthTextBox.Text = account.ProNumberLength;

            suffixTextBox.Text = account.ProNumberFixedSuffix;

            prefixTextBox.Text = account.ProNumberFixedPrefix;

            sequenceTextBox.Text = account.ProNumberIncrement;

            SetListSelection(levelDropDown, account.ProNumberLevel);

            SetListSelection(checkDigitDropDown, account.ProNumerCheckDigit);

            meterNumberTextBox.Text = account.MeterNumber;

            ftpUrlTextBox.Text = account.FtpUrl;

            ftpUserNameTextBox.Text = account.FtpUserName;

            ftpPasswordTextBox.Text = account.FtpPassword;

            labelRefText1TextBox.Text = account.LabelRef1Text;
            // Values saved by GetAccountProperties are always either an item value or the empty
            // None value.
            labelRef1DropDownList.SelectedValue = account.LabelRef1Field;

            labelRefText2TextBox.Text = account.LabelRef2Text;
            labelRef2DropDownList.SelectedValue = account.LabelRef2Field;

            labelRefText3TextBox.Text = account.LabelRef3Text;
            labelRef3DropDownList.SelectedValue = account.LabelRef3Field;

            qrReferenceDropDown.SelectedValue = account.QRReferenceField;

            SetListSelection(labelTemplateDropDown,
                             account.LabelTemplateOption);

            SetListSelection(dataFormatDropDown,
                             account.CloseDataOption);

            SetListSelection(transmissionTypeDropDown, account.TransmissionType);
        }

        /// <summary>
        /// FreightRateActive is read only when Rated is true, so a freight flag on an unrated
        /// account still shows None.
        /// </summary>
        protected void SetRatingType(GenAccountProperties account)
        {
            if (account.Rated.GetValueOrDefault())
            {
                if (account.FreightRateActive.GetValueOrDefault())
                {
                    SetListSelection(ratingDropDown,
                                     RatingTypeOptions.Freight);
                }
                else
                {
                    SetListSelection(ratingDropDown,
                                     RatingTypeOptions.Package);
                }
            }
            else
            {
                SetListSelection(ratingDropDown,
                                 RatingTypeOptions.None);
            }
        }

        /// <summary>
        /// Parsed anew on every read from the selected item, so it always reflects the current
        /// posted choice.
        /// </summary>
        protected RatingTypeOptions RatingType
        {
            get { return (RatingTypeOptions) Enum.Parse(typeof (RatingTypeOptions), ratingDropDown.Text); }
        }

        /// <summary>
        /// Matches by the value's ToString, which for an enum is its member name, e.g.
        /// TrackingNumberTypeOption.ProNumber matches item value "ProNumber". Clearing first leaves
        /// exactly one item selected; if nothing matches, nothing is marked and the DropDownList
        /// falls back to its first item.
        /// </summary>
        protected void SetListSelection<T>(DropDownList list, T value)
        {
            // A null list is ignored rather than throwing.
            if (list == null) return;

            list.ClearSelection();

            var item = list.Items.FindByValue(value.ToString());

            if (item != null)
            {
                item.Selected = true;
            }
        }

        protected void InitReferenceLists()
        {
            // The three label reference lists and the QR reference list share the same choices.
            var lists = new [] {labelRef1DropDownList, labelRef2DropDownList, labelRef3DropDownList, qrReferenceDropDown};

            foreach (var list in lists)
            {
                // Clearing first keeps repeated calls from duplicating items.
                list.Items.Clear();

                // Each list gets freshly created items from its own call, since selecting a
                // ListItem object shared between lists would select it in all of them.
                list.Items.AddRange(AvailableReferenceFields());

                // Inserted after the sorted fields so None always stays at the top, with an empty
                // value meaning no field.
                list.Items.Insert(0, None);
            }
        }

        /// <summary>
        /// Builds new ListItem objects on each call, pairing a display name with a table.column
        /// value, sorted by display name so "FromReference" precedes "InternalShipmentNumber".
        /// </summary>
        protected ListItem[] AvailableReferenceFields()
        {
            return ((from x in
                          new []
                              {
                                  new ListItem("OrderNumber", "rstOrders.OrderNumber"),
                                  new ListItem("FromReference", "rstShipments.FromReference"),
                                  new ListItem("InternalShipmentNumber", "rstShipments.InternalShipmentNumber"),
                                  new ListItem("ProductCode", "rstShipments.ProductCode"),
                                  new ListItem("ReferenceS1", "rstShipments.ReferenceS1"),
                                  new ListItem("ReferenceS2", "rstShipments.ReferenceS2"),
                                  new ListItem("ReferenceS3", "rstShipments.ReferenceS3"),
                                  new ListItem("ReferenceS4", "rstShipments.ReferenceS4"),
                                  new ListItem("ShipmentNumber", "rstShipments.ShipmentNumber"),
                                  new ListItem("ShipToCustomer", "rstShipments.ShipToCustomer"),
                                  new ListItem("ShipToReference", "rstShipments.ShipToReference"),
                                  new ListItem("PackageNumber", "rstPackages.PackageNumber"),
                                  new ListItem("Packer", "rstPackages.Packer"),
                                  new ListItem("Picker", "rstPackages.Picker"),
                                  new ListItem("ReferenceP1", "rstPackages.ReferenceP1"),
                                  new ListItem("ReferenceP2", "rstPackages.ReferenceP2"),
                                  new ListItem("Shipper", "rstPackages.Shipper")                                  
                              }
                      orderby x.Text
                      select x)).ToArray();
        }

        /// <summary>
        /// Returns a new item on each read for the same reason the field items are rebuilt per
        /// list.
        /// </summary>
        protected ListItem None
        {
            get { return new ListItem("None", String.Empty); }
        }

        protected void ratingDropDown_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetAvailability();
        }

        /// <summary>
        /// Enables the package weight break only for Package rating. It then enables either the
        /// tracking number group or the pro number group, or neither, from the selected tracking
        /// number type.
        /// </summary>
        protected void SetAvailability()
        {
            if (RatingType == RatingTypeOptions.Package)
            {
                packageRateWeightBreakDropDown.Enabled = true;
            }
            else
            {
                packageRateWeightBreakDropDown.Enabled = false;
            }

            var trackingNumberType = (TrackingNumberTypeOption)Enum.Parse(typeof (TrackingNumberTypeOption),
                                                                          trackingNumberTypeDropDown.Text);

            // There is no default branch, so a type other than these three leaves both groups as
            // they were.
            switch (trackingNumberType)
            {
                case TrackingNumberTypeOption.TrackingNumber:
                    SetProNumberAvailability(false);

                    SetTrackingNumberAvailability(true);
                    break;

                case TrackingNumberTypeOption.ProNumber:
                    SetProNumberAvailability(true);

                    SetTrackingNumberAvailability(false);
                    break;

                case TrackingNumberTypeOption.None:
                    SetProNumberAvailability(false);

                    SetTrackingNumberAvailability(false);
                    break;
            }
        }

        /// <summary>
        /// Covers the tracking number form and prefix controls.
        /// </summary>
        protected void SetTrackingNumberAvailability(bool enable)
        {
            trackingNumberFormDropDown.Enabled = enable;

            trackingNumberPrefixTextBox.Enabled = enable;
        }

        /// <summary>
        /// Covers all pro number inputs and the reset button, so pro numbers cannot be reset unless
        /// the pro number group is active.
        /// </summary>
        protected void SetProNumberAvailability(bool enable)
        {
            ProNumberRequired.Enabled = enable;

            proNumberRollover.Enabled = enable;

            proNumberBeginTextBox.Enabled = enable;

            proNumberEndTextBox.Enabled = enable;

            proNumberCurrentTextBox.Enabled = enable;

            proNumberLengthTextBox.Enabled = enable;

            suffixTextBox.Enabled = enable;

            prefixTextBox.Enabled = enable;

            sequenceTextBox.Enabled = enable;

            levelDropDown.Enabled = enable;

            checkDigitDropDown.Enabled = enable;

            resetProNumbers.Enabled = enable;
        }

        /// <summary>
        /// Re-runs the same enablement logic as a rating change, since both selections affect which
        /// groups are available.
        /// </summary>
        protected void trackingNumberTypeDropDown_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetAvailability();
        }
    }
}
