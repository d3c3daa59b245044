// Stand-in for the engine's SystemInfo (UnityEngine): facts about the machine, read from the .NET runtime; there is no graphics device.
using System;
using System.Runtime.InteropServices;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceName
        {
            get { return Environment.MachineName; }
        }

        public static string deviceModel
        {
            // Gives the processor architecture, not the device's model name as the engine does.
            get { return RuntimeInformation.OSArchitecture.ToString(); }
        }

        public static DeviceType deviceType
        {
            get { return DeviceType.Desktop; }
        }

        public static string operatingSystem
        {
            get { return RuntimeInformation.OSDescription; }
        }

        public static OperatingSystemFamily operatingSystemFamily
        {
            get
            {
                if (OperatingSystem.IsWindows())
                    return OperatingSystemFamily.Windows;
                if (OperatingSystem.IsLinux())
                    return OperatingSystemFamily.Linux;
                if (OperatingSystem.IsMacOS())
                    return OperatingSystemFamily.MacOSX;
                return OperatingSystemFamily.Other;
            }
        }

        /// <summary>Memory in megabytes.</summary>
        public static int systemMemorySize
        {
            // Gives the memory the .NET garbage collector may use, which can be less than the
            // installed RAM the engine reports.
            get { return (int) (GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
        }

        /// <summary>
        /// These graphics values are fixed, as for a machine with no graphics device, whatever card
        /// is fitted; the engine describes the real device.
        /// </summary>
        public static int graphicsDeviceID
        {
            get { return 0; }
        }

        public static string graphicsDeviceName
        {
            get { return "Null Device"; }
        }

        public static GraphicsDeviceType graphicsDeviceType
        {
            get { return GraphicsDeviceType.Null; }
        }

        public static string graphicsDeviceVendor
        {
            get { return ""; }
        }

        public static int graphicsDeviceVendorID
        {
            get { return 0; }
        }

        public static string graphicsDeviceVersion
        {
            get { return "None"; }
        }
    }

    public enum DeviceType
    {
        Desktop
    }

    public enum OperatingSystemFamily
    {
        Other,
        MacOSX,
        Windows,
        Linux
    }
}

namespace UnityEngine.Rendering
{
    public enum GraphicsDeviceType
    {
        Null
    }
}
