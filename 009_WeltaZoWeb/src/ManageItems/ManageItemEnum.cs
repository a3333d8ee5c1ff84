/*
 * Names the three managed item kinds; without a modifier the enum is internal.
 */
namespace WeltaZo.Web.ManageItems
{
    enum ManageItemEnum
    {
        BOL,
        Commodity,
        Hazmat
    }
}
