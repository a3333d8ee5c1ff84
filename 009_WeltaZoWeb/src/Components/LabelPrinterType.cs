/*
 * Lists label output targets: specific printer formats plus Pdf, Png and Text.
 */
namespace WeltaZo.Web.Components
{ 
   public enum LabelPrinterType
   {
       DatamaxProdigyMax,
       Zebra200dpi,
       Zebra200dpiEPL,
       EPL200dpi,
       Pdf,
       Png,
       Text
   }
}
