/*
 * Builds prompt data for one opened URL by copying the process id, process name and URL from the
 * event arguments into a SuspensionInfo. It stamps that info with the current UTC time as a
 * yyyyMMddHHmmssfff number.
 */
using QuadaVia.SecondChance.MainDialogAndWebappClient;

namespace QuadaVia.SecondChance.UserDialog
{
  internal class GenericPromptDataGenerator
  {
    public GenericPromptData GenerateOneGenericPromptData(UrlOpenedEventArgs urlOpenedEventArgs)
    {
      var suspensionInfo = new SuspensionInfo();
      suspensionInfo.ProcessID = urlOpenedEventArgs.ProcessId;
      suspensionInfo.ProcessName = urlOpenedEventArgs.ProcessName;
      suspensionInfo.Url = urlOpenedEventArgs.Url;
      suspensionInfo.TimeStamp = new DateTimeToUlongAsYyyymmddEtc().Get(System.DateTime.UtcNow);
      var genericPromptData = new GenericPromptData();
      genericPromptData.SuspensionInfo = suspensionInfo;
      return genericPromptData;
    }

  }
}
