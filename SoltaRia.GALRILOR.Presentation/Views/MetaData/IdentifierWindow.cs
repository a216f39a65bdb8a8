/*
 * A modal WPF dialog exported through MEF as IIdentifierView; the NonShared policy creates a new
 * window for every import. Code that holds the interfaces supplies the view model through
 * IView.DataContext, shows the dialog with ShowDialog(owner) and dismisses it with
 * IIdentifierView.Close. Each call passes straight to the matching Window member.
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

    [PartCreationPolicy(CreationPolicy.NonShared), Export(typeof(IIdentifierView))]
    public partial class IdentifierWindow : Window, IIdentifierView, IView, IComponentConnector
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IdentifierWindow()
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
            // The owner must be a Window or null, or the cast throws; with null the dialog opens
            // without an owner.
            Owner = (Window)owner;
            // Blocks until the window closes, and a closed Window cannot be shown again, so every
            // display needs a fresh instance.
            ShowDialog();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IIdentifierView.Close()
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
