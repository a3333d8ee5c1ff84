/*
 * Builds the navigation menu model for one user group. Fixed top-level entries are matched to form
 * rows from the security menu table. Each entry gets a header link, which is turned off when a
 * feature entry denies the group, and child items taken from rows that share its menu name and
 * pass the viewable-form check. Shipment History then gets fixed quick-action items appended, and
 * Features gets a fixed list. The resulting arrays are cached per group through CacheManager, and
 * ClearCachedData drops the entries for the four known groups. The file also defines the header
 * and content types the menu is made of, plus ContentDiv, a div control that stacks labels and
 * child controls for menu container content.
 */
using System;
using System.Linq;
using WeltaZo.Web.Components;
using WeltaZo.Web.Core;
using WeltaZo.Web.Management;
using System.Data;
using System.Web.UI;

namespace WeltaZo.Web.Menu
{
   // The collected menu is cached per user group by CacheManager.
   public sealed class MenuDataFinder
   {
      /// <summary>
      /// Top-level menu entries in display order. GetMenuData keeps only those whose FormName is
      /// found in the form table.
      /// </summary>
      private static readonly MenuForm[] MainMenus;
      /// <summary>
      /// The groups whose cache entries ClearCachedData removes; any other group string passed to
      /// GetData is not cleared by it.
      /// </summary>
      private static readonly string[] UserGroups;
      /// <summary>
      /// Private constructor; the class is used only through its static members.
      /// </summary>
      MenuDataFinder()
      {
      }

      static MenuDataFinder()
      {
         MainMenus = new[]
         {
            new MenuForm {MenuName = "Main", FormName = "Main", FormLink = "~/Main.aspx"},
            new MenuForm {FormName = "HistoryPages/shipmenthistory", FormLink = $"~/{MenuHelper.WellKnownLocations.ShipmentHistoryViews}"},
            new MenuForm {FormName = "Shipments", FormLink = "~/Shipments.aspx"},
            new MenuForm {MenuName = "ManageMenu", FormName = "Management/ManageMenu", FormLink = "~/ManageMenu.aspx"},
            new MenuForm {MenuName = "Features", FormName = "Features", FormLink = ""},
         };

         UserGroups = new[] {"Administrator", "CSR", "Power User", "Standard User"};
      }

      public static MenuData[] GetData(string userGroup)
      {
         // GetMenuData is passed as the builder for this group's key, so the database and feature
         // lookups run through the cache rather than on every call.
         return CacheManager.Get(new MenuDataCacheKey(userGroup), GetMenuData);
      }

      public static void ClearCachedData()
      {
         foreach (string theUserGroup in UserGroups)
         {
            CacheManager.Remove<MenuData[]>(new MenuDataCacheKey(theUserGroup));
         }
      }

      /// <summary>
      /// Returns an empty array when the key is not a MenuDataCacheKey or when no form rows are
      /// available. Top-level entries whose form has no view name are left out entirely.
      /// </summary>
      private static MenuData[] GetMenuData(CacheKey key)
      {
         var theKey = key as MenuDataCacheKey;
         if (theKey == null)
         {
            return new MenuData[0];
         }

         var theForms = GetAvailableForms();
         if (theForms == null || theForms.Count == 0)
         {
            return new MenuData[0];
         }

         var menusData = new System.Collections.Generic.List<MenuData>();
         // Features and viewable forms are read once here and shared by every menu's link check
         // and sub-menu filter.
         var features = AllFeatureReader.Get().ToList();
         var viewableForms = FormManagerHelper.GetViewableForms();

         foreach (MenuForm menu in MainMenus)
         {
            // The form's ViewName becomes the header text. An empty result means the form is not
            // in the table, and the entry is skipped.
            string theView = GetFormView(theForms, menu.FormName);
            if (theView.Length > 0)
            {
               var data = new MenuData {Header = new SimpleHeader {Link = menu.FormLink, Text = theView}};

               data.Header.LinkEnabled = IsLinkEnabled(theKey.UserGroup, data.Header.Link, features);
               data.Header.Target = GetTarget(theView);

               // A null MenuName, as on the Shipments entry, formats as an empty string in the
               // filter, so such entries pick up rows whose MenuName is empty.
               System.Collections.Generic.List<MenuData> subMenusData = GetSubMenus(theForms, features, viewableForms, theView, menu.MenuName, theKey.UserGroup);
               // Passed by ref because AddStaticSubMenus creates the list when GetSubMenus
               // returned null.
               AddStaticSubMenus(theView, ref subMenusData);

               // Content stays null when there are no child items, so the entry renders as a plain
               // link.
               if (subMenusData != null && subMenusData.Count() > 0)
               {
                  data.Content = new SubMenusContent {Items = subMenusData};
               }

               // The Features entry always has its content replaced by the fixed feature list,
               // discarding any children computed above. Only the Administrator group gets the
               // extra control item.
               if (menu.FormName.Equals("Features", StringComparison.InvariantCultureIgnoreCase))
               {
                  data.Content = new SubMenusContent { Items = GetFeaturesSubmenus(theKey.UserGroup.Equals("Administrator", StringComparison.InvariantCultureIgnoreCase)) };
               }

               menusData.Add(data);
            }
         }

         return menusData.ToArray();
      }

      private static void AddStaticSubMenus(string viewName, ref System.Collections.Generic.List<MenuData> subMenusData)
      {
         // Matches the exact, case-sensitive view name. The items below are appended after any
         // database children.
         if (viewName == "Shipment History")
         {
            if (subMenusData == null)
            {
               subMenusData = new System.Collections.Generic.List<MenuData>();
            }

            // Each date item links to the history view with a QuickAction number from 1 (Recent)
            // to 6 (Future); Advanced Search uses 7.
            var recent = new MenuData();
            recent.Header = new SimpleHeader();
            recent.Header.Link = "~/HistoryPages/ShipmentHistoryView.aspx?QuickAction=1";
            recent.Header.Text = "Recent";
            recent.Header.Target = GetTarget(viewName);
            recent.Content = new SubMenusContent();

            var today = new MenuData();
            today.Header = new SimpleHeader();
            today.Header.Link = "~/HistoryPages/ShipmentHistoryView.aspx?QuickAction=2";
            today.Header.Text = "Today";
            today.Header.Target = GetTarget(viewName);
            today.Content = new SubMenusContent();

            var yesterday = new MenuData();
            yesterday.Header = new SimpleHeader();
            yesterday.Header.Link = "~/HistoryPages/ShipmentHistoryView.aspx?QuickAction=3";
            yesterday.Header.Text = "Yesterday";
            yesterday.Header.Target = GetTarget(viewName);
            yesterday.Content = new SubMenusContent();

            var thisWeek = new MenuData();
            thisWeek.Header = new SimpleHeader();
            thisWeek.Header.Link = "~/HistoryPages/ShipmentHistoryView.aspx?QuickAction=4";
            thisWeek.Header.Text = "This Week";
            thisWeek.Header.Target = GetTarget(viewName);
            thisWeek.Content = new SubMenusContent();

            var lastWeek = new MenuData();
            lastWeek.Header = new SimpleHeader();
            lastWeek.Header.Link = "~/HistoryPages/ShipmentHistoryView.aspx?QuickAction=5";
            lastWeek.Header.Text = "Last Week";
            lastWeek.Header.Target = GetTarget(viewName);
            lastWeek.Content = new SubMenusContent();

            var future = new MenuData();
            future.Header = new SimpleHeader();
            future.Header.Link = "~/HistoryPages/ShipmentHistoryView.aspx?QuickAction=6";
            future.Header.Text = "Future";
            future.Header.Target = GetTarget(viewName);
            future.Content = new SubMenusContent();

            var advanced = new MenuData();
            advanced.Header = new SimpleHeader();
            advanced.Header.Link = "~/HistoryPages/ShipmentHistoryView.aspx?QuickAction=7";
            advanced.Header.Text = "Advanced Search...";
            advanced.Header.Target = GetTarget(viewName);
            advanced.Content = new SubMenusContent();

            var orderNumber = new MenuData();
            orderNumber.Header = new FancyHeader();
            // FancyHeader text is raw HTML: an input box and a Go button whose ids client script
            // can attach to.
            orderNumber.Header.Text = "<div><span>Order Number</span></div><div><input id=\"histONum\"/><button type=\"button\" id=\"histOGo\" class=\"btn btn-primary btn-xs\">Go</button></div>";
            orderNumber.Header.Target = GetTarget(viewName);
            orderNumber.Content = new SubMenusContent();

            var trackingNumber = new MenuData();
            trackingNumber.Header = new FancyHeader();
            trackingNumber.Header.Text = "<div><span>Tracking Number</span></div><div><input id=\"histTNum\"/><button type=\"button\" id=\"histTGo\" class=\"btn btn-primary btn-xs\">Go</button></div>";
            trackingNumber.Header.Target = GetTarget(viewName);
            trackingNumber.Content = new SubMenusContent();

            //Date section
            subMenusData.Add(new MenuSectionHeader("View Shipments", "far fa-calendar"));
            // Final order is: date section header, the six date items, search section header,
            // order number, tracking number, then Advanced Search last even though it is built
            // earlier.
            subMenusData.Add(recent);
            subMenusData.Add(today);
            subMenusData.Add(yesterday);
            subMenusData.Add(thisWeek);
            subMenusData.Add(lastWeek);
            subMenusData.Add(future);

            //Search shipments Section
            subMenusData.Add(new MenuSectionHeader("Search Shipments", "fa fa-search"));
            subMenusData.Add(orderNumber);
            subMenusData.Add(trackingNumber);
            subMenusData.Add(advanced);
         }
      }

      private static System.Collections.Generic.List<MenuData> GetSubMenus(DataView forms, System.Collections.Generic.List<Feature> features, System.Collections.Generic.List<ViewableForm> viewableForms, string viewname, string menuName, string role)
      {
         if (forms == null || forms.Table == null || forms.Table.Rows == null || forms.Table.Rows.Count == 0)
         {
            return null;
         }

         // Single quotes are doubled to escape them in the DataView row filter; for example
         // "Men's" becomes "Men''s". The parent's own view is excluded so it does not appear as
         // its own child.
         string whereClause = string.Format("ViewName <> '{0}' AND MenuName = '{1}'", viewname?.Replace("'", "''"), menuName?.Replace("'", "''"));
         // Children are sorted by ViewName.
         var subMenuForms = new DataView(forms.Table, whereClause, "ViewName", DataViewRowState.CurrentRows);

         if (subMenuForms == null || subMenuForms.Count == 0)
         {
            return null;
         }

         var subMenus = new System.Collections.Generic.List<MenuData>();
         foreach (DataRowView theRow in subMenuForms)
         {
            string theFormName = theRow["FormName"].ToString();

            // Each row is kept only if FormManagerHelper accepts the form for this role with the
            // shared feature and viewable-form lists.
            if (FormManagerHelper.IsViewableForm(theFormName, role, features, viewableForms))
            {
               // The export form gets a FancyHeader with fixed text instead of its row's ViewName.
               if (theFormName.Equals("HistoryExport/ShipmentHistoryExport", StringComparison.InvariantCultureIgnoreCase))
               {
                  var item = new MenuData();
                  item.Header = new FancyHeader {Text = "Shipment History Export", Link = GetLink(theRow["ViewName"].ToString(), theRow["FormName"].ToString(), theRow["FormType"].ToString())};
                  item.Content = new SubMenusContent();
                  subMenus.Add(item);
               }
               else
               {
                  MenuData item = NewSubMenu(theRow);
                  subMenus.Add(item);
               }
            }
         }

         return subMenus;
      }

      private static MenuData NewSubMenu(DataRowView row)
      {
         // Header text is the row's ViewName, and the link comes from GetLink.
         var data = new MenuData {Header = new SimpleHeader {Link = GetLink(row["ViewName"].ToString(), row["FormName"].ToString(), row["FormType"].ToString()), Text = row["ViewName"].ToString()}};

         //Adds the registered trademark symbol
         if (string.Compare(data.Header.Text, "Total Order Rate Shop", true) == 0)
         {
            data.Header.Text = "Total Order Rate Shop®";
         }

         return data;
      }

      private static string GetLink(string view, string form, string formType)
      {
         // Three views map to fixed locations; any other builds "~/form.type", for example form
         // "Reports/Daily" with type "aspx" gives "~/Reports/Daily.aspx".
         switch (view.ToLower())
         {
            case "shipment history":
               return $"~/{MenuHelper.WellKnownLocations.ShipmentHistoryViews}";
            case "carrier manifest":
               return $"~/{MenuHelper.WellKnownLocations.CarrierManifest}";
            case "reports":
               return $"~/{MenuHelper.WellKnownLocations.ReportListing}";
            default:
               return $"~/{form}.{formType}";
         }
      }

      private static DataView GetAvailableForms()
      {
         var dbData = new dsSecurity();
         var returnSet = dbData.GetMenus();

         if (returnSet == null || returnSet.Tables.Count == 0)
         {
            return null;
         }

         // An unfiltered, unsorted view of the first table, which GetFormView scans and
         // GetSubMenus filters.
         return new DataView(returnSet.Tables[0], string.Empty, string.Empty, DataViewRowState.CurrentRows);
      }

      public static bool IsLinkEnabled(string role, string link, System.Collections.Generic.List<Feature> features)
      {
         // An empty link has nothing to restrict and counts as enabled.
         if (string.IsNullOrEmpty(link))
         {
            return true;
         }

         // Only the path is compared; for example "~/A.aspx?QuickAction=1" is matched as
         // "~/A.aspx".
         string linkWithoutQueryString = link.Split('?')[0];

         // The first feature whose Link contains the path as a substring is used, so a short path
         // can match a longer feature link.
         Feature feature = features.FirstOrDefault(x => x.Link.Contains(linkWithoutQueryString));

         // Links that match no feature are enabled; otherwise the feature's flag for this role
         // decides.
         return feature == null || DoesFeatureAllowRole(feature, role);
      }

      public static bool DoesFeatureAllowRole(Feature feature, string role)
      {
         if (feature != null)
         {
            // Role names are matched without regard to case. A null feature or a role outside
            // these four yields false.
            if (role.Equals("Administrator", StringComparison.InvariantCultureIgnoreCase))
            {
               return feature.Administrator;
            }
            if (role.Equals("Power User", StringComparison.InvariantCultureIgnoreCase))
            {
               return feature.PowerUser;
            }
            if (role.Equals("Standard User", StringComparison.InvariantCultureIgnoreCase))
            {
               return feature.StandardUser;
            }
            if (role.Equals("CSR", StringComparison.InvariantCultureIgnoreCase))
            {
               return feature.CSR;
            }
         }
         return false;
      }

      private static string GetTarget(string name)
      {
         // "_blank" opens the link in a new window. Only the Shipment History view gets it, and
         // only when that application setting equals bool.TrueString ("True").
         return string.Compare(name, "Shipment History", true) == 0 && SettingsHelper.ApplicationSettingEquals("OpenShipmentHistoryInNewWindow", bool.TrueString)
                   ? "_blank"
                   : string.Empty;
      }

      private static string GetFormView(DataView forms, string formName)
      {
         if (forms == null)
            return string.Empty;

         // Linear scan with a case-insensitive form name match; the first matching row wins. An
         // empty string means not found.
         foreach (DataRowView theRow in forms)
         {
            if (string.Compare(theRow["FormName"].ToString(), formName, true) == 0)
               return theRow["ViewName"].ToString();
         }

         return string.Empty;
      }

      private static System.Collections.Generic.List<MenuData> GetFeaturesSubmenus(bool isAdmin)
      {
         // Five fixed feature pages, each explicitly enabled.
         var submenus = new System.Collections.Generic.List<MenuData>
         {
             new MenuData {Header = new SimpleHeader {Text = "All Features"                   , Link = "~/Features/AllFeatures.aspx"           , LinkEnabled = true}},
             new MenuData {Header = new SimpleHeader {Text = "Standard Features"              , Link = "~/Features/StandardFeatures.aspx"      , LinkEnabled = true}},
             new MenuData {Header = new SimpleHeader {Text = "Integration Features"           , Link = "~/Features/IntegrationFeatures.aspx"   , LinkEnabled = true}},
             new MenuData {Header = new SimpleHeader {Text = "Productivity Features"           , Link = "~/Features/ProductivityFeatures.aspx"  , LinkEnabled = true}},
             new MenuData {Header = new SimpleHeader {Text = "System Features"                , Link = "~/Features/SystemFeatures.aspx"        , LinkEnabled = true}},
         };

         if (isAdmin)
         {
            // Appended last, so for administrators it follows the five fixed pages.
            submenus.Add(new MenuData { Header = new SimpleHeader { Text = "Features Control", Link = "~/FeaturesControlList.aspx", LinkEnabled = true } });
         }

         return submenus;
      }

      /// <summary>
      /// Static description of a top-level entry: MenuName selects child rows, FormName locates the
      /// view name, and FormLink is the header link.
      /// </summary>
      private class MenuForm
      {
         public string MenuName { get; set; }
         public string FormName { get; set; }
         public string FormLink { get; set; }
      }
   }

   internal class MenuDataCacheKey : CacheKey
   {
      /// <summary>
      /// The key is built from the parts "Menu" and the group name. The group is also kept so
      /// GetMenuData can read it back from the key it receives.
      /// </summary>
      public MenuDataCacheKey(string userGroup)
         : base(new[] {"Menu", userGroup})
      {
         UserGroup = userGroup;
      }

      public string UserGroup { get; private set; }
   }

   /// <summary>
   /// A menu node: a header, and optional content that holds child nodes or a control.
   /// </summary>
   public class MenuData
   {
      public MenuHeader Header { get; set; }
      public MenuContent Content { get; set; }
   }

   /// <summary>
   /// A non-link node rendered as HTML: an icon span with the given CSS classes, followed by the
   /// text.
   /// </summary>
   public class MenuSectionHeader : MenuData
   {
      public MenuSectionHeader(string text, string icon)
      {
         Header = new FancyHeader();
         Header.Text = $"<span class=\"menu-section-header\"><span class=\"{icon} menu-header-icon\" span></span> {text}</span>";
         // Content is present but Items is left null.
         Content = new SubMenusContent();
      }
   }

   public abstract class MenuHeader
   {
      /// <summary>
      /// Every header starts enabled with an empty target. Link, Text and Scripts stay null until
      /// set.
      /// </summary>
      public MenuHeader(HeaderType type)
      {
         Type = type;
         LinkEnabled = true;
         Target = string.Empty;
      }

      public HeaderType Type { get; private set; }
      public string Link { get; set; }
      public bool LinkEnabled { get; set; }
      public string Text { get; set; }
      public string Target { get; set; }
      public System.Collections.Generic.List<Script> Scripts { get; set; }
   }

   public class SimpleHeader : MenuHeader
   {
      public SimpleHeader()
         : base(HeaderType.Simple)
      {
      }
   }

   public class FancyHeader : MenuHeader
   {
      public FancyHeader()
         : base(HeaderType.Fancy)
      {
      }
   }

   public class SubMenusContent : MenuContent
   {
      public SubMenusContent()
         : base(ContentType.SubMenus)
      {
      }

      /// <summary>
      /// Child nodes; GetMenuData and its helpers supply lists built in order.
      /// </summary>
      public System.Collections.Generic.IEnumerable<MenuData> Items { get; set; }
   }

   public class ContainerContent : MenuContent
   {
      public ContainerContent()
         : base(ContentType.Container)
      {
      }

      /// <summary>
      /// A server control, held as content in place of child items.
      /// </summary>
      public Control Control { get; set; }
   }

   public class Script
   {
      public string ScriptProperty { get; set; }
      public string ScriptFunctionCall { get; set; }
   }

   //----------------------------------------------------
   // ContentDiv
   //
   // This helper class is to help build the content.
   //----------------------------------------------------
   public class ContentDiv : System.Web.UI.HtmlControls.HtmlGenericControl
   {
      public ContentDiv(Page currentPage)
      {
         Initialize(currentPage);
      }

      private System.Web.UI.Page current;
      private void Initialize(System.Web.UI.Page currentPage)
      {
         current = currentPage;
         TagName = "div";
         Attributes.Add("class", "menu-container-content");
      }

      public void AddText(string text)
      {
         AddText(text, string.Empty, false);
      }

      public void AddText(string text, bool bold)
      {
         AddText(text, string.Empty, bold);
      }

      public void AddText(string text, string id)
      {
         AddText(text, id, false);
      }

      /// <summary>
      /// Empty or null text adds nothing. Spaces are removed from the id, for example "Order Total"
      /// becomes "OrderTotal". Weight is set to bold or normal explicitly.
      /// </summary>
      public void AddText(string text, string id, bool bold)
      {
         if (!string.IsNullOrEmpty(text))
         {
            var theLabel = new System.Web.UI.WebControls.Label {Text = text};

            if (!string.IsNullOrEmpty(id))
            {
               theLabel.ID = id.Replace(" ", string.Empty);
            }

            theLabel.Style.Add("font-weight", bold ? "bold" : "normal");

            Controls.Add(theLabel);
         }
      }

      public void AddNewLineText(string text)
      {
         AddNewLineText(text, string.Empty, false);
      }

      public void AddNewLineText(string text, bool bold)
      {
         AddNewLineText(text, string.Empty, bold);
      }

      public void AddNewLineText(string text, string id)
      {
         AddNewLineText(text, id, false);
      }

      public void AddNewLineText(string text, string id, bool bold)
      {
         // The break is added only when a page was given. It is still added when the text is
         // empty, so the call can leave a lone line break.
         if (current != null)
         {
            Controls.Add(current.ParseControl("<br/>"));
         }

         AddText(text, id, bold);
      }

      public void AddControl(System.Web.UI.Control control)
      {
         Controls.Add(control);
      }

      public void AddControlNewLine(System.Web.UI.Control control)
      {
         // As with AddNewLineText, the break depends on having a page, and the control is added in
         // either case.
         if (current != null)
         {
            Controls.Add(current.ParseControl("<br/>"));
         }

         AddControl(control);
      }
   }
}
