using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Waf.Applications;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.ViewModels;
using SoltaRia.GALRILOR.Applications.Views;

namespace SoltaRia.GALRILOR.Applications.Controllers
{
    /// <summary>
    /// Starts the program: cultures, the library the settings name, the module controllers, then
    /// the main window with its docking layout; saves the layout and closes the library at the end.
    /// </summary>
    [Export]
    public class ApplicationController
    {
        [Import]
        private IPresentationController presentationController;

        [Import]
        private EntityController entityController;

        [Import]
        private Lazy<ShellViewModel> shellViewModel;

        [Import]
        private Lazy<IDockManagerView> dockManagerView;

        [Import]
        private ShellService shellService;

        [ImportMany]
        private IEnumerable<Lazy<IModuleController>> moduleControllers;

        [Import]
        private IQuestionService questionService;

        /// <summary>
        /// The application object is the presentation's; nothing here needs it.
        /// </summary>
        public void Initialize(object application)
        {
            presentationController.InitializeCultures();
            questionService.ShowSplashMessage(Properties.Resources.SplashStarting);
            entityController.Initialize();
            foreach (var moduleController in moduleControllers)
            {
                moduleController.Value.Initialize();
            }
        }

        public void Run()
        {
            ShellViewModel shell = shellViewModel.Value;
            shellService.Commands["OpenLibrary"] = new DelegateCommand(entityController.OpenLibrary);
            shell.DockView = dockManagerView.Value;
            foreach (var moduleController in moduleControllers)
            {
                moduleController.Value.Run();
            }
            dockManagerView.Value.LoadLayout();
            shell.Show();
            // The splash closes once the main window is shown, so that a window stays open.
            questionService.SplashEndDisplay();
        }

        public void Shutdown()
        {
            foreach (var moduleController in moduleControllers)
            {
                moduleController.Value.Shutdown();
            }
            if (dockManagerView.IsValueCreated)
            {
                dockManagerView.Value.SaveLayout();
            }
            entityController.Shutdown();
        }
    }
}
