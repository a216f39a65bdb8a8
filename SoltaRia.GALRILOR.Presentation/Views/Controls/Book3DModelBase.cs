/*
 * Builds a WPF 3D box standing for a book and holds it in Model. InitBindings loads the spine,
 * back and front cover brushes from application resources. ResizeBook then takes the size from
 * Book3DViewModel.ModelSize and builds six faces centred on the origin, each made by Face.
 * ResizeBook reads the brushes at the moment it runs, so covers set later do not reach a model
 * that is already built. Subclasses change a cover by overriding its SetBinding method, or the
 * size by overriding ResizeBook.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows.Media.Imaging;
using SoltaRia.GALRILOR.Applications.Services;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using SoltaRia.GALRILOR.Applications.Views.BookPresenter;
using Point3D = System.Windows.Media.Media3D.Point3D;
using SoltaRia.GALRILOR.Applications.ViewModels.BookPresenter;
using SoltaRia.GALRILOR.Domain;
using SoltaRia.GALRILOR.Presentation.Properties;

namespace SoltaRia.GALRILOR.Presentation.Views.Controls
{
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
        /// Replaces all three brushes; call it before ResizeBook so the faces get these covers.
        /// </summary>
        public void InitBindings()
        {
            SetBindingSpineCover();
            SetBindingBackCover();
            SetBindingFrontCover();
        }

        protected virtual void SetBindingSpineCover()
        {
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
        /// Builds the model, a box of the book's size (a CD case's for an album) with the covers
        /// on its front, back and spine and the pages on its other sides.
        /// </summary>
        public virtual void ResizeBook(Book book, bool isAlbum)
        {
            var size = Book3DViewModel.ModelSize(book, isAlbum);
            // Half extents keep the box centred on the origin: a width of 14 gives x from -7 to 7.
            double w = size.Width / 2, h = size.Height / 2, d = size.Depth / 2;
            // A new group is made on every call, so an earlier Model object is left unchanged.
            Model = new Model3DGroup();
            // The front cover faces +z, the back cover -z and the spine -x; the three white faces
            // are the page edges at +x, the top and the bottom.
            Model.Children.Add(Face(new Point3D(-w, -h, d), new Point3D(w, -h, d), new Point3D(w, h, d), new Point3D(-w, h, d), FrontCover));
            Model.Children.Add(Face(new Point3D(w, -h, -d), new Point3D(-w, -h, -d), new Point3D(-w, h, -d), new Point3D(w, h, -d), BackCover));
            Model.Children.Add(Face(new Point3D(-w, -h, -d), new Point3D(-w, -h, d), new Point3D(-w, h, d), new Point3D(-w, h, -d), SpineCover));
            Model.Children.Add(Face(new Point3D(w, -h, d), new Point3D(w, -h, -d), new Point3D(w, h, -d), new Point3D(w, h, d), Brushes.WhiteSmoke));
            Model.Children.Add(Face(new Point3D(-w, h, d), new Point3D(w, h, d), new Point3D(w, h, -d), new Point3D(-w, h, -d), Brushes.WhiteSmoke));
            Model.Children.Add(Face(new Point3D(-w, -h, -d), new Point3D(w, -h, -d), new Point3D(w, -h, d), new Point3D(-w, -h, d), Brushes.WhiteSmoke));
        }

        /// <summary>
        /// A side of the box, its corners given counter-clockwise from the bottom left as seen
        /// from outside.
        /// </summary>
        private static GeometryModel3D Face(Point3D a, Point3D b, Point3D c, Point3D d, Brush brush)
        {
            var mesh = new MeshGeometry3D
            {
                Positions = new Point3DCollection { a, b, c, d },
                TriangleIndices = new Int32Collection { 0, 1, 2, 0, 2, 3 },
                TextureCoordinates = new PointCollection { new System.Windows.Point(0, 1), new System.Windows.Point(1, 1), new System.Windows.Point(1, 0), new System.Windows.Point(0, 0) }
            };
            var material = new DiffuseMaterial(brush);
            // Using the same material on the back keeps the side visible from inside the box too.
            return new GeometryModel3D(mesh, material) { BackMaterial = material };
        }

        #endregion


    }
}
