/*
 * Adds a doc tab to an existing label, but only when the printer name is exactly "Zebra200dpi".
 * For DocTabFormat.None or any other printer, the label bytes are returned untouched. For top
 * formats, the tab bytes and the tab's LabelShiftDownAmount are passed to LabelModifier.ShiftDown
 * together with the label. For bottom formats, the tab text is passed to
 * LabelModifier.ZplWithImage.AlterBeforeEnd.
 */
using System;

using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Plugins.Settings;

namespace WeltaZo.Web.Core.Engine
{
    public sealed class DocTabLabelHelper
    {
        private DocTabLabelHelper() { }

        public static byte[] Append(Shipment shipment, Package package, byte[] label, string printer, DocTabFormat state)
        {
            if (state == DocTabFormat.None)
            {
                return label;
            }

            // The printer check is an exact, case-sensitive string comparison.
            if (printer == "Zebra200dpi")
            {
                ZebraDocTabLabel docTab = new ZebraDocTabLabel(shipment, package, state);
                // A format whose name starts with neither "T" nor "B" falls through, and the
                // original label is returned.
                if (IsTopState(state))
                {
                    return LabelModifier.ShiftDown(label, docTab.ToBytes(), docTab.LabelShiftDownAmount);
                } 
                else if (IsBottomState(state))
                {
                    return LabelModifier.ZplWithImage.AlterBeforeEnd(label, docTab.ToString());
                }
            }
            return label;
        }

        public static bool IsTopState(DocTabFormat format)
        {
            // The decision rests on the enum member's name, so TopFormat1 counts as top and
            // BottomFormat2 counts as bottom. Renaming enum members changes which branch runs.
            if (format.ToString().StartsWith("T")) { return true; }
            return false;
        }

        public static bool IsBottomState(DocTabFormat format)
        {
            if (format.ToString().StartsWith("B")) { return true; }
            return false;
        }
    }
}
