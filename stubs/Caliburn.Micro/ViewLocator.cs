// Stand-in for Caliburn.Micro's WPF platform part: finds the view of a view model by the names of
// their types and namespaces, and hosts views through the View.Model attached property.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace Caliburn.Micro
{
    /// <summary>
    /// The sub-namespace that view models sit in and the one their views sit in.
    /// </summary>
    public class TypeMappingConfiguration
    {
        public string DefaultSubNamespaceForViews { get; set; } = "Views";

        public string DefaultSubNamespaceForViewModels { get; set; } = "ViewModels";
    }

    public static class ViewLocator
    {
        private static readonly List<Tuple<string, string>> SubNamespaceMappings = new List<Tuple<string, string>>
        {
            Tuple.Create("ViewModels", "Views")
        };

        /// <summary>
        /// Replaces the sub-namespace rules by the configured pair.
        /// </summary>
        public static void ConfigureTypeMappings(TypeMappingConfiguration config)
        {
            SubNamespaceMappings.Clear();
            AddSubNamespaceMapping(config.DefaultSubNamespaceForViewModels, config.DefaultSubNamespaceForViews);
        }

        /// <summary>
        /// A view model in namespace segment source has its view in segment target, e.g.
        /// "ViewModels" to "Views" finds A.Views.BView for A.ViewModels.BViewModel.
        /// </summary>
        public static void AddSubNamespaceMapping(string source, string target)
        {
            SubNamespaceMappings.Add(Tuple.Create(source, target));
        }

        /// <summary>
        /// Candidate view type names: "ViewModel" becomes "View", and a context replaces the final
        /// "View", so ImagePanelViewModel in context "FlipView" gives ImagePanel.FlipView. Mapped
        /// namespaces come before the view model's own.
        /// </summary>
        public static IEnumerable<string> GetViewTypeNames(Type modelType, object context)
        {
            var name = modelType.Name;
            var tick = name.IndexOf('`');
            if (tick >= 0) name = name.Substring(0, tick);
            var viewName = name.EndsWith("ViewModel") ? name.Substring(0, name.Length - "Model".Length) : name + "View";
            if (context != null)
                viewName = (viewName.EndsWith("View") ? viewName.Substring(0, viewName.Length - 4) : viewName) + "." + context;

            var ns = modelType.Namespace ?? string.Empty;
            foreach (var mapping in SubNamespaceMappings)
            {
                var segments = ns.Split('.');
                var index = Array.IndexOf(segments, mapping.Item1);
                if (index < 0) continue;
                segments[index] = mapping.Item2;
                yield return string.Join(".", segments) + "." + viewName;
            }
            yield return (ns.Length > 0 ? ns + "." : string.Empty) + viewName;
        }

        public static Type LocateTypeForModelType(Type modelType, object context)
        {
            var assemblies = AssemblySource.Instance.Concat(new[] { modelType.Assembly }).Distinct().ToList();
            return GetViewTypeNames(modelType, context)
                .Select(name => assemblies.Select(a => a.GetType(name)).FirstOrDefault(t => t != null))
                .FirstOrDefault(t => t != null);
        }

        /// <summary>
        /// The view the container holds for the type, else a new one; a text naming the missing
        /// view when there is none.
        /// </summary>
        public static UIElement LocateForModelType(Type modelType, DependencyObject displayLocation, object context)
        {
            var viewType = LocateTypeForModelType(modelType, context);
            if (viewType == null)
                return new TextBlock { Text = $"Cannot find view for {modelType}." };

            var view = IoC.GetInstance != null ? IoC.GetAllInstances(viewType).FirstOrDefault() : null;
            return (UIElement)(view ?? Activator.CreateInstance(viewType));
        }

        /// <summary>
        /// Reuses the view the model already has for the context while nothing else hosts it.
        /// </summary>
        public static UIElement LocateForModel(object model, DependencyObject displayLocation, object context)
        {
            if (model is IViewAware viewAware && viewAware.GetView(context) is FrameworkElement existing
                && !(existing is Window) && !(existing is Popup) && existing.Parent == null)
                return existing;
            return LocateForModelType(model.GetType(), displayLocation, context);
        }
    }

    /// <summary>
    /// Keeps the mapping for finding view models from views; views are found from view models here.
    /// </summary>
    public static class ViewModelLocator
    {
        public static TypeMappingConfiguration Configuration { get; private set; } = new TypeMappingConfiguration();

        public static void ConfigureTypeMappings(TypeMappingConfiguration config)
        {
            Configuration = config;
        }
    }

    public static class View
    {
        public static readonly DependencyProperty ModelProperty =
            DependencyProperty.RegisterAttached("Model", typeof(object), typeof(View), new PropertyMetadata(null, OnModelChanged));

        public static readonly DependencyProperty ContextProperty =
            DependencyProperty.RegisterAttached("Context", typeof(object), typeof(View), new PropertyMetadata(null, OnModelChanged));

        public static readonly DependencyProperty IsGeneratedProperty =
            DependencyProperty.RegisterAttached("IsGenerated", typeof(bool), typeof(View), new PropertyMetadata(false));

        public static object GetModel(DependencyObject d) => d.GetValue(ModelProperty);
        public static void SetModel(DependencyObject d, object value) => d.SetValue(ModelProperty, value);
        public static object GetContext(DependencyObject d) => d.GetValue(ContextProperty);
        public static void SetContext(DependencyObject d, object value) => d.SetValue(ContextProperty, value);
        public static bool GetIsGenerated(DependencyObject d) => (bool)d.GetValue(IsGeneratedProperty);
        public static void SetIsGenerated(DependencyObject d, bool value) => d.SetValue(IsGeneratedProperty, value);

        /// <summary>
        /// Puts the located and bound view of the model, in the host's context, into the host.
        /// </summary>
        private static void OnModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is ContentControl host) || DesignerProperties.GetIsInDesignMode(d)) return;
            var model = GetModel(d);
            if (model == null)
            {
                host.Content = null;
                return;
            }
            var context = GetContext(d);
            var view = ViewLocator.LocateForModel(model, host, context);
            host.Content = null;
            ViewModelBinder.Bind(model, view, context);
            host.Content = view;
        }

        /// <summary>
        /// For a window or popup made around a view, the view inside it.
        /// </summary>
        public static object GetFirstNonGeneratedView(object view)
        {
            if (view is DependencyObject d && GetIsGenerated(d))
            {
                if (d is ContentControl control) return control.Content;
                if (d is Popup popup) return popup.Child;
            }
            return view;
        }
    }

    /// <summary>
    /// Runs Caliburn.Micro.Core's work on the WPF dispatcher and the views' load and close.
    /// </summary>
    public class XamlPlatformProvider : IPlatformProvider
    {
        private readonly Dispatcher dispatcher = Dispatcher.CurrentDispatcher;

        public bool InDesignMode => DesignerProperties.GetIsInDesignMode(new DependencyObject());

        public bool PropertyChangeNotificationsOnUIThread => true;

        public void BeginOnUIThread(System.Action action) => dispatcher.BeginInvoke(action);

        public Task OnUIThreadAsync(Func<Task> action) =>
            dispatcher.CheckAccess() ? action() : dispatcher.InvokeAsync(action).Task.Unwrap();

        public void OnUIThread(System.Action action)
        {
            if (dispatcher.CheckAccess()) action();
            else dispatcher.Invoke(action);
        }

        public object GetFirstNonGeneratedView(object view) => View.GetFirstNonGeneratedView(view);

        public void ExecuteOnFirstLoad(object view, Action<object> handler)
        {
            if (!(view is FrameworkElement element)) return;
            if (element.IsLoaded)
            {
                handler(element);
                return;
            }
            RoutedEventHandler loaded = null;
            loaded = (sender, e) =>
            {
                element.Loaded -= loaded;
                handler(element);
            };
            element.Loaded += loaded;
        }

        public void ExecuteOnLayoutUpdated(object view, Action<object> handler)
        {
            if (!(view is FrameworkElement element)) return;
            EventHandler updated = null;
            updated = (sender, e) =>
            {
                element.LayoutUpdated -= updated;
                handler(element);
            };
            element.LayoutUpdated += updated;
        }

        /// <summary>
        /// Closes the window or popup that shows the model: the view itself, or the window around it.
        /// </summary>
        public Func<CancellationToken, Task> GetViewCloseAction(object viewModel, ICollection<object> views, bool? dialogResult)
        {
            return token =>
            {
                foreach (var view in views)
                {
                    if (view is Popup popup)
                    {
                        popup.IsOpen = false;
                        break;
                    }
                    var window = view as Window ?? (view is DependencyObject d ? Window.GetWindow(d) : null);
                    if (window == null) continue;
                    try
                    {
                        // Setting the result closes a window shown as a dialog; any other throws.
                        if (dialogResult == null) throw new InvalidOperationException();
                        window.DialogResult = dialogResult;
                    }
                    catch (InvalidOperationException)
                    {
                        window.Close();
                    }
                    break;
                }
                return Task.CompletedTask;
            };
        }
    }
}
