/*
 * A modal WPF dialog exported through MEF as IPersonView, with a separate instance for each import
 * because of the NonShared policy. Through the interfaces, callers assign a view model to
 * IView.DataContext, open the window modally over an owner with ShowDialog(owner) and close it
 * with IPersonView.Close. These members forward to the Window's own DataContext, Owner, ShowDialog
 * and Close.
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

    [PartCreationPolicy(CreationPolicy.NonShared), Export(typeof(IPersonView))]
    public partial class PersonWindow : Window, IPersonView, IView, IComponentConnector
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PersonWindow()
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
            // If owner is not a Window, the cast throws InvalidCastException; null is accepted and
            // leaves Owner empty.
            Owner = (Window)owner;
            ShowDialog();
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        void IPersonView.Close()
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
                // Bindings inside the window pick up the new object at once, since it becomes the
                // window's DataContext.
                DataContext = value;
            }
        }
    }
}
