// Stand-in for the HidLibrary package, which no registry serves: only the members that the
// project's USB scale reader calls, handing the work on to the HidSharp package.
using System;
using System.Collections.Generic;
using System.Linq;

namespace HidLibrary
{
    public interface IHidDevice : IDisposable
    {
        HidDeviceCapabilities Capabilities { get; }
        void OpenDevice();
        void CloseDevice();
        HidDeviceData Read(int timeout);
    }

    public class HidDeviceCapabilities
    {
        public HidDeviceCapabilities(int usagePage)
        {
            UsagePage = usagePage;
        }

        public int UsagePage { get; private set; }
    }

    /// <summary>
    /// One input report as read, its report id first.
    /// </summary>
    public class HidDeviceData
    {
        public enum ReadStatus
        {
            Success,
            WaitTimedOut,
            ReadError
        }

        public HidDeviceData(byte[] data, ReadStatus status)
        {
            Data = data;
            Status = status;
        }

        public byte[] Data { get; private set; }
        public ReadStatus Status { get; private set; }
    }

    public class HidReport
    {
    }

    public static class HidDevices
    {
        public static IEnumerable<IHidDevice> Enumerate()
        {
            return HidSharp.DeviceList.Local.GetHidDevices().Select(d => (IHidDevice)new HidDevice(d)).ToList();
        }

        public static IEnumerable<IHidDevice> Enumerate(int vendorId, params int[] productIds)
        {
            return HidSharp.DeviceList.Local.GetHidDevices(vendorId)
                .Where(d => productIds.Length == 0 || productIds.Contains(d.ProductID))
                .Select(d => (IHidDevice)new HidDevice(d)).ToList();
        }
    }

    internal class HidDevice : IHidDevice
    {
        private readonly HidSharp.HidDevice device;
        private HidSharp.HidStream stream;

        internal HidDevice(HidSharp.HidDevice device)
        {
            this.device = device;
        }

        public HidDeviceCapabilities Capabilities
        {
            get
            {
                // The usage page is the high half of the device's first top-level usage.
                uint usage = device.GetReportDescriptor().DeviceItems.SelectMany(i => i.Usages.GetAllValues()).FirstOrDefault();
                return new HidDeviceCapabilities((int)(usage >> 16));
            }
        }

        public void OpenDevice()
        {
            stream = device.Open();
        }

        public void CloseDevice()
        {
            stream?.Close();
            stream = null;
        }

        public HidDeviceData Read(int timeout)
        {
            byte[] buffer = new byte[device.GetMaxInputReportLength()];
            stream.ReadTimeout = timeout;
            try
            {
                int count = stream.Read(buffer, 0, buffer.Length);
                return new HidDeviceData(buffer.Take(count).ToArray(), HidDeviceData.ReadStatus.Success);
            }
            catch (TimeoutException)
            {
                return new HidDeviceData(new byte[0], HidDeviceData.ReadStatus.WaitTimedOut);
            }
        }

        public void Dispose()
        {
            CloseDevice();
        }
    }
}
