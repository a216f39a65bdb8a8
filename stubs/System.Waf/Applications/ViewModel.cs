// Stand-in for WAF's System.Waf.Applications.ViewModel: a view model that sets itself as the
// DataContext of its view.
using System.Waf.Foundation;

namespace System.Waf.Applications
{
    public abstract class ViewModel : Model
    {
        private readonly IView view;

        protected ViewModel(IView view)
        {
            this.view = view ?? throw new ArgumentNullException(nameof(view));
            view.DataContext = this;
        }

        public object View => view;
    }

    public abstract class ViewModel<TView> : ViewModel where TView : IView
    {
        protected ViewModel(TView view) : base(view)
        {
            ViewCore = view;
        }

        protected TView ViewCore { get; }
    }
}
