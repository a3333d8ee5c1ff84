using System.Text;

namespace WeltaZo.ManagementConsole.Components
{
    /// <summary>
    /// Builds the HTML tags that load the ClueTip script and stylesheet.
    /// </summary>
    public sealed class ClueTipHelper
    {
        /// <summary>
        /// Include ClueTip in the HEAD element of the page, not needed if jQuery is already there.
        /// </summary>
        /// <returns></returns>
        public static string Include()
        {
            return Make(false);
        }


        /// <summary>
        /// Add Clue tip to the placeholder along with jQuery.
        /// </summary>
        /// <returns></returns>
        public static string Add()
        {
            return Make(true);
        }


        private static string Make(bool addJQuery)
        {
            StringBuilder sb = new StringBuilder();

            if (addJQuery)
            {
                // jQuery has to come before the cluetip plugin, which extends it. Adding it twice
                // on a page that already loads jQuery would replace the jQuery object and lose
                // plugins attached earlier.
                sb.AppendLine("<script type='text/javascript' src='../Content/Javascript/jquery-3.2.1.min.js'></script>");
            }
            // The paths are relative with "../", so they resolve only from pages one folder below
            // the site root.
            sb.AppendLine("<link href='../Content/Styles/jquery.cluetip.css' rel='stylesheet' type='text/css'/>");
            sb.AppendLine("<script type='text/javascript' src='../Content/Javascript/jquery.cluetip.js'></script>");
            sb.AppendLine("<script type='text/javascript' src='../Content/Javascript/Clue.js'></script>");

            return sb.ToString();
        }
    }
}
