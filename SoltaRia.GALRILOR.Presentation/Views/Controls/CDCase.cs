/*
 * A WPF user control with one bindable image source, Thumb, backed by a dependency property that
 * the static constructor registers once for the type. The Thumb getter and setter only forward to
 * GetValue and SetValue, so the value lives in the dependency property system and can come from a
 * binding, a style or a local assignment.
 */
namespace SoltaRia.GALRILOR.Presentation.Views.Controls
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using System.Windows.Media;

    public class CDCase : UserControl, IComponentConnector
    {
        /// <summary>
        /// Registered with a null default and no change callback, so a new Thumb value sets off
        /// nothing inside this class itself.
        /// </summary>
        public static readonly DependencyProperty ThumbProperty;
        internal CDCase view;
        internal Grid cd;
        internal System.Windows.Controls.Image Base;
        internal System.Windows.Controls.Image Cover;
        internal System.Windows.Controls.Image Gloss;
        internal System.Windows.Controls.Image Right;
        private bool _contentLoaded;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CDCase()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining), DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining), GeneratedCode("PresentationBuildTasks", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Never), DebuggerNonUserCode]
        void IComponentConnector.Connect(int connectionId, object target)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static CDCase()
        {
            // The static constructor runs before any instance exists, so this field is set before
            // Thumb's GetValue or SetValue can reach it.
            CDCase.ThumbProperty = DependencyProperty.Register("Thumb", typeof(ImageSource), typeof(CDCase), new PropertyMetadata((PropertyChangedCallback)null));
        }

        public ImageSource Thumb
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (ImageSource)GetValue(ThumbProperty);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Bindings in XAML call SetValue directly and skip this setter, so logic added
                // here would not run for bound values.
                SetValue(ThumbProperty, value);
            }
        }
    }
}
