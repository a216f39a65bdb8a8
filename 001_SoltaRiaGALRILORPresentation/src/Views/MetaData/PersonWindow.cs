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
    /// NonShared means MEF creates one window per import, because a WPF window cannot be shown
    /// again after it is closed. Consumers depend on IPersonView alone.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared), Export(typeof(IPersonView))]
    public class PersonWindow : Window, IPersonView, IView, IComponentConnector
    {
        /// <summary>
        /// The generated loader keeps this flag so that the markup is loaded at most once for each
        /// window instance.
        /// </summary>
        private bool _contentLoaded;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PersonWindow()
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


        [MethodImpl(MethodImplOptions.NoInlining), GeneratedCode("PresentationBuildTasks", "4.0.0.0"), DebuggerNonUserCode]
        public void InitializeComponent()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining), EditorBrowsable(EditorBrowsableState.Never), GeneratedCode("PresentationBuildTasks", "4.0.0.0"), DebuggerNonUserCode]
        void IComponentConnector.Connect(int connectionId, object target)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IPersonView.Close()
        {
        }


        /// <summary>
        /// Explicit implementation, so DataContext is reachable through IView only. This avoids
        /// clashing with the DataContext that the Window base class provides.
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
