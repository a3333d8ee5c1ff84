using System.Collections.Generic;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;

namespace ShippingServices
{
    /// <summary>
    /// Ships a whole shipment for its carrier once its packages are in.
    /// </summary>
    internal abstract class ShipmentShipper
    {
        public abstract void Execute(ShipShipmentBehavior behavior);
    }

    /// <summary>
    /// Ships one package of a shipment for its carrier.
    /// </summary>
    internal abstract class PackageShipper
    {
        public abstract void Execute();
    }

    /// <summary>
    /// Processes a whole shipment with its carrier (the standard one voids it there).
    /// </summary>
    internal abstract class ShipmentProcessor
    {
        public abstract void Process(WeltaZo.Core.Shipment shipment);
    }

    /// <summary>
    /// Processes one package with its carrier (the standard one voids it).
    /// </summary>
    internal abstract class PackageProcessor
    {
        public abstract void Process(WeltaZo.Core.Shipment shipment, int packageNumber);
    }

    /// <summary>
    /// Closes an account's shipments for the day and gives the close number.
    /// </summary>
    internal abstract class CloseProcessor
    {
        public abstract string CloseAccount(Account account);

        public abstract string CloseAccountBatch(int subsetId, Account account);
    }

    /// <summary>
    /// Sends a close to the carrier.
    /// </summary>
    internal abstract class CloseTransmitter
    {
        public abstract void Transmit(Account account, string closeNumber);
    }

    /// <summary>
    /// Gives the documents of a close.
    /// </summary>
    internal abstract class CloseDocumentProvider
    {
        public abstract IEnumerable<CloseCarrierDocument> GetCloseDocuments(GetCloseDocumentsRequest closeDocumentsRequest);
    }

    internal class StandardShipmentShipper : at.ShippingBindingDalsalorInformation
    {
        public StandardShipmentShipper(WeltaZo.Core.Shipment shipment)
            : base(shipment)
        {
        }
    }

    internal class StandardPackageShipper : WeltaZo.Core.Processing.PackageShipper
    {
        public StandardPackageShipper(WeltaZo.Core.Shipment shipment, Package package)
            : base(shipment, package)
        {
        }
    }

    internal class StandardShipmentProcessor : at.ShipmentRemover
    {
    }

    internal class StandardPackageProcessor : WeltaZo.Core.Processing.PackageVoider
    {
    }
}

namespace DS
{
    /// <summary>
    /// A carrier without a close of its own closes nothing: no close number.
    /// </summary>
    internal class StandardCloseProcessor : ShippingServices.CloseProcessor
    {
        public override string CloseAccount(Account account)
        {
            return string.Empty;
        }

        public override string CloseAccountBatch(int subsetId, Account account)
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Records the close as sent, with no file to send.
    /// </summary>
    internal class StandardCloseTransmitter : WeltaZo.Component.System.EdiCloseDocumentBase
    {
        public StandardCloseTransmitter(string directoryName)
            : base(directoryName)
        {
        }
    }

    internal class StandardCloseDocumentProvider : WeltaZo.Component.System.CloseDocumentBase
    {
    }
}
