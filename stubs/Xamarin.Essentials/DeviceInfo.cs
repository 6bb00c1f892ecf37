// Stand-in for Xamarin.Essentials DeviceInfo and DevicePlatform: what this machine tells of itself, the app's platform being Android (its stand-in).
using System;
using System.IO;

namespace Xamarin.Essentials
{
    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        private readonly string _name;

        private DevicePlatform(string name)
        {
            _name = name;
        }

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");

        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");

        public bool Equals(DevicePlatform other) => string.Equals(_name, other._name, StringComparison.Ordinal);

        public override bool Equals(object obj) => obj is DevicePlatform other && Equals(other);

        public override int GetHashCode() => _name?.GetHashCode() ?? 0;

        public override string ToString() => _name ?? string.Empty;

        public static bool operator ==(DevicePlatform left, DevicePlatform right) => left.Equals(right);

        public static bool operator !=(DevicePlatform left, DevicePlatform right) => !left.Equals(right);
    }

    public enum DeviceType
    {
        Physical,
        Virtual
    }

    public static class DeviceInfo
    {
        /// <summary>
        /// The machine's model as its firmware gives it (Linux DMI), else "Unknown".
        /// </summary>
        public static string Model => ReadDmi("product_name");

        public static string Manufacturer => ReadDmi("sys_vendor");

        public static string Name => Environment.MachineName;

        /// <summary>
        /// This machine is no emulator.
        /// </summary>
        public static DeviceType DeviceType => DeviceType.Physical;

        /// <summary>
        /// The app runs on the Android stand-in.
        /// </summary>
        public static DevicePlatform Platform => DevicePlatform.Android;

        private static string ReadDmi(string name)
        {
            try
            {
                var value = File.ReadAllText(Path.Combine("/sys/class/dmi/id", name)).Trim();
                return string.IsNullOrEmpty(value) ? "Unknown" : value;
            }
            catch (Exception)
            {
                return "Unknown";
            }
        }
    }
}
