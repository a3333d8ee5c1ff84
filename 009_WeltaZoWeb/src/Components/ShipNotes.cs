/*
 * Keeps the list of notes attached to a shipment held in dsBaseClass. Add and Append create the
 * list on first use and skip notes the list already contains, and Remove deletes notes by title.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Collections.Generic;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins;

namespace WeltaZo.Web.Components
{
    public sealed class ShipNotes
    {
        public ShipNotes() { }

        public static void Add(dsBaseClass dsBase, string title, string message)
        {
            Add(dsBase, title, message, ShippingNoteType.Info);
        }

        public static void Add(dsBaseClass dsBase, string title, string message, ShippingNoteType shippingNoteType)
        {
            if (dsBase.ShippingNotes == null) { dsBase.ShippingNotes = new List<ShippingNote>(); }

            ShippingNote note = new ShippingNote() { Title = title, Message = message, ShippingNoteType = shippingNoteType };

            // Duplicates are found with List.Contains, so what counts as the same note depends on
            // ShippingNote's equality.
            if (!dsBase.ShippingNotes.Contains(note)) { dsBase.ShippingNotes.Add(note); }
        }

        public static void Remove(dsBaseClass dsBase, string title)
        {
            if (dsBase.ShippingNotes != null && dsBase.ShippingNotes.Count > 0)
            {
                // Every note whose title matches is removed, ignoring case: removing "Hold" also
                // removes "HOLD".
                dsBase.ShippingNotes.RemoveAll(delegate(ShippingNote x) { return (String.Compare(x.Title, title, true) == 0); });
            }
        }

        public static void Append(dsBaseClass dsBase, List<ShippingNote> notes)
        {
            // The list is created even when notes is empty, so after this call ShippingNotes is
            // not null.
            if (dsBase.ShippingNotes == null) { dsBase.ShippingNotes = new List<ShippingNote>(); }

            if (notes == null || notes.Count == 0) { return; }

            foreach (ShippingNote note in notes)
            {
                if (!dsBase.ShippingNotes.Contains(note))
                {
                    dsBase.ShippingNotes.Add(note);
                }
            }
        }
    }
}
