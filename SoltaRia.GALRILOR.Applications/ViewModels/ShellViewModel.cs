using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Waf.Applications;
using System.Windows.Input;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.Views;

namespace SoltaRia.GALRILOR.Applications.ViewModels
{
    /// <summary>
    /// The main window: its title, the docking layout it hosts and the main menu's commands.
    /// </summary>
    [Export]
    public class ShellViewModel : ViewModel<IShellView>
    {
        private object dockView;

        [ImportingConstructor]
        public ShellViewModel(IShellView view, IEntityService entityService, ShellService shellService) : base(view)
        {
            EntityService = entityService;
            Commands = shellService.Commands;
            shellService.ShellView = view;
            shellService.CloseCommand = new DelegateCommand(Close);
            entityService.PropertyChanged += (sender, e) => RaisePropertyChanged(nameof(Title));
        }

        public IEntityService EntityService { get; }

        /// <summary>
        /// The books of the list and the selected ones, which the status bar counts.
        /// </summary>
        [Import]
        public SelectionService SelectionService { get; set; }

        public string Title => string.IsNullOrEmpty(EntityService.LibraryPath)
            ? "GALRILOR" : "GALRILOR - " + Path.GetFileNameWithoutExtension(EntityService.LibraryPath);

        public object DockView
        {
            get { return dockView; }
            set { SetProperty(ref dockView, value); }
        }

        /// <summary>
        /// The menu commands by name, as the module controllers set them.
        /// </summary>
        public IDictionary<string, ICommand> Commands { get; }

        public void Show()
        {
            // The menu bindings read the commands the controllers have set by now.
            RaisePropertyChanged(nameof(Commands));
            ViewCore.Show();
        }

        public void Close()
        {
            ViewCore.Close();
        }
    }
}
