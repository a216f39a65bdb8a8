/*
 * A hardcover book model exported through MEF as IHardBook3DModel; it keeps every cover, the size
 * and the faces of the base class unchanged.
 */
using System.ComponentModel.Composition;
using SoltaRia.GALRILOR.Applications.Views.BookPresenter;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Presentation.Views.Controls
{
    [Export(typeof(IHardBook3DModel))]
    public class HardBook3DModel : Book3DModelBase, IHardBook3DModel
    {
        [ImportingConstructor]
        public HardBook3DModel(IBook3DView view)
            : base(view)
        {
        }
    }
}
