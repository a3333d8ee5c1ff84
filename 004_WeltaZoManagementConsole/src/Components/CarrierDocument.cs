/*
 * Plain data holder for one carrier document: identifying strings, raw content bytes, modification
 * time and an optional expiration.
 */
using System;
using System.Data.OleDb;

namespace WeltaZo.ManagementConsole.Components
{
    public class CarrierDocument
    {
        public string CarrierAbbreviation;
        public string Subject;
        public string Name;
        public byte[] Data;
        public string Type;
        public DateTime Modified;
        public DateTime? Expiration;
    }
}
