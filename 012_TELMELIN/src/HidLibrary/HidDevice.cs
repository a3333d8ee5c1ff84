/*
 * Defines whether a device is opened overlapped or not, and combinable sharing flags with
 * Exclusive as zero.
 */
using System;
using System.Threading;
using Microsoft.Win32.SafeHandles;

namespace HidLibrary
{
    public enum DeviceMode
    {
        NonOverlapped,
        Overlapped
    }

    [Flags]
    public enum ShareMode
    {
        Exclusive = 0,
        ShareRead = 1,
        ShareWrite = 2
    }
}
