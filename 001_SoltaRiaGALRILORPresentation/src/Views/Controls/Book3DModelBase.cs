using System;
using System.ComponentModel.Composition;
using System.Windows.Media.Imaging;
using SoltaRia.GALRILOR.Applications.Services;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using SoltaRia.GALRILOR.Applications.Views.BookPresenter;
using Point3D = System.Windows.Media.Media3D.Point3D;
using SoltaRia.GALRILOR.Applications.Framework.ViewFramework;
using SoltaRia.GALRILOR.Domain;
using SoltaRia.GALRILOR.Presentation.Properties;

namespace SoltaRia.GALRILOR.Presentation.Views.Controls
{
    /// <summary>
    /// Shared base for the 3D product models. Subclasses override the cover setters to replace the
    /// default images.
    /// </summary>
    public abstract class Book3DModelBase
    {
        protected readonly IBook3DView Book3DView;
        public ImageBrush SpineCover { get; set; }
        public ImageBrush BackCover { get; set; }
        public ImageBrush FrontCover { get; set; }

        public Model3DGroup Model { get; set; }
        protected double OnePageWidth = 0;
        protected double RealWidth;
        protected double RealHeigth;
        protected double RealDepth;


        #region Constructor

        protected Book3DModelBase(IBook3DView view)
        {
            Book3DView = view;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Must run before the cover brushes are read, since they stay null until then.
        /// </summary>
        public void InitBindings()
        {
            SetBindingSpineCover();
            SetBindingBackCover();
            SetBindingFrontCover();
        }

        protected virtual void SetBindingSpineCover()
        {
            // The pack URIs load images built into the application as resources, so these files
            // must exist there.
            SpineCover = new ImageBrush
            {
                ImageSource = new BitmapImage(new Uri("pack://application:,,,/Resources/SpineCover.jpg"))
            };
        }

        protected virtual void SetBindingBackCover()
        {
            BackCover = new ImageBrush
            {
                ImageSource = new BitmapImage(new Uri("pack://application:,,,/Resources/BackCover.jpg"))
            };
        }

        protected virtual void SetBindingFrontCover()
        {
            FrontCover = new ImageBrush
            {
                ImageSource = new BitmapImage(new Uri("pack://application:,,,/Resources/FrontCover.jpg"))
            };
        }

        /// <summary>
        /// Does nothing by default; subclasses override it to size the model.
        /// </summary>
        public virtual void ResizeBook(Book book, bool isAlbum)
        {
        }

        #endregion


    }
}
