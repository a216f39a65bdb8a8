namespace SoltaRia.GALRILOR.Presentation.Views.Controls
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;

    public class CDCaseDefaultImage : UserControl, IComponentConnector
    {
        internal TextBlock txtTitle;
        private bool _contentLoaded;

        [MethodImpl(MethodImplOptions.NoInlining)]
            public CDCaseDefaultImage()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining), DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
        }

        [GeneratedCode("PresentationBuildTasks", "4.0.0.0"), MethodImpl(MethodImplOptions.NoInlining), DebuggerNonUserCode, EditorBrowsable(EditorBrowsableState.Never)]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            
        }

        public TextBlock TitleBook
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.txtTitle;
            }
        }
    }
}
