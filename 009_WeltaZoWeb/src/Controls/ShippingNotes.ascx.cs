using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using WeltaZo.Plugins;
using WeltaZo.Plugins.dsBaseClass;

namespace WeltaZo.Web.Controls
{
    /// <summary>
    /// Wrapper for Shipping Note
    /// </summary>
    public class ShippingNotesWrapper
    {
        /// <summary>
        /// Shares the list object held in the session dsBase when one exists, so changes to notes
        /// affect the session copy.
        /// </summary>
        private List<ShippingNote> notes;

        public ShippingNotesWrapper()
        {
            dsBaseClass dsBase = HttpContext.Current.Session["dsBase"] as dsBaseClass;
            if (dsBase == null || dsBase.ShippingNotes == null)
            {
                notes = new List<ShippingNote>();
                return;
            }
            notes = dsBase.ShippingNotes;
        }

        private IEnumerable<ShippingNote> Notes
        {
            get { return notes; }
        }
        
        /// <summary>
        /// Get Notes ordered by Type - Product Notes First And Then Site
        /// </summary>
        public IEnumerable<ShippingNote> Select()
        {
            // ordered first by descending and then by title
            return
                (from x in notes select x).OrderByDescending(x => x.ShippingNoteType).ThenBy(x => x.Title).ToList();
        }
        /// <summary>
        /// Update existing notes to possible target methods
        /// </summary>
        public static void UpdateNotes(string id, bool isChecked)
        {
            // The id "ALL" (any case) sets every note; any other id changes only the first note
            // with that exact ID, and an unknown id is ignored.
            if (string.IsNullOrEmpty(id))
            {
                return;
            }
            dsBaseClass dsBase = HttpContext.Current.Session["dsBase"] as dsBaseClass;
            if (dsBase == null || dsBase.ShippingNotes == null)
            {
                return;
            }
            if (string.Compare(id, "ALL", true) == 0)
            {   //선택, 취소 토글
                foreach (ShippingNote item in dsBase.ShippingNotes)
                {
                    item.IsChecked = isChecked;
                }
                // Writes dsBase back to the session after the notes have been changed in place on
                // the same object.
                HttpContext.Current.Session["dsBase"] = dsBase;
                return;
            }

            ShippingNote dsNote = dsBase.ShippingNotes.FirstOrDefault(x => x.ID == id);
            if (dsNote == null)
            {
                return;
            }
            // override note values - last value will survive
            dsNote.IsChecked = isChecked;
            // set state
            HttpContext.Current.Session["dsBase"] = dsBase;
        }
        
    }
}
