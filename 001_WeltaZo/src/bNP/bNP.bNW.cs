namespace bNP
{
    using bQt;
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
    internal class PbiCloseHandler : DS.DU
    {
        public PbiCloseHandler(string carrierAbbreviation) : base(carrierAbbreviation) { }
        public override void dd(Account account, string closeNumber)
        {
            base.Eb(account, closeNumber, DateTime.Now, true);
        }
    }
}
