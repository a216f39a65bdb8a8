// Stand-in for Caliburn.Micro's WPF platform part: the bootstrapper that wires the container to IoC,
// hooks the application's start and exit, and shows the root view model in a window.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace Caliburn.Micro
{
    /// <summary>
    /// The assemblies searched for views.
    /// </summary>
    public static class AssemblySource
    {
        public static readonly BindableCollection<Assembly> Instance = new BindableCollection<Assembly>();
    }

    public abstract class BootstrapperBase
    {
        private readonly bool useApplication;
        private bool isInitialized;

        /// <summary>
        /// With useApplication the running Application's Startup and Exit events drive OnStartup and
        /// OnExit, so the Application must exist first.
        /// </summary>
        protected BootstrapperBase(bool useApplication = true)
        {
            this.useApplication = useApplication;
        }

        protected Application Application { get; set; }

        public void Initialize()
        {
            if (isInitialized) return;
            isInitialized = true;

            PlatformProvider.Current = new XamlPlatformProvider();
            if (useApplication)
            {
                Application = Application.Current;
                Application.Startup += OnStartup;
                Application.Exit += (sender, e) => OnExit(sender, e);
            }

            AssemblySource.Instance.AddRange(SelectAssemblies().Distinct());
            Configure();

            IoC.GetInstance = GetInstance;
            IoC.GetAllInstances = GetAllInstances;
            IoC.BuildUp = BuildUp;
        }

        protected virtual void Configure()
        {
        }

        protected virtual IEnumerable<Assembly> SelectAssemblies()
        {
            return new[] { GetType().Assembly };
        }

        protected virtual object GetInstance(Type service, string key)
        {
            return Activator.CreateInstance(service);
        }

        protected virtual IEnumerable<object> GetAllInstances(Type service)
        {
            return new[] { Activator.CreateInstance(service) };
        }

        protected virtual void BuildUp(object instance)
        {
        }

        protected virtual void OnStartup(object sender, StartupEventArgs e)
        {
        }

        protected virtual void OnExit(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shows the view model registered for TViewModel in a window; the first window shown
        /// becomes the application's main window.
        /// </summary>
        protected void DisplayRootViewFor<TViewModel>()
        {
            IoC.Get<IWindowManager>().ShowWindow(IoC.GetInstance(typeof(TViewModel), null));
        }
    }
}
