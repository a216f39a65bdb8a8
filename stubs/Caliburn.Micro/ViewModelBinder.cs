// Stand-in for Caliburn.Micro's WPF platform part: binds a view to its view model by the x:Name of
// the view's elements, after the conventions of each kind of element.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Interactivity;
using TriggerBase = System.Windows.Interactivity.TriggerBase;

namespace Caliburn.Micro
{
    /// <summary>
    /// What an element kind binds by convention: the property a view model property of the
    /// element's name goes to, and the trigger that runs a method of that name.
    /// </summary>
    public class ElementConvention
    {
        public Type ElementType;

        public DependencyProperty BindableProperty;

        public Func<TriggerBase> CreateTrigger;
    }

    public static class ConventionManager
    {
        private static readonly Dictionary<Type, ElementConvention> Conventions = new Dictionary<Type, ElementConvention>();

        static ConventionManager()
        {
            Add(typeof(FrameworkElement), FrameworkElement.DataContextProperty, "Loaded");
            Add(typeof(ContentControl), ContentControl.ContentProperty, "Loaded");
            Add(typeof(ButtonBase), ContentControl.ContentProperty, "Click");
            Add(typeof(ToggleButton), ToggleButton.IsCheckedProperty, "Click");
            Add(typeof(TextBox), TextBox.TextProperty, "TextChanged");
            Add(typeof(TextBlock), TextBlock.TextProperty, "Loaded");
            Add(typeof(PasswordBox), null, "PasswordChanged");
            Add(typeof(ItemsControl), ItemsControl.ItemsSourceProperty, "Loaded");
            Add(typeof(Selector), ItemsControl.ItemsSourceProperty, "SelectionChanged");
            Add(typeof(Image), Image.SourceProperty, "Loaded");
            Add(typeof(RangeBase), RangeBase.ValueProperty, "ValueChanged");
        }

        private static void Add(Type type, DependencyProperty property, string eventName)
        {
            Conventions[type] = new ElementConvention
            {
                ElementType = type,
                BindableProperty = property,
                CreateTrigger = () => new System.Windows.Interactivity.EventTrigger { EventName = eventName }
            };
        }

        /// <summary>
        /// The convention of the type or of its nearest base type that has one.
        /// </summary>
        public static ElementConvention GetElementConvention(Type elementType)
        {
            for (var type = elementType; type != null; type = type.BaseType)
            {
                if (Conventions.TryGetValue(type, out var convention)) return convention;
            }
            return null;
        }

        /// <summary>
        /// Binds the element's convention property to the view model property path, unless the
        /// element already sets that property; lists also get their selection and item views.
        /// </summary>
        public static void ApplyConvention(FrameworkElement element, string path, PropertyInfo property)
        {
            var convention = GetElementConvention(element.GetType());
            var target = convention?.BindableProperty;
            if (target == null || HasValue(element, target)) return;

            var simple = IsSimple(property.PropertyType);
            if (element is ContentControl && !(element is ButtonBase) && !simple)
            {
                if (!HasValue(element, View.ModelProperty)) element.SetBinding(View.ModelProperty, new Binding(path));
                return;
            }

            // The binding sets only its Mode. Caliburn.Micro in WPF also sets UpdateSourceTrigger
            // to PropertyChanged, but this stub does not, so a TextBox here uses the Text
            // property's default and writes to the view model only when it loses focus.
            element.SetBinding(target, new Binding(path) { Mode = property.GetSetMethod() != null && target != TextBlock.TextProperty ? BindingMode.TwoWay : BindingMode.OneWay });

            if (element is ItemsControl items)
            {
                var itemType = property.PropertyType.GetInterfaces().Concat(new[] { property.PropertyType })
                    .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                    .Select(i => i.GetGenericArguments()[0]).FirstOrDefault();
                if (items.ItemTemplate == null && items.ItemTemplateSelector == null && string.IsNullOrEmpty(items.DisplayMemberPath)
                    && itemType != null && !IsSimple(itemType))
                {
                    var host = new FrameworkElementFactory(typeof(ContentControl));
                    host.SetBinding(View.ModelProperty, new Binding());
                    items.ItemTemplate = new DataTemplate { VisualTree = host };
                }
                if (items is Selector selector && !HasValue(selector, Selector.SelectedItemProperty))
                {
                    // This stub tries only "Selected" and "Active" plus the singular name.
                    // Caliburn.Micro also tries "Current" plus the singular name, so a view model
                    // property such as CurrentBook gets no SelectedItem binding here.
                    var selected = property.DeclaringType?.GetProperty("Selected" + Singular(property.Name))
                                   ?? property.DeclaringType?.GetProperty("Active" + Singular(property.Name));
                    if (selected != null)
                        selector.SetBinding(Selector.SelectedItemProperty, new Binding(path.Substring(0, path.Length - property.Name.Length) + selected.Name) { Mode = BindingMode.TwoWay });
                }
            }
        }

        private static string Singular(string name) =>
            name.EndsWith("ies") ? name.Substring(0, name.Length - 3) + "y" : name.EndsWith("s") ? name.Substring(0, name.Length - 1) : name;

        private static bool IsSimple(Type type) => type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                                                   || type == typeof(DateTime) || type == typeof(Uri) || typeof(System.Windows.Media.ImageSource).IsAssignableFrom(type)
                                                   || Nullable.GetUnderlyingType(type) != null;

        internal static bool HasValue(DependencyObject element, DependencyProperty property) =>
            element.ReadLocalValue(property) != DependencyProperty.UnsetValue || BindingOperations.IsDataBound(element, property);
    }

    public static class ViewModelBinder
    {
        /// <summary>
        /// Sets the view's DataContext, binds its named elements to the view model's methods and
        /// properties of the same name (a "_" steps into a property: Book_Title is Book.Title), and
        /// attaches the view to the view model.
        /// </summary>
        public static void Bind(object viewModel, DependencyObject view, object context)
        {
            if (view is FrameworkElement frameworkElement)
                frameworkElement.DataContext = viewModel;

            if (View.GetFirstNonGeneratedView(view) is FrameworkElement element)
            {
                foreach (var named in NamedElements(element))
                {
                    BindElement(viewModel.GetType(), named.Key, named.Value);
                }
            }

            (viewModel as IViewAware)?.AttachView(view, context);
        }

        private static void BindElement(Type viewModelType, string name, FrameworkElement element)
        {
            if (viewModelType.GetMethods(BindingFlags.Public | BindingFlags.Instance).Any(m => m.Name == name && !m.IsSpecialName))
            {
                if (Message.GetAttach(element) == null && Interaction.GetTriggers(element).Count == 0)
                {
                    var trigger = ConventionManager.GetElementConvention(element.GetType()).CreateTrigger();
                    trigger.Actions.Add(new ActionMessage { MethodName = name });
                    Interaction.GetTriggers(element).Add(trigger);
                }
                return;
            }

            var type = viewModelType;
            PropertyInfo property = null;
            foreach (var part in name.Split('_'))
            {
                property = type?.GetProperty(part, BindingFlags.Public | BindingFlags.Instance);
                if (property == null) return;
                type = property.PropertyType;
            }
            ConventionManager.ApplyConvention(element, name.Replace('_', '.'), property);
        }

        /// <summary>
        /// The named elements of the view's own XAML, not those inside other views it holds.
        /// </summary>
        private static IEnumerable<KeyValuePair<string, FrameworkElement>> NamedElements(FrameworkElement root)
        {
            var scope = NameScope.GetNameScope(root) as IEnumerable<KeyValuePair<string, object>>;
            if (scope != null)
                return scope.Where(p => p.Value is FrameworkElement && p.Value != root)
                    .Select(p => new KeyValuePair<string, FrameworkElement>(p.Key, (FrameworkElement)p.Value)).ToList();

            var found = new List<KeyValuePair<string, FrameworkElement>>();
            var queue = new Queue<object>(LogicalTreeHelper.GetChildren(root).Cast<object>());
            while (queue.Count > 0)
            {
                if (!(queue.Dequeue() is FrameworkElement child)) continue;
                if (!string.IsNullOrEmpty(child.Name)) found.Add(new KeyValuePair<string, FrameworkElement>(child.Name, child));
                if (NameScope.GetNameScope(child) != null) continue;
                foreach (var next in LogicalTreeHelper.GetChildren(child)) queue.Enqueue(next);
            }
            return found;
        }
    }
}
