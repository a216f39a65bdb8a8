using System.ComponentModel.Composition;
using System.Waf.Applications;
using SoltaRia.GALRILOR.Applications.Views;

namespace SoltaRia.GALRILOR.Applications.ViewModels
{
    /// <summary>
    /// The trial screen of the Help menu's licence item: its Buy opens the shop's page.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class TrialViewModel : ViewModel<ITrialView>
    {
        /// <summary>
        /// The page the About window's buy link opens too.
        /// </summary>
        public const string URL = "http://www.amazon.com/dp/0000000000";

        [ImportingConstructor]
        public TrialViewModel(ITrialView view) : base(view)
        {
        }
    }
}
