/*
 * Reads values from a packed byte buffer. Each method reads at position and then moves position
 * past what it read, so callers must read fields in exactly the order they were written.
 */
using System;
using System.Text;

namespace QuadaVia.SecondChance.UserDialog
{
  public static class HookDeserialized
  {
    public static int GetInt(byte[] data, ref int position)
    {
      var value = BitConverter.ToInt32(data, position);
      position += 4;

      return value;
    }

    public static uint GetUInt(byte[] data, ref int position)
    {
      var value = BitConverter.ToUInt32(data, position);
      position += 4;

      return value;
    }

    public static long GetLong(byte[] data, ref int position)
    {
      var value = BitConverter.ToInt64(data, position);
      position += 8;

      return value;
    }

    public static IntPtr GetPtr(byte[] data, ref int position)
    {
      // Pointers always take 8 bytes; in a 32-bit process, a value that doesn't fit makes the
      // IntPtr constructor throw.
      var value = new IntPtr(BitConverter.ToInt64(data, position));
      position += 8;

      return value;
    }

    public static string GetString(byte[] data, ref int position)
    {
      string value = null;
      // The prefix counts UTF-16 characters, including a terminating null. A prefix of 4 means 8
      // bytes, of which the first 6 decode to 3 characters. A prefix of 0 gives null and consumes
      // no further bytes.
      var length = BitConverter.ToInt32(data, position);
      position += 4;
      if (length != 0)
      {
        length *= 2;
        value = Encoding.Unicode.GetString(bytes: data, index: position, count: length - 2);
      }

      position += length;

      return value;
    }
  }
}
