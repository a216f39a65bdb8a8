using System.Waf.Applications;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Applications.Views.BookPresenter
{
    /// <summary>
    /// The details of the selected book: its cover and the pages below. The pages share its
    /// DataContext, the BookViewModel.
    /// </summary>
    public interface IBookView : IView
    {
    }

    public interface IDescriptionView : IView
    {
    }

    public interface IDetailsView : IView
    {
    }

    public interface ITOCView : IView
    {
    }

    public interface ISimilarView : IView
    {
    }

    /// <summary>
    /// The selected book as a 3D model.
    /// </summary>
    public interface IBook3DView : IView
    {
        void SetupCamera();

        void ResetCamera();

        void LoadModel();

        void SaveState();

        void CreateSnapShotMethod();
    }

    public interface IFullScreen3DView : IView
    {
        void Close();

        void FocusFirstControl();

        void ShowDialog(object owner);
    }

    /// <summary>
    /// Draws the front cover of a book for the 3D model.
    /// </summary>
    public interface IFrontImageControl
    {
        void Init(Book book, double width, double height);

        Visual GetVisual();
    }

    /// <summary>
    /// Draws the back cover of a book, its back image under its description, for the 3D model.
    /// </summary>
    public interface IBackImageControl
    {
        void Init(Book book, double width, double height, BitmapSource backimage);

        Visual GetVisual();
    }

    /// <summary>
    /// The 3D models of the 3D view: hard and soft cover books, magazines and CD cases.
    /// </summary>
    public interface IHardBook3DModel
    {
    }

    public interface ISoftBook3DModel
    {
    }

    public interface IMagazine3DModel
    {
    }

    public interface ICdCase3DModel
    {
    }
}
