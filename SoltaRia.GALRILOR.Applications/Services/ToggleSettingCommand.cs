using System;
using System.Waf.Foundation;
using System.Windows.Input;

namespace SoltaRia.GALRILOR.Applications.Services
{
    /// <summary>
    /// A menu command that switches a setting on and off; the menu item shows IsChecked.
    /// </summary>
    public class ToggleSettingCommand : Model, ICommand
    {
        private readonly Func<bool> get;
        private readonly Action<bool> set;

        public ToggleSettingCommand(Func<bool> get, Action<bool> set)
        {
            this.get = get;
            this.set = set;
        }

        public bool IsChecked => get();

        event EventHandler ICommand.CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            set(!get());
            RaisePropertyChanged(nameof(IsChecked));
        }
    }
}
