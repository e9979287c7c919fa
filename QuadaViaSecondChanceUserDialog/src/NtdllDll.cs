/*
 * Finds the process that started the current one. It asks the native process-information call to
 * fill the basic-information record for this process, then turns the parent id stored in that
 * record into a Process object. A nonzero status from the call returns null, and so does a parent
 * id that no running process has.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace QuadaVia.SecondChance.Pinvoke
{
  public static class NtdllDll
  {
    private const int ProcessBasicInformationClass = 0;

    [StructLayout(LayoutKind.Sequential)]
    private struct ProcessBasicInformation
    {
      public IntPtr ExitStatus;
      public IntPtr PebBaseAddress;
      public IntPtr AffinityMask;
      public IntPtr BasePriority;
      public IntPtr UniqueProcessId;
      /// <summary>
      /// Only this field is read. The fields before it are declared so that it sits at its native
      /// offset, and IntPtr keeps each field pointer-sized.
      /// </summary>
      public IntPtr InheritedFromUniqueProcessId;
    }

    [DllImport("ntdll.dll")]
    private static extern int NtQueryInformationProcess(IntPtr processHandle, int processInformationClass,
      ref ProcessBasicInformation processInformation, int processInformationLength, out int returnLength);

    /// <summary>
    /// The process that started this one, or null when the query fails or the parent has ended.
    /// </summary>
    public static Process GetParentProcessOfCurrentProcess()
    {
      var information = new ProcessBasicInformation();
      using (var currentProcess = Process.GetCurrentProcess())
      {
        if (NtQueryInformationProcess(currentProcess.Handle, ProcessBasicInformationClass, ref information,
              Marshal.SizeOf(information), out _) != 0)
        {
          return null;
        }
      }
      try
      {
        return Process.GetProcessById(information.InheritedFromUniqueProcessId.ToInt32());
      }
      catch (ArgumentException)
      {
        return null;
      }
    }
  }
}
