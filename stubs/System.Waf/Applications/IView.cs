// Stand-in for WAF's System.Waf.Applications.IView: a view whose DataContext holds its view model.
namespace System.Waf.Applications
{
    public interface IView
    {
        object DataContext { get; set; }
    }
}
