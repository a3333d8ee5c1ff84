namespace WeltaZoServices.Closing
{
    using System.Data;
    using WeltaZo.Integration.DataObjects.Management;

    /// <summary>
    /// The exporter of the options that have no close data of their own: its table has no rows, so
    /// Export writes no file.
    /// </summary>
    internal class DefaultCloseDataExporter : CloseDataExporterBase
    {
        protected override DataTable GetCloseData(Account account, string closeNumber)
        {
            return new DataTable();
        }
    }

    /// <summary>
    /// Load tag options export nothing yet; like the other options without data of their own they
    /// take the default exporter's behaviour.
    /// </summary>
    [CloseDataOption(CloseDataOption.ShipmentsByLoadTag)]
    internal class ShipmentsByLoadTagCloseDataExporter : DefaultCloseDataExporter
    {
    }

    [CloseDataOption(CloseDataOption.ShipmentsByLoadTag2)]
    internal class ShipmentsByLoadTag2CloseDataExporter : DefaultCloseDataExporter
    {
    }
}
