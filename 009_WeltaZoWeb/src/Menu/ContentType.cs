/*
 * Chooses whether menu content holds sub-menus or a container; SubMenus is the default.
 */
namespace WeltaZo.Web.Menu
{
    public enum ContentType
    {
        SubMenus,
        Container
    }
}
