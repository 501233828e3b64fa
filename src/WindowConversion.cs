/*
 * Lets a WPF Window act as a WinForms owner by wrapping its native handle.
 */
using System;
using System.Windows;
using System.Windows.Interop;

namespace Brironix.CloudFactory.Shared.GUI
{
  public static class WindowConversion
  {
    public static System.Windows.Forms.IWin32Window ToWin32Window(this Window self) => new Win32Window(self.Handle());

    /// <summary>
    /// WindowInteropHelper reports IntPtr.Zero until the window's native handle has been created.
    /// </summary>
    private static IntPtr Handle(this Window self) => new WindowInteropHelper(self).Handle;
  }
}
