using System;
using System.ComponentModel;

namespace Brironix.CloudFactory.Shared.GUI
{
    public static class BackgroundDispatcher
    {
        public static void RunInBackground(Action action)
        {
            var worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(delegate(object s, DoWorkEventArgs e)
            {
                try
                {
                    action();
                }
                catch (Exception exception)
                {
                    ExceptionDisplayer.Display(exception);
                }
            });
            worker.RunWorkerAsync();
        }
    }
}
