using System.Waf.Applications;

namespace SoltaRia.GALRILOR.Applications.Views
{
    /// <summary>
    /// The list of the first letters of the library's titles.
    /// </summary>
    public interface IFilterView : IView
    {
    }
}
