// Stand-in for Caliburn.Micro's WPF platform part: Message.Attach, whose text such as
// "[Event Click] = [Action Save($dataContext)]" becomes triggers that call view model methods.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Data;
using System.Windows.Interactivity;
using System.Windows.Markup;
using TriggerBase = System.Windows.Interactivity.TriggerBase;

[assembly: XmlnsDefinition("http://www.caliburnproject.org", "Caliburn.Micro")]

namespace Caliburn.Micro
{
    public static class Message
    {
        public static readonly DependencyProperty AttachProperty =
            DependencyProperty.RegisterAttached("Attach", typeof(string), typeof(Message), new PropertyMetadata(null, OnAttachChanged));

        private static readonly DependencyProperty AttachedTriggersProperty =
            DependencyProperty.RegisterAttached("AttachedTriggers", typeof(List<TriggerBase>), typeof(Message));

        public static string GetAttach(DependencyObject d) => (string)d.GetValue(AttachProperty);

        public static void SetAttach(DependencyObject d, string value) => d.SetValue(AttachProperty, value);

        private static void OnAttachChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(d)) return;
            var triggers = Interaction.GetTriggers(d);
            if (d.GetValue(AttachedTriggersProperty) is List<TriggerBase> old)
                old.ForEach(t => triggers.Remove(t));

            var added = Parser.Parse(d, e.NewValue as string).ToList();
            added.ForEach(triggers.Add);
            d.SetValue(AttachedTriggersProperty, added);
        }
    }

    public static class Parser
    {
        /// <summary>
        /// Makes the trigger of a "[Event Name]" text; null text gives the element's convention
        /// trigger.
        /// </summary>
        public static Func<DependencyObject, string, TriggerBase> CreateTrigger = (target, triggerText) =>
        {
            if (triggerText == null)
                return ConventionManager.GetElementConvention(target.GetType()).CreateTrigger();
            var eventName = triggerText.Replace("[", string.Empty).Replace("]", string.Empty).Replace("Event", string.Empty).Trim();
            return new System.Windows.Interactivity.EventTrigger { EventName = eventName };
        };

        private static readonly Regex TriggerAndAction = new Regex(@"^\s*(\[[^\]]*\])\s*=\s*(.+)$");

        /// <summary>
        /// One trigger per ";"-separated message; a message without "[trigger] =" uses the
        /// element's convention trigger.
        /// </summary>
        public static IEnumerable<TriggerBase> Parse(DependencyObject target, string text)
        {
            if (string.IsNullOrWhiteSpace(text)) yield break;
            // Splits on every ';', including one inside square brackets such as [Action
            // Go('a;b')]. Caliburn.Micro instead keeps bracketed text whole when splitting
            // messages.
            foreach (var messageText in text.Split(';').Where(m => !string.IsNullOrWhiteSpace(m)))
            {
                var match = TriggerAndAction.Match(messageText);
                var trigger = CreateTrigger(target, match.Success ? match.Groups[1].Value : null);
                trigger.Actions.Add(CreateMessage(match.Success ? match.Groups[2].Value : messageText));
                yield return trigger;
            }
        }

        /// <summary>
        /// "[Action Name(a, b)]" or "Name(a, b)": the method name and its parameter texts.
        /// </summary>
        public static ActionMessage CreateMessage(string messageText)
        {
            var text = messageText.Trim().TrimStart('[').TrimEnd(']').Trim();
            if (text.StartsWith("Action ")) text = text.Substring("Action ".Length).Trim();
            var open = text.IndexOf('(');
            var message = new ActionMessage { MethodName = (open < 0 ? text : text.Substring(0, open)).Trim() };
            if (open >= 0)
            {
                var inner = text.Substring(open + 1, text.LastIndexOf(')') - open - 1);
                message.Parameters.AddRange(inner.Split(',').Select(p => p.Trim()).Where(p => p.Length > 0));
            }
            return message;
        }
    }

    /// <summary>
    /// Calls the method of the element's DataContext when its trigger fires, with the parameters
    /// resolved at that time, and enables the element by the method's "Can" guard property.
    /// </summary>
    public class ActionMessage : TriggerAction<FrameworkElement>
    {
        public string MethodName { get; set; }

        public List<string> Parameters { get; } = new List<string>();

        protected override void OnAttached()
        {
            AssociatedObject.DataContextChanged += OnDataContextChanged;
            UpdateGuard();
        }

        protected override void OnDetaching()
        {
            AssociatedObject.DataContextChanged -= OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e) => UpdateGuard();

        private void UpdateGuard()
        {
            // Only a bool property named "Can" plus the method name counts as a guard here,
            // whereas Caliburn.Micro also accepts a guard method of that name.
            var guard = AssociatedObject.DataContext?.GetType().GetProperty("Can" + MethodName);
            if (guard != null && guard.PropertyType == typeof(bool))
                AssociatedObject.SetBinding(UIElement.IsEnabledProperty, new Binding(guard.Name));
        }

        protected override void Invoke(object parameter)
        {
            var target = AssociatedObject.DataContext;
            // When the element has no DataContext, the trigger does nothing here. Caliburn.Micro
            // instead looks for a target further up the tree and throws when it finds none.
            if (target == null) return;
            var methods = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).Where(m => m.Name == MethodName).ToList();
            var method = methods.FirstOrDefault(m => m.GetParameters().Length == Parameters.Count) ?? methods.FirstOrDefault();
            if (method == null)
                throw new InvalidOperationException($"No target method found named {MethodName}.");

            var values = method.GetParameters()
                .Select((p, i) => Coerce(i < Parameters.Count ? Resolve(Parameters[i], parameter) : Resolve(p.Name, parameter), p.ParameterType))
                .ToArray();
            method.Invoke(target, values);
        }

        /// <summary>
        /// $eventArgs, $dataContext, $source or $this; 'quoted text'; an element name, optionally
        /// with a property ("Query.Text"), giving its convention value; otherwise the text itself.
        /// </summary>
        private object Resolve(string text, object eventArgs)
        {
            // Knows only four special values. Caliburn.Micro also resolves $view and
            // $executionContext; here those fall through to the element lookup and come back as
            // their own text.
            switch (text.ToLowerInvariant())
            {
                case "$eventargs": return eventArgs;
                case "$datacontext": return AssociatedObject.DataContext;
                case "$source":
                case "$this": return AssociatedObject;
            }
            if (text.Length > 1 && text.StartsWith("'") && text.EndsWith("'"))
                return text.Substring(1, text.Length - 2);

            var parts = text.Split('.');
            var element = AssociatedObject.FindName(parts[0])
                          ?? AssociatedObject.FindName(char.ToUpperInvariant(parts[0][0]) + parts[0].Substring(1));
            if (element == null) return text;
            if (parts.Length > 1) return element.GetType().GetProperty(parts[1])?.GetValue(element);
            var property = element is DependencyObject d ? ConventionManager.GetElementConvention(d.GetType())?.BindableProperty : null;
            return property != null ? ((DependencyObject)element).GetValue(property) : element;
        }

        private static object Coerce(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value ?? (type.IsValueType ? Activator.CreateInstance(type) : null);
            var converter = TypeDescriptor.GetConverter(type);
            return converter.CanConvertFrom(value.GetType()) ? converter.ConvertFrom(value) : Convert.ChangeType(value, type);
        }
    }
}
