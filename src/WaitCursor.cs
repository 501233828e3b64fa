/*
 * Shows the wait cursor while a synchronous action runs and clears the override afterwards, even
 * if the action throws.
 */
using System;
using System.Windows.Input;

namespace Brironix.CloudFactory.Shared.GUI
{
  public static class WaitCursor
  {
    public static void WithWaitCursor(Action action)
    {
      try
      {
        Mouse.OverrideCursor = Cursors.Wait;
        action();
      }
      finally
      {
        // This resets to no override rather than to any override that was set before.
        Mouse.OverrideCursor = null;
      }
    }
  }
}
