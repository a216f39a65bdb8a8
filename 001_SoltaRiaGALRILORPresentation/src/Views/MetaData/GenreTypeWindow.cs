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
    /// NonShared makes MEF build a new window for every import, because a WPF window cannot be
    /// shown again once it has been closed. Exporting it as IGenreTypeView keeps callers bound to
    /// the interface, not this class.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared), Export(typeof(IGenreTypeView))]
    public class GenreTypeWindow : Window, IGenreTypeView, IView, IComponentConnector
    {
        /// <summary>
        /// The generated loader sets this flag so that InitializeComponent loads the markup only
        /// once per instance.
        /// </summary>
        private bool _contentLoaded;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GenreTypeWindow()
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
        void IGenreTypeView.Close()
        {
        }

       
        /// <summary>
        /// Implemented explicitly so that the view model reaches DataContext only through IView.
        /// This keeps it apart from the DataContext that Window already has.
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
