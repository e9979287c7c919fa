/*
 * Names three Windows Installer exit codes: success, success needing reboot, unknown product.
 */
namespace Shared
{
  internal enum MsiExitStatus
  {
    ERROR_SUCCESS = 0,
    ERROR_SUCCESS_REBOOT_REQUIRED = 3010,
    ERROR_UNKNOWN_PRODUCT = 1605,
  }
}
