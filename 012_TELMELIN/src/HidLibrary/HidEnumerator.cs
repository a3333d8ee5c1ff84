/*
 * Declares device lookup: checking connection, fetching by path, and listing all devices or
 * filtering by path or vendor and product ids, plus callback delegates for insertion, removal,
 * reads and writes.
 */
using Microsoft.Win32.SafeHandles;

namespace HidLibrary
{
    internal interface IHidEnumerator
    {
        bool IsConnected(string devicePath);
        IHidDevice GetDevice(string devicePath);
        System.Collections.Generic.IEnumerable<IHidDevice> Enumerate();
        System.Collections.Generic.IEnumerable<IHidDevice> Enumerate(string devicePath);
        /// <summary>
        /// Takes one vendor id and any number of product ids, and the params list may be empty.
        /// </summary>
        System.Collections.Generic.IEnumerable<IHidDevice> Enumerate(int vendorId, params int[] productIds);
        System.Collections.Generic.IEnumerable<IHidDevice> Enumerate(int vendorId);
    }

    public delegate void InsertedEventHandler();
    public delegate void RemovedEventHandler();
    internal delegate void ReadReportCallback(HidReport report);
    internal delegate void ReadCallback(HidDeviceData data);
    internal delegate void WriteCallback(bool success);
}
