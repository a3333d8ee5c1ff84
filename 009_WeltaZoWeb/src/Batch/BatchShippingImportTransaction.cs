/*
 * Records one import's file format, action, data and source file names, and user, each kept as a
 * string.
 */
using System;

namespace WeltaZo.Web.Batch
{
    [Serializable]
    public class BatchShippingImportTransaction
    {
        public string FileFormat { get; set; }
        public string ImportAction { get; set; }
        public string DataFileName { get; set; }
        public string SourceFileName { get; set; }
        public string UserName { get; set; }
    }
}
