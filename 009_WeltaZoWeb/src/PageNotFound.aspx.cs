/*
 * Page class with an empty load handler, so its code does nothing at request time.
 */
using System;
using System.Web;

namespace WeltaZo.Web {
    public class PageNotFound : System.Web.UI.Page {
        protected void Page_Load(object sender, EventArgs e) {
        }
    }
}
