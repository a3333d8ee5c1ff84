/*
 * Serializable batch shipping options: a CSV or FIXED format type, and Package or Shipment batch
 * mode, each with explicit numeric values.
 */
using System;

namespace WeltaZo.Web.Core.Extensions.BatchShipping
{
    [Serializable]
    public enum FormatType
    {
        CSV = 0,
        FIXED = 1,
    }

    [Serializable]
    public enum BatchMode
    {
        Package = 0,
        Shipment = 1,
    }
}
