namespace bfo
{
    /// <summary>
    /// The signature a PWT package asks for at delivery.
    /// </summary>
    internal enum PwtSignatureOption
    {
        None,
        Signature,
        AdultSignature
    }
}
