using System;
using System.Data;
using System.IO;
using WeltaZo.Integration.DataObjects.Management;

namespace bqc
{
    /// <summary>
    /// The package level detail (PLD) file of a TransParcels close: the close's package data
    /// (pelreto_ExtractUmiPackageLevelDetail) written table by table, as PldFileWriter formats rows,
    /// into a .pld close file in the carrier's EDI folder; the transmit is logged either way.
    /// </summary>
    internal class UmiPackageLevelDetailTransmitter : WeltaZo.Component.System.EdiCloseDocumentBase
    {
        public UmiPackageLevelDetailTransmitter(string carrierAbbreviation)
            : base(carrierAbbreviation)
        {
        }

        public override void Transmit(Account account, string closeNumber)
        {
            bool success = false;
            try
            {
                using (var data = new DataSet())
                {
                    UmiCloseData.ExtractPackageLevelDetail(data, account.SiteName, Convert.ToInt32(closeNumber), account.AccountNumber);
                    string path = CloseFilePath(GetDirectoryInfo.FullName, GetCloseFileName(account, closeNumber, "pld"));
                    using (var writer = new StreamWriter(path, false))
                    {
                        foreach (DataTable table in data.Tables)
                        {
                            PldFileWriter.WriteTable(writer, table, 0, string.Empty);
                        }
                    }
                }
                success = true;
            }
            finally
            {
                UmiCloseData.LogTransmit(closeNumber, account.AccountNumber, success);
                WriteCloseLog(account, closeNumber, DateTime.Now, success);
            }
        }
    }
}
