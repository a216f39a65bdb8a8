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
    /// NonShared creates a new SubjectWindow for each import, since a closed WPF window cannot be
    /// reopened. Exporting it as ISubjectView lets the composition container supply it.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared), Export(typeof(ISubjectView))]
    public class SubjectWindow : Window, ISubjectView, IView, IComponentConnector
    {
        /// <summary>
        /// This flag guards InitializeComponent, so the markup for this window is loaded only once
        /// per instance.
        /// </summary>
        private bool _contentLoaded;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SubjectWindow()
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

        [MethodImpl(MethodImplOptions.NoInlining), EditorBrowsable(EditorBrowsableState.Never), DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        void IComponentConnector.Connect(int connectionId, object target)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void ISubjectView.Close()
        {
        }

        
        /// <summary>
        /// Explicit IView implementation, so the view model assigns its context through the
        /// interface. That keeps it apart from the inherited Window.DataContext member.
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
