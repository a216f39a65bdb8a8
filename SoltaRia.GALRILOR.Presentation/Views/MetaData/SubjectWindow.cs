/*
 * A modal WPF dialog exported through MEF as ISubjectView; because of the NonShared policy, each
 * import receives a new window. Callers working through the interfaces set the view model with
 * IView.DataContext, show the dialog modally with ShowDialog(owner) and end it with
 * ISubjectView.Close. All of these pass through to the Window's own members.
 */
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

    [PartCreationPolicy(CreationPolicy.NonShared), Export(typeof(ISubjectView))]
    public partial class SubjectWindow : Window, ISubjectView, IView, IComponentConnector
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SubjectWindow()
        {
            InitializeComponent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FocusFirstControl()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowDialog(object owner)
        {
            // The cast throws when owner is not a Window; a null owner passes and the dialog opens
            // unowned.
            Owner = (Window)owner;
            // Returns only after the window closes, and the same instance cannot be opened again
            // after Close.
            ShowDialog();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void ISubjectView.Close()
        {
            Close();
        }

        
        object IView.DataContext
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return DataContext;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                DataContext = value;
            }
        }
    }
}
