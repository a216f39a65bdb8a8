/*
 * Code-behind for an exported description view; each import gets its own instance, and the IView
 * DataContext maps straight onto the control's DataContext.
 */
using System.Windows.Controls;
using System.ComponentModel.Composition;
using SoltaRia.GALRILOR.Applications.Views.BookPresenter;


namespace SoltaRia.GALRILOR.Presentation.Views.BookPresenter
{
    [PartCreationPolicy(System.ComponentModel.Composition.CreationPolicy.NonShared)]
    [Export(typeof(IDescriptionView))]
    public partial class Description : UserControl, IDescriptionView
    {
        public Description()
        {
           
           InitializeComponent();
        }

        #region IView Members
        /// <summary>
        /// Explicit implementation, so code holding only the view interface can assign the object
        /// that the XAML bindings read.
        /// </summary>
        object System.Waf.Applications.IView.DataContext
        {
            get { return DataContext; }
            set { DataContext = value; }
        }
        #endregion

    }
}
