/*
 * Shows a message box that stays above other windows by adding MB_SYSTEMMODAL to the caller's
 * flags and then calling User32Dll.
 */
namespace Shared
{
    internal class TopmostMessageBox
    {
        public User32Dll.NativeTypes.MessageBoxResult Show(int windowHandle, string text, string caption, User32Dll.NativeTypes.MessageBoxType messageBoxType)
        {
            messageBoxType = User32Dll.NativeTypes.MessageBoxType.MB_SYSTEMMODAL | messageBoxType;

            return new User32Dll().MessageBox(windowHandle, text, caption, messageBoxType);
        }
    }
}
