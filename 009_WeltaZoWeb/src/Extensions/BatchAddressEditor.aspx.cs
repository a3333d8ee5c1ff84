/*
 * Edits one batch address format: the format named by the "BatchAddressFormatName" query value, or
 * a new empty one when that name is absent or not found. On first load the header fields and two
 * enum drop-downs are filled, and reflection yields one grid row per address-field property of the
 * format. On save the controls are read back, each grid row is turned into a new field object by
 * its name, and the format is stored through BatchAddressFormatModifier. On every request the
 * chosen format type decides which of the Position, Start and End inputs in the grid are editable.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;
using WeltaZo.Web.Components;
using WeltaZo.Web.Core;
using WeltaZo.Web.Core.Extensions.BatchShipping;

namespace WeltaZo.Web.Extensions
{
    public partial class BatchAddressEditor : BasePage
    {
        /// <summary>
        /// Backing cache for Address; it lives for one request, so the format is looked up again on
        /// each postback.
        /// </summary>
        private BatchAddressFormat address;
        
        protected void Page_Load(object sender, EventArgs e)
        {
            // Controls are filled only on first load; on postback they keep their posted values so
            // Save_Click reads what the user entered rather than the stored format.
            if (!Page.IsPostBack)
            {
                FormatName.Text = Address.FormatName;

                // Each list item's value is the enum name (see ConvertToEnumList), which is why
                // the selection is set with Enum.GetName and read back with Enum.Parse.
                FormatType.DataSource = ConvertToEnumList(typeof(FormatType));
                FormatType.DataBind();
                FormatType.SelectedValue = Enum.GetName(typeof(FormatType), Address.FormatType);

                HasHeader.Checked = Address.HasHeader;

                BatchMode.DataSource = ConvertToEnumList(typeof(BatchMode));
                BatchMode.DataBind();
                BatchMode.SelectedValue = Enum.GetName(typeof(BatchMode), Address.BatchMode);

                BindGrid();
            }

            // Runs on every request, after binding on first load. Events like Save_Click fire
            // after Page_Load, so clearing both messages here lets only the click show one.
            EnableApplicableInputs();
            ClearMessages(new WebControl[] { SaveFeedback, SaveError });
        }

        private void BindGrid()
        {
            BatchAddressGrid.DataSource = GetAddressFields();
            BatchAddressGrid.DataBind();
        }

        /// <summary>
        /// Builds items whose text and value are both the member name: GetValues returns boxed enum
        /// values, and ToString on them gives the name. GetNames and GetValues are ordered alike,
        /// so index i pairs the same member.
        /// </summary>
        private static ListItem[] ConvertToEnumList(Type enumType)
        {
            var values = Enum.GetValues(enumType);
            var names = Enum.GetNames(enumType);

            var list = new List<ListItem>();

            for (var i = 0; i <= names.Length - 1; i++ )
            {
                var item = new ListItem(names.GetValue(i).ToString(), values.GetValue(i).ToString());
                list.Add(item);
            }

            return list.ToArray();
        }

        /// <summary>
        /// Yields one grid row per property typed BatchShippingAddress or a subclass of it; other
        /// properties of the format are not shown.
        /// </summary>
        private object[] GetAddressFields()
        {
            var properties = typeof(BatchAddressFormat).GetProperties();
            var list = new List<object>();

            foreach (var property in properties)
            {
                if (property.PropertyType.IsSubclassOf(typeof (BatchShippingAddress)) ||
                    property.PropertyType == typeof (BatchShippingAddress))
                {
                    var baseAddress = property.GetValue(Address, null) as BatchShippingAddress;

                    // A field not yet set on the format is shown with the blank defaults of a new
                    // BatchShippingAddress.
                    if (baseAddress == null)
                    {
                        baseAddress = new BatchShippingAddress();
                    }

                    // The Name, Position, Start and End members must match what the grid binds;
                    // LoadAddressChanges reads the row controls back by those same IDs.
                    list.Add(new
                        {
                            Name = property.Name,
                            Position = baseAddress.Position,
                            Start = baseAddress.Start,
                            End = baseAddress.End,
                        });
                }
            }

            return list.ToArray();
        }

        /// <summary>
        /// Lazily resolves the format: query name found in the store, else a new
        /// BatchAddressFormat. A missing query value and an unknown name both give the new format.
        /// </summary>
        private BatchAddressFormat Address
        {
            get
            {
                if (address == null)
                {
                    var formatName = Request.QueryString["BatchAddressFormatName"];
                    if (formatName != null)
                    {
                        var foundAddress = BatchAddressFormatModifier.GetFormat(formatName);
                        if (foundAddress != null)
                        {
                            address = foundAddress;
                            return address;
                        }
                    }

                    address = new BatchAddressFormat();
                }

                return address;
            }
            set { address = value; }
        }

        /// <summary>
        /// Any exception from reading the controls or saving shows SaveError and hides
        /// SaveFeedback; the exception itself is not logged.
        /// </summary>
        protected void Save_Click(object sender, EventArgs e)
        {
            try
            {
                LoadAddressChanges();
                BatchAddressFormatModifier.Save(Address);

                SetMessage(SaveFeedback, SaveError);
            }
            catch (Exception)
            {
                SetMessage(SaveError, SaveFeedback);
            }
        }

        /// <summary>
        /// Hides every control passed in, by calling SetMessage with nothing to show.
        /// </summary>
        protected void ClearMessages(WebControl[] disabling)
        {
            foreach (WebControl control in disabling)
            {
                SetMessage(null, control);
            }
        }

        /// <summary>
        /// Shows one control and hides the other; either may be null and is then skipped.
        /// </summary>
        protected void SetMessage(WebControl enabling, WebControl disabling)
        {
            if (enabling != null)
            {
                enabling.Visible = true;
            }

            if (disabling != null)
            {
                disabling.Visible = false;
            }
        }

        /// <summary>
        /// Copies the form into Address: the name is trimmed and the enums are parsed from the
        /// drop-down values, which hold member names.
        /// </summary>
        protected void LoadAddressChanges()
        {
            Address.FormatName = FormatName.Text.Trim();
            Address.FormatType = (FormatType) Enum.Parse(typeof (FormatType), FormatType.SelectedValue);
            Address.BatchMode = (BatchMode) Enum.Parse(typeof (BatchMode), BatchMode.SelectedValue);
            Address.HasHeader = HasHeader.Checked;

            foreach (GridViewRow row in BatchAddressGrid.Rows)
            {
                var labelControl = row.FindControl("Name") as Label;

                // Rows without a Name label are skipped. A missing Position, Start or End box
                // becomes an empty string rather than null.
                if (labelControl != null)
                {
                    var labelName = labelControl.Text.Trim();

                    var position = row.FindControl("Position") as TextBox;
                    var start = row.FindControl("Start") as TextBox;
                    var end = row.FindControl("End") as TextBox;

                    var values = new BatchShippingAddress
                        {
                            Position = position == null ? string.Empty : position.Text.Trim(),
                            Start = start == null ? string.Empty : start.Text.Trim(),
                            End = end == null ? string.Empty : end.Text.Trim(),
                        };

                    // The row's label text picks which property LoadField replaces.
                    LoadField(labelName, values);
                }
            }
        }

        /// <summary>
        /// Replaces the matching property with a fresh instance of its own subtype holding the
        /// three values. A name with no case here is ignored, so an address property added to
        /// BatchAddressFormat shows in the grid but keeps its loaded value on save until a case is
        /// added.
        /// </summary>
        protected void LoadField(string name, BatchShippingAddress values)
        {
            switch(name)
            {
                case "ShipToCustomer":
                    Address.ShipToCustomer = new ShipToCustomer
                        {
                            Position = values.Position,
                            Start = values.Start,
                            End = values.End
                        };
                    break;
                case "ShipToCompany":
                    Address.ShipToCompany = new ShipToCompany
                    {
                        Position = values.Position,
                        Start = values.Start,
                        End = values.End
                    };
                    break;
                case "ShipToContact":
                    Address.ShipToContact = new ShipToContact
                    {
                        Position = values.Position,
                        Start = values.Start,
                        End = values.End
                    };
                    break;
                case "ShipToAddress1":
                    Address.ShipToAddress1 = new ShipToAddress1
                    {
                        Position = values.Position,
                        Start = values.Start,
                        End = values.End
                    };
                    break;
                case "ShipToAddress2":
                    Address.ShipToAddress2 = new ShipToAddress2
                    {
                       Position = values.Position,
                       Start = values.Start,
                       End = values.End
                    };
                    break;
                case "ShipToAddress3":
                    Address.ShipToAddress3 = new ShipToAddress3
                    {
                        Position = values.Position,
                        Start = values.Start,
                        End = values.End
                    };
                    break;
                case "ShipToCity":
                    Address.ShipToCity = new ShipToCity
                    {
                        Position = values.Position,
                        Start = values.Start,
                        End = values.End
                    };
                    break;
                case "ShipToState":
                    Address.ShipToState = new ShipToState
                    {
                        Position = values.Position,
                        Start = values.Start,
                        End = values.End
                    };
                    break;
                case "ShipToZip":
                    Address.ShipToZip = new ShipToZip
                    {
                        Position = values.Position,
                        Start = values.Start,
                        End = values.End
                    };
                    break;
                case "ShipToPhone":
                    Address.ShipToPhone = new ShipToPhone
                    {
                        Position = values.Position,
                        Start = values.Start,
                        End = values.End
                    };
                    break;
                case "ShipToReference":
                    Address.ShipToReference = new ShipToReference()
                    {
                        Position = values.Position,
                        Start = values.Start,
                        End = values.End
                    };
                    break;
                case "ShipToCountry":
                    Address.ShipToCountry = new ShipToCountry
                    {
                        Position = values.Position,
                        Start = values.Start,
                        End = values.End
                    };
                    break;
                case "ShipToEmail":
                    Address.ShipToEmail = new ShipToEmail
                    {
                        Position = values.Position,
                        Start = values.Start,
                        End = values.End
                    };
                    break;
                case "InternalShipmentNumber":
                    Address.InternalShipmentNumber = new InternalShipmentNumber
                    {
                        Position = values.Position,
                        Start = values.Start,
                        End = values.End
                    };
                    break;
                case "ProductCode":
                    Address.ProductCode = new ProductCode
                    {
                        Position = values.Position,
                        Start = values.Start,
                        End = values.End
                    };
                    break;
                case "ReferenceS1":
                    Address.ReferenceS1 = new ReferenceS1
                    {
                       Position = values.Position,
                       Start = values.Start,
                       End = values.End
                    };
                    break;
                case "ReferenceS2":
                    Address.ReferenceS2 = new ReferenceS2
                    {
                       Position = values.Position,
                       Start = values.Start,
                       End = values.End
                    };
                    break;
                case "ReferenceS3":
                    Address.ReferenceS3 = new ReferenceS3
                    {
                       Position = values.Position,
                       Start = values.Start,
                       End = values.End
                    };
                    break;
                case "ReferenceS4":
                    Address.ReferenceS4 = new ReferenceS4
                    {
                        Position = values.Position,
                        Start = values.Start,
                        End = values.End
                    };
                    break;
            }
        }

        /// <summary>
        /// FormatType.Text is the selected value, a member name; Enum.Parse throws if it is empty
        /// or not a member. Positional enables only Position and Delimited enables only Start and
        /// End; any other format type leaves the inputs as they are.
        /// </summary>
        protected void EnableApplicableInputs()
        {
            var formatType = (FormatType)Enum.Parse(typeof(FormatType), FormatType.Text);

            foreach (GridViewRow row in BatchAddressGrid.Rows)
            {
                var inputPosition = row.FindControl("Position") as TextBox;
                var inputStart = row.FindControl("Start") as TextBox;
                var inputEnd = row.FindControl("End") as TextBox;

                if (formatType == Core.Extensions.BatchShipping.FormatType.Positional)
                {
                    if (inputPosition != null)
                    { 
                        inputPosition.Enabled = true;
                    }

                    if (inputStart != null)
                    {
                        inputStart.Enabled = false;
                    }

                    if (inputEnd != null)
                    {
                        inputEnd.Enabled = false;
                    }
                }

                if (formatType == Core.Extensions.BatchShipping.FormatType.Delimited)
                {
                    if (inputPosition != null)
                    {
                        inputPosition.Enabled = false;
                    }

                    if (inputStart != null)
                    {
                        inputStart.Enabled = true;
                    }

                    if (inputEnd != null)
                    {
                        inputEnd.Enabled = true;
                    }
                }
            }
        }
    }
}
