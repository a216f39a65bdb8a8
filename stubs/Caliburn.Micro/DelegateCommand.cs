// Not part of Caliburn.Micro: the program's own command, which its files (003, 004) name as
// Caliburn.Micro.DelegateCommand; it lives beside the platform stand-in under that name.
using System;
using System.Windows.Input;

namespace Caliburn.Micro
{
    public class DelegateCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Func<object, bool> canExecute;

        public DelegateCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        public DelegateCommand(Action<object> execute, Func<object, bool> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => canExecute?.Invoke(parameter) ?? true;

        public void Execute(object parameter) => execute(parameter);

        /// <summary>
        /// Tells the bound controls to ask CanExecute again.
        /// </summary>
        public void InvalidateCanExecute() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }
}
