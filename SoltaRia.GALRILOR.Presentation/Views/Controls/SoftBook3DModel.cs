/*
 * A softcover book model exported through MEF as ISoftBook3DModel; it keeps every cover, the size
 * and the faces of the base class unchanged.
 */
using System.ComponentModel.Composition;
using SoltaRia.GALRILOR.Applications.Views.BookPresenter;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Presentation.Views.Controls
{
    [Export(typeof(ISoftBook3DModel))]
    public class SoftBook3DModel : Book3DModelBase, ISoftBook3DModel
    {
        [ImportingConstructor]
        public SoftBook3DModel(IBook3DView view)
            : base(view)
        {
        }
    }
}
