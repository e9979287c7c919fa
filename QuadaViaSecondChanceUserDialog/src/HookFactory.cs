/*
 * Decodes a base64 hook record once and builds either a ShellExecute or a ShellExecuteEx handler
 * from it, chosen by a numeric type.
 */
using System;
using System.IO;

namespace QuadaVia.SecondChance.UserDialog
{
  public class HookFactory
  {
    private enum HookTypes
    {
      ShellExecute,
      ShellExecuteEx
    }

    private byte[] data;

    public HookFactory(string base64Data)
    {
      data = Convert.FromBase64String(base64Data);
    }

    public IHookShellExecute Create(int type)
    {
      // Type 0 selects ShellExecute and type 1 selects ShellExecuteEx, following the enum order;
      // any other value throws.
      switch ((HookTypes)type)
      {
        case HookTypes.ShellExecute:
          return new HookShellExecute(data);
        case HookTypes.ShellExecuteEx:
          return new HookShellExecuteEx(data);
        default:
          throw new InvalidDataException("Invalid type");
      }
    }
  }
}
