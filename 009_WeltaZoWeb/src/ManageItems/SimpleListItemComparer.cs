/*
 * Orders ListItems by their Text, ignoring case; if either argument is not a ListItem, the pair
 * compares as equal.
 */
using System.Collections;
using System.Web.UI.WebControls;

namespace WeltaZo.Web.ManageItems
{
    class SimpleListItemComparer : IComparer
    {
        #region IComparer Members

        public int Compare(object x, object y)
        {
            ListItem xp = x as ListItem;
            ListItem yp = y as ListItem;
            if (xp == null || yp == null)
            {
                return 0;
            }
            return string.Compare(xp.Text, yp.Text, true);
        }
        #endregion
    }
}
