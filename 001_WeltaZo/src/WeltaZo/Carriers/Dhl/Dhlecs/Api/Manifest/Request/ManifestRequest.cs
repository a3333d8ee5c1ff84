// The DHL eCommerce API's manifest request (shipping/v4/manifest) and the manifests a manifest
// download gives back, written with only the members that the carrier code uses.
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Dhl.Dhlecs.Api.Manifest.Request
{
    [DataContract]
    public class ManifestRequest
    {
        [DataMember(Name = "pickup")] public string Pickup { get; set; }
        [DataMember(Name = "manifests")] public List<Manifest> Manifests { get; set; }
    }

    /// <summary>
    /// A manifest: the packages it closes in a request, the manifest document (Base64) in a download.
    /// </summary>
    [DataContract]
    public class Manifest
    {
        [DataMember(EmitDefaultValue = false, Name = "dhlPackageIds")] public List<string> DhlPackageIds { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "manifestData")] public string ManifestData { get; set; }
    }
}
