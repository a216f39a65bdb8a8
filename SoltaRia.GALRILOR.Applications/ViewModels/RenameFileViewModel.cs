using System.ComponentModel.Composition;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.Views;

namespace SoltaRia.GALRILOR.Applications.ViewModels
{
    /// <summary>
    /// Renames the selected books' files in their folders by a name template.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class RenameFileViewModel : RenameViewModelBase<IRenameFileView>
    {
        [ImportingConstructor]
        public RenameFileViewModel(IRenameFileView view, IEntityService entityService, SelectionService selectionService, RenameTemplate template)
            : base(view, entityService, selectionService, template)
        {
        }
    }
}
