// Stand-in for Caliburn.Micro.KeyBinding.Input: a trigger that fires on a key with its modifiers,
// and the gesture text ("Ctrl+K", "Ctrl+K, Ctrl+C") that names such keys.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace Caliburn.Micro.KeyBinding.Input
{
    public class KeyTrigger : TriggerBase<UIElement>
    {
        public static readonly DependencyProperty KeyProperty =
            DependencyProperty.Register("Key", typeof(Key), typeof(KeyTrigger));

        public static readonly DependencyProperty ModifiersProperty =
            DependencyProperty.Register("Modifiers", typeof(ModifierKeys), typeof(KeyTrigger));

        public Key Key
        {
            get { return (Key)GetValue(KeyProperty); }
            set { SetValue(KeyProperty, value); }
        }

        public ModifierKeys Modifiers
        {
            get { return (ModifierKeys)GetValue(ModifiersProperty); }
            set { SetValue(ModifiersProperty, value); }
        }

        protected override void OnAttached()
        {
            AssociatedObject.KeyDown += OnKeyDown;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.KeyDown -= OnKeyDown;
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            var key = e.Key == Key.System ? e.SystemKey : e.Key;
            if (key != Key || Keyboard.Modifiers != Modifiers) return;
            InvokeActions(e);
            e.Handled = true;
        }
    }

    /// <summary>
    /// Keys pressed together with the same modifiers.
    /// </summary>
    public class KeySequence
    {
        public KeySequence(ModifierKeys modifiers, IList<Key> keys)
        {
            Modifiers = modifiers;
            Keys = keys;
        }

        public ModifierKeys Modifiers { get; }

        public IList<Key> Keys { get; }
    }

    /// <summary>
    /// Key sequences pressed one after the other.
    /// </summary>
    public class MultiKeyGesture
    {
        public MultiKeyGesture(IList<KeySequence> keySequences)
        {
            KeySequences = keySequences;
        }

        public IList<KeySequence> KeySequences { get; }
    }

    /// <summary>
    /// Reads "Ctrl+Shift+K, Ctrl+C": sequences split by commas, each a "+"-joined list of
    /// modifiers and keys.
    /// </summary>
    public class MultiKeyGestureConverter : TypeConverter
    {
        private static readonly KeyConverter KeyConverter = new KeyConverter();
        private static readonly ModifierKeysConverter ModifierKeysConverter = new ModifierKeysConverter();

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => sourceType == typeof(string);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (!(value is string text))
                throw GetConvertFromException(value);

            var sequences = text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(sequence =>
            {
                var modifiers = ModifierKeys.None;
                var keys = new List<Key>();
                foreach (var token in sequence.Split('+').Select(t => t.Trim()).Where(t => t.Length > 0))
                {
                    if (ModifierKeysConverter.IsValid(token))
                        modifiers |= (ModifierKeys)ModifierKeysConverter.ConvertFromInvariantString(token);
                    else
                        keys.Add((Key)KeyConverter.ConvertFromInvariantString(token));
                }
                return new KeySequence(modifiers, keys);
            });
            return new MultiKeyGesture(sequences.ToList());
        }
    }
}
