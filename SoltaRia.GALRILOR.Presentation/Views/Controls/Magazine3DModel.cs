/*
 * A magazine model exported through MEF as IMagazine3DModel, keeping the base class's covers, size
 * and faces as they are.
 */
using System.ComponentModel.Composition;
using SoltaRia.GALRILOR.Applications.Views.BookPresenter;

namespace SoltaRia.GALRILOR.Presentation.Views.Controls
{
    [Export(typeof(IMagazine3DModel))]
    public class Magazine3DModel : Book3DModelBase, IMagazine3DModel
    {
        [ImportingConstructor]
        public Magazine3DModel(IBook3DView view)
            : base(view)
        {
        }
    }
}
