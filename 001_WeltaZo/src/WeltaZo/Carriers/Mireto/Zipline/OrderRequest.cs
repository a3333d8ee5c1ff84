/*
 * Defines the JSON body of the order-create call as data-contract types. An OrderRequest holds a
 * Customer, a Package, a Store and a PodRequirements, and Customer and Store each carry an
 * Address. ApiClient.CreateOrder fills these objects from the shipment, then
 * DataContractJsonSerializerWithError writes them to the request stream, so the DataMember names
 * are the wire field names and the Order values set the field order. Every property is a plain
 * get/set over a private backing field with no checks, and only the DataMember properties are
 * serialized.
 */
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Mireto.Zipline
{
  /// <summary>
  /// Members are written in ascending Order, and the gap at 2 has no effect on the output, since
  /// only relative order matters.
  /// </summary>
  [DataContract]
  internal class OrderRequest
  {
    private string _orderNumber;
    private string _callbackUrl;
    private Customer _customer;
    private Package _package;
    private Store _store;
    private bool _isCustomerPresenceRequired;
    private bool _isVisibleToDriver;
    /// <summary>
    /// The backing field and wire name say isPodRequired, but the value is an object with signature
    /// and picture flags, not a boolean.
    /// </summary>
    private PodRequirements _isPodRequired;

    [DataMember(Name = "orderNumber", Order = 0)]
    public string OrderNumber
    {
      get { return this._orderNumber; }
      set { this._orderNumber = value; }
    }

    /// <summary>
    /// Filled from the configured CallbackUrl credential, which can be empty or null when the
    /// configuration lacks it.
    /// </summary>
    [DataMember(Name = "callbackUrl", Order = 1)]
    public string CallbackUrl
    {
      get { return this._callbackUrl; }
      set { this._callbackUrl = value; }
    }

    [DataMember(Name = "customer", Order = 3)]
    public Customer Customer
    {
      get { return this._customer; }
      set { this._customer = value; }
    }

    [DataMember(Name = "package", Order = 4)]
    public Package Package
    {
      get { return this._package; }
      set { this._package = value; }
    }

    [DataMember(Name = "store", Order = 5)]
    public Store Store
    {
      get { return this._store; }
      set { this._store = value; }
    }

    /// <summary>
    /// ApiClient sets this true when an adult or direct signature reference entry is present. An
    /// indirect signature sets only the POD signature flag.
    /// </summary>
    [DataMember(Name = "isCustomerPresenceRequired", Order = 6)]
    public bool IsCustomerPresenceRequired
    {
      get { return this._isCustomerPresenceRequired; }
      set { this._isCustomerPresenceRequired = value; }
    }

    [DataMember(Name = "isVisibleToDriver", Order = 7)]
    public bool IsVisibleToDriver
    {
      get { return this._isVisibleToDriver; }
      set { this._isVisibleToDriver = value; }
    }

    [DataMember(Name = "isPodRequired", Order = 8)]
    public PodRequirements PodRequirements
    {
      get { return this._isPodRequired; }
      set { this._isPodRequired = value; }
    }
  }

  [DataContract]
  internal class Customer
  {
    private string _contactName;
    private string _companyName;
    private string _phoneNumber;
    private string _email;
    private Address _address;
    private string _comments;

    [DataMember(Name = "contactName", Order = 0)]
    public string ContactName
    {
      get { return this._contactName; }
      set { this._contactName = value; }
    }
    [DataMember(Name = "companyName", Order = 1)]
    public string CompanyName
    {
      get { return this._companyName; }
      set { this._companyName = value; }
    }
    [DataMember(Name = "phoneNumber", Order = 2)]
    public string PhoneNumber
    {
      get { return this._phoneNumber; }
      set { this._phoneNumber = value; }
    }
    [DataMember(Name = "email", Order = 3)]
    public string Email
    {
      get { return this._email; }
      set { this._email = value; }
    }
    [DataMember(Name = "address", Order = 4)]
    public Address Address
    {
      get { return this._address; }
      set { this._address = value; }
    }
    /// <summary>
    /// Set only when the shipment has a Delivery Instructions reference. Otherwise it is serialized
    /// with its default null value, since EmitDefaultValue is not turned off.
    /// </summary>
    [DataMember(Name = "comments", Order = 5)]
    public string Comments
    {
      get { return this._comments; }
      set { this._comments = value; }
    }
  }

  [DataContract]
  internal class Address
  {
    private string _line1;
    private string _line2;
    private string _city;
    private string _state;
    private string _zipcode;

    [DataMember(Name = "line1", Order = 0)]
    public string Line1
    {
      get { return this._line1; }
      set { this._line1 = value; }
    }
    [DataMember(Name = "line2", Order = 1)]
    public string Line2
    {
      get { return this._line2; }
      set { this._line2 = value; }
    }
    [DataMember(Name = "city", Order = 2)]
    public string City
    {
      get { return this._city; }
      set { this._city = value; }
    }
    [DataMember(Name = "state", Order = 3)]
    public string State
    {
      get { return this._state; }
      set { this._state = value; }
    }
    [DataMember(Name = "zipcode", Order = 4)]
    public string Zipcode
    {
      get { return this._zipcode; }
      set { this._zipcode = value; }
    }
  }

  /// <summary>
  /// Name, Price and SKU come from an optional Product Detail reference entry and keep their
  /// defaults, null and 0, when that entry is missing.
  /// </summary>
  [DataContract]
  internal class Package
  {
    private string _name;
    private double _price;
    private string _sku;
    private double _height;
    private long _width;
    private long _depth;
    private double _weight;

    [DataMember(Name = "name", Order = 0)]
    public string Name
    {
      get { return this._name; }
      set { this._name = value; }
    }
    [DataMember(Name = "price", Order = 1)]
    public double Price
    {
      get { return this._price; }
      set { this._price = value; }
    }
    [DataMember(Name = "sku", Order = 2)]
    public string SKU
    {
      get { return this._sku; }
      set { this._sku = value; }
    }
    /// <summary>
    /// Height is a double while Width and Depth are long. ApiClient fills Height from the package
    /// length and Depth from the package height.
    /// </summary>
    [DataMember(Name = "height", Order = 3)]
    public double Height
    {
      get { return this._height; }
      set { this._height = value; }
    }
    [DataMember(Name = "width", Order = 4)]
    public long Width
    {
      get { return this._width; }
      set { this._width = value; }
    }
    [DataMember(Name = "depth", Order = 5)]
    public long Depth
    {
      get { return this._depth; }
      set { this._depth = value; }
    }
    [DataMember(Name = "weight", Order = 6)]
    public double Weight
    {
      get { return this._weight; }
      set { this._weight = value; }
    }
  }

  [DataContract]
  internal class PodRequirements
  {
    private bool _signature;
    private bool _picture;

    /// <summary>
    /// True for adult, direct or indirect signature references, while Picture follows only the
    /// Picture of Delivery Required entry.
    /// </summary>
    [DataMember(Name = "signature", Order = 0)]
    public bool Signature
    {
      get { return this._signature; }
      set { this._signature = value; }
    }

    [DataMember(Name = "picture", Order = 1)]
    public bool Picture
    {
      get { return this._picture; }
      set { this._picture = value; }
    }
  }

}
