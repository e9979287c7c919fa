using System;
using System.Runtime.InteropServices;

namespace Shared
{
    public class WindowsOSVersion : IComparable<WindowsOSVersion>
    {
        public Version Version { get; set; }

        public int CompareTo(WindowsOSVersion other)
        {
            return Version.CompareTo(other?.Version);
        }
    }

    /// <summary>
    /// The real Windows version from ntdll: Environment.OSVersion reports at most 6.2 to programs
    /// whose manifest does not declare newer Windows versions.
    /// </summary>
    public class CorrectWindowsVersion
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct OsVersionInfo
        {
            public int Size;
            public int MajorVersion;
            public int MinorVersion;
            public int BuildNumber;
            public int PlatformId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string CsdVersion;
        }

        [DllImport("ntdll.dll")]
        private static extern int RtlGetVersion(ref OsVersionInfo versionInformation);

        public WindowsOSVersion Get()
        {
            var versionInformation = new OsVersionInfo { Size = Marshal.SizeOf(typeof(OsVersionInfo)) };
            RtlGetVersion(ref versionInformation);
            return new WindowsOSVersion { Version = new Version(versionInformation.MajorVersion, versionInformation.MinorVersion, versionInformation.BuildNumber) };
        }
    }
}
