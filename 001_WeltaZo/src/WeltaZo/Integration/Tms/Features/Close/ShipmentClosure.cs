namespace WeltaZo.Integration.Tms.Features.Close
{
    using System.Collections.Generic;
    using System.Data;
    using WeltaZo.Data;
    using WeltaZo.DataAccess;
    using WeltaZo.Integration.DataObjects.Shipping;
    using WeltaZo.Integration.Resources;

    /// <summary>
    /// The shipments of a close.
    /// </summary>
    internal static class ShipmentClosure
    {
        /// <summary>
        /// Each shipment of the site with a package in the close, loaded whole.
        /// </summary>
        public static IEnumerable<Shipment> BySiteAccountNumberClose(string siteName, string closeNumber)
        {
            const string query = @"
                        select distinct OrderNumber, ShipmentNumber
                        from
                            rstSites
                            inner join rstOrders on SiteId = rstOrders.Site_Id and SiteName = ?
                            inner join rstShipments on OrderId = Order_Id
                            inner join rstPackages on ShipmentId = Shipment_Id and CloseNumber = ?
                        ";
            var parameters = new StatementParameters();
            parameters.Add("@SiteName", siteName);
            parameters.Add("@CloseNumber", closeNumber);

            var identifiers = new List<ShipmentIdentifier>();
            using (IDataReader reader = Database.ExecuteReader(DataSources.WeltaZo, query, parameters))
            {
                while (reader.Read())
                {
                    identifiers.Add(new ShipmentIdentifier { SiteName = siteName, OrderNumber = reader["OrderNumber"].ToString(), ShipmentNumber = reader["ShipmentNumber"].ToString() });
                }
            }

            var shipments = new List<Shipment>();
            foreach (var identifier in identifiers)
            {
                var shipment = ShipmentCacheProvider.LoadShipment(identifier);
                if (shipment != null && shipment.ShipmentInfo != null)
                {
                    shipments.Add(shipment.ShipmentInfo);
                }
            }
            return shipments;
        }
    }
}
