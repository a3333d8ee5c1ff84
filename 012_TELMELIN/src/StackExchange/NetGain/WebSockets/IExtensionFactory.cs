/*
 * Matches extension names, creates extensions by name, and supplies a request header.
 */
namespace StackExchange.NetGain.WebSockets
{
    internal interface IExtensionFactory
    {
        bool IsMatch(string name);
        IExtension CreateExtension(string name);
        string GetRequestHeader();
    }
}
