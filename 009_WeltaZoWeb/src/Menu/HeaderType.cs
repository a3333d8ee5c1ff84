/*
 * Two header styles, Simple and Fancy; Simple is the zero default.
 */
namespace WeltaZo.Web.Menu
{
    public enum HeaderType
    {
        Simple,
        Fancy
    }
}
