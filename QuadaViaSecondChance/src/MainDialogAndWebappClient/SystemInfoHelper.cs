/*
 * Declares Win32 interop layouts for system and OS version information and wraps kernel32's
 * GetVersionEx. It fills an OSVersionInfo whose size field is set first, as that call requires.
 */
using System.Runtime.InteropServices;


namespace QuadaVia.SecondChance.MainDialogAndWebappClient {
	public static class SystemInfoHelper {
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct SYSTEM_INFO {
			public SYSTEM_INFO_UNION CpuInfo;
			public uint PageSize;
			public uint MinimumApplicationAddress;
			public uint MaximumApplicationAddress;
			public uint ActiveProcessorMask;
			public uint NumberOfProcessors;
			public uint ProcessorType;
			public uint AllocationGranularity;
			public ushort ProcessorLevel;
			public ushort ProcessorRevision;
		}// structure

		/// <summary>
		/// ProcessorArchitecture and Reserved share OemId's four bytes, the first two and the next
		/// two, so writing one changes the others.
		/// </summary>
		[StructLayout(LayoutKind.Explicit)]
		public struct SYSTEM_INFO_UNION {
			[FieldOffset(0)]
			public uint OemId;
			[FieldOffset(0)]
			public ushort ProcessorArchitecture;
			[FieldOffset(2)]
			public ushort Reserved;
		}// structure

		/// <summary>
		/// OSVersionInfo is a class, so it is marshalled by reference, and [In, Out] lets the
		/// native call write its fields back into this same object.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public class OSVersionInfo {
			public int dwOSVersionInfoSize;
			public int dwMajorVersion;
			public int dwMinorVersion;
			public int dwBuildNumber;
			public int dwPlatformId;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
			public string szCSDVersion;
		}// structure

		[DllImport("kernel32.dll")]
		public static extern bool GetVersionEx([In, Out] OSVersionInfo osvi);

		public static OSVersionInfo GetOSVersionInfo() {
			OSVersionInfo vi = new OSVersionInfo();
			vi.dwOSVersionInfoSize = Marshal.SizeOf(vi);
			GetVersionEx(vi);
			return vi;
		} // function		

	}// class
}// namespace
