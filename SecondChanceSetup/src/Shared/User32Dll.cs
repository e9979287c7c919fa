using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Shared
{
    
    /// <summary>
    /// Represents the Windows User32.Dll. Shows how to make a simple messagebox in Windows.
    /// </summary>
    class User32Dll
    {
        public NativeTypes.MessageBoxResult MessageBox(Int32 windowHandle, string text, string caption, NativeTypes.MessageBoxType messageBoxType)
        {
            Int32 messageBoxResult = NativeMethods.MessageBox(windowHandle, text, caption, (uint)messageBoxType);

            // This can occur if another process is already showing a modal messagebox
            if (messageBoxResult == 0)
            {
                // The parameterless Win32Exception reads the last Win32 error, which is available
                // because the import sets SetLastError = true.
                throw new Win32Exception();
            }

            // A code with no member still converts, just without a name.
            return (NativeTypes.MessageBoxResult)messageBoxResult;
        }

        public class NativeTypes
        {
            /// <summary>
            /// Specifies possible return codes of a MessageBox. Ex: If the user pressed the
            /// OK button, the function will return MessageBoxResult.IDOK.
            /// </summary>
            public enum MessageBoxResult : uint
            {
                /// <summary>
                /// Zero is the value the MessageBox API returns on failure; MessageBox throws in
                /// that case and never returns this member.
                /// </summary>
                Failed = 0,
                IDOK = 1,
                IDCANCEL = 2,
                IDABORT = 3,
                IDRETRY = 4,
                IDIGNORE = 5,
                IDYES = 6,
                IDNO = 7,
                IDTRYAGAIN = 10,
                IDCONTINUE = 11
            }

            /// <summary>
            /// Specifies flags that determine the display and behavior of a window.
            /// </summary>
            /// <remarks>See https://msdn.microsoft.com/en-us/library/windows/desktop/ms645505(v=vs.85).aspx </remarks>
            [Flags]
            public enum MessageBoxType : uint
            {
                /// <summary>
                /// Button sets are small values, not single bits, so OR-ing two of them yields a
                /// different set; combine at most one with icon and modality flags.
                /// </summary>
                MB_OK = 0x00000000,
                MB_OKCANCEL = 0x00000001,
                MB_ABORTRETRYIGNORE = 0x00000002,
                MB_YESNOCANCEL = 0x00000003,
                MB_YESNO = 0x00000004,
                MB_RETRYCANCEL = 0x00000005,
                MB_CANCELTRYCONTINUE = 0x00000006,
                MB_ICONSTOP = 0x00000010,
                MB_ICONQUESTION = 0x00000020,
                MB_ICONEXCLAMATION = 0x00000030,
                MB_ICONASTERISK = 0x00000040,
                /// <summary>
                /// Several icon names share a value, so enum ToString may print either alias.
                /// </summary>
                MB_ICONWARNING = 0x00000030,
                MB_ICONERROR = 0x00000010,
                MB_ICONINFORMATION = 0x00000040,
                MB_ICONHAND = 0x00000010,
                /// <summary>
                /// Makes the box topmost so it stays visible above other windows.
                /// </summary>
                MB_SYSTEMMODAL = 0x00001000,
                UserIcon = 0x0080,
            }
        }

        /// <summary>
        /// PInvoke Declarations
        /// </summary>
        /// <remarks>This class would be used by the marshaller to convert the unmanged codes (c++) to managed codes (c#). </remarks>
        internal class NativeMethods
        {
            #region Methods

            /// <summary>
            /// Displays a modal dialog box with a caption, a message and buttons.
            /// </summary>
            /// <param name="hWnd">MessageBox handle.</param>
            /// <param name="lpText">Text inside the MessageBox.</param>
            /// <param name="lpCaption">Caption of the MessageBox.</param>
            /// <param name="uType">Option for shown MessageBox button.</param>
            [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
            public static extern int MessageBox(int hWnd, String lpText, String lpCaption, uint uType);

            #endregion
        }
    }
}
