/*
 * Declares two two-valued enums and a one-method interface for the common namespace; none of them
 * holds state or runs logic.
 */
using System.Net.NetworkInformation;
using System.IO.Compression;
using Pelreto.DalsalorLinkH;

namespace WeltaZo.Common
{
    internal enum OperatingMode
    {
        Primary = 0,
        Secondary = 1,
    }

    internal enum SourceType
    {
        Default = 0,
        Alternate = 1,
    }

    internal interface IStateDump
    {
        void DumpState();
    }
} //WeltaZo.Common
