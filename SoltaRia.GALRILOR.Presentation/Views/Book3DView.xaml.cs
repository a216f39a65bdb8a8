/*
 * Shows the current book as a 3D model in a viewport; MEF exports it as IBook3DView. When the
 * control loads, it places the camera and hands it to a CameraTracker, then builds the model. The
 * view model's ModelKind picks one of four imported models. Front and back cover controls are
 * filled from the book and rendered into bitmaps, which become the model's cover brushes. The
 * model is then sized to the book and placed both in the viewport and on the view model.
 * CreateSnapShotMethod saves the current viewport as a PNG file.
 */
namespace SoltaRia.GALRILOR.Presentation.Views
{
    using System;
    using System.Waf.Applications;
    using System.Windows;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Media3D;

    using NLog;

    using SoltaRia.GALRILOR.Applications.ViewModels.BookPresenter;
    using SoltaRia.GALRILOR.Applications.Views.BookPresenter;
    using SoltaRia.GALRILOR.Applications.Views;
    using SoltaRia.GALRILOR.Presentation.Helpers;
    using Microsoft.Win32;
    using System.Windows.Media.Effects;
    using System.Runtime;
    using SoltaRia.GALRILOR.Applications.Properties;
    using SoltaRia.Controls;
    using SoltaRia.GALRILOR.Domain;
    using SoltaRia.GALRILOR.Presentation.Views.Controls;
    using System.ComponentModel.Composition;
    using System.IO;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    [System.ComponentModel.Composition.Export(typeof(IBook3DView))]
    public partial class Book3DControl : System.Windows.Controls.UserControl, IBook3DView
    {

        /// <summary>
        /// The view model is looked up from the control on the first read of Value. LoadModel reads
        /// it only after checking that a DataContext exists.
        /// </summary>
        private readonly System.Lazy<SoltaRia.GALRILOR.Applications.ViewModels.BookPresenter.Book3DViewModel> viewModel;

        private readonly CameraTracker cameraTracker;

        /// <summary>
        /// Each model import is Lazy, so only the model kinds that are actually shown get created.
        /// MEF fills these field imports after the constructor has run.
        /// </summary>
        [Import]
        private Lazy<IHardBook3DModel> hardBook;

        [Import]
        private Lazy<ISoftBook3DModel> softBook;

        [Import]
        private Lazy<IMagazine3DModel> magazine;

        [Import]
        private Lazy<ICdCase3DModel> cdCase;

        [Import]
        private Lazy<IFrontImageControl> frontImage;

        [Import]
        private Lazy<IBackImageControl> backImage;

        public Book3DControl()
        {
            this.cameraTracker = new CameraTracker();
            this.InitializeComponent();
            this.viewModel = new Lazy<Book3DViewModel>(() => ViewHelper.GetViewModel<Book3DViewModel>(this));
        }

        private void Book3DControlLoaded(Object sender, RoutedEventArgs e)
        {
            SetupCamera();
            LoadModel();
        }

        /// <summary>
        /// Looks at the book from the front, a little from the left and above, so that its spine
        /// shows.
        /// </summary>
        public void SetupCamera()
        {
            // LookDirection is exactly the negation of Position, so the camera always aims at the
            // origin, where the model sits.
            Camera.Position = new Point3D(-2.5, 1, 5.5);
            Camera.LookDirection = new Vector3D(2.5, -1, -5.5);
            Camera.UpDirection = new Vector3D(0, 1, 0);
            Camera.FieldOfView = 45;
            // The tracker gets this camera and m_captureBorder as its event source. Because every
            // camera value is reassigned here, calling the method again restores this starting
            // pose.
            cameraTracker.Camera = Camera;
            cameraTracker.EventSource = m_captureBorder;
		}

        public void ResetCamera()
        {
            SetupCamera();
        }

        /// <summary>
        /// Shows the view model's book in the model of its kind, with covers drawn from the book.
        /// </summary>
        public void LoadModel()
        {
            // The view model shows its first book as it is made, before this view has it; that
            // book is loaded with the view.
            if (DataContext == null)
            {
                return;
            }
            Book3DViewModel model3D = viewModel.Value;
            Book book = model3D.Book;
            // With no book, both the viewport and the view model's Model are cleared, so no
            // earlier book stays on screen.
            if (book == null)
            {
                m_model.Content = null;
                model3D.Model = null;
                return;
            }
            // Any ModelKind other than SoftBook, Magazine or CdCase falls through to the hard
            // book. Every imported model must derive from Book3DModelBase, or the cast throws.
            var model = (Book3DModelBase)(model3D.ModelKind == Book3DModelKind.SoftBook ? softBook.Value : model3D.ModelKind == Book3DModelKind.Magazine ? magazine.Value
                : model3D.ModelKind == Book3DModelKind.CdCase ? cdCase.Value : (object)hardBook.Value);
            model.InitBindings();
            // Covers use 150 pixels per model unit. For example, ModelWidth 1.4 and ModelHeight 2
            // give a 210 by 300 pixel cover.
            double width = model3D.ModelWidth * 150, height = model3D.ModelHeight * 150;
            frontImage.Value.Init(book, width, height);
            model.FrontCover = new ImageBrush(Snapshot(frontImage.Value.GetVisual(), width, height));
            // If BookCovers.Load returns null, the bitmap already in the model's back brush is
            // used instead. It must be read here, before the next line replaces that brush.
            backImage.Value.Init(book, width, height, BookCovers.Load(book.BackCoverLocation, null) ?? model.BackCover.ImageSource as BitmapSource);
            model.BackCover = new ImageBrush(Snapshot(backImage.Value.GetVisual(), width, height));
            model.ResizeBook(book, false);
            m_model.Content = model.Model;
            model3D.Model = model.Model;
        }

        private static BitmapSource Snapshot(Visual visual, double width, double height)
        {
            // Sizes are truncated to whole pixels, so 210.7 becomes 210, and are kept at least 1
            // because RenderTargetBitmap rejects zero. At 96 DPI one pixel equals one
            // device-independent unit.
            var bitmap = new RenderTargetBitmap(Math.Max(1, (int)width), Math.Max(1, (int)height), 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(visual);
            // Freezing makes the bitmap immutable, so it can be shared by brushes and encoders.
            bitmap.Freeze();
            return bitmap;
        }

        public void SaveState()
        {
        }

        /// <summary>
        /// Saves the view as a picture in the file the user picks.
        /// </summary>
        public void CreateSnapShotMethod()
        {
            var dialog = new SaveFileDialog { Filter = "PNG (*.png)|*.png" };
            if (dialog.ShowDialog() == true)
            {
                var encoder = new PngBitmapEncoder();
                // The picture takes the viewport's actual on-screen size at the moment of saving.
                encoder.Frames.Add(BitmapFrame.Create(Snapshot(m_viewport, m_viewport.ActualWidth, m_viewport.ActualHeight)));
                // File.Create overwrites any existing file, and the using block closes the stream
                // even if encoding fails.
                using (var stream = File.Create(dialog.FileName))
                {
                    encoder.Save(stream);
                }
            }
        }
    }
}
