/*
 * Opens a view's help page in the default browser, exported to MEF as IHelpService. The address is
 * the help base address, a slash, and the view's runtime type name.
 */
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Waf.Applications;

using SoltaRia.GALRILOR.Applications.Services;

namespace SoltaRia.GALRILOR.Presentation.Services
{
    [Export(typeof(IHelpService))]
    public class HelpService : IHelpService
    {
        private const string Help = "http://reader-portal.example/support";
        private const string Update = "http://reader-portal.example/update";
        private const string ImportBookCat = "http://reader-portal.example/help/import_bookcat";

        /// <summary>
        /// Opens the help page of the view in the browser.
        /// </summary>
        public void OpenHelp(IView view)
        {
            // UseShellExecute lets the shell open the address with the registered browser instead
            // of running it as a program.
            Process.Start(new ProcessStartInfo(SelectHelpUrl(view)) { UseShellExecute = true });
        }

        private string SelectHelpUrl(IView view)
        {
            string viewName = view.GetType().Name;
            // Keeps only the text after the last dot, so a name such as A.B becomes B; a name with
            // no dot is used whole.
            int separator = viewName.LastIndexOf('.');
            if (separator >= 0)
            {
                viewName = viewName.Substring(separator + 1);
            }

            return Help + "/" + viewName;
        }
    }
}
