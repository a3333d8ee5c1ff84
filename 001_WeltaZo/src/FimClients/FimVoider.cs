/*
 * Voids a package through the base voider, then always reports back by throwing instruction
 * exception 900.
 */
using System;
using Shipment = WeltaZo.Core.Shipment;
using FedExVoider = WeltaZo.Core.Processing.PackageVoider;
using WeltaZoException = WeltaZo.Integration.Exceptions.WeltaZoInstructionException;

namespace FimClients
{
    internal class FimVoider : FedExVoider
    {
        public override void VoidPackage(Shipment shipment, int packageNumber)
        {
            base.VoidPackage(shipment, packageNumber);
            // Reached only if the base void returned normally.
            throw new WeltaZoException("Void completed. User may have to contact FedEx International MailServices to cancel the package.", 900);
        }
    }
}
