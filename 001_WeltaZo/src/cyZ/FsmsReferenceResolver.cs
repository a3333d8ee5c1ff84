/*
 * Turns the reference settings of a shipment's site account into the reference values for one
 * package. The constructor looks up the account properties once through crw.crB.bo. Each virtual
 * property passes one of those settings to ResolveReference, which asks ShipmentHelpers.gg to
 * resolve it against the shipment and package. Subclasses can override single properties and reuse
 * the protected fields.
 */
namespace cyZ
{
    using WeltaZo.Integration.DataObjects.Shipping;

    internal class FsmsReferenceResolver
    {
        protected readonly crw.cto service;
        protected readonly Shipment shipment;
        protected readonly Package package;
        protected readonly WeltaZo.Integration.DataObjects.Management.FdxAccountProperties accountProperties;

        public FsmsReferenceResolver(crw.cto service, Shipment shipment, Package package)
        {

            // Read from the shipment's site account before the other fields are assigned.
            this.accountProperties = crw.crB.bo(shipment.SiteAccount);
            this.shipment = shipment;
            this.package = package;
            this.service = service;
        }
        public virtual string GroundSReferencePO
        {
            get { return this.ResolveReference(this.accountProperties.GroundSReferencePO); }

        }
        public virtual string GroundSReferenceIN
        {
            get { return this.ResolveReference(this.accountProperties.GroundSReferenceIN); }
        }
        public virtual string GroundSReferenceCR
        {
            get { return this.ResolveReference(this.accountProperties.GroundSReferenceCR); }
        }
        public virtual string GroundSReferenceSI
        {
            get { return this.ResolveReference(this.accountProperties.GroundSReferenceSI); }
        }
        public virtual string GroundPReferencePO
        {
            get { return this.ResolveReference(this.accountProperties.GroundPReferencePO); }
        }
        public virtual string GroundPReferenceIN
        {
            get { return this.ResolveReference(this.accountProperties.GroundPReferenceIN); }
        }
        public virtual string GroundPReferenceCR
        {
            get { return this.ResolveReference(this.accountProperties.GroundPReferenceCR); }
        }
        public virtual string GroundMultiweightRef
        {
            get { return this.ResolveReference(this.accountProperties.GroundMultiweightRef); }
        }
        public virtual string GroundSReferenceDT
        {
            get { return this.ResolveReference(this.accountProperties.GroundSReferenceDT); }
        }
        /// <summary>
        /// Never returns null: an empty setting skips the lookup and yields an empty string, and a
        /// null result from gg is also turned into an empty string.
        /// </summary>
        protected string ResolveReference(string referenceField)
        {
            return !string.IsNullOrEmpty(referenceField) ? App.Shipping.Support.ShipmentHelpers.gg(shipment, package, referenceField) ?? string.Empty : string.Empty;
        }
    }
}
