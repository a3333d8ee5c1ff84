namespace WeltaZo.Carriers.Umi.Label
{
    /// <summary>
    /// The software and printer mark printed on the UMI labels: the shipping software version and
    /// the printer density, in the 2016 layouts' and the 2018 layouts' form.
    /// </summary>
    internal static class UmiLabelVersion
    {
        public static string Version2016
        {
            get { return string.Format("DSE {0} Z200dpi", WeltaZo.Carriers.Dalsalor.Dalsalor5.DalsalorVersionInfo.ShippingSoftwareVersion); }
        }

        public static string Version2018
        {
            get { return string.Format("{0} ZPL 203DPI", WeltaZo.Carriers.Dalsalor.Dalsalor5.DalsalorVersionInfo.ShippingSoftwareVersion); }
        }
    }
}
