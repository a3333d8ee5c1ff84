using System;
using System.Data.SqlClient;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Exceptions;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.Models;
#endif
using WeltaZo.Integration.Helpers;

namespace WeltaZo.DataAccess
{
    /// <summary>
    /// Entity shape for a production record row. Nothing shown reads it from or writes it to the
    /// database.
    /// </summary>
    internal class ProductionRecord
    {

        private int _ProductionRecordId;
        private string _SiteName;
        private string _ProducingAccountNumber;
        private string _WorkOrderRef;
        private int _Quantity;
        private int _ProductionRecordTypeId;
        /// <summary>
        /// Named ExpiredAt like ClosingDocument; keep it matched to the real column name if a
        /// mapping is added.
        /// </summary>
        private DateTime _ExpiredAt;
        private int _StatusId;
        /// <summary>
        /// Raw payload bytes. The property hands out the same array it stores, so a caller changing
        /// it changes the record.
        /// </summary>
        private byte[] _Data;

        public int ProductionRecordId
        {
            get { return _ProductionRecordId; }
            set { _ProductionRecordId = value; }
        }

        public string SiteName
        {
            get { return _SiteName; }
            set { _SiteName = value; }
        }

        public string ProducingAccountNumber
        {
            get { return _ProducingAccountNumber; }
            set { _ProducingAccountNumber = value; }
        }

        public string WorkOrderRef
        {
            get { return _WorkOrderRef; }
            set { _WorkOrderRef = value; }
        }

        public int Quantity
        {
            get { return _Quantity; }
            set { _Quantity = value; }
        }

        public int ProductionRecordTypeId
        {
            get { return _ProductionRecordTypeId; }
            set { _ProductionRecordTypeId = value; }
        }

        public DateTime ExpiredAt
        {
            get { return _ExpiredAt; }
            set { _ExpiredAt = value; }
        }

        public int StatusId
        {
            get { return _StatusId; }
            set { _StatusId = value; }
        }

        public byte[] Data
        {
            get { return _Data; }
            set { _Data = value; }
        }

   
        public ProductionRecord()
        {
        }

    }
}
