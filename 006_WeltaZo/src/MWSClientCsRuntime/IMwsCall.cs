/*
 * Defines the contracts between the MWS client runtime and its generated model and request
 * classes. A call object takes request data through the writer members it inherits and, on invoke,
 * returns a reader over the response along with the response header metadata. Model objects write
 * themselves through an IMwsWriter and read themselves from an IMwsReader. A request type supplies
 * the operation name, service path and response class, and wraps failures in MwsException.
 */
using System.Collections.Generic;
using System.Xml;

namespace MWSClientCsRuntime
{
    /// <summary>
    /// A call is itself a writer, so the request parameters are written onto the call object before
    /// invoke returns a reader for the response.
    /// </summary>
    public interface IMwsCall : IMwsWriter
    {
        IMwsReader invoke();
        MwsResponseHeaderMetadata GetResponseMetadataHeader();
    }
    public interface IMwsObject
    {
        void ReadFragmentFrom(IMwsReader r);
        string ToXML();
        string ToXMLFragment();
        void WriteFragmentTo(IMwsWriter w);
        void WriteTo(IMwsWriter w);
    }
    public interface IMwsReader
    {
        T ReadAttribute<T>(string name);
        T ReadValue<T>();
        T Read<T>(string name);
        List<T> ReadList<T>(string memberName);
        List<T> ReadList<T>(string name, string memberName);
        List<XmlElement> ReadAny();
    }
    /// <summary>
    /// Generic over the response model, so SetResponseHeaderMetadata can attach the call's header
    /// metadata to the response object it produced.
    /// </summary>
    public interface IMwsRequestType<Response> where Response : IMwsObject
    {
        MwsException WrapException(System.Exception e);
        string OperationName { get; }
        System.Type ResponseClass { get; }
        string ServicePath { get; }
        void SetResponseHeaderMetadata(IMwsObject response, MwsResponseHeaderMetadata rhmd);
    }
    public interface IMwsWriter
    {
        void BeginObject(string name);
        void close();
        void EndObject(string name);
        void Write(string name, object value);
        void WriteAttribute(string name, object value);
        void WriteList<T>(string name, ICollection<T> list);
        void WriteList<T>(string name, string memberName, ICollection<T> list);
        void WriteValue(object value);
        void Write(string namespc, string name, IMwsObject mwsObject);
        void WriteAny(ICollection<XmlElement> elements);
    }
}
