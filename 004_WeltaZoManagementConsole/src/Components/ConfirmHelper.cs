/*
 * Returns head markup for the confirmation dialog, one tag per line: stylesheet, jQuery, the
 * simplemodal plugin, Confirm.js, then a notification script. The scripts load in this order, so
 * jQuery is present before the plugin that extends it.
 */
using System.Text;

namespace WeltaZo.ManagementConsole.Components
{
    public sealed class ConfirmHelper
    {
        public static string Add()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<link href='../Content/Styles/Confirm.css?v=3' rel='stylesheet' type='text/css'/>");
            sb.AppendLine("<script type='text/javascript' src='../Content/Javascript/jquery-3.2.1.min.js'></script>");
            sb.AppendLine("<script type='text/javascript' src='../Content/Javascript/jquery.simplemodal.1.4.4.min.js'></script>");
            sb.AppendLine("<script type='text/javascript' src='../Content/Javascript/Confirm.js'></script>");
            sb.AppendLine("<script type='text/javascript' src='../Content/Scripts/ds-notification.js'></script>");
            return sb.ToString();
        }
    }
}
