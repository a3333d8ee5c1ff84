/*
 * Loads regional carrier settings from the WeltaZo database into the page's check boxes and text
 * boxes on the first request, and writes each setting back as soon as its control reports a
 * change. Every read goes through GetRegionalCarrierProperties, which runs one stored procedure
 * per carrier key and returns name/value rows. The Bind methods then match those rows to controls
 * by property name. Every write goes through SetRegionalCarrierProperty, which calls a second
 * stored procedure and then sends a change message through ServiceHelper. Each change handler
 * registers a client-side success or error notice; on failure a check box is flipped back and a
 * text box is cleared. The carrier key and property name used in a Bind method must match the ones
 * its handler writes exactly, or a saved value will not show on the next load.
 */
using WeltaZo.Integration.Resources;
using WeltaZo.ManagementConsole.Components;
using WeltaZo.Plugins.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WeltaZo.ManagementConsole.Views
{
    public partial class RegionalCarrierConfiguration : Page
    {
        /// <summary>
        /// Page_Load runs on every request, and before any control change events are raised. If the
        /// controls were re-bound on a postback, the database values would overwrite the state the
        /// user just posted, and the handler would then save the old value back. That is why
        /// loading happens only on the first request.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                // Each Bind call opens its own connection and runs the select once, so a first
                // load makes eight database round trips. No exception is caught here, so a failed
                // read fails the whole request. The order of calls has no effect because each
                // method writes a separate set of controls.
                this.BindAllProperties();
                this.BindCalProperties();
                this.BindEacProperties();
                this.BindLsoProperties();
                this.BindRsdProperties();
                this.BindDelProperties();
                this.BindDalsalorProperties();
                this.BindPosProperties();
            }
        }

        /// <summary>
        /// Reads the rows stored under the literal key "*", which is the same key the three
        /// SortPackageDimensions handlers write, and sets the matching check boxes.
        /// </summary>
        protected void BindAllProperties()
        {
            IEnumerable<RegionalCarrierProperty> regionalCarrierProperties = this.GetRegionalCarrierProperties("*");

            foreach (RegionalCarrierProperty regionalCarrierProperty in regionalCarrierProperties)
            {
                // Rows whose names are not listed fall to default and are ignored. If a name
                // occurs in more than one row, the last row read wins because each match
                // overwrites the control. A name with no row leaves the control at its markup
                // default.
                switch (regionalCarrierProperty.PropertyName)
                {
                    case "SortPackageDimensionsShipping":
                        // StringsAndNumbers.GetIndicator turns the stored text into a bool. The
                        // handlers store bool.ToString(), which is "True" or "False".
                        this.SortPackageDimensionsShipping.Checked = StringsAndNumbers.GetIndicator(regionalCarrierProperty.PropertyValue);
                        break;
                    case "SortPackageDimensionsRating":
                        this.SortPackageDimensionsRating.Checked = StringsAndNumbers.GetIndicator(regionalCarrierProperty.PropertyValue);
                        break;
                    case "SortPackageDimensionsSolmerenRating":
                        this.SortPackageDimensionsSolmerenRating.Checked = StringsAndNumbers.GetIndicator(regionalCarrierProperty.PropertyValue);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Fills the three CAL check boxes. The names matched here are the strings the Cal handlers
        /// save. For example, EvalShipWeightForMaxPackageWeight is saved from
        /// CalEvaluateEvalShipWeightForMaxPackageWeight.
        /// </summary>
        protected void BindCalProperties()
        {
            IEnumerable<RegionalCarrierProperty> regionalCarrierProperties = this.GetRegionalCarrierProperties("CAL");

            foreach (RegionalCarrierProperty regionalCarrierProperty in regionalCarrierProperties )
            {
                switch (regionalCarrierProperty.PropertyName)
                {
                    case "EvalDimWeightForAdditionalHandling":
                        this.CalEvaluateDimWeightForAdditionalHandling.Checked = StringsAndNumbers.GetIndicator(regionalCarrierProperty.PropertyValue);
                        break;
                    case "EvalShipWeightForMaxPackageWeight":
                        this.CalEvaluateEvalShipWeightForMaxPackageWeight.Checked = StringsAndNumbers.GetIndicator(regionalCarrierProperty.PropertyValue);
                        break;
                    case "AllowZeroDimension":
                        this.CalAllowZeroDimension.Checked = StringsAndNumbers.GetIndicator(regionalCarrierProperty.PropertyValue);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// EAC has one setting, so an if takes the place of a switch. The property name
        /// EvalDimWeightForAdditionalHandling is also used under CAL; only the carrier key passed
        /// to the select keeps the two rows apart.
        /// </summary>
        protected void BindEacProperties()
        {
            IEnumerable<RegionalCarrierProperty> regionalCarrierProperties = this.GetRegionalCarrierProperties("EAC");

            foreach (RegionalCarrierProperty regionalCarrierProperty in regionalCarrierProperties)
            {
                if (regionalCarrierProperty.PropertyName == "EvalDimWeightForAdditionalHandling")
                {
                    this.EacEvaluateDimWeightForAdditionalHandling.Checked = StringsAndNumbers.GetIndicator(regionalCarrierProperty.PropertyValue);
                }
            }
        }

        /// <summary>
        /// LSO stored names do not follow the control names. ExceedMaxLength feeds
        /// LsoAllowShippingOverMaximumDimensions, AHSecondSide feeds
        /// LsoEvalueWidthForAdditionalHandling, and AHSecondSideMinValue feeds
        /// LsoMinWidthForAdditionalHandling. The LSO handlers write under the same three names.
        /// </summary>
        protected void BindLsoProperties()
        {
            IEnumerable<RegionalCarrierProperty> regionalCarrierProperties = this.GetRegionalCarrierProperties("LSO");

            foreach (RegionalCarrierProperty regionalCarrierProperty in regionalCarrierProperties)
            {
                switch (regionalCarrierProperty.PropertyName)
                {
                    case "ExceedMaxLength":
                        this.LsoAllowShippingOverMaximumDimensions.Checked = StringsAndNumbers.GetIndicator(regionalCarrierProperty.PropertyValue);
                        break;
                    case "AHSecondSide":
                        this.LsoEvalueWidthForAdditionalHandling.Checked = StringsAndNumbers.GetIndicator(regionalCarrierProperty.PropertyValue);
                        break;
                    case "AHSecondSideMinValue":
                        // Text values pass through StringsAndNumbers.StringWithDigitsOnly before
                        // display. The handlers, by contrast, save the box text unchanged once it
                        // holds only digit characters.
                        this.LsoMinWidthForAdditionalHandling.Text = StringsAndNumbers.StringWithDigitsOnly(regionalCarrierProperty.PropertyValue);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// RSD has two numeric settings. DistanceToZoneBinValue also exists under DEL, and the
        /// carrier key alone tells them apart.
        /// </summary>
        protected void BindRsdProperties()
        {
            IEnumerable<RegionalCarrierProperty> regionalCarrierProperties = this.GetRegionalCarrierProperties("RSD");

            foreach (RegionalCarrierProperty regionalCarrierProperty in regionalCarrierProperties)
            {
                switch (regionalCarrierProperty.PropertyName)
                {
                    case "MaxDistanceForEstimate":
                        this.RsdMaxDistanceForEstimate.Text = StringsAndNumbers.StringWithDigitsOnly(regionalCarrierProperty.PropertyValue);
                        break;
                    case "DistanceToZoneBinValue":
                        this.RsdDistanceToZoneBinValue.Text = StringsAndNumbers.StringWithDigitsOnly(regionalCarrierProperty.PropertyValue);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Reads the DEL copy of DistanceToZoneBinValue into its own text box, separate from the
        /// RSD one.
        /// </summary>
        protected void BindDelProperties()
        {
            IEnumerable<RegionalCarrierProperty> regionalCarrierProperties = this.GetRegionalCarrierProperties("DEL");

            foreach (RegionalCarrierProperty regionalCarrierProperty in regionalCarrierProperties)
            {
                // Only this one name is read for DEL; any other DEL rows returned by the select
                // are skipped.
                if (regionalCarrierProperty.PropertyName == "DistanceToZoneBinValue")
                {
                    this.DelDistanceToZoneBinValue.Text = StringsAndNumbers.StringWithDigitsOnly(regionalCarrierProperty.PropertyValue);
                }
            }
        }

        /// <summary>
        /// Reads one flag and nine numbers for DALSALOR. Each case string is the exact property
        /// name its CheckedChanged or TextChanged handler saves.
        /// </summary>
        protected void BindDalsalorProperties()
        {
            IEnumerable<RegionalCarrierProperty> regionalCarrierProperties = this.GetRegionalCarrierProperties("DALSALOR");

            foreach (RegionalCarrierProperty regionalCarrierProperty in regionalCarrierProperties)
            {
                switch (regionalCarrierProperty.PropertyName)
                {
                    case "AutoProcessWeeklyFuelSurcharge":
                        this.DalsalorAutoProcessWeeklyFuelSurcharge.Checked = StringsAndNumbers.GetIndicator(regionalCarrierProperty.PropertyValue);
                        break;
                    case "MinWeightForAdditionalHandling":
                        this.DalsalorMinWeightForAdditionalHandling.Text = StringsAndNumbers.StringWithDigitsOnly(regionalCarrierProperty.PropertyValue);
                        break;
                    // The stored name ends in "Intl" while the control name ends in
                    // "International". The handler writes the short name, so this case finds it.
                    case "MinWeightForAdditionalHandlingIntl":
                        this.DalsalorMinWeightForAdditionalHandlingInternational.Text = StringsAndNumbers.StringWithDigitsOnly(regionalCarrierProperty.PropertyValue);
                        break;
                    case "MinLengthPlusGirthForAdditionalHandling":
                        this.DalsalorMinLengthPlusGirthForAdditionalHandling.Text = StringsAndNumbers.StringWithDigitsOnly(regionalCarrierProperty.PropertyValue);
                        break;
                    case "MinLengthForAdditionalHandling":
                        this.DalsalorMinLengthForAdditionalHandling.Text = StringsAndNumbers.StringWithDigitsOnly(regionalCarrierProperty.PropertyValue);
                        break;
                    case "MinWidthForAdditionalHandling":
                        this.DalsalorMinWidthForAdditionalHandling.Text = StringsAndNumbers.StringWithDigitsOnly(regionalCarrierProperty.PropertyValue);
                        break;
                    case "MaxWeightForDalsalorAccessPoint":
                        this.DalsalorMaxWeightForDalsalorAccessPoint.Text = StringsAndNumbers.StringWithDigitsOnly(regionalCarrierProperty.PropertyValue);
                        break;
                    case "MaxLengthForDalsalorAccessPoint":
                        this.DalsalorMaxLengthForDalsalorAccessPoint.Text = StringsAndNumbers.StringWithDigitsOnly(regionalCarrierProperty.PropertyValue);
                        break;
                    case "MaxLengthPlusGirthForDalsalorAccessPoint":
                        this.DalsalorMaxLengthPlusGirthForDalsalorAccessPoint.Text = StringsAndNumbers.StringWithDigitsOnly(regionalCarrierProperty.PropertyValue);
                        break;
                    case "MinBillableWeightAdditionalHandlingDims":
                        this.DalsalorMinBillableWeightAdditionalHandlingDims.Text = StringsAndNumbers.StringWithDigitsOnly(regionalCarrierProperty.PropertyValue);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// POS has a single flag, read into AllowInternationalLabelConvertToZPL. Unlike the other
        /// controls, this one has no carrier prefix in its name.
        /// </summary>
        protected void BindPosProperties()
        {
            IEnumerable<RegionalCarrierProperty> regionalCarrierProperties = this.GetRegionalCarrierProperties("POS");

            foreach (var regionalCarrierProperty in regionalCarrierProperties)
            {
                if (regionalCarrierProperty.PropertyName == "AllowInternationalLabelConvertToZPL")
                {
                    this.AllowInternationalLabelConvertToZPL.Checked = StringsAndNumbers.GetIndicator(regionalCarrierProperty.PropertyValue);
                }
            }
        }

        /// <summary>
        /// Runs pelreto_SelectRegionalCarrierProperties for one carrier key and copies every
        /// returned row into a list before the reader, command and connection are disposed. Because
        /// of that copy, callers can enumerate the result after the connection has closed. Zero
        /// rows give an empty list, never null. The key is passed through as given, including the
        /// literal "*".
        /// </summary>
        public IEnumerable<RegionalCarrierProperty> GetRegionalCarrierProperties(string carrier)
        {
            // The connection string comes from DataSources.WeltaZo. The using blocks close the
            // connection both on return and on any exception thrown while reading.
            using (OleDbConnection connection = new OleDbConnection(DataSources.WeltaZo))
            {
                connection.Open();

                using (OleDbCommand command = new OleDbCommand("pelreto_SelectRegionalCarrierProperties", connection))
                {
                    command.CommandType = CommandType.StoredProcedure;

                    // The OleDb provider binds stored procedure parameters by position, not by
                    // name. The "@carrierAbbreviation" label is therefore informational, and the
                    // order of AddWithValue calls is what must match the procedure.
                    command.Parameters.AddWithValue("@carrierAbbreviation", carrier);

                    using (OleDbDataReader reader = command.ExecuteReader())
                    {
                        var properties = new List<RegionalCarrierProperty>();

                        while (reader.Read())
                        {
                            // The column names must match what pelreto_SelectRegionalCarrierProperties
                            // returns. ToString on a DBNull column gives an empty string, not
                            // null.
                            var property = new RegionalCarrierProperty
                            {
                                CarrierAbbreviation = reader["CARRIER_ABBREVIATION"].ToString(),
                                PropertyName = reader["PROP_NAME"].ToString(),
                                PropertyValue = reader["PROP_VALUE"].ToString(),
                                Modified = this.GetDate(reader["MODIFIED"])
                            };

                            properties.Add(property);
                        }

                        // Returning from inside the nested using blocks still disposes the reader,
                        // then the command, then the connection.
                        return properties;
                    }
                }
            }
        }

        /// <summary>
        /// Writes one carrier setting through pelreto_SetRegionalCarrierProperty and then reports the
        /// change. Any database or messaging exception propagates to the calling handler, which
        /// turns it into the failure notice.
        /// </summary>
        public void SetRegionalCarrierProperty(string carrier, string propertyName, string propertyValue)
        {
            // The body is filled only after the database write has returned.
            string messageBody = string.Empty;
            // Each write opens a fresh connection. The three parameters are added in the order
            // carrier, name, value, because OleDb matches them to the procedure by position.
            using (OleDbConnection connection = new OleDbConnection(DataSources.WeltaZo))
            {
                connection.Open();

                using (OleDbCommand command = new OleDbCommand("pelreto_SetRegionalCarrierProperty", connection))
                {
                    command.CommandType = CommandType.StoredProcedure;

                    command.Parameters.AddWithValue("@carrierAbbreviation", carrier);
                    command.Parameters.AddWithValue("@propertyName", propertyName);
                    command.Parameters.AddWithValue("@propertyValue", propertyValue);

                    // The affected-row count is ignored, so a call that changes no rows still
                    // counts as success here and leads to the success notice.
                    command.ExecuteNonQuery();
                }
            }
            
            // The message is built only after ExecuteNonQuery returned, so a failed write sends no
            // message. For example, carrier "LSO", name "AHSecondSideMinValue" and value "12" give
            // "PropertyName=AHSecondSideMinValue&PropertyValue=12". Values are concatenated
            // exactly as received.
            messageBody = "PropertyName=" + propertyName + "&PropertyValue=" + propertyValue;
            // The message is sent after the row is stored. If this call throws, the calling
            // handler still reverts the control and shows the error notice, even though the new
            // value is already in the database.
            ServiceHelper.ProcessMessage(carrier, "", "", "", "Change", "Regional Carrier Propery", messageBody);
        }

        /// <summary>
        /// Turns the MODIFIED column into a nullable DateTime. DBNull or null gives null. Any other
        /// value is turned into text and parsed with the current culture. Text that does not parse
        /// also gives null instead of throwing.
        /// </summary>
        private DateTime? GetDate(object dbValue)
        {
            if (dbValue == DBNull.Value || dbValue == null)
            {
                return null;
            }

            // A DateTime column value goes through ToString and TryParse in the same culture, so
            // it normally parses back. With the default format, though, fractions of a second are
            // dropped on the way. A value whose text is not a date, such as "n/a", yields null.
            if (!DateTime.TryParse(dbValue.ToString(), out DateTime result))
            {
                return null;
            }

            return result;
        }

        /// <summary>
        /// By the time this runs, Checked already holds the state posted by the browser, so that
        /// state is what gets saved, as "True" or "False", under key "*". On any exception the box
        /// is flipped back, which restores its state from before the click, and the error notice is
        /// registered instead. Every CheckedChanged handler below follows this pattern with its own
        /// carrier key and property name.
        /// </summary>
        protected void SortPackageDimensionsShipping_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                this.SetRegionalCarrierProperty("*", "SortPackageDimensionsShipping", this.SortPackageDimensionsShipping.Checked.ToString());
                // The script calls $.dsNotification once the DOM is ready. Every handler registers
                // under the same type and the key "notify". ASP.NET emits only the first block
                // registered with a given type and key, so if several controls change in one
                // postback, only the first handler's notice appears.
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('success', 'Configuration Changed', 3.2);});", true);
            }
            catch (Exception)
            {
                // Negating restores the previous state because CheckedChanged is raised only when
                // the posted state differs from the one last rendered, so the box changed exactly
                // once.
                this.SortPackageDimensionsShipping.Checked = !this.SortPackageDimensionsShipping.Checked;
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('error', 'Configuration Failed', 3.2);});", true);
            }
        }

        /// <summary>
        /// Saves SortPackageDimensionsRating under key "*". It is read back by BindAllProperties
        /// with the same name.
        /// </summary>
        protected void SortPackageDimensionsRating_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                this.SetRegionalCarrierProperty("*", "SortPackageDimensionsRating", this.SortPackageDimensionsRating.Checked.ToString());
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('success', 'Configuration Changed', 3.2);});", true);
            }
            catch (Exception)
            {
                this.SortPackageDimensionsRating.Checked = !this.SortPackageDimensionsRating.Checked;
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('error', 'Configuration Failed', 3.2);});", true);
            }
        }

        /// <summary>
        /// Saves SortPackageDimensionsSolmerenRating under key "*". It follows the same save,
        /// revert and notify pattern as the handlers above.
        /// </summary>
        protected void SortPackageDimensionsSolmerenRating_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                this.SetRegionalCarrierProperty("*", "SortPackageDimensionsSolmerenRating", this.SortPackageDimensionsSolmerenRating.Checked.ToString());
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('success', 'Configuration Changed', 3.2);});", true);
            }
            catch (Exception)
            {
                this.SortPackageDimensionsSolmerenRating.Checked = !this.SortPackageDimensionsSolmerenRating.Checked;
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('error', 'Configuration Failed', 3.2);});", true);
            }
        }

        /// <summary>
        /// Writes under carrier key CAL. The property name is shared with the EAC handler, so the
        /// carrier key is what keeps the two stored rows apart.
        /// </summary>
        protected void CalEvaluateDimWeightForAdditionalHandling_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                this.SetRegionalCarrierProperty("CAL", "EvalDimWeightForAdditionalHandling", this.CalEvaluateDimWeightForAdditionalHandling.Checked.ToString());
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('success', 'Configuration Changed', 3.2);});", true);
            }
            catch (Exception)
            {
                this.CalEvaluateDimWeightForAdditionalHandling.Checked = !this.CalEvaluateDimWeightForAdditionalHandling.Checked;
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('error', 'Configuration Failed', 3.2);});", true);
            }
        }

        /// <summary>
        /// The stored name is EvalShipWeightForMaxPackageWeight, without the doubled "Evaluate" of
        /// the control name; this matches the case in BindCalProperties.
        /// </summary>
        protected void CalEvaluateEvalShipWeightForMaxPackageWeight_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                this.SetRegionalCarrierProperty("CAL", "EvalShipWeightForMaxPackageWeight", this.CalEvaluateEvalShipWeightForMaxPackageWeight.Checked.ToString());
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('success', 'Configuration Changed', 3.2);});", true);
            }
            catch (Exception)
            {
                this.CalEvaluateEvalShipWeightForMaxPackageWeight.Checked = !this.CalEvaluateEvalShipWeightForMaxPackageWeight.Checked;
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('error', 'Configuration Failed', 3.2);});", true);
            }
        }

        /// <summary>
        /// Saves CAL AllowZeroDimension as "True" or "False". On failure it flips the box back as
        /// the other check box handlers do.
        /// </summary>
        protected void CalAllowZeroDimension_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                this.SetRegionalCarrierProperty("CAL", "AllowZeroDimension", this.CalAllowZeroDimension.Checked.ToString());
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('success', 'Configuration Changed', 3.2);});", true);
            }
            catch (Exception)
            {
                this.CalAllowZeroDimension.Checked = !this.CalAllowZeroDimension.Checked;
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('error', 'Configuration Failed', 3.2);});", true);
            }
        }

        /// <summary>
        /// Writes the EAC row of EvalDimWeightForAdditionalHandling, leaving the CAL row with the
        /// same name untouched.
        /// </summary>
        protected void EacEvaluateDimWeightForAdditionalHandling_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                this.SetRegionalCarrierProperty("EAC", "EvalDimWeightForAdditionalHandling", this.EacEvaluateDimWeightForAdditionalHandling.Checked.ToString());
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('success', 'Configuration Changed', 3.2);});", true);
            }
            catch (Exception)
            {
                this.EacEvaluateDimWeightForAdditionalHandling.Checked = !this.EacEvaluateDimWeightForAdditionalHandling.Checked;
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('error', 'Configuration Failed', 3.2);});", true);
            }
        }

        protected void LsoAllowShippingOverMaximumDimensions_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Saved as ExceedMaxLength, the name BindLsoProperties reads back into this box.
                this.SetRegionalCarrierProperty("LSO", "ExceedMaxLength", this.LsoAllowShippingOverMaximumDimensions.Checked.ToString());
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('success', 'Configuration Changed', 3.2);});", true);
            }
            catch (Exception)
            {
                this.LsoAllowShippingOverMaximumDimensions.Checked = !this.LsoAllowShippingOverMaximumDimensions.Checked;
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('error', 'Configuration Failed', 3.2);});", true);
            }
        }

        protected void LsoEvalueWidthForAdditionalHandling_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Saved as AHSecondSide, the name BindLsoProperties maps to this box.
                this.SetRegionalCarrierProperty("LSO", "AHSecondSide", this.LsoEvalueWidthForAdditionalHandling.Checked.ToString());
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('success', 'Configuration Changed', 3.2);});", true);
            }
            catch (Exception)
            {
                this.LsoEvalueWidthForAdditionalHandling.Checked = !this.LsoEvalueWidthForAdditionalHandling.Checked;
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('error', 'Configuration Failed', 3.2);});", true);
            }
        }

        /// <summary>
        /// Validates, saves and notifies. TextChanged is raised on a postback only when the posted
        /// text differs from the text last rendered. The value is stored under LSO
        /// AHSecondSideMinValue. Every TextChanged handler below has this same shape, differing
        /// only in carrier key, property name and exception text.
        /// </summary>
        protected void LsoMinWidthForAdditionalHandling_TextChanged(object sender, EventArgs e)
        {
            try
            {
                string minWidthForAdditionalHandling = this.LsoMinWidthForAdditionalHandling.Text.ToString();

                // The only check is that every character is a digit. "07" passes and is saved as
                // "07", while "7.5" and "-1" fail. "" also passes, because Any is false on an
                // empty string, so clearing the box saves an empty value. char.IsDigit accepts any
                // Unicode decimal digit, not only 0 to 9, and no numeric range is applied, so
                // "12345" passes.
                if (minWidthForAdditionalHandling.Any(x => !char.IsDigit(x)))
                {
                    // The exception is thrown only to reach the catch below. That catch discards
                    // the exception, so this message text never reaches the user.
                    throw new FormatException("Value must be 0-99");
                }

                this.SetRegionalCarrierProperty("LSO", "AHSecondSideMinValue", minWidthForAdditionalHandling);
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('success', 'Configuration Changed', 3.2);});", true);
            }
            catch (Exception)
            {
                // On failure the box is emptied rather than restored. The stored row keeps its
                // earlier value, or the new one if only the message call after the write failed.
                this.LsoMinWidthForAdditionalHandling.Text = string.Empty;
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('error', 'Configuration Failed', 3.2);});", true);
            }
        }

        /// <summary>
        /// Saves RSD DistanceToZoneBinValue after the same digit-only check. It is read back by
        /// BindRsdProperties.
        /// </summary>
        protected void RsdDistanceToZoneBinValue_TextChanged(object sender, EventArgs e)
        {
            try
            {
                string distanceToZoneBinValue = this.RsdDistanceToZoneBinValue.Text.ToString();

                if (distanceToZoneBinValue.Any(x => !char.IsDigit(x)))
                {
                    throw new FormatException("Value must be 0-99");
                }

                this.SetRegionalCarrierProperty("RSD", "DistanceToZoneBinValue", distanceToZoneBinValue);
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('success', 'Configuration Changed', 3.2);});", true);
            }
            catch (Exception)
            {
                this.RsdDistanceToZoneBinValue.Text = string.Empty;
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('error', 'Configuration Failed', 3.2);});", true);
            }
        }

        /// <summary>
        /// Saves RSD MaxDistanceForEstimate. The check is again digit-only, so longer numbers than
        /// the message suggests still pass.
        /// </summary>
        protected void RsdMaxDistanceForEstimate_TextChanged(object sender, EventArgs e)
        {
            try
            {
                string maxDistanceForEstimate = this.RsdMaxDistanceForEstimate.Text.ToString();

                if (maxDistanceForEstimate.Any(x => !char.IsDigit(x)))
                {
                    throw new FormatException("Value must be 0-9999");
                }

                this.SetRegionalCarrierProperty("RSD", "MaxDistanceForEstimate", maxDistanceForEstimate);
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('success', 'Configuration Changed', 3.2);});", true);
            }
            catch (Exception)
            {
                this.RsdMaxDistanceForEstimate.Text = string.Empty;
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('error', 'Configuration Failed', 3.2);});", true);
            }
        }

        /// <summary>
        /// Writes the DEL row of DistanceToZoneBinValue. The RSD row with the same name is
        /// unaffected because the carrier key differs.
        /// </summary>
        protected void DelDistanceToZoneBinValue_TextChanged(object sender, EventArgs e)
        {
            try
            {
                string distanceToZoneBinValue = this.DelDistanceToZoneBinValue.Text.ToString();

                if (distanceToZoneBinValue.Any(x => !char.IsDigit(x)))
                {
                    throw new FormatException("Value must be 0-99");
                }

                this.SetRegionalCarrierProperty("DEL", "DistanceToZoneBinValue", distanceToZoneBinValue);
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('success', 'Configuration Changed', 3.2);});", true);
            }
            catch (Exception)
            {
                this.DelDistanceToZoneBinValue.Text = string.Empty;
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('error', 'Configuration Failed', 3.2);});", true);
            }
        }

        /// <summary>
        /// Saves the DALSALOR AutoProcessWeeklyFuelSurcharge flag. On failure it flips the box back
        /// and registers the error notice.
        /// </summary>
        protected void DalsalorAutoProcessWeeklyFuelSurcharge_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                this.SetRegionalCarrierProperty("DALSALOR", "AutoProcessWeeklyFuelSurcharge", this.DalsalorAutoProcessWeeklyFuelSurcharge.Checked.ToString());
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('success', 'Configuration Changed', 3.2);});", true);
            }
            catch (Exception)
            {
                this.DalsalorAutoProcessWeeklyFuelSurcharge.Checked = !this.DalsalorAutoProcessWeeklyFuelSurcharge.Checked;
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('error', 'Configuration Failed', 3.2);});", true);
            }
        }

        /// <summary>
        /// Saves DALSALOR MinWeightForAdditionalHandling. A box left empty passes the digit check
        /// and is stored as an empty string.
        /// </summary>
        protected void DalsalorMinWeightForAdditionalHandling_TextChanged(object sender, EventArgs e)
        {
            try
            {
                string minWeightForAdditionalHandling = this.DalsalorMinWeightForAdditionalHandling.Text.ToString();

                if (minWeightForAdditionalHandling.Any(x => !char.IsDigit(x)))
                {
                    throw new FormatException("Value must be 0-999");
                }

                this.SetRegionalCarrierProperty("DALSALOR", "MinWeightForAdditionalHandling", minWeightForAdditionalHandling);
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('success', 'Configuration Changed', 3.2);});", true);
            }
            catch (Exception)
            {
                this.DalsalorMinWeightForAdditionalHandling.Text = string.Empty;
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('error', 'Configuration Failed', 3.2);});", true);
            }
        }

        /// <summary>
        /// Validates the international minimum weight the same way as the domestic one, but stores
        /// it under a different property name.
        /// </summary>
        protected void DalsalorMinWeightForAdditionalHandlingInternational_TextChanged(object sender, EventArgs e)
        {
            try
            {
                string minWeightForAdditionalHandlingInternational = this.DalsalorMinWeightForAdditionalHandlingInternational.Text.ToString();

                if (minWeightForAdditionalHandlingInternational.Any(x => !char.IsDigit(x)))
                {
                    throw new FormatException("Value must be 0-999");
                }

                // Saved under the "Intl" name that BindDalsalorProperties reads back.
                this.SetRegionalCarrierProperty("DALSALOR", "MinWeightForAdditionalHandlingIntl", minWeightForAdditionalHandlingInternational);
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('success', 'Configuration Changed', 3.2);});", true);
            }
            catch (Exception)
            {
                // Clearing the box leaves the stored value unchanged unless the database write had
                // already succeeded.
                this.DalsalorMinWeightForAdditionalHandlingInternational.Text = string.Empty;
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('error', 'Configuration Failed', 3.2);});", true);
            }
        }

        /// <summary>
        /// Saves DALSALOR MinLengthPlusGirthForAdditionalHandling with the digit-only check and the
        /// shared notice.
        /// </summary>
        protected void DalsalorMinLengthPlusGirthForAdditionalHandling_TextChanged(object sender, EventArgs e)
        {
            try
            {
                string minLengthPlusGirthForAdditionalHandling = this.DalsalorMinLengthPlusGirthForAdditionalHandling.Text.ToString();

                if (minLengthPlusGirthForAdditionalHandling.Any(x => !char.IsDigit(x)))
                {
                    throw new FormatException("Value must be 0-999");
                }

                this.SetRegionalCarrierProperty("DALSALOR", "MinLengthPlusGirthForAdditionalHandling", minLengthPlusGirthForAdditionalHandling);
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('success', 'Configuration Changed', 3.2);});", true);
            }
            catch (Exception)
            {
                this.DalsalorMinLengthPlusGirthForAdditionalHandling.Text = string.Empty;
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('error', 'Configuration Failed', 3.2);});", true);
            }
        }

        /// <summary>
        /// Saves DALSALOR MinLengthForAdditionalHandling, the name BindDalsalorProperties reads
        /// into this box.
        /// </summary>
        protected void DalsalorMinLengthForAdditionalHandling_TextChanged(object sender, EventArgs e)
        {
            try
            {
                string minLengthForAdditionalHandling = this.DalsalorMinLengthForAdditionalHandling.Text.ToString();

                if (minLengthForAdditionalHandling.Any(x => !char.IsDigit(x)))
                {
                    throw new FormatException("Value must be 0-999");
                }

                this.SetRegionalCarrierProperty("DALSALOR", "MinLengthForAdditionalHandling", minLengthForAdditionalHandling);
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('success', 'Configuration Changed', 3.2);});", true);
            }
            catch (Exception)
            {
                this.DalsalorMinLengthForAdditionalHandling.Text = string.Empty;
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('error', 'Configuration Failed', 3.2);});", true);
            }
        }

        /// <summary>
        /// Saves DALSALOR MinWidthForAdditionalHandling. This is a separate row from the LSO
        /// minimum width, which is stored as AHSecondSideMinValue.
        /// </summary>
        protected void DalsalorMinWidthForAdditionalHandling_TextChanged(object sender, EventArgs e)
        {
            try
            {
                string minWidthForAdditionalHandling = this.DalsalorMinWidthForAdditionalHandling.Text.ToString();

                if (minWidthForAdditionalHandling.Any(x => !char.IsDigit(x)))
                {
                    throw new FormatException("Value must be 0-999");
                }

                this.SetRegionalCarrierProperty("DALSALOR", "MinWidthForAdditionalHandling", minWidthForAdditionalHandling);
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('success', 'Configuration Changed', 3.2);});", true);
            }
            catch (Exception)
            {
                this.DalsalorMinWidthForAdditionalHandling.Text = string.Empty;
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('error', 'Configuration Failed', 3.2);});", true);
            }
        }

        /// <summary>
        /// Saves DALSALOR MaxWeightForDalsalorAccessPoint. Leading zeros are kept, so "050" is
        /// stored as "050".
        /// </summary>
        protected void DalsalorMaxWeightForDalsalorAccessPoint_TextChanged(object sender, EventArgs e)
        {
            try
            {
                string maxWeightForDalsalorAccessPoint = this.DalsalorMaxWeightForDalsalorAccessPoint.Text.ToString();

                if (maxWeightForDalsalorAccessPoint.Any(x => !char.IsDigit(x)))
                {
                    throw new FormatException("Value must be 0-999");
                }

                this.SetRegionalCarrierProperty("DALSALOR", "MaxWeightForDalsalorAccessPoint", maxWeightForDalsalorAccessPoint);
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('success', 'Configuration Changed', 3.2);});", true);
            }
            catch (Exception)
            {
                this.DalsalorMaxWeightForDalsalorAccessPoint.Text = string.Empty;
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('error', 'Configuration Failed', 3.2);});", true);
            }
        }

        /// <summary>
        /// Saves DALSALOR MaxLengthForDalsalorAccessPoint with the same validate, save and notify
        /// steps.
        /// </summary>
        protected void DalsalorMaxLengthForDalsalorAccessPoint_TextChanged(object sender, EventArgs e)
        {
            try
            {
                string maxLengthForDalsalorAccessPoint = this.DalsalorMaxLengthForDalsalorAccessPoint.Text.ToString();

                if (maxLengthForDalsalorAccessPoint.Any(x => !char.IsDigit(x)))
                {
                    throw new FormatException("Value must be 0-999");
                }

                this.SetRegionalCarrierProperty("DALSALOR", "MaxLengthForDalsalorAccessPoint", maxLengthForDalsalorAccessPoint);
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('success', 'Configuration Changed', 3.2);});", true);
            }
            catch (Exception)
            {
                this.DalsalorMaxLengthForDalsalorAccessPoint.Text = string.Empty;
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('error', 'Configuration Failed', 3.2);});", true);
            }
        }

        /// <summary>
        /// Saves DALSALOR MaxLengthPlusGirthForDalsalorAccessPoint. Any failure in validation, the
        /// write or the message clears the box.
        /// </summary>
        protected void DalsalorMaxLengthPlusGirthForDalsalorAccessPoint_TextChanged(object sender, EventArgs e)
        {
            try
            {
                string maxLengthPlusGirthForDalsalorAccessPoint = this.DalsalorMaxLengthPlusGirthForDalsalorAccessPoint.Text.ToString();

                if (maxLengthPlusGirthForDalsalorAccessPoint.Any(x => !char.IsDigit(x)))
                {
                    throw new FormatException("Value must be 0-999");
                }

                this.SetRegionalCarrierProperty("DALSALOR", "MaxLengthPlusGirthForDalsalorAccessPoint", maxLengthPlusGirthForDalsalorAccessPoint);
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('success', 'Configuration Changed', 3.2);});", true);
            }
            catch (Exception)
            {
                this.DalsalorMaxLengthPlusGirthForDalsalorAccessPoint.Text = string.Empty;
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('error', 'Configuration Failed', 3.2);});", true);
            }
        }

        /// <summary>
        /// Saves DALSALOR MinBillableWeightAdditionalHandlingDims under exactly the name the
        /// matching case in BindDalsalorProperties expects.
        /// </summary>
        protected void DalsalorMinBillableWeightAdditionalHandlingDims_TextChanged(object sender, EventArgs e)
        {
            try
            {
                string minBillableWeightAdditionalHandlingDims = this.DalsalorMinBillableWeightAdditionalHandlingDims.Text.ToString();

                if (minBillableWeightAdditionalHandlingDims.Any(x => !char.IsDigit(x)))
                {
                    throw new FormatException("Value must be 0-999");
                }

                this.SetRegionalCarrierProperty("DALSALOR", "MinBillableWeightAdditionalHandlingDims", minBillableWeightAdditionalHandlingDims);
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('success', 'Configuration Changed', 3.2);});", true);
            }
            catch (Exception)
            {
                this.DalsalorMinBillableWeightAdditionalHandlingDims.Text = string.Empty;
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('error', 'Configuration Failed', 3.2);});", true);
            }
        }

        /// <summary>
        /// Saves the POS AllowInternationalLabelConvertToZPL flag. On failure it flips the box
        /// back, as the other check box handlers do.
        /// </summary>
        protected void AllowInternationalLabelConvertToZPL_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The carrier key is "POS", matching BindPosProperties. Writing under another key
                // would store a row that the page never reads back.
                this.SetRegionalCarrierProperty("POS", "AllowInternationalLabelConvertToZPL", this.AllowInternationalLabelConvertToZPL.Checked.ToString());
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('success', 'Configuration Changed', 3.2);});", true);
            }
            catch (Exception)
            {
                this.AllowInternationalLabelConvertToZPL.Checked = !this.AllowInternationalLabelConvertToZPL.Checked;
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('error', 'Configuration Failed', 3.2);});", true);
            }
        }
    }
}
