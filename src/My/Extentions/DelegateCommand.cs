/*
 * Wraps a parameterless action as an ICommand that can always run; Execute ignores its parameter,
 * and CanExecuteChanged discards its handlers, so this command never raises it.
 */
using System;
using System.Windows.Input;


namespace My.Extentions
{
    public class DelegateCommand : ICommand
    {
        private readonly Action _action;

        public DelegateCommand(Action action)
        {
            _action = action;
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _action();
        }
    }
}
