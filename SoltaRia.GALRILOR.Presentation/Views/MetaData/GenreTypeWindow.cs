/*
 * A modal WPF dialog exported through MEF as IGenreTypeView; the NonShared policy gives each
 * import its own instance. Callers that use the interfaces assign the view model through
 * IView.DataContext, open the dialog with ShowDialog(owner) and end it with IGenreTypeView.Close.
 * Each of these forwards to the Window's own DataContext, Owner, ShowDialog and Close.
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

    [PartCreationPolicy(CreationPolicy.NonShared), Export(typeof(IGenreTypeView))]
    public partial class GenreTypeWindow : Window, IGenreTypeView, IView, IComponentConnector
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public GenreTypeWindow()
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
            // An owner that is not a Window makes the cast throw InvalidCastException, while null
            // passes the cast and leaves the dialog without an owner.
            Owner = (Window)owner;
            ShowDialog();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IGenreTypeView.Close()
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
                // Setting the window's DataContext lets bindings in the window and its child
                // elements resolve against the assigned object.
                DataContext = value;
            }
        }
    }
}
