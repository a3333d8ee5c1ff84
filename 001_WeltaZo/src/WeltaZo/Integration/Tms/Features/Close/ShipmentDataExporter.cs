/*
 * Writes the shipments that ShipmentClosure returns for a site and close number to a UTF-8 XML
 * file. Export fetches them, names the file with GetFileName, and serializes the array under a
 * root element built from the carrier and close number.
 */
namespace WeltaZo.Integration.Tms.Features.Close
{
    using WeltaZoServices.Closing;
    using WeltaZoServices.Common;
    using System;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using System.Xml.Serialization;
    using WeltaZo.Integration.DataObjects.Management;
    using WeltaZo.Integration.DataObjects.Shipping;
    using WeltaZo.Integration.Resources;

    [CloseDataOption(CloseDataOption.Shipment)]
    class ShipmentDataExporter : ICloseDataExporter
    {
        public ShipmentDataExporter() : base() { }

        /// <summary>
        /// The close number is parsed as Int32, so "00042" becomes 42 in the name. Non-numeric text
        /// throws FormatException and values beyond Int32 throw OverflowException. The timestamp is
        /// local time to the second, and derived exporters can override this method.
        /// </summary>
        protected virtual string GetFileName(Account account, string closeNumber)
        {
            return string.Format(
                    "{0}-{1}.xml",
                    Convert.ToInt32(closeNumber),
                    DateTime.Now.ToString("yyyyMMddHHmmss")
                );
        }

        public FileInfo Export(Account account, string closeNumber, string path)
        {
            Shipment[] shipments = ShipmentClosure.BySiteAccountNumberClose(account.SiteName, closeNumber).ToArray();

            // create data file name
            FileInfo file = new FileInfo(
                Path.Combine(
                    path,
                    GetFileName(account, closeNumber)
                    )
                );

            // The root name uses the close number as given, keeping any leading zeros, unlike the
            // file name.
            XmlRootAttribute xmlRoot = new XmlRootAttribute(string.Format("Close-{0}-{1}", account.CarrierAbbreviation, closeNumber));

            // 1. Can be shared by any Carrier
            // 2. Serialize through Xml
            XmlSerializer serializer = new XmlSerializer(typeof(Shipment[]), xmlRoot);

            using (XmlTextWriter textWriter = new XmlTextWriter(file.FullName, System.Text.Encoding.UTF8))
            {
                serializer.Serialize(textWriter, shipments);
                textWriter.Close();
            }

            return file;
        }
    }
}
