/*
 * Turns a DateTime into a ulong whose decimal digits spell yyyyMMddHHmmssfff.
 */
using System;

namespace QuadaVia.SecondChance.UserDialog
{
  internal class DateTimeToUlongAsYyyymmddEtc
  {
    public ulong Get(DateTime dateTime)
    {
      return ulong.Parse(dateTime.ToString(format: "yyyyMMddHHmmssfff"));
    }

  }
}
