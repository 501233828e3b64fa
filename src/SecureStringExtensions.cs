/*
 * Exposes a SecureString's text to a callback only for the callback's duration, copying it to
 * unmanaged memory that is zeroed and freed afterwards.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Brironix.CloudFactory.Shared.GUI
{
  internal static class SecureStringExtensions
  {
    public static void WithContents(this SecureString self, Action<string> action)
    {
      IntPtr unmanagedString = IntPtr.Zero;
      try
      {
        unmanagedString = Marshal.SecureStringToGlobalAllocUnicode(self);
        action(Marshal.PtrToStringUni(unmanagedString));
      }
      finally
      {
        // Runs even when the callback throws, so the unmanaged copy is always cleared.
        Marshal.ZeroFreeGlobalAllocUnicode(unmanagedString);
      }
    }
  }
}
