/*
 * A modal WPF dialog exported through MEF as IFileTOCView, created anew for each import because of
 * the NonShared policy. Callers using the interfaces assign its view model through
 * IView.DataContext, display it with ShowDialog(owner) and close it with IFileTOCView.Close. Each
 * member forwards to the corresponding Window property or method.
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

    [PartCreationPolicy(CreationPolicy.NonShared), Export(typeof(IFileTOCView))]
    public partial class TOCWindow : Window, IFileTOCView, IView, IComponentConnector
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TOCWindow()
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
            // An owner of any type other than Window makes the cast throw, while null leaves the
            // dialog without an owner.
            Owner = (Window)owner;
            ShowDialog();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IFileTOCView.Close()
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
                // Bindings in the window and its child elements resolve against this object once
                // it becomes the window's DataContext.
                DataContext = value;
            }
        }
    }


}
