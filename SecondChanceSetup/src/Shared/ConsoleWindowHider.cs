/*
 * Hides or shows the console window of the current process by fetching its handle through
 * GetConsoleWindow and passing it to ShowWindow with SW_HIDE or SW_SHOW. The two methods share no
 * state and fetch the handle again on each call, so they can be called in any order.
 */
using System.Runtime.InteropServices;
using static QuadaVia.SecondChance.Pinvoke.Kernel32Dll;

namespace Shared
{
    internal class ConsoleWindowHider
    {
        public void HideConsoleWindow()
        {
            var consoleWindowHandle = NativeMethods.GetConsoleWindow();
        
            User32Dll.NativeMethods.ShowWindow(consoleWindowHandle, (int)User32Dll.NativeTypes.CmdShow.SW_HIDE);
        }

        public void ShowConsoleWindow()
        {
            var consoleWindowHandle = NativeMethods.GetConsoleWindow();

            User32Dll.NativeMethods.ShowWindow(consoleWindowHandle, (int)User32Dll.NativeTypes.CmdShow.SW_SHOW);
        }
        
        /// <summary>
        /// This nested class shadows Shared.User32Dll inside ConsoleWindowHider, so User32Dll here
        /// means this ShowWindow declaration and not the shared message-box wrapper.
        /// </summary>
        internal class User32Dll
        {
            internal class NativeTypes
            {
                public enum CmdShow
                {
                    SW_HIDE = 0,
                    SW_SHOW = 5,
                }
            }

            internal class NativeMethods
            {
                [DllImport("user32.dll")]
                public static extern bool ShowWindow(System.IntPtr hWnd, int nCmdShow);
            }
        }
    }
}
