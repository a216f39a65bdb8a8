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
        private ICommand openCommand;

        [ImportingConstructor]
        public ShellViewModel(IShellView view, IEntityService entityService) : base(view)
        {
            EntityService = entityService;
            entityService.PropertyChanged += (sender, e) => RaisePropertyChanged(nameof(Title));
        }

        public IEntityService EntityService { get; }

        public string Title => string.IsNullOrEmpty(EntityService.LibraryPath)
            ? "GALRILOR" : "GALRILOR - " + Path.GetFileNameWithoutExtension(EntityService.LibraryPath);

        public object DockView
        {
            get { return dockView; }
            set { SetProperty(ref dockView, value); }
        }

        public ICommand OpenCommand
        {
            get { return openCommand; }
            set { SetProperty(ref openCommand, value); }
        }

        public void Show()
        {
            ViewCore.Show();
        }

        public void Close()
        {
            ViewCore.Close();
        }
    }
}
