using System.Runtime.InteropServices;

namespace Pelreto.DalsalorLinkH
{
	/// <summary>
	/// The component's coclass interface: <c>new UPSlinkHTTP()</c> creates a UPSlinkHTTPClass.
	/// It carries the GUID of its default interface, IUPSlinkHTTP6.
	/// </summary>
	[ComImport]
	[Guid("CBA96470-D9CF-4FAA-8263-7EB1B1DDAE6F")]
	[CoClass(typeof(UPSlinkHTTPClass))]
	public interface UPSlinkHTTP : IUPSlinkHTTP6
	{
	}
}
