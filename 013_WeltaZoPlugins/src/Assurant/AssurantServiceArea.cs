/*
 * A country entry with its name and its ISO two- and three-letter codes.
 */
namespace WeltaZo.Plugins.Assurant {
    public class AssurantServiceArea {
        public string CountryName { get; set; }
        public string IsoAlpha2 { get; set; }
        public string IsoAlpha3 { get; set; }
    }
}
