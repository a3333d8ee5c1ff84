/*
 * Builds the navigation menu as nested list elements from MenuData objects. BindMenu fetches the
 * menu for the session's user group and binds it to MenuRepeater. Repeater_ItemDataBound then
 * turns each bound item into an li with an anchor for its header and, when the header is enabled,
 * a nested ul for its content. Sub-menus reuse the same handler on new repeaters, so the nesting
 * goes as deep as the data does.
 */
namespace WeltaZo.Web.Menu
{
    using System;
    using System.Linq;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using WeltaZo.Web.Components;


    public partial class MenuList : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            BindMenu();
        }

        public void BindMenu()
        {
            // Falls back to AppHelper.DefaultUserGroup when the session holds no user group; a
            // null result leaves the repeater unbound and the menu empty.
            MenuData[] data = MenuDataFinder.GetData(Session["UserGroup"] == null ? AppHelper.DefaultUserGroup : Session["UserGroup"].ToString());

            if (data != null)
            {
                MenuRepeater.DataSource = data;
                MenuRepeater.DataBind();
            }
        }

        protected void Repeater_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator items carry no MenuData and are left alone.
            if (e.Item.ItemType == ListItemType.Item ||
              e.Item.ItemType == ListItemType.AlternatingItem)
            {
                MenuData menuData = e.Item.DataItem as MenuData;

                if (menuData != null)
                {
                    var menuItem = new HtmlGenericControl("li");

                    bool linkEnabled = true;

                    if (menuData.Header != null)
                    {
                        var menuHyper = new HtmlAnchor();
                        menuHyper.HRef = menuData.Header.Link;
                        // Simple headers set InnerText, which is HTML-encoded, while Fancy headers
                        // below set InnerHtml, so their text is emitted as markup.
                        if (menuData.Header.Type == HeaderType.Simple)
                        {
                            var hdr = menuData.Header as SimpleHeader;


                            menuHyper.InnerText = hdr.Text;

                            menuHyper.Target = hdr.Target;
                        }

                        if (menuData.Header.Type == HeaderType.Fancy)
                        {
                            var hdr = menuData.Header as FancyHeader;

                            menuHyper.InnerHtml = hdr.Text;

                            if (hdr.Scripts != null && hdr.Scripts.Count() > 0)
                            {
                                foreach (var script in hdr.Scripts)
                                {
                                    // Each script becomes an attribute on the li, named by
                                    // ScriptProperty and set to ScriptFunctionCall.
                                    menuItem.Attributes.Add(script.ScriptProperty, script.ScriptFunctionCall);
                                }
                            }
                        }

                        // A disabled header keeps its text but loses its link, is drawn in light
                        // gray, and suppresses the item's content below.
                        if (!menuData.Header.LinkEnabled)
                        {
                            menuHyper.HRef = string.Empty;
                            menuHyper.Style.Add(
                                HtmlTextWriterStyle.Color,
                                "lightgray");

                            linkEnabled = false;
                        }

                        menuItem.Controls.Add(menuHyper);
                    }

                    // Content is built only when the header is enabled or absent, since
                    // linkEnabled stays true when there is no header.
                    if (linkEnabled && menuData.Content != null)
                    {
                        if (menuData.Content.Type == ContentType.Simple)
                        {
                            var menuItemsContainer = new HtmlGenericControl("ul");
                            var subMenu = menuData.Content as SubMenusContent;
                            if (subMenu.Items != null && subMenu.Items.Count() > 0)
                            {
                                // Binding this repeater raises this same handler for each sub
                                // item, and each of those may nest further; an empty or null Items
                                // list adds no ul.
                                var repeater = new Repeater(){ DataSource = subMenu.Items };
                                repeater.ItemDataBound += this.Repeater_ItemDataBound;
                                repeater.DataBind(); // recall this method again to build the sub-menu items from the data object
                                menuItemsContainer.Controls.Add(repeater);

                                menuItem.Controls.Add(menuItemsContainer);
                            }
                        }

                        if (menuData.Content.Type == ContentType.Container)
                        {
                            var menuItemsContainer = new HtmlGenericControl("ul");
                            // Container content places a single supplied control inside a ul
                            // marked with the mega-menu class.
                            menuItemsContainer.Attributes.Add("class", "mega-menu");
                            var itemContainer = new HtmlGenericControl("li");
                            itemContainer.Controls.Add(((ContainerContent)menuData.Content).Control);
                            menuItemsContainer.Controls.Add(itemContainer);
                            menuItem.Controls.Add(menuItemsContainer);
                        }
                    }

                    // finally add the menu item to the main repeater
                    e.Item.Controls.Add(menuItem);
                }
            }
        }

        /// <summary>
        /// Renders a control's HTML into a string through a StringWriter over a StringBuilder.
        /// </summary>
        private string RenderControl(Control control)
        {
            var sb = new System.Text.StringBuilder();
            var writer = new HtmlTextWriter(new System.IO.StringWriter(sb));
            control.RenderControl(writer);
            return sb.ToString();
        }
    }
}
