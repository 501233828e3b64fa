/*
 * Runs an action on a BackgroundWorker thread and shows any exception it throws in an error box,
 * so failures never escape the worker silently.
 */
using System;
using System.ComponentModel;

namespace Brironix.CloudFactory.Shared.GUI
{
    public static class BackgroundDispatcher
    {
        public static void RunInBackground(Action action)
        {
            var worker = new BackgroundWorker();
            // Exceptions are caught inside DoWork, so the worker's completion event would never
            // carry an error.
            worker.DoWork += delegate
            {
                try
                {
                    action();
                }
                catch (Exception exception)
                {
                    ExceptionDisplayer.Display(exception);
                }
            };
            worker.RunWorkerAsync();
        }
    }
}
