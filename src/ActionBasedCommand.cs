/*
 * Adapts a delegate to WPF's ICommand so view models can expose actions for binding; the command
 * can always execute, and Execute forwards the binding parameter.
 */
using System;
using System.Windows.Input;

namespace Brironix.CloudFactory.Shared.GUI
{
    public class ActionBasedCommand : ICommand
    {
        public event EventHandler CanExecuteChanged;

        Action<object> Action { get; }

        public ActionBasedCommand(Action action)
        {
            // The parameterless action is wrapped so it simply ignores whatever parameter the
            // binding passes.
            Action = _ => action();
        }

        public ActionBasedCommand(Action<object> action)
        {
            Action = action;
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            Action(parameter);
        }
    }
}
