using System.Windows.Input;

namespace SoltaRia.GALRILOR.Applications.ViewModels
{
    /// <summary>
    /// The commands of the whole program that the views run from their keys.
    /// </summary>
    public interface IApplicationCommands
    {
        /// <summary>
        /// Closes the main window, and so the program.
        /// </summary>
        ICommand CloseCommand { get; }
    }
}
