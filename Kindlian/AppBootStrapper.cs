/*
 * Sets up the Caliburn.Micro application: view and view model name mappings, a custom parser for
 * key and gesture triggers in message bindings, and a SimpleContainer holding the services and
 * view models. GetInstance, GetAllInstances and BuildUp all delegate to that container, which
 * exists only once Configure has run. Configure ends by choosing the interface language. At
 * startup the unhandled-exception handlers are attached before the shell is shown, and at exit the
 * user settings are saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;

using Caliburn.Micro;
using Caliburn.Micro.KeyBinding.Input;

using Kindlian.Services;
using Kindlian.Helpers;
using System.Windows;
using System.Windows.Input;
using Kindlian.Data;
using MeltaDex.OPDS.ViewModels;
using MeltaDex.OPDS.Core;
using MeltaDex.OPDS.Views;
using MeltaDex.ReaderService.Common;
using MeltaDex.Reader.Helpers;
using MeltaDex.Reader.ViewModels;
using System.Windows.Interactivity;
using Kindlian.Lifecycle;
using Kindlian.Controllers;
using Kindlian.ViewModels;
using System.Globalization;

namespace Kindlian
{
    public class AppBootstrapper : BootstrapperBase
    {
        #region Fields

        /// <summary>
        /// Created in Configure and null before it, so the container-backed overrides below depend
        /// on Initialize having run.
        /// </summary>
        SimpleContainer _container;

        /// <summary>
        /// Chosen by SetLanguage from the saved SelectedLanguage setting; static so other code can
        /// read it without the bootstrapper.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        #endregion //Fields


        #region Constructors

        public AppBootstrapper()
            : base(true) //useApplication = true
        {
            // Initialize makes the framework run Configure, so the container and trigger parser
            // are ready before anything is resolved.
            Initialize();

            //by default, when the last window is closed, the mode is OnLastWindowClose
            Application.ShutdownMode = ShutdownMode.OnMainWindowClose;
        }

        #endregion //Constructors


        #region Overriden

        protected override void Configure()
        {
            //For Caliburn.Micro
            TypeMappingConfiguration config = new TypeMappingConfiguration
            {
                DefaultSubNamespaceForViews = "Kindlian",
                DefaultSubNamespaceForViewModels = "Kindlian",
            };

            ViewLocator.ConfigureTypeMappings(config);
            ViewModelLocator.ConfigureTypeMappings(config);
            // The reader's and the OPDS client's view models sit in ViewModels namespaces and their
            // views in Views; the mappings above keep no such rule.
            ViewLocator.AddSubNamespaceMapping("ViewModels", "Views");

            // The framework's own parser is kept so that trigger text this override does not
            // handle still reaches it.
            Func<DependencyObject, string, System.Windows.Interactivity.TriggerBase> trigger = Parser.CreateTrigger;

            // Brackets are stripped and the text is split on whitespace, so "[Key Enter]" becomes
            // ["Key", "Enter"].
            Parser.CreateTrigger = (target, triggerText) =>
            {
                if (triggerText == null)
                {
                    return ConventionManager.GetElementConvention(target.GetType()).CreateTrigger();
                }

                var triggerDetail = triggerText
                    .Replace("[", string.Empty)
                    .Replace("]", string.Empty)
                    .Split((char[])null, StringSplitOptions.RemoveEmptyEntries);

                // The key name is matched ignoring case, so "[Key escape]" and "[Key Escape]" both
                // give Key.Escape.
                if (triggerDetail[0] == "Key")
                {
                    // Parse the key name into a Key enum value.
                    var key = (Key)Enum.Parse(typeof(Key), triggerDetail[1], true);
                    return new KeyTrigger { Key = key };
                }

                if (triggerDetail[0] == "Gesture")
                {
                    // Only the modifiers and first key of the first sequence reach the KeyTrigger,
                    // so later keys of a multi-key gesture are dropped.
                    var multiKeyGesture = (MultiKeyGesture)(new MultiKeyGestureConverter()).ConvertFrom(triggerDetail[1]);
                    return new KeyTrigger { Modifiers = multiKeyGesture.KeySequences[0].Modifiers, Key = multiKeyGesture.KeySequences[0].Keys[0] };
                }
                // Anything else, such as "[Event Click]", is parsed by the original parser.
                return trigger(target, triggerText);
            };


            //Container configuration
            _container = new SimpleContainer();
            // Singletons are shared for the whole run; PerRequest types get a new instance on
            // every resolve.
            _container.Singleton<IWindowManager, WindowManager>();
            _container.Singleton<IEventAggregator, EventAggregator>();
            // Resolved when OnStartup shows it as the root view.
            _container.PerRequest<IShell, ShellViewModel>();

            _container.Singleton<IUserSettings, UserSettings>();
            _container.Singleton<IApplicationInfo, Helpers.ApplicationInfo>();

            _container.Singleton<IOPDSSettings, OPDSSettings>();

                _container.Singleton<IUnitOfWork, EntityController>();
                _container.Singleton<IKindlianRepository, KindlianRepository>();
                _container.PerRequest<IScanService, ScanService>();
            _container.Singleton<IDeviceService, DeviceService>();
            // Singleton view models keep their state between uses, while the PerRequest ones such
            // as CollectionViewModel, CatalogViewModel and BookReaderViewModel start fresh for
            // each window or page.
            _container.Singleton<LibraryViewModel>();
            _container.PerRequest<CollectionViewModel>();
            _container.Singleton<BooksViewModel>();
            _container.Singleton<DevicesViewModel>();
            _container.Singleton<OptionsViewModel>();
            _container.Singleton<FirstViewModel>();

            _container.Singleton<OPDSClientViewModel>();
            _container.Singleton<CatalogsViewModel>();
            _container.PerRequest<CatalogViewModel>();
            _container.Singleton<OPDSClientView>();

            _container.PerRequest<BookReaderViewModel>();
            _container.PerRequest<BookEditViewModel>();
            _container.PerRequest<ImageSearchViewModel>();

            _container.PerRequest<LicenseViewModel>();

            // Runs last in Configure, so the culture is set before OnStartup shows the shell.
            SetLanguage();
        }

        /// <summary>
        /// Selected setting 0 gives en-US, 1 gives ro-RO, and any other value falls back to en-US.
        /// </summary>
        private static void SetLanguage()
        {
            Culture = new CultureInfo("en-US");
            switch (Kindlian.Properties.Settings.Default.SelectedLanguage)
            {
                case 0: Culture = new CultureInfo("en-US"); break;
                case 1: Culture = new CultureInfo("ro-RO"); break;
                default: Culture = new CultureInfo("en-US"); break;
            }
            // The thread cultures and the Page language follow the installed OS UI culture, not
            // the selected one; only the Strings resources use Culture.
            CultureInfo ci = CultureInfo.InstalledUICulture;
            System.Windows.Markup.XmlLanguage xmlLang = System.Windows.Markup.XmlLanguage.GetLanguage(ci.ToString());
            // WPF lets metadata for a type be overridden only once, so this method must not run a
            // second time.
            FrameworkElement.LanguageProperty.OverrideMetadata(
                typeof(System.Windows.Controls.Page),
                new FrameworkPropertyMetadata(xmlLang)
            );
            System.Threading.Thread.CurrentThread.CurrentUICulture = ci;
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;

            // Localized text from the Strings resources is looked up in the selected culture from
            // here on.
            Strings.Strings.Culture = Culture;
        }

        /// <summary>
        /// The assemblies holding the OPDS client views and BookEditView are added so Caliburn can
        /// find views and view models there.
        /// </summary>
        protected override IEnumerable<System.Reflection.Assembly> SelectAssemblies()
        {
            var assemblies = base.SelectAssemblies().ToList();

            assemblies.Add(typeof(OPDSClientView).Assembly);
            assemblies.Add(typeof(BookEditView).Assembly);

            return assemblies;
        }

        protected override object GetInstance(Type service, string key)
        {
            return _container.GetInstance(service, key);
        }

        protected override IEnumerable<object> GetAllInstances(Type service)
        {
            return _container.GetAllInstances(service);
        }

        protected override void BuildUp(object instance)
        {
            _container.BuildUp(instance);
        }

        protected override void OnStartup(object sender, StartupEventArgs e)
        {
            // Handlers are attached before the root view is created, so failures while building
            // the shell are reported too.
            Application.Current.DispatcherUnhandledException += OnDispatcherUnhandledException;
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;

            DisplayRootViewFor<IShell>();
            
        }
        /// <summary>
        /// Marks the exception handled, so the application keeps running after the message box.
        /// </summary>
        void OnDispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            OnUnhandledException(e.Exception, false);
            e.Handled = true;
        }

        static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject need not be an Exception; when it is not, the cast yields null and
            // nothing is reported.
            OnUnhandledException(e.ExceptionObject as Exception, e.IsTerminating);

        }
        /// <summary>
        /// Every exception is traced; the message box appears only when the process is not
        /// terminating, which is always the case for dispatcher exceptions.
        /// </summary>
        static void OnUnhandledException(Exception ex, bool isTerminating)
        {
            if (ex == null) return;

            System.Diagnostics.Trace.TraceError(ex.ToString());

                if(!isTerminating)
                    MessageBox.Show(ex.ToString(), Kindlian.Strings.Strings.UnhandledErrorTitle);
        }

        protected override void OnExit(object sender, EventArgs e)
        {
            // Settings are saved before the base exit logic runs.
            Kindlian.Properties.Settings.Default.Save();
            base.OnExit(sender, e);
        }

        #endregion //Overriden
    }
}
