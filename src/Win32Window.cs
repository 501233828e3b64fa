/*
 * Wraps a raw window handle as the WinForms IWin32Window interface.
 */
using System;

namespace Brironix.CloudFactory.Shared.GUI
{
  public class Win32Window : System.Windows.Forms.IWin32Window
  {
    public IntPtr Handle { get; }

    public Win32Window(IntPtr handle) => this.Handle = handle;
  }
}
