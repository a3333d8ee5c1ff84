/*
 * Identifies where a transaction exception arose: one of eleven plugin kinds, or Application,
 * which comes last with value eleven.
 */
namespace WeltaZo.Web.Support
{
    public enum TransactionExceptionSourceType
    {
        ShipmentPlugin,
        LabelPlugin,
        ClosePlugin,
        DailyPickupPlugin,
        ShipmentHistoryPlugin,
        ShipmentRecorderPlugin,
        PackageContentsPlugin,
        SpecialServicePlugin,
        AddressValidationPlugin,
        LoginPlugin,
        ReportPlugin,
        Application
    }
}
