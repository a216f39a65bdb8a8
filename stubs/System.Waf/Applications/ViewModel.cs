// Stand-in for WAF's System.Waf.Applications.ViewModel: a view model that sets itself as the
// DataContext of its view. On WPF's UI thread that is deferred to the dispatcher's queue, so the
// derived view model has made its commands and values before the view first binds to it.
using System.Threading;
using System.Waf.Foundation;

namespace System.Waf.Applications
{
    public abstract class ViewModel : Model
    {
        private readonly IView view;

        protected ViewModel(IView view)
        {
            this.view = view ?? throw new ArgumentNullException(nameof(view));
            SynchronizationContext context = SynchronizationContext.Current;
            if (context?.GetType().FullName == "System.Windows.Threading.DispatcherSynchronizationContext")
            {
                context.Post(_ => view.DataContext = this, null);
            }
            else
            {
                view.DataContext = this;
            }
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
