/*
 * Declares P/Invoke signatures for kernel32 functions: getting the console window handle,
 * terminating a process by handle with a chosen exit code, and moving a file with MoveFileEx
 * flags. SetLastError on the last two lets callers read the Win32 error after a false return.
 */
using System;
using System.Runtime.InteropServices;

namespace QuadaVia.SecondChance.Pinvoke
{
	public class Kernel32Dll
	{
		public class NativeTypes
		{
			/// <summary>
			/// The values are single bits and combine with |, for example REPLACE_EXISTING |
			/// WRITE_THROUGH gives 0x9.
			/// </summary>
			[Flags]
			public enum MoveFileFlags
			{
				MOVEFILE_REPLACE_EXISTING = 0x00000001,
				MOVEFILE_COPY_ALLOWED = 0x00000002,
				MOVEFILE_DELAY_UNTIL_REBOOT = 0x00000004,
				MOVEFILE_WRITE_THROUGH = 0x00000008,
				MOVEFILE_CREATE_HARDLINK = 0x00000010,
				MOVEFILE_FAIL_IF_NOT_TRACKABLE = 0x00000020
			}
		}

		public class NativeMethods
		{
			[DllImport("kernel32.dll")]
			public static extern IntPtr GetConsoleWindow();

			[DllImport("kernel32.dll", SetLastError = true)]
			public static extern bool TerminateProcess(
				IntPtr hProcess,
				int uExitCode);

			[DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
			public static extern bool MoveFileEx(string lpExistingFileName,
				string lpNewFileName,
				NativeTypes.MoveFileFlags dwFlags);
		}
	}
}
