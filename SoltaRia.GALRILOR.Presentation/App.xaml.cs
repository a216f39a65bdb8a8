/*
 * Starts the WPF application and wires it to the rest of the program. A static constructor hooks
 * assembly resolution so that three exact framework assembly names are served from embedded
 * resource bytes, which are written to a temp plugins folder and loaded from there. On startup,
 * unless a debugger is attached, it points NLog at a temp log file, upgrades saved settings,
 * builds a MEF container over this assembly and the controller's assembly, composes a new
 * ApplicationController and runs it. Unhandled exceptions from the dispatcher or the app domain
 * are written through LogUntil, and on exit the controller is shut down before the base exit runs.
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Xml.Linq;
using SoltaRia.GALRILOR.Applications.Controllers;
using SoltaRia.GALRILOR.Applications.Services;
using NLog;
using NLog.Config;
using NLog.Targets;

namespace SoltaRia.GALRILOR.Presentation
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        ApplicationController controller;
        /// <summary>
        /// Set together with the public Container property in MEF, so both refer to the same
        /// container.
        /// </summary>
        static CompositionContainer container;
        public static Logger Logger;
		/// <summary>
		/// Reads the designer flag from a fresh DependencyObject; the windows check it to skip
		/// InitializeComponent and view-model setup when drawn in the designer.
		/// </summary>
		public static bool IsInDesignMode => System.ComponentModel.DesignerProperties.GetIsInDesignMode(new DependencyObject());

		public static CompositionContainer Container { get; set; }

		/// <summary>
		/// Registering in the static constructor puts the handler in place before any App instance
		/// or startup code needs these assemblies.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        static App()
        {
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                // The full name must match exactly, including version, culture and token; any
                // other request returns null so the runtime's normal failure goes ahead.
                if (args.Name == "System.Resources.Extensions, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")
                {
                    return GetResurcesAssembly(args.Name);
                }
                else if (args.Name == "System.Runtime, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")
                {
                    return GetResurcesAssembly(args.Name);
                }
                else if (args.Name == "System.Runtime.CompilerServices.Unsafe, Version=4.0.4.1, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")
                {
                    return GetResurcesAssembly(args.Name);
                }
                else
                {
                    return null;
                }
            };
        }

        static Assembly GetResurcesAssembly(string name)
        {
            // Path.GetTempPath returns a path ending in a separator, so plain concatenation gives
            // a valid path.
            string temp = Path.GetTempPath() + @"galrilor\plugins\" + new AssemblyName(name).Name + ".dll";
            if(!Directory.Exists(Path.GetTempPath() + @"galrilor\plugins")) 
                Directory.CreateDirectory(Path.GetTempPath() + @"galrilor\plugins");
            if (File.Exists(temp))
            {
                File.Delete(@temp);
            }

            Byte[] res = null;
            if(name== "System.Resources.Extensions, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")
			{
                res = SoltaRia.GALRILOR.Resources.Properties.Resources._System_Resources_Extensions_1;
			}
           if (name == "System.Runtime, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")
            {
                res = SoltaRia.GALRILOR.Resources.Properties.Resources._System_Runtime_2;
            }
		   if (name == "System.Runtime.CompilerServices.Unsafe, Version=4.0.4.1, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")
            {
                res = SoltaRia.GALRILOR.Resources.Properties.Resources._System_Runtime_CompilerServices_Unsafe;
            }

            File.WriteAllBytes(@temp, res);


            return Assembly.LoadFile(@temp);
        }

        public App()
        {
            // A logger is taken here so Logger is never null; CreateNLog takes it again once the
            // file configuration exists.
            Logger = LogManager.GetLogger("LogService");
            this.InitializeComponent();
        }

        /// <summary>
        /// Only Error to Fatal entries reach the file "&lt;temp&gt;\galrilor\GALRILOR.log"; lower
        /// levels have no rule and are dropped.
        /// </summary>
        void CreateNLog()
        {
            LoggingConfiguration config = new NLog.Config.LoggingConfiguration();
            FileTarget logFile = new FileTarget();
            config.AddTarget("file", logFile);
            logFile.FileName = Path.GetTempPath() + @"galrilor\GALRILOR.log";
            logFile.Encoding = System.Text.Encoding.UTF8;
            config.AddRule(LogLevel.Error, LogLevel.Fatal, logFile);
            LogManager.Configuration = config;
            Logger = LogManager.GetLogger("LogService");
            var folder = Path.GetTempPath() + @"galrilor";
            if (!Directory.Exists(@folder))
                Directory.CreateDirectory(@folder);
        }

        /// <summary>
        /// The handlers are hooked first so failures in the later steps are reported. The order
        /// matters: logging before anything logs, settings before the controller reads them, and
        /// MEF before InitController, because the controller is created in MEF. With a debugger
        /// attached none of these steps run, base.OnStartup included, and controller stays null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnStartup(StartupEventArgs e)
        {
            Current.DispatcherUnhandledException += AppDispatcherUnhandledException;
            AppDomain.CurrentDomain.UnhandledException += AppDomainUnhandledException;
            if (!System.Diagnostics.Debugger.IsAttached)
            {
                CreateNLog();
                InitializeSettings();
                base.OnStartup(e);
                SetThemes();
                UpdatePluginsMethod();
                MEF();
                InitController();
            }
        }

        void UpdatePluginsMethod()
        {
        }

        void MEF()
        {
            // The catalog covers this assembly's exports (the windows and PresentationController)
            // and those of the controller's assembly; ComposeParts fills the new controller's
            // imports from them.
            Container = container = new CompositionContainer(new AggregateCatalog(new AssemblyCatalog(typeof(App).Assembly), new AssemblyCatalog(typeof(ApplicationController).Assembly)));
            container.ComposeParts((this.controller = new ApplicationController()));
        }

        void InitController()
        {
            controller.Initialize(this);
            controller.Run();
        }

        static void InitializeSettings()
        {
            // Settings saved by an earlier version are taken over once.
            var settings = SoltaRia.GALRILOR.Presentation.Properties.Settings.Default;
            // The flag is saved with the upgraded values, so later starts skip the upgrade.
            if (!settings.IsUpgradedSettings)
            {
                settings.Upgrade();
                settings.IsUpgradedSettings = true;
                settings.Save();
            }
        }

        /// <summary>
        /// Sets the thread's culture by the language number (LanguageSettings has the numbers)
        /// and keeps its two-letter code.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetLanguage(int language)
        {
            // инициализация
            Lenguages.Load();
            // The value returned by LanguageSettings is stored in the settings but not saved here.
            SoltaRia.GALRILOR.Presentation.Properties.Settings.Default.CurrentLencuge = LanguageSettings.SetLanguage(language);
        }

        void SetThemes()
        {
        }

        public static void ShowError(Exception e)
        {
            // A null exception or message becomes an empty text so the log calls still get a
            // string.
            string message = e == null || e.Message == null ? "" : e.Message;
            Logger.Error(e, "{0},{1},{2}", Language.Notification.CurrentNotReady, Language.Notification.Error, message);
            LogUntil.WriteLog(message);
        }

        void App_Exit(object sender, ExitEventArgs e)
        {
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnExit(ExitEventArgs e)
        {
            try
            {
                if (this.controller == null)
                    return;
                this.controller.Shutdown();
            }
            finally
            {
                base.OnExit(e);
            }
        }

        void AppDispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            // Type name and message are joined with no separator, e.g.
            // "System.InvalidOperationExceptionSequence contains no elements".
            var message = e.Exception.GetType().ToString() + e.Exception.Message;
            LogUntil.WriteLog(message);
            // Marking it handled keeps the application running after a UI-thread exception.
            e.Handled = true;
        }

        static void AppDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject need not be an Exception, so anything else is wrapped using its
            // string form.
            HandleException(e.ExceptionObject as Exception ?? new Exception(Convert.ToString(e.ExceptionObject)), e.IsTerminating);
        }

        static void HandleException(Exception e, bool isTerminating)
        {
            var message = e.GetType().ToString() + e.Message;
            LogUntil.WriteLog(message);
        }
    }
}
