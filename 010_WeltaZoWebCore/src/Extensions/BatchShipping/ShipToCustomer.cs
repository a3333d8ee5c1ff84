/*
 * Declares nineteen serializable subclasses of BatchShippingAddress, named after shipping and
 * reference fields, and none of them adds state or behaviour. Each has the same three
 * constructors: a parameterless one, and two that pass either one string or a start and end string
 * unchanged to the matching base constructor. Since the subclasses differ only by type, code
 * holding a BatchShippingAddress can tell which field it describes only from its runtime type. Any
 * parsing, validation, or handling of null or empty strings happens in the base class.
 */
using WeltaZo.Web.Common.Extensions.BatchShipping;

namespace WeltaZo.Web.Core.Extensions.BatchShipping
{
    /// <summary>
    /// SerializableAttribute is not inherited, so each subclass must carry its own mark; removing
    /// it from one class makes runtime serialization of that type fail, however the base class is
    /// marked.
    /// </summary>
    [System.Serializable]
    public class ShipToCustomer : BatchShippingAddress
    {
        /// <summary>
        /// Do Not Use
        /// </summary>
        public ShipToCustomer() { }

        /// <summary>
        /// Passes the single string straight to the base constructor with no checks of its own, so
        /// null or empty input gets whatever treatment the base gives it.
        /// </summary>
        public ShipToCustomer(string position) : base(position) { }
        /// <summary>
        /// Passes the pair in the same order it was received, so swapping the arguments at a call
        /// site changes what the base receives as start and end.
        /// </summary>
        public ShipToCustomer(string start, string end) : base(start, end) { }
    }
    /// <summary>
    /// Same shape as ShipToCustomer, and it needs its own Serializable mark for the same reason.
    /// </summary>
    [System.Serializable]
    public class ShipToCompany : BatchShippingAddress
    { 
        /// <summary>
        /// Do Not Use
        /// </summary>
        public ShipToCompany() { }

        public ShipToCompany(string position) : base(position) { }
        public ShipToCompany(string start, string end) : base(start, end) { }
    }
    [System.Serializable]
    public class ShipToContact : BatchShippingAddress
    {
        /// <summary>
        /// Do Not Use
        /// </summary>
        public ShipToContact() { }

        public ShipToContact(string position) : base(position) { }
        public ShipToContact(string start, string end) : base(start, end) { }
    }
    [System.Serializable]
    public class ShipToAddress1 : BatchShippingAddress
    {
        /// <summary>
        /// Do Not Use
        /// </summary>
        public ShipToAddress1() { }

        /// <summary>
        /// The one-string and two-string forms reach different base constructors, so callers choose
        /// the overload by the shape of the data they hold.
        /// </summary>
        public ShipToAddress1(string position) : base(position) { }
        public ShipToAddress1(string start, string end) : base(start, end) { }
    }
    [System.Serializable]
    public class ShipToAddress2 : BatchShippingAddress
    {
        /// <summary>
        /// Do Not Use
        /// </summary>
        public ShipToAddress2() { }

        public ShipToAddress2(string position) : base(position) { }
        public ShipToAddress2(string start, string end) : base(start, end) { }
    }
    [System.Serializable]
    public class ShipToAddress3 : BatchShippingAddress
    {
        /// <summary>
        /// Do Not Use
        /// </summary>
        public ShipToAddress3() { }

        public ShipToAddress3(string position) : base(position) { }
        public ShipToAddress3(string start, string end) : base(start, end) { }
    }
    /// <summary>
    /// Every class from here down repeats the pattern exactly; a change to the constructor set must
    /// be copied to each of them or the overloads will drift apart.
    /// </summary>
    [System.Serializable]
    public class ShipToCity : BatchShippingAddress
    {
        /// <summary>
        /// Do Not Use
        /// </summary>
        public ShipToCity() { }

        public ShipToCity(string position) : base(position) { }
        public ShipToCity(string start, string end) : base(start, end) { }
    }
    [System.Serializable]
    public class ShipToState : BatchShippingAddress
    {
        /// <summary>
        /// Do Not Use
        /// </summary>
        public ShipToState() { }

        public ShipToState(string position) : base(position) { }
        public ShipToState(string start, string end) : base(start, end) { }
    }
    [System.Serializable]
    public class ShipToZip : BatchShippingAddress
    {
        /// <summary>
        /// Do Not Use
        /// </summary>
        public ShipToZip() { }

        public ShipToZip(string position) : base(position) { }
        public ShipToZip(string start, string end) : base(start, end) { }
    }
    [System.Serializable]
    public class ShipToPhone : BatchShippingAddress
    {
        /// <summary>
        /// Do Not Use
        /// </summary>
        public ShipToPhone() { }

        public ShipToPhone(string position) : base(position) { }
        public ShipToPhone(string start, string end) : base(start, end) { }
    }
    [System.Serializable]
    public class ShipToReference : BatchShippingAddress
    {
        /// <summary>
        /// Do Not Use
        /// </summary>
        public ShipToReference() { }

        public ShipToReference(string position) : base(position) { }
        public ShipToReference(string start, string end) : base(start, end) { }
    }
    [System.Serializable]
    public class ShipToCountry : BatchShippingAddress
    {
        /// <summary>
        /// Do Not Use
        /// </summary>
        public ShipToCountry() { }

        public ShipToCountry(string position) : base(position) { }
        public ShipToCountry(string start, string end) : base(start, end) { }
    }
    [System.Serializable]
    public class ShipToEmail : BatchShippingAddress
    {
        /// <summary>
        /// Do Not Use
        /// </summary>
        public ShipToEmail() { }

        public ShipToEmail(string position) : base(position) { }
        public ShipToEmail(string start, string end) : base(start, end) { }
    }
    /// <summary>
    /// Unlike the ShipTo types in name only, ProductCode follows the same pattern and can be used
    /// wherever a BatchShippingAddress is expected.
    /// </summary>
    [System.Serializable]
    public class ProductCode : BatchShippingAddress
    {
        /// <summary>
        /// Do Not Use
        /// </summary>
        public ProductCode() { }

        public ProductCode(string position) : base(position) { }
        public ProductCode(string start, string end) : base(start, end) { }
    }
    /// <summary>
    /// ReferenceS1 through ReferenceS4 are four separate types with identical bodies; adding
    /// another means copying the whole block, including its attribute and all three constructors.
    /// </summary>
    [System.Serializable]
    public class ReferenceS1 : BatchShippingAddress
    {
        /// <summary>
        /// Do Not Use
        /// </summary>
        public ReferenceS1() { }

        public ReferenceS1(string position) : base(position) { }
        public ReferenceS1(string start, string end) : base(start, end) { }
    }
    [System.Serializable]
    public class ReferenceS2 : BatchShippingAddress
    {
        /// <summary>
        /// Do Not Use
        /// </summary>
        public ReferenceS2() { }

        public ReferenceS2(string position) : base(position) { }
        public ReferenceS2(string start, string end) : base(start, end) { }
    }
    [System.Serializable]
    public class ReferenceS3 : BatchShippingAddress
    {
        /// <summary>
        /// Do Not Use
        /// </summary>
        public ReferenceS3() { }

        public ReferenceS3(string position) : base(position) { }
        public ReferenceS3(string start, string end) : base(start, end) { }
    }
    [System.Serializable]
    public class ReferenceS4 : BatchShippingAddress
    {
        /// <summary>
        /// Do Not Use
        /// </summary>
        public ReferenceS4() { }

        public ReferenceS4(string position) : base(position) { }
        public ReferenceS4(string start, string end) : base(start, end) { }
    }
    /// <summary>
    /// The last of the nineteen types, with the same forwarding constructors and no members of its
    /// own.
    /// </summary>
    [System.Serializable]
    public class InternalShipmentNumber : BatchShippingAddress
    {
        /// <summary>
        /// Do Not Use
        /// </summary>
        public InternalShipmentNumber() { }

        public InternalShipmentNumber(string position) : base(position) { }
        /// <summary>
        /// As elsewhere, both strings reach the base unchanged and in order.
        /// </summary>
        public InternalShipmentNumber(string start, string end) : base(start, end) { }
    }
}
