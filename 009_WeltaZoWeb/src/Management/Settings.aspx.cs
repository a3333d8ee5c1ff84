/*
 * Builds the application settings form from the stored property nodes on every request instead of
 * from markup. Page_Load first saves the posted form on a postback, then reads all nodes sorted by
 * path and name, stores defaults for known settings that are absent and renders the result. Each
 * node becomes a label plus a dropdown, checkbox or text box whose id MakeControId derives from
 * the node's name and path, and Save looks posted values up by that same id. Nodes are grouped
 * into sections by path, with one header for each run of equal paths.
 */
namespace WeltaZo.Web.Management
{
  using System;
  using System.Collections.Generic;
  using System.Collections.Specialized;
  using System.Configuration;
  using System.Text.RegularExpressions;
  using System.Web.UI;
  using System.Web.UI.HtmlControls;
  using System.Web.UI.WebControls;
  using System.Linq;
  using WeltaZo.Plugins.Settings;
  using WeltaZo.Web.Components;
  using WeltaZo.Web.Menu;

  [ViewableForm("Application Settings", "Management/Settings", true)]
  public partial class Settings : BasePage
  {
    /// <summary>
    /// Setting descriptions keyed by property name; Bind loads them before MakeControl reads them
    /// for tooltips.
    /// </summary>
    private Dictionary<string, string> descriptions;

    protected void Page_Load(object sender, EventArgs e)
    {
      // Saving before the properties are read lets the rebuilt form show the values just posted.
      if (Page.IsPostBack)
        Save(Request.Params);

      var existingProperties = GetAllPropertiesOrdered();
      var allProperties = InitializeProperties(existingProperties);
      Bind(allProperties);
    }

    /// <summary>
    /// Sorting by Path first keeps each section's nodes together, which Bind needs in order to emit
    /// one header per path.
    /// </summary>
    protected IEnumerable<IPropertyNode> GetAllPropertiesOrdered()
    {
      return ApplicationProperties.All().OrderBy(x => x.Path).ThenBy(x => x.Name);
    }

    /// <summary>
    /// Result of AddNodeIfMissing; Missing means the arguments were unusable, not that the node is
    /// absent.
    /// </summary>
    protected enum NodeState
    {
      Added,
      Missing,
      Current
    }

    /// <summary>
    /// Stores the default only when the name is neither in the dictionary passed in nor in the
    /// store under that path; a null default is saved as an empty string.
    /// </summary>
    protected NodeState AddNodeIfMissing(Dictionary<string, IPropertyNode> current, string propertyName, string propertyValue, string propertyPath)
    {
      if (current == null || string.IsNullOrEmpty(propertyName) || string.IsNullOrEmpty(propertyPath))
        return NodeState.Missing;

      if (!current.ContainsKey(propertyName) && ApplicationProperties.Get(propertyName, propertyPath) == null)
      {
        ApplicationProperties.Save(propertyName, propertyValue ?? string.Empty, propertyPath);
        return NodeState.Added;
      }

      return NodeState.Current;
    }

    /// <summary>
    /// Seeds each listed setting with its default and, if any was written, returns the fresh store
    /// contents. Property names must be unique across all paths, because ToDictionary throws
    /// ArgumentException on a duplicate name.
    /// </summary>
    protected IEnumerable<IPropertyNode> InitializeProperties(IEnumerable<IPropertyNode> all)
    {
      if (all == null)
        return new IPropertyNode[] { };

      var hasAddedNode = false;
      var current = all.ToDictionary(x => x.Name, x => x);

      // The call sits to the left of ||, so it runs for every setting even after hasAddedNode has
      // become true.
      hasAddedNode = (AddNodeIfMissing(current, "AfterLookupNextField", "OrderNumber", "WeltaZo/Application") == NodeState.Added) || hasAddedNode;

      hasAddedNode = (AddNodeIfMissing(current, "AfterLookupNextField", "OrderNumber", "WeltaZo/Application") == NodeState.Added) || hasAddedNode;

      hasAddedNode = (AddNodeIfMissing(current, "DisableEnterKeyForLookup", "false", "WeltaZo/Application") == NodeState.Added) || hasAddedNode;

      hasAddedNode = (AddNodeIfMissing(current, "DisableAsteriskKeyForScale", "false", "WeltaZo/Application") == NodeState.Added) || hasAddedNode;

      hasAddedNode = (AddNodeIfMissing(current, "DisablePlusKeyForShip", "false", "WeltaZo/Application") == NodeState.Added) || hasAddedNode;

      hasAddedNode = (AddNodeIfMissing(current, "DisableEqualsKeyForShip", "false", "WeltaZo/Application") == NodeState.Added) || hasAddedNode;

      hasAddedNode = (AddNodeIfMissing(current, "HidePackageTrackingLinks", "false", "WeltaZo/Application") == NodeState.Added) || hasAddedNode;

      hasAddedNode = (AddNodeIfMissing(current, "EnableStopOrderChecking", "false", "WeltaZo/Application") == NodeState.Added) || hasAddedNode;

      hasAddedNode = (AddNodeIfMissing(current, "DisablePlugins", "false", "WeltaZo/Application") == NodeState.Added) || hasAddedNode;

      hasAddedNode = (AddNodeIfMissing(current, "ShowPackageContents", "false", "WeltaZo/Shipping") == NodeState.Added) || hasAddedNode;

      hasAddedNode = (AddNodeIfMissing(current, "RequireDimensionsForParcelCarriers", "false", "WeltaZo/Application") == NodeState.Added) || hasAddedNode;

      hasAddedNode = (AddNodeIfMissing(current, "QuickRate", "Show", "WeltaZo/Shipping") == NodeState.Added) || hasAddedNode;

      hasAddedNode = (AddNodeIfMissing(current, "AddressPatternsDisabled", "false", "WeltaZo/Application") == NodeState.Added) || hasAddedNode;

      hasAddedNode = (AddNodeIfMissing(current, "UseLastShipDate", "false", "WeltaZo/Shipping") == NodeState.Added) || hasAddedNode;

      hasAddedNode = (AddNodeIfMissing(current, "DisablePluginAutoShip", "false", "WeltaZo/Application") == NodeState.Added) || hasAddedNode;

      hasAddedNode = (AddNodeIfMissing(current, "EnableFeatureInMenus", "false", "WeltaZo/Application") == NodeState.Added) || hasAddedNode;

      hasAddedNode = (AddNodeIfMissing(current, "AllowUsersToChangePassword", "true", "WeltaZo/Application") == NodeState.Added) || hasAddedNode;

      hasAddedNode = (AddNodeIfMissing(current, "PrintLabelsFromServer", "false", "WeltaZo/Application") == NodeState.Added) || hasAddedNode;

      hasAddedNode = (AddNodeIfMissing(current, "ShipmentNumberWhenEmpty", "Option1", "WeltaZo/Shipping") == NodeState.Added) || hasAddedNode;

      hasAddedNode = (AddNodeIfMissing(current, "BoxSizesSort", "Box Name", "WeltaZo/Application") == NodeState.Added) || hasAddedNode;

      hasAddedNode = (AddNodeIfMissing(current, "HidePackageDetailViewLabelDataLink", "true", "WeltaZo/Application") == NodeState.Added) || hasAddedNode;

      hasAddedNode = (AddNodeIfMissing(current, "DisableShipmentPageBrowserAutocomplete", "true", "WeltaZo/Application") == NodeState.Added) || hasAddedNode;

      hasAddedNode = (AddNodeIfMissing(current, "EnableDimensionParsingForScannedInput", "false", "WeltaZo/Application") == NodeState.Added) || hasAddedNode;

      hasAddedNode = (AddNodeIfMissing(current, "UseDsClientManagerForHostMesssages", "false", "WeltaZo/ClientSettings") == NodeState.Added) || hasAddedNode;

      hasAddedNode = (AddNodeIfMissing(current, "UseDsClientManagerForHostType", "Sample", "WeltaZo/ClientSettings") == NodeState.Added) || hasAddedNode;

      // Newly saved nodes are not in the dictionary, so the store is queried again, sorted, to
      // include them.
      if (hasAddedNode)
      {
        return GetAllPropertiesOrdered();
      }

      return current.Values.AsEnumerable();
    }

    private string GetSectionNodeValueFromPath(string path)
    {
      // For "WeltaZo/Shipping", the title is the value of property "Shipping" under path
      // "WeltaZo". If there is no slash or no value, the raw path is shown.
      int idx = path.IndexOf("/");
      if (idx >= 0)
      {
        // Only the text after the first slash is used as the name, so "WeltaZo/A/B" looks up
        // "A/B".
        IPropertyNode node = ApplicationProperties.Get(path.Substring(idx + 1), "WeltaZo");
        if (node != null && !string.IsNullOrEmpty(node.Value))
        {
          return node.Value;
        }
      }
      return path;
    }

    /// <summary>
    /// Must set descriptions before the controls are built, because MakeControl reads it; controls
    /// are made for every node, and those in hidden sections are dropped in the loop.
    /// </summary>
    protected void Bind(IEnumerable<IPropertyNode> all)
    {
      descriptions = Descriptions.GetDescriptions(ObjectType.ApplicationSetting);
      var controls = all.ToList().ConvertAll(MakeControl);

      var section = string.Empty;
      HtmlGenericControl sectionContainer = null;

      foreach (var control in controls)
      {
        if (!ShowSection(control.Section))
        {
          continue;
        }
        // A new header starts whenever the path differs from that of the previous shown node, so
        // input not grouped by path would split one path into several sections.
        if (section != control.Section)
        {
          section = control.Section;
          string sectionTitle = GetSectionNodeValueFromPath(section);
          HtmlGenericControl sectionControl = MakeControlSection(sectionTitle);
          InputControls.Controls.Add(sectionControl);
          sectionContainer = sectionControl;
        }

        var row = MakeDiv();
        var label = new HtmlGenericControl("div");
        var field = new HtmlGenericControl("div");

        label.Controls.Add(control.Label);
        field.Controls.Add(control.Field);

        row.Controls.Add(label);
        row.Controls.Add(field);

        // Rows go into the current section's div, not straight into InputControls.
        sectionContainer.Controls.Add(row);
      }

      // Submit button
      var submitContainer = new HtmlGenericControl("div");
      var submitLabel = new HtmlGenericControl("label");
      submitLabel.Attributes.Add("for", "Save");
      submitLabel.InnerHtml = "&nbsp;";
      submitContainer.Controls.Add(submitLabel);
      // No click handler is attached; the postback this button causes is saved by Page_Load.
      var submitButton = new Button { ID = "Save", Text = "Save" };
      submitButton.Attributes.Add("class", "btn btn-primary btn-sm");
      submitContainer.Controls.Add(submitButton);
      InputControls.Controls.Add(submitContainer);
    }

    /// <summary>
    /// Only WeltaZo/SupportSettings is conditional: it is shown when the app setting
    /// EnableSupportApplicationSetting equals True, ignoring case, and a missing key yields null,
    /// which compares unequal and hides it.
    /// </summary>
    protected bool ShowSection(string section)
    {
      if (String.Compare(section, "WeltaZo/SupportSettings", true) == 0)
      {
        if (String.Compare(bool.TrueString, ConfigurationManager.AppSettings["EnableSupportApplicationSetting"], true) == 0)
        {
          return true;
        }
        else
        {
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Walks every stored node, reads the posted field under the node's control id and saves only
    /// the nodes whose value changed, ignoring case, so posting "False" for a stored "false" writes
    /// nothing.
    /// </summary>
    protected void Save(NameValueCollection parameters)
    {
      // Old values are captured before the loop so the menu cache and the password menu script
      // react only to a real change.
      var oldOpenShipmentHistoryLinks = SettingsHelper.GetApplicationSetting("OpenShipmentHistoryInNewWindow");
      var changePasword = SettingsHelper.GetApplicationSetting("AllowUsersToChangePassword");
      var found = false;

      foreach (var node in ApplicationProperties.All())
      {
        var fieldId = MakeControId(node);
        var fieldValue = FormatValue(parameters[fieldId], node.Value);

        if (string.Compare(node.Value, fieldValue, true) != 0)
        {
          node.Value = fieldValue;
          found = true;
          ApplicationProperties.Save(node);

          if (node.Name == "OpenShipmentHistoryInNewWindow")
          {
            if (oldOpenShipmentHistoryLinks != node.Value)
            {
              MenuDataFinder.ClearCachedData();
            }
          }
          else if (node.Name == "AllowUsersToChangePassword")
          {
            if (changePasword != node.Value)
            {
              ApplyChangeToChangePassword(node.Value);
            }
          }
        }
      }

      // Clears the remembered ship date from the session whenever the shipping setting
      // UseLastShipDate reads False.
      if (SettingsHelper.ShippingSettingEquals("UseLastShipDate", bool.FalseString))
      {
        Session["LastShipDate"] = null;
      }

      // The settings cache is refreshed only when a node was saved, but the notifier and the
      // success script run on every save.
      if (found)
      {
        SettingsHelper.Refresh();
      }
      FeatureNotifier.Notify("applicationsettings");
      ShowMessage();
    }

    /// <summary>
    /// Maps a posted value to the value to store. A missing field gives False for a node that
    /// currently holds true or false in any case, and an empty string otherwise; "on" in any case
    /// becomes True; any other input is kept as posted. For example, DisablePlugins stored as
    /// "false" with no posted value becomes "False".
    /// </summary>
    private static string FormatValue(string input, string current)
    {
      if (input == null)
      {
        if (ValueIsBoolString(current)) return bool.FalseString;
        return string.Empty;
      }

      if (input.Equals("on", StringComparison.InvariantCultureIgnoreCase)) return bool.TrueString;
      return input;
    }

    /// <summary>
    /// True for "true" or "false" in any case; null, empty and any other text count as not boolean.
    /// </summary>
    private static bool ValueIsBoolString(string value)
    {
      if (string.IsNullOrEmpty(value)) return false;
      return value.Equals(bool.TrueString, StringComparison.InvariantCultureIgnoreCase) || value.Equals(bool.FalseString, StringComparison.InvariantCultureIgnoreCase);
    }

    /// <summary>
    /// A setting with a list of options always gets a dropdown, even if its value looks boolean;
    /// otherwise a true or false value in any case gets a checkbox and any other value gets a text
    /// box.
    /// </summary>
    protected InputField MakeControl(IPropertyNode node)
    {
      var id = MakeControId(node);
      var prettyName = GetDisplayName(node.Name);
      // The anchor title packs the display name and description as "name|description", using the
      // display name for both parts when no description exists.
      var tooltip = descriptions.ContainsKey(node.Name) ? descriptions[node.Name] : prettyName;
      var label = new HtmlAnchor
      {
        HRef = "#",
        Title = string.Format("{0}|{1}", prettyName, tooltip),
        InnerText = prettyName
      };
      label.Attributes.Add("class", "title");

      if (SettingsWithListOfOptions.HasListOfOptions(node.Name))
      {
        var propertyList = new DropDownList { ID = id };
        var items = SettingsWithListOfOptions.GetBindableListOfOptions(node.Name, node.Value);
        propertyList.Items.AddRange(items.ToArray());
        return new InputField
        {
          Section = node.Path,
          Label = label,
          Field = propertyList
        };
      }
      
      if (ValueIsBoolString(node.Value))
      {
        // bool.Parse accepts the value here because ValueIsBoolString has just matched it.
        var checkbox = new CheckBox
        {
          ID = id,
          Checked = bool.Parse(node.Value)
        };
        checkbox.Attributes.Add("value", node.Value.ToLower());
        return new InputField
        {
          Section = node.Path,
          Label = label,
          Field = checkbox
        };
      }
      else
      {
        var textBox = new TextBox
        {
          ID = id,
          Text = node.Value
        };
        return new InputField
        {
          Section = node.Path,
          Label = label,
          Field = textBox
        };
      }
    }

    private string GetDisplayName(String name)
    {
      // for total order rate shop, display the full name with the "®" mark
      if (String.Compare(name, "TotalOrderRateShop", true) == 0)
      {
        return "Total Order Rate Shop®";
      }
      
      // Runs of non-uppercase stand alone and each run of capitals keeps the lowercase that
      // follows, so "DisableEnterKeyForLookup" gives "Disable Enter Key For Lookup" while
      // "ABCTest" stays one token; an empty name has no matches and is returned unchanged.
      MatchCollection matches = Regex.Matches(name, @"(\P{Lu}+)|(\p{Lu}+\P{Lu}*)");
      if (matches.Count == 0)
      {
        return name;
      }

      string[] tokens = new string[matches.Count];
      for (int i = 0; i < matches.Count; i++)
      {
        tokens[i] = matches[i].ToString();
      }
      return String.Join(" ", tokens);
    }

    /// <summary>
    /// Save and MakeControl both call this, so a posted value is looked up under the id its field
    /// was rendered with; the XOR of the two hash codes is written in decimal and can be negative.
    /// </summary>
    private static string MakeControId(IPropertyNode node)
    {
      return (node.Name.GetHashCode() ^ node.Path.GetHashCode()).ToString();
    }

    private HtmlGenericControl MakeDiv()
    {
      var div = new HtmlGenericControl("div");
      div.Attributes.Add("class", "Common-Form-Row rowHighlight");
      return div;
    }

    /// <summary>
    /// Returns a section div holding only its header; Bind appends the rows to it afterwards.
    /// </summary>
    private HtmlGenericControl MakeControlSection(string title)
    {
      HtmlGenericControl sectionControl = new HtmlGenericControl("div");
      sectionControl.Attributes.Add("class", "Common-Form-Section");
      HtmlGenericControl header = new HtmlGenericControl("div");
      header.Attributes.Add("class", "Common-Form-SectionHeader");
      HtmlGenericControl h4 = new HtmlGenericControl("h4");
      h4.InnerText = title;
      header.Controls.Add(h4);
      sectionControl.Controls.Add(header);
      return sectionControl;
    }

    /// <summary>
    /// Registers a script that calls ConnectionSuccess once the document is ready; the
    /// TestConnection key lets it be registered at most once per response.
    /// </summary>
    protected void ShowMessage()
    {
      const string callbackScript = "$(document).ready(function() {ConnectionSuccess();});";
      this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "TestConnection", callbackScript, true);
    }

    /// <summary>
    /// Emits a script only when the trimmed value parses as a boolean, passing it to ApplyChange
    /// with the id menupwd.
    /// </summary>
    protected void ApplyChangeToChangePassword(string value)
    {
      bool enabled;
      if (value != null && bool.TryParse(value.Trim(), out enabled))
      {
        string callbackScript = "$(document).ready(function() {ApplyChange('menupwd'," + (enabled ? "true" : "false") + ");});";
        this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "ApplyChange", callbackScript, true);
      }
    }
  }

  /// <summary>
  /// Pairs a rendered label and input with the node path that Bind uses to place them in a section.
  /// </summary>
  public class InputField
  {
    public string Section { get; set; }

    public HtmlAnchor Label { get; set; }

    /// <summary>
    /// Dropdown, checkbox or text box, typed as WebControl so Bind can add any of them.
    /// </summary>
    public WebControl Field { get; set; }
  }
}
