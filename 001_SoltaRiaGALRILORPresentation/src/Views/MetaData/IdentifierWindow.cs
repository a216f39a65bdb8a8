namespace SoltaRia.GALRILOR.Presentation.Views.MetaData
{
    using SoltaRia.GALRILOR.Applications.Views;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.ComponentModel.Composition;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Waf.Applications;
    using System.Windows;
    using System.Windows.Markup;

    /// <summary>
    /// NonShared gives each import a fresh window, since a closed WPF window cannot be reopened.
    /// Callers get it as IIdentifierView through MEF, so the concrete type stays replaceable.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared), Export(typeof(IIdentifierView))]
    public class IdentifierWindow : Window, IIdentifierView, IView, IComponentConnector
    {
        /// <summary>
        /// Set by the generated loader so that a second InitializeComponent call does not parse the
        /// markup again.
        /// </summary>
        private bool _contentLoaded;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IdentifierWindow()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FocusFirstControl()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowDialog(object owner)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining), DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining), EditorBrowsable(EditorBrowsableState.Never), DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        void IComponentConnector.Connect(int connectionId, object target)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IIdentifierView.Close()
        {
        }

        
        /// <summary>
        /// Explicit IView member, so the view model sees DataContext only through the interface. It
        /// stays separate from the Window member of the same name.
        /// </summary>
        object IView.DataContext
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
    }
}
