using System.Runtime.InteropServices;

namespace Pelreto.DalsalorLinkH
{
	/// <summary>
	/// The connection interface the program takes from the link component. It calls only members
	/// that IConnection3 already declares, so none is declared again here. The component's type
	/// library is not at hand: this GUID is not taken from it and must be replaced by the
	/// library's before the interface is used against the component itself.
	/// </summary>
	[ComImport]
	[Guid("69A08002-8A57-45E6-8C3E-C9DB50CECB3A")]
	[TypeLibType((short)4160)]
	public interface IConnection4 : IConnection3
	{
	}
}
