/*
 * Exported to MEF as IPresentationController; initializing cultures applies the saved
 * SelectedLanguage through App.SetLanguage.
 */
using System.ComponentModel.Composition;
using SoltaRia.GALRILOR.Applications.Controllers;

namespace SoltaRia.GALRILOR.Presentation
{
    [Export(typeof(IPresentationController))]
    public class PresentationController : IPresentationController
    {
        public void InitializeCultures()
        {
            App.SetLanguage(Properties.Settings.Default.SelectedLanguage);
        }
    }
}
