namespace bNP
{
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
    using bQt;
#endif
    using WeltaZo.Carriers.Pbi.Api.Closeout.Request;
    using WeltaZo.Carriers.Pbi.Api.Closeout.Response;
    using WeltaZo.Core.Resources;
    using WeltaZo.Integration.DataObjects.Management;
    using WeltaZo.Integration.DataObjects.Shipping;
    using WeltaZo.Integration.Exceptions;
    using WeltaZo.Integration.Resources;
    using WeltaZo.Integration.Resources.Logging;
    using System;

    /// <summary>
    /// Ties the closeout to the current local time and passes true for the last argument of the
    /// base close.
    /// </summary>
    internal class PbiCloseHandler : WeltaZo.Component.System.EdiCloseDocumentBase
    {
        public PbiCloseHandler(string carrierAbbreviation) : base(carrierAbbreviation) { }
        public override void Transmit(Account account, string closeNumber)
        {
            base.WriteCloseLog(account, closeNumber, DateTime.Now, true);
        }
    }
}
