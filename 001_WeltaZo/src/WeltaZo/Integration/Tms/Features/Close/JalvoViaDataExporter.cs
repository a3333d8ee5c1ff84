/*
 * Supplies the data table for close exports marked CloseDataOption.Pod. One SQL query against the
 * WeltaZo data source returns rows from packages joined to their shipment, order, carrier service,
 * carrier, ship-to country and site account. Only closed, unvoided shipments for one account and
 * close number are included. Only GetCloseData is overridden; the rest of the export comes from
 * CloseDataExporterBase.
 */
namespace WeltaZo.Integration.Tms.Features.Close
{
    using WeltaZoServices.Closing;
    using WeltaZoServices.Common;
    using WeltaZo.Data;
    using System.Data;
    using WeltaZo.Integration.DataObjects.Management;
    using WeltaZo.Integration.Resources;
    using WeltaZo.Integration.Data;

    [CloseDataOption(CloseDataOption.Pod)]
    class JalvoViaDataExporter : CloseDataExporterBase
    {
        public JalvoViaDataExporter() : base() { }

        /// <summary>
        /// Rows are limited to Status 'CLOSE', a null VoidNumber, the account's AccountNumber and
        /// the given close number. ShipDate comes out as mm/dd/yyyy (style 101), ShipTime as
        /// 24-hour hh:mi:ss:mmm (style 114), and ShipDayOfYear as 1 to 366.
        /// </summary>
        protected override DataTable GetCloseData(Account account, string closeNumber)
        {

            // Inner joins drop any package lacking a matching shipment, order, carrier service,
            // carrier, ship-to country or site account; the BOL join is outer. TotalWeight uses
            // the summed BOL weight when the group has any BOL weight, and otherwise the summed
            // ActualWeight: two rows with no BOL weighing 3 and 4 give 7. TrackingNumber and
            // ShipDateTime are grouping columns, so each distinct tracking number gets its own row
            // and Min(TrackingNumber) is that number.
            string strSQL = @"
                            SELECT	
                                AccountNumber,
                                OrderNumber,
                                ShipmentNumber,
                                FromCompany,
                                FromContact,
                                FromAddress1,
                                FromCity,
                                FromState,
                                FromZip,
                                FromPhone,
                                FromReference,
                                ShipToCustomer,
                                ShipToCompany,
                                ShipToContact,
                                ShipToAddress1,
                                ShipToAddress2,
                                ShipToAddress3,
                                ShipToCity,
                                ShipToState,
                                ShipToZip,
                                s2c.CountryName as ShipToCountryName,
                                ShipToPhone,
                                ShipToReference,
                                CarrierAbbreviation,
                                RequestedService,
                                coalesce(sum(bol.Weight),sum(ActualWeight)) TotalWeight,
                                DATEPART(dy,ShipDateTime) as ShipDayOfYear,
                                convert(varchar,ShipDateTime,101) as ShipDate,
                                convert(varchar,ShipDateTime,114) as ShipTime,
                                Min(TrackingNumber) as TrackingNumber
                            FROM	
                                rstPackages
                                inner join rstShipments on Shipment_ID = ShipmentID
                                inner join rstOrders on Order_ID = OrderID
                                inner join rstCarrierServices on CarrierService_ID = CarrierServiceID
                                inner join rstCarriers on Carrier_ID = CarrierID
                                inner join rstCountries s2c on ShipToCountry_ID = CountryID
                                inner join rstSiteAccounts on SiteAccount_ID = SiteAccountID
                                left outer join rstShipmentBOL bol on ShipmentID = bol.Shipment_ID
                            WHERE	
                                [Status] = 'CLOSE' AND 
                                VoidNumber is null AND 
                                AccountNumber = ? AND
                                CloseNumber = ?
                            GROUP BY	
                                    AccountNumber,
                                    OrderNumber,
                                    ShipmentNumber,
                                    FromCompany,
                                    FromContact,
                                    FromAddress1,
                                    FromCity,
                                    FromState,
                                    FromZip,
                                    FromPhone,
                                    FromReference,
                                    ShipToCustomer,
                                    ShipToCompany,
                                    ShipToContact,
                                    ShipToAddress1,
                                    ShipToAddress2,
                                    ShipToAddress3,
                                    ShipToCity,
                                    ShipToState,
                                    ShipToZip,
                                    s2c.CountryName,
                                    ShipToPhone,
                                    ShipToReference,
                                    CarrierAbbreviation,
                                    RequestedService,
                                    ShipDateTime,
                                    TrackingNumber
                            ";

            // The query uses positional ? markers, matched here by adding the account number first
            // and the close number second, in marker order.
            StatementParameters oledbCommand = new StatementParameters();
            oledbCommand.Add("@AccountNumber", account.AccountNumber);
            oledbCommand.Add("@CloseNumber", closeNumber);

            DataTable closeData = new DataTable();
            Database.Fill(WeltaZo.Integration.Resources.DataSources.WeltaZo, closeData, strSQL, oledbCommand);

			return closeData;
        }
    }
}
