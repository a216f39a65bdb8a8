/*
 * Lets a view model open the help for the view it shows.
 */
using System.Waf.Applications;

namespace SoltaRia.GALRILOR.Applications.Services
{
    public interface IHelpService
    {
        void OpenHelp(IView view);
    }
}
