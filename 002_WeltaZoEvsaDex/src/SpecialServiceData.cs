/*
 * Holds one special-service name paired with a type string; no behavior.
 */
using System;

namespace WeltaZo.EvsaDex
{
    public class SpecialServiceData
    {
        public string SpecialServiceName { get; set; }
        public string Type { get; set; }
    }
}
