using System;
using System.Windows.Input;

namespace Assistant.Commands
{
    /// <summary>
    /// A command that runs an action and can always execute.
    /// </summary>
    public class Command : ICommand
    {
        private readonly Action _action;

        public Command(Action action)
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
