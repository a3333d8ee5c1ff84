/*
 * Shapes the JSON error body of a failed carrier API call: a type code, a title and a list of
 * rejected parameters, each with name, path and reason.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Dhl.Dhlecs.Api
{
  [DataContract()]
  public class InvalidParam
  {
    [DataMember(Name = "name")] public string Name { get; set; }
    [DataMember(Name = "path")] public string Path { get; set; }
    [DataMember(Name = "reason")] public string Reason { get; set; }
  }

  [DataContract()]
  public class ResponseError
  {
    [DataMember(Name = "type")] public string Type { get; set; }
    [DataMember(Name = "title")] public string Title { get; set; }
    [DataMember(Name = "invalidParams")] public List<InvalidParam> InvalidParams { get; set; }
  }
}
