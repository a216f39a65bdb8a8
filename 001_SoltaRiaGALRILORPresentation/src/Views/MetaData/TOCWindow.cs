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
    /// NonShared means every import gets its own window, since a WPF window cannot be shown after
    /// closing. The export contract is IFileTOCView, which is not named after the class.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared), Export(typeof(IFileTOCView))]
    public class TOCWindow : Window, IFileTOCView, IView, IComponentConnector
    {
        /// <summary>
        /// Guard flag used by the generated loader so that the markup is parsed only on the first
        /// InitializeComponent call.
        /// </summary>
        private bool _contentLoaded;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TOCWindow()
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
        void IFileTOCView.Close()
        {
        }


        /// <summary>
        /// Explicit member, so DataContext is reached only through IView and does not hide the
        /// DataContext of the Window base.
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
