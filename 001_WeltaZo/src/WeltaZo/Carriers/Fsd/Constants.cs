namespace WeltaZo.Carriers.Fsd
{
    ////////////////////////////////////////////////////////////////////////////////
    // constants Element    
    //
    internal static class Constants
    {
        //// Helps to set vendor id.
        public static string VendorId = "YOUR_VENDOR_ID";
    }
} // WeltaZo.Carriers.Fsd
