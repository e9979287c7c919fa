/*
 * Carries the URL being opened and the id and name of the process that opens it.
 */
using System;

namespace QuadaVia.SecondChance.UserDialog
{
  public class UrlOpenedEventArgs : EventArgs
  {
    public string Url { get; set; }
    public string ProcessName { get; set; }
    public int ProcessId { get; set; }
  }
}
