using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Brironix.CloudFactory.Shared.GUI
{
  internal static class SecureStringExtensions
  {
    public static void WithContents(this SecureString self, Action<string> action)
    {
      IntPtr zero = IntPtr.Zero;
      try
      {
        zero = Marshal.SecureStringToGlobalAllocUnicode(self);
        action(Marshal.PtrToStringUni(zero));
      }
      finally
      {
        Marshal.ZeroFreeGlobalAllocUnicode(zero);
      }
    }
  }
}
