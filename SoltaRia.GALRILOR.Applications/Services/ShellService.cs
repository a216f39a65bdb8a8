using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows.Input;
using SoltaRia.GALRILOR.Applications.ViewModels;

namespace SoltaRia.GALRILOR.Applications.Services
{
    /// <summary>
    /// The commands of the main menu and of the book context menu, by name; the menus bind to
    /// Commands[name].
    /// </summary>
    [Export]
    public class ShellService : IApplicationCommands
    {
        public IDictionary<string, ICommand> Commands { get; } = new Dictionary<string, ICommand>();

        /// <summary>
        /// The main window, the owner of the dialogs.
        /// </summary>
        public object ShellView { get; set; }

        /// <summary>
        /// Closes the main window; the shell sets it.
        /// </summary>
        public ICommand CloseCommand { get; set; }
    }
}
