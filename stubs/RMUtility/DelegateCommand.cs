// Stand-in for RMUtility, the maker's utility library: a command that runs an action.
using System;
using System.Windows.Input;

namespace RMUtility.ViewModel
{
    public class DelegateCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly bool canExecute;

        public DelegateCommand(Action<object> execute, bool canExecute = true)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter) => this.canExecute;

        public void Execute(object parameter) => this.execute(parameter);
    }
}
