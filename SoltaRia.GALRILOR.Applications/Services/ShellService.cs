using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows.Input;

namespace SoltaRia.GALRILOR.Applications.Services
{
    /// <summary>
    /// The commands of the main menu and of the book context menu, by name; the menus bind to
    /// Commands[name].
    /// </summary>
    [Export]
    public class ShellService
    {
        public IDictionary<string, ICommand> Commands { get; } = new Dictionary<string, ICommand>();
    }
}
