/*
 * Seven label template choices, split into domestic and international kinds.
 */
namespace WeltaZo.Carriers.Umi.Label {
    public enum TemplateOption {
        Domestic,
        DomesticFlat,
        DomesticAPO,
        DomesticReturns,
        International,
        InternationalCombine,
        InternationalLetter
    }
}
