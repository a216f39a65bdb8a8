namespace SoltaRia.GALRILOR.Presentation.Views.BookPresenter
{
    using System.ComponentModel.Composition;
    using System.Waf.Applications;
    using System.Windows.Controls;

    using SoltaRia.GALRILOR.Applications.Views.BookPresenter;

    /// <summary>
    /// Interaction logic for SimilarView.xaml
    /// </summary>
    [Export(typeof(ISimilarView))]
    public partial class SimilarView : UserControl, ISimilarView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SimilarView" /> class.
        /// </summary>
        public SimilarView()
        {
            // The view is exported through MEF as ISimilarView, so it is built by the container
            // and needs a parameterless constructor.
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets sätter DataContext för vyn
        /// </summary>
        object IView.DataContext
        {
            get
            {
                return DataContext;
            }

            set
            {
                DataContext = value;
            }
        }
    }
}
