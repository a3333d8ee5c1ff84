namespace ShippingServices.Lookups
{
    /// <summary>The request of a carrier lookup; the base module answers every one with an empty response.</summary>
    internal class LookupContext
    {
    }

    /// <summary>The answer of a carrier lookup.</summary>
    internal class LookupResponse
    {
    }
}
