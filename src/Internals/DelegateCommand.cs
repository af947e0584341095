/*
 * Wraps an action and an optional predicate as an ICommand, casting each command parameter to T
 * before calling them.
 */
using System;
using System.Windows.Input;

namespace BrimerelFisher.Xcalibur.Sequence.Api.Internals
{
    internal class DelegateCommand<T> : ICommand
    {
        private Action<T> _executeMethod;
        private Func<T, bool> _canExecuteMethod;

        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod = null)
        {
            _executeMethod = executeMethod;
            _canExecuteMethod = canExecuteMethod;
        }

        public bool CanExecute(object parameter)
        {
            // With no predicate every call returns true; a parameter that is not a T makes the
            // cast throw.
            return _canExecuteMethod == null || _canExecuteMethod((T)parameter);
        }

        public void Execute(object parameter)
        {
            _executeMethod((T)parameter);
        }
        public event EventHandler CanExecuteChanged;
    }
}
