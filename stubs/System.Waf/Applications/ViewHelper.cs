// Stand-in for WAF's System.Waf.Applications.ViewHelper: finds the view model of a view.
namespace System.Waf.Applications
{
    public static class ViewHelper
    {
        public static ViewModel GetViewModel(this IView view)
        {
            return view?.DataContext as ViewModel;
        }

        public static T GetViewModel<T>(this IView view) where T : ViewModel
        {
            return view?.DataContext as T;
        }
    }
}
