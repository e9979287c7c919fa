/*
 * Names Windows system error 1072, service already marked for deletion.
 */
namespace Shared
{
  public enum WindowsSystemErrorCode
  {
    ERROR_SERVICE_MARKED_FOR_DELETE = 1072
  }
}
