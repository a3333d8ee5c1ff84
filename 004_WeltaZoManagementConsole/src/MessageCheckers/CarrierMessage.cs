using System;

namespace WeltaZo.ManagementConsole.MessageCheckers
{
    /// <summary>
    /// Flat view of one message for one carrier account; account fields are copied from the
    /// Account, the rest depend on which message kind produced it.
    /// </summary>
    public class CarrierMessage
    {
        public bool Processed { get; set; }    // Whether the message has been processed.
        public string Status { get; set; }     // The status of the message.
        public string Carrier { get; set; }    // The name of the carrier, e.g. DALSALOR, FDX, etc.
        public string SiteName { get; set; }   // The name of the site associated with the carrier account.
        public string AccountName { get; set; } // The name of the carrier account.
        public string AccountNumber { get; set; } // The carrier account number.
        public string Type { get; set; }       // The type of message.
        public string Message { get; set; }     // The text of the message.
        public string MessageKey { get; set; }  // A key by which the message can be referenced.
    }
}
