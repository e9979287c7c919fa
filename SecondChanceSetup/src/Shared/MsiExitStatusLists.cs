using System.Collections.Generic;

namespace Shared
{
    /// <summary>
    /// https://docs.microsoft.com/en-us/windows/win32/msi/error-codes
    /// </summary>
    internal enum MsiExitStatus
    {
        ERROR_SUCCESS = 0,
        
        // If the installation requires a restart to complete, the function returns ERROR_SUCCESS_REBOOT_REQUIRED (3010)
        ERROR_SUCCESS_REBOOT_REQUIRED = 3010,
        
        /// <summary>
        /// Listed as a known status but not treated as an extra success by
        /// GetAdditionalSuccessExitStatuses.
        /// </summary>
        ERROR_UNKNOWN_PRODUCT = 1605
    }
    
    internal class MsiExitStatusLists
    {
        /// <summary>
        /// ERROR_SUCCESS is left out; callers check zero themselves. A new list is built on each
        /// call, so callers may modify it.
        /// </summary>
        public List<int> GetAdditionalSuccessExitStatuses()
        {
            return new List<int>
            {
                (int) MsiExitStatus.ERROR_SUCCESS_REBOOT_REQUIRED,
            };
        }
    }
}
