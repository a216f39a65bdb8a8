/*
 * Shows the view model's books as a wall of textured 3D cover models in a viewport panel, exported
 * through MEF as the wall presenter. UpdateRows rebuilds the wall when the ordered list of book
 * ids changes, placing books in columns of twelve. UpdateSort then derives the image slider's
 * range from the models' bounds, and extra columns are added at both edges. Clicks and right-click
 * handlers on covers select or open books through the view model. The zoom slider rescales models,
 * while drags and side clicks shift the container, using shared fields such as CurrentColumn and
 * modelCurrentHeight. A progress bar is driven both by UpdateRows and by Add notifications from
 * Books.
 */
using SoltaRia.GALRILOR.Applications;
using SoltaRia.GALRILOR.Applications.ViewModels;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Domain;
using SoltaRia.GALRILOR.Presentation.Services;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Media.Media3D;
using System.Xml.Linq;
using ViewModels = SoltaRia.GALRILOR.Applications.ViewModels;

namespace SoltaRia.GALRILOR.Presentation.Views
{
    /// <summary>
    /// Interaction logic for WallPresenter.xaml
    /// </summary>
    [Export(typeof(IWallPresenter))]
    public partial class WallPresenter : UserControl, IWallPresenter
    {
        #region Attributes

        /// <summary>
        /// Books per column. UpdateRows maps index j to row j % 12 and column j / 12, and
        /// CreateModel maps back with row + col * 12.
        /// </summary>
        private int MAX_ITEMSCOUNT = 12;
        /// <summary>
        /// CREATE_COLUMNS / 3 is 10 in integer arithmetic, which is the number of columns each edge
        /// builder tries to add. Doubled to 20, it sets how far from CurrentColumn the removal
        /// methods reach.
        /// </summary>
        private int CREATE_COLUMNS = 30;
        /// <summary>
        /// Used as MAIN_ZOOM / 1.3 in the zoom depth, so a zoom slider value of about 1.54 leaves
        /// models at their base depth.
        /// </summary>
        private double MAIN_ZOOM = 2.0;
        private int OFFSET_CAMERA_X = 10;
        /// <summary>
        /// While set, OnMouseMove hides the cursor and ignores dragging. AnimateItemCenter clears
        /// it.
        /// </summary>
        private bool LOCK = false;
        /// <summary>
        /// Last pointer position seen by OnMouseMove, used as the start point of the next drag
        /// delta.
        /// </summary>
        public Point m_previousPosition2D;
        /// <summary>
        /// Column treated as the centre by the zoom layout and by the edge build and removal
        /// ranges.
        /// </summary>
        public int CurrentColumn;
        private bool direction;
        /// <summary>
        /// Raised around the code-driven change of the image slider's Maximum, so
        /// slideImages_ValueChanged returns early for that change.
        /// </summary>
        private bool LOCK_SETMAX;
        /// <summary>
        /// Book ids in order at the last full rebuild. UpdateRows compares against this list to
        /// choose between syncing selection and rebuilding.
        /// </summary>
        private List<Guid> lstBooks_Id = null;
        /// <summary>
        /// Model removed in the previous removal iteration. Each iteration removes it again before
        /// removing the current model.
        /// </summary>
        private ModelUIElement3D previusModel;
        public double CameraPosition
        {
            set
            {
            }
        }
        /// <summary>
        /// Id of the last book opened by a right click or SelectBook. A right click on that same
        /// book does nothing.
        /// </summary>
        public Guid CurrentSelectedBook_Id;
        /// <summary>
        /// Depth offset subtracted from Z by both CreateGroup and the zoom layout.
        /// </summary>
        private double modelCurrentHeight = 0;
        private readonly Lazy<BookListViewModel> viewModel;
        private bool IsInit;
        private GeometryModel3D baseModel;
        private int i_cb;
        /// <summary>
        /// Slider maximum computed by UpdateSort and copied to the image slider by UpdateRows.
        /// </summary>
        private int max;
        private int index;

        #endregion

        #region Constructor

        public WallPresenter()
        {
            InitializeComponent();
            // Lazy, so the view model is resolved through WAF's ViewHelper only when a handler
            // first needs it.
            viewModel = new Lazy<BookListViewModel>(() => System.Waf.Applications.ViewHelper.GetViewModel<BookListViewModel>(this));
        }
        #endregion

        #region Override Methods
        public void SelectAll()
        {
        }

        public void UpdateSort()
        {
            // This only reads models already in modelPanel, so call it after UpdateRows has filled
            // the panel. With no models it returns without changing the maximum.
            IEnumerable<ModelUIElement3D> Props3D = modelPanel.Children.OfType<ModelUIElement3D>();
            if (!Props3D.Any())
                return;
            double maxcolumn = Props3D.Max(mod => mod.Model.Bounds.X);
            double mincolumn = Props3D.Min(mod => mod.Model.Bounds.X);
            // The maximum adds the columns right and left of the centre: with a largest X of 9 and a
            // smallest X of -3 it is 9 + 3 - 12 = 0.
            this.max = (int)(Math.Ceiling(maxcolumn) + Math.Ceiling(Math.Abs(mincolumn))) - 12;
            // With the same bounds of 9 and -3, index is 3 + Ceiling(9 - 12) = 3 + (-3) = 0.
            this.index = (int)(Math.Ceiling(Math.Abs(mincolumn)) + Math.Ceiling(Math.Abs(maxcolumn) - 12));
        }

        private void WallPresenterLoaded(object sender, RoutedEventArgs e)
        {
            // The handler unhooks itself first, so the subscriptions below are made only once,
            // even if the control is loaded again.
            this.Loaded -= WallPresenterLoaded;
            this.viewModel.Value.PropertyChanged += ValuePropertyChanged;
            this.viewModel.Value.Books.CollectionChanged += WallPresenterCollectionChanged;
            this.Focusable = true;
            // The control is made focusable before Focus is called, because Focus does nothing on
            // an element that cannot take focus.
            this.Focus();
        }

        #endregion

        #region Events

        private void ValuePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        public void InitWallPresenter()
        {
            // Resets the bar and sets its range to the current number of books.
            this.pb.Value = 0;
            this.pb.Maximum = this.viewModel.Value.Books.Count;
        }

        private void WallPresenterCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add is handled; removals, resets and moves leave the bar unchanged.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // Posted at Loaded priority, so the update runs after higher-priority
                    // dispatcher work instead of inside the change notification. The first add
                    // moves the bar from 0 to 1, and any later add jumps it to Maximum.
                    Dispatcher.BeginInvoke(new Action(delegate
                    {
                        if (pb.Value == 0)
                        {
                            pb.Value = 1;
                        }
                        else
                        {
                            pb.Value = pb.Maximum;
                        }
                    }), System.Windows.Threading.DispatcherPriority.Loaded, null);
                    break;
            }
        }

        private void daMove_Completed(object sender, EventArgs e)
        {
        }
        #endregion

        #region Modelos

        public void UpdateRows()
        {
            // When the books are the same, the wall is not rebuilt. The only change is that each
            // cover's IsSelected flag is copied from the matching book in the view model.
            if (lstBooks_Id != null && lstBooks_Id.SequenceEqual(this.viewModel.Value.Books.Select(s => s.BookId)))
            {
                foreach (ModelUIElement3D item in modelPanel.Children)
                {
                    // Only a cover whose brush shows a Border wrapping a WrapPanel carries its book.
                    Border br = ((VisualBrush)((DiffuseMaterial)((GeometryModel3D)item.Model).Material).Brush).Visual as Border;
                    // The id lists are equal at this point, so FirstOrDefault finds the view model
                    // book with the same id.
                    if (br != null && ((WrapPanel)br.Child).Tag != null)
                    {
                        ((Book)((WrapPanel)br.Child).Tag).IsSelected = this.viewModel.Value.Books.Where(v => ((Book)((WrapPanel)br.Child).Tag).BookId.Equals(v.BookId)).FirstOrDefault().IsSelected;
                    }
                }
                return;
            }

            // The id snapshot is taken before rebuilding, so a later call with the same books
            // takes the shortcut above.
            lstBooks_Id = this.viewModel.Value.Books.Select(s => s.BookId).ToList();
            // Both panels are emptied so that no models from the previous list remain.
            modelPanel.Children.Clear();
            container.Children.Clear();
            if (this.viewModel.Value.Books != null)
            {
                for (int j = 0; j < this.viewModel.Value.Books.Count; j++)
                {
                    // For example, with 30 books, book 25 goes to row 25 % 12 = 1 and column 25 /
                    // 12 = 2.
                    int row = j % MAX_ITEMSCOUNT;
                    int col = j / MAX_ITEMSCOUNT;
                    modelPanel.Children.Add(CreateModel(row, col));
                    // Progress climbs towards 90 as j grows. With 50 books, j = 25 sets (2500 /
                    // 50) - 10 = 40.
                    pb.Value = (100 * j) / this.viewModel.Value.Books.Count - 10;
                }
            }
            // The bar holds at 90 while the slider range and edge columns are prepared, and then
            // drops back to 0.
            pb.Value = 90;
            UpdateSort();
            this.LOCK_SETMAX = true;
            // max here is the value UpdateSort has just computed from the rebuilt panel.
            this.slideImages.Maximum = this.max;
            this.LOCK_SETMAX = false;
            // The edge columns are added after the slider maximum is set, so they do not affect
            // the maximum just computed.
            CreateRightColumn();
            CreateLeftColumn();
            pb.Value = 0;
            pb.IsIndeterminate = false;
            // Forces a full garbage collection after the old models are discarded.
            // WaitForPendingFinalizers then blocks the calling thread until finalizers have run.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// Builds one cover model for the book at index row + col * 12. That index must lie within
        /// Books, or the indexer throws.
        /// </summary>
        private ModelUIElement3D CreateModel(int row, int col)
        {
            ModelUIElement3D m = new ModelUIElement3D();
            // The transform places the model by row and column, as described at CreateGroup.
            m.Transform = this.CreateGroup(row, col);
            // Each model clones the cached base quad, so its materials can be replaced without
            // changing the template.
            GeometryModel3D m3 = this.BaseModel.Clone();
            System.Windows.Size size = new System.Windows.Size();
            // Control type 1 is used for the front face and type 0 for the back. No cover size is
            // configured, so the size is 210x310 for the front and 215x315 for the back.
            FrameworkElement el = BookCovers.GetControl(1, this.viewModel.Value.Books[row + (col * MAX_ITEMSCOUNT)], size.Width > 0 ? (int)size.Width : 210, size.Height > 0 ? (int)size.Height : 310);
            // The control from GetControl is cast to Image, and its Source is read as a
            // BitmapImage. A source of another type passes null to the brush.
            m3.Material = new DiffuseMaterial(GetVisualBrushItem(((Image)el).Source as BitmapImage, col, row, this.viewModel.Value.Books[row + (col * MAX_ITEMSCOUNT)]));
            FrameworkElement el2 = BookCovers.GetControl(0, this.viewModel.Value.Books[row + (col * MAX_ITEMSCOUNT)], size.Width > 0 ? (int)size.Width : 215, size.Height > 0 ? (int)size.Height : 315);
            // The back face shows the second image through a plain brush, with no handlers
            // attached.
            m3.BackMaterial = new DiffuseMaterial(GetVisualBrushItemBack(((Image)el2).Source as BitmapImage, 0, 0));
            m.Model = m3;
            // A click on a cover selects its book, a double click opens it.
            Book book = this.viewModel.Value.Books[row + (col * MAX_ITEMSCOUNT)];
            // The lambda captures book rather than the index, so each handler keeps its own book
            // even if the list changes later.
            m.MouseLeftButtonDown += (sender, e) =>
            {
                this.viewModel.Value.SelectOnly(book);
                if (e.ClickCount == 2)
                    this.viewModel.Value.OpenCommand.Execute(book);
            };
            return m;
        }


        private GeometryModel3D BaseModel
        {
            get
            {
                // Built once and cached; every call to CreateModel clones it.
                if (this.baseModel == null)
                {
                    // Front
                    MeshGeometry3D g = new MeshGeometry3D();
                    // A 2 by 4 quad in the XY plane, centred on the origin; CreateGroup scales it
                    // later.
                    g.Positions.Add(new Point3D(-1, -2, 0.0));
                    g.Positions.Add(new Point3D(1, -2, 0.0));
                    g.Positions.Add(new Point3D(1, 2, 0.0));
                    g.Positions.Add(new Point3D(-1, 2, 0.0));
                    // Two counter-clockwise triangles, 0-1-2 and 2-3-0, so the face points towards
                    // +Z.
                    g.TriangleIndices = new Int32Collection(new[] { 0, 1, 2, 2, 3, 0 });
                    g.TextureCoordinates = new PointCollection(new[] { new Point(0, 0), new Point(1, 0), new Point(1, 1), new Point(0, 1) });
                    // The default material shows the placeholder picture. CreateModel replaces
                    // both materials on each clone.
                    DiffuseMaterial mat = new DiffuseMaterial(new ImageBrush(BookCovers.NoPicture));
                    this.baseModel = new GeometryModel3D(g, mat);
                }

                return this.baseModel;
            }
        }

        private VisualBrush GetVisualBrush(int col, int row)
        {
            // The conditional sets i_cb to 0 only when row < 3. The result i is 0 for rows 0 to 2
            // and 1 for any later row.
            int i = row < 3 ? i_cb = 0 : 1;
            Image el = BookCovers.GetControl(i, null, 200, 300) as Image;
            // The right-click handler is attached only when WindowEventType returns a positive
            // value, and only a value of 1 opens the book.
            int eventType = el.WindowEventType();
            System.Windows.Size size = new System.Windows.Size();
            el.Width = size.Width > 0 ? size.Width : 210;
            el.Height = size.Height > 0 ? size.Height : 310;
            if (eventType > 0)
                el.PreviewMouseRightButtonDown += new MouseButtonEventHandler(delegate (object sender2, MouseButtonEventArgs e2)
                {
                    // The book comes from the clicked element's Tag; if there is none, the id is
                    // Guid.Empty.
                    Book book = ((FrameworkElement)sender2).Tag as Book;
                    Guid bookid = book != null ? book.BookId : Guid.Empty;
                    // Images whose source text contains image_nopicture are ignored, and so is the
                    // book that is already current.
                    if (el.Source != null && el.Source.ToString().ToLower().IndexOf("image_nopicture") < 0 && this.CurrentSelectedBook_Id != bookid)
                    {
                        if (eventType == 1)
                        {
                            this.viewModel.Value.SelectedBook = this.viewModel.Value.Books.Where(b => b.BookId.Equals(bookid)).FirstOrDefault();
                            this.CurrentSelectedBook_Id = bookid;
                            this.viewModel.Value.OpenCommand.Execute(this.viewModel.Value.SelectedBook);
                        }
                    }
                });

            el.ApplyDefaultMask();
            // A Viewbox height of 0.97 keeps only the top 97% of the image.
            VisualBrush brush = new VisualBrush(el)
            {
                ViewboxUnits = BrushMappingMode.RelativeToBoundingBox,
                ViewportUnits = BrushMappingMode.RelativeToBoundingBox,
                Viewport = new System.Windows.Rect(0, 0, 1, 1),
                Viewbox = new System.Windows.Rect(0, 0, 1, 0.97),
            };
            return brush;
        }

        /// <summary>
        /// A new Size has zero width and height, so the fallbacks always give a 210 by 310 border.
        /// </summary>
        private Border CreateBorder(int col, int row)
        {
            Border border = new Border();
            System.Windows.Size size = new System.Windows.Size();
            border.Width = size.Width > 0 ? size.Width : 210;
            border.Height = size.Height > 0 ? size.Height : 310;
            return border;
        }

        /// <summary>
        /// Always 210 by 340, with a white fill at alpha 35 of 255, which is about 14% opaque.
        /// </summary>
        private Border CreateBorderReflection(FrameworkElement bord, int col, int row)
        {
            Border border = new Border();
            System.Windows.Size size = new System.Windows.Size();
            border.Width = size.Width > 0 ? size.Width : 210;
            border.Height = size.Height > 0 ? size.Height : 340;
            border.Background = new SolidColorBrush(Color.FromArgb(35, 255, 255, 255));
            return border;
        }

        /// <summary>
        /// Wraps the given cover in a VisualBrush for a model's front face. It has the same
        /// right-click open behaviour as GetVisualBrush, but for the book passed in.
        /// </summary>
        private VisualBrush GetVisualBrushItem(BitmapImage image, int col, int row, Book aembook)
        {
            Image cover = new Image();
            cover.Source = image;
            int eventType = cover.WindowEventType();

            if (eventType > 0)
                cover.PreviewMouseRightButtonDown += new MouseButtonEventHandler(delegate (object sender2, MouseButtonEventArgs e2)
                {
                    // The id comes from the captured book, and a null book gives Guid.Empty.
                    Guid bookid = aembook != null ? aembook.BookId : Guid.Empty;
                    if (cover.Source != null && cover.Source.ToString().ToLower().IndexOf("image_nopicture") < 0 && this.CurrentSelectedBook_Id != bookid)
                    {
                        if (eventType == 1)
                        {
                            this.viewModel.Value.SelectedBook = this.viewModel.Value.Books.Where(b => b.BookId.Equals(bookid)).FirstOrDefault();
                            this.CurrentSelectedBook_Id = bookid;
                            this.viewModel.Value.OpenCommand.Execute(this.viewModel.Value.SelectedBook);
                        }
                    }
                });
            cover.ApplyDefaultMask();
            // Fades the cover in from 10% to full opacity over five seconds.
            DoubleAnimation myDoubleAnimation = new DoubleAnimation();
            myDoubleAnimation.From = 0.1; myDoubleAnimation.To = 1.0;
            myDoubleAnimation.Duration = new Duration(TimeSpan.FromSeconds(5));
            cover.BeginAnimation(OpacityProperty, myDoubleAnimation);

            // A fixed 210 by 310 size gives the brush a layout size to render.
            cover.Width = 210;
            cover.Height = 310;
            // A Viewbox height of 0.95 keeps only the top 95% of the image.
            VisualBrush brush = new VisualBrush(cover)
            {
                ViewboxUnits = BrushMappingMode.RelativeToBoundingBox,
                ViewportUnits = BrushMappingMode.RelativeToBoundingBox,
                Viewport = new System.Windows.Rect(0, 0, 1, 1),
                Viewbox = new System.Windows.Rect(0, 0, 1, 0.95),
            };
            return brush;
        }

        private VisualBrush GetVisualBrushItemBack(BitmapImage image, int col, int row)
        {
            // The back face shows the full width and top 95% of the image, with no events and no
            // animation.
            VisualBrush brush = new VisualBrush(new Image() { Source = image })
            {
                ViewboxUnits = BrushMappingMode.RelativeToBoundingBox,
                ViewportUnits = BrushMappingMode.RelativeToBoundingBox,
                Viewport = new System.Windows.Rect(0, 0, 1, 1),
                Viewbox = new System.Windows.Rect(0, 0, 1, 0.95),
            };
            return brush;
        }

        /// <summary>
        /// The scales apply before the translation, and together they scale by 0.8 in X and 0.9 in
        /// Y, making the quad 1.6 by 3.6. Column c moves right by 3c, and row r sits at y = 2 - 2r.
        /// For example, row 1 and column 2 land at (6, 0, -modelCurrentHeight).
        /// </summary>
        private Transform3DGroup CreateGroup(int row, int col)
        {
            Transform3DGroup group = new Transform3DGroup();
            group.Children.Add(new ScaleTransform3D(1.6f, 1.8f, 1));
            group.Children.Add(new ScaleTransform3D(0.5f, 0.5f, 1));
            group.Children.Add(new TranslateTransform3D((double)col * 3, (double)-1 * row * 2 + 2, 0 - modelCurrentHeight));
            return group;
        }
        #endregion

        #region Eventos

        private void sliderNav_MouseMove(object sender, MouseEventArgs e)
        {
        }

        private void sliderNav_LostMouseCapture(object sender, MouseEventArgs e)
        {
        }

        private void slideImages_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (LOCK_SETMAX)
                return;
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            // Capturing the mouse keeps move events coming to this control while a drag leaves its
            // area. OnMouseUp releases the capture.
            this.CaptureMouse();
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
            this.ReleaseMouseCapture();
        }

        private void slideZoom_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Each model gets a new transform built from its current bounds: a scale taken from
            // the slider, then a translation around CurrentColumn.
            foreach (ModelUIElement3D model in this.modelPanel.Children.OfType<ModelUIElement3D>())
            {
                Transform3DGroup group = new Transform3DGroup();
                Rect3D r = model.Model.Bounds;
                // CREATE_COLUMNS / 3 is 10. So with CurrentColumn 0, a bounds X of -5 gives offset
                // = (5 - 0) / 10 = 0.5.
                double offset = (Math.Ceiling(Math.Abs(r.X)) - Math.Abs(this.CurrentColumn)) / (CREATE_COLUMNS / 3);
                // For X, a value left of -2 gives CurrentColumn + 2 - |X| / 3, a value right of 2
                // gives CurrentColumn - 2 - |X| / 3, and anything else gives (CurrentColumn - X) /
                // 1.5. With CurrentColumn 0, X = 6 gives -4 and X = -6 gives 0. For Y, the term is
                // 0.999 - (0.5 + offset) while offset is at most 0.6, and 0.5 otherwise. Y below 0
                // becomes that term, and other Y become 2Y minus it. Z adds twice the amount by
                // which the zoom exceeds MAIN_ZOOM / 1.3.
                var result = new
                {
                    X = (r.X < -2) ? (this.CurrentColumn + 2) + (-Math.Abs(r.X) / 3) : (r.X > 2) ? (this.CurrentColumn - 2) - (Math.Abs(r.X) / 3) : ((this.CurrentColumn - r.X) / 1.5),
                    Y = (r.Y < 0) ? (r.Y - r.Y) + ((offset <= 0.6) ? 0.999 - (0.5 + offset) : 0.5) : (r.Y + r.Y) - ((offset <= 0.6) ? 0.999 - (0.5 + offset) : 0.5),
                    Z = (0 - this.modelCurrentHeight) + ((slideZoom.Value - MAIN_ZOOM / 1.3) * 2)
                };
                // The group is assigned before it is filled. The children added afterwards still
                // apply, because the model holds this same group object.
                model.Transform = group;
                // Scales X and Y by half the slider value and Z by the full value, so a slider
                // value of 2 leaves X and Y unscaled.
                group.Children.Add(new ScaleTransform3D(slideZoom.Value / 2, slideZoom.Value / 2, slideZoom.Value));
                group.Children.Add(new TranslateTransform3D(result.X, result.Y, result.Z));
            }
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (LOCK)
            {
                this.Cursor = Cursors.None;
                return;
            }
            base.OnMouseMove(e);
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.Cursor = Cursors.SizeWE;
                // The delta is taken from the previous event's position, so each event pans by the
                // distance moved since then, as a fraction of the container width.
                Vector delta = e.GetPosition(this) - m_previousPosition2D;
                double offset = delta.X / container.ActualWidth;
                // Dragging pans only while the zoom is below 8. The cosine of (angle + 90) degrees
                // sets the sign and size of the pan: at angle 90 it is -1, so OffsetX grows by the
                // fraction, and at angle 0 it is about 0.
                if ((int)this.slideZoom.Value < 8)
                    this.contTrans.OffsetX -= offset * Math.Cos((this.contAngle.Angle + 90) / 180 * Math.PI);
            }
            // Updated on every move, whether or not the button is pressed, so each drag starts
            // from the current point.
            this.m_previousPosition2D = e.GetPosition(this);
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            Point pos = e.GetPosition(this);
            // A click outside the horizontal band that the container covers when centred counts as
            // a side click. The right side gives offset 1 and the left side gives -1.
            if (!(pos.X < (this.ActualWidth / 2) + (container.ActualWidth / 2) && pos.X > (this.ActualWidth / 2) - (container.ActualWidth / 2)))
            {
                int offset = pos.X > (this.ActualWidth / 2) + (container.ActualWidth / 2) ? 1 : -1;
                // The wall moves one column, three units, that way.
                this.contTrans.OffsetX -= offset * 3;
            }
            // offset2 is 0.2 right of the band and -0.2 everywhere else, including clicks inside
            // the band.
            double offset2 = pos.X > (this.ActualWidth / 2) + (container.ActualWidth / 2) ? 0.2f : -0.2f;

            // AnimateItemCenter clears LOCK and adds any missing edge columns.
            this.AnimateItemCenter(1, direction, offset2);
        }

        private void contTrans_Changed(object sender, EventArgs e)
        {
        }
        #endregion

        #region Modelos3D

        public void CreateView()
        {
        }

        private void ResetModel()
        {
        }

        /// <summary>
        /// A transform group with more than one child, such as the one from CreateGroup, is
        /// emptied, which leaves the identity transform. Otherwise the model gets a new group that
        /// shifts it back by its current OffsetX and scales it by 1.4 in X and Z.
        /// </summary>
        private void ZoomBook(ModelUIElement3D m)
        {
            bool open = true;
            if (m.Transform is Transform3DGroup)
            {
                Transform3DGroup tg = (Transform3DGroup)m.Transform;

                if (tg.Children.Count > 1)
                {
                    tg.Children.Clear();
                    open = false;
                }
            }

            if (open)
            {
                Transform3DGroup tg = new Transform3DGroup();
                tg.Children.Add(new TranslateTransform3D(Math.Round(-m.Transform.Value.OffsetX, 2), 0, 0));
                tg.Children.Add(new ScaleTransform3D(1.4f, 1.0f, 1.4f));
                m.Transform = tg;
            }
        }

        public void RemoveModel()
        {
        }

        private void Animate(int col, bool direction, double vectorX)
        {
        }
        private void AnimateItemCenter(int col, bool direction, double vectorX)
        {
            this.LOCK = false;
            CreateRightColumn();
            CreateLeftColumn();
        }

        private void storyboard_Completed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Takes the first model whose bounds X is within 1 of GetMaxRightBoundsX, or beyond it,
        /// and maps that X to a row and column. It then adds models for the next ten column values
        /// where no model has that exact X. The break means only the first match is used.
        /// </summary>
        private void CreateRightColumn()
        {
            double maxcolumn = GetMaxRightBoundsX();
            foreach (ModelUIElement3D mod in modelPanel.Children.OfType<ModelUIElement3D>().Where(mod => (mod.Model.Bounds.X >= maxcolumn - 1)))
            {
                double v = mod.Model.Bounds.X;
                int row, col;
                // The row follows the integer part of X up to 5, so X = 3.5 gives row 3 and column
                // 3. X at or below 0, or at 5 and above, gives row 5.
                if (v > 0 && v < 1)
                    row = 0;
                else if (v >= 1 && v < 2)
                    row = 1;
                else if (v >= 2 && v < 3)
                    row = 2;
                else if (v >= 3 && v < 4)
                    row = 3;
                else if (v >= 4 && v < 5)
                    row = 4;
                else
                    row = 5;
                col = (int)v;
                // With col 3, the loop covers i = 3 up to 12.
                for (int i = col, j = (CREATE_COLUMNS / 3); i < j + col; i++)
                {
                    // The test compares Bounds.X with i exactly, so a model at a fractional X
                    // never counts as filling column i.
                    if (modelPanel.Children.OfType<ModelUIElement3D>().Where(mo => (mo.Model.Bounds.X == i)).Count() == 0)
                        modelPanel.Children.Add(CreateModel(row, i));
                }
                break;
            }
        }
        private void CreateLeftColumn()
        {
            double mincolumn = GetLeftMinBoundsX();
            // Uses the first model at or left of GetLeftMinBoundsX, with the same row and column
            // mapping as CreateRightColumn.
            foreach (ModelUIElement3D mod in modelPanel.Children.OfType<ModelUIElement3D>().Where(mod => (mod.Model.Bounds.X <= mincolumn)))
            {
                double v = mod.Model.Bounds.X;
                int row, col;
                if (v > 0 && v < 1)
                    row = 0;
                else if (v >= 1 && v < 2)
                    row = 1;
                else if (v >= 2 && v < 3)
                    row = 2;
                else if (v >= 3 && v < 4)
                    row = 3;
                else if (v >= 4 && v < 5)
                    row = 4;
                else
                    row = 5;
                col = (int)v;
                // Walks leftwards over the ten columns before col. With col -2, that is i = -3
                // down to -12.
                for (int i = col - 1, j = (CREATE_COLUMNS / 3); i > col - j - 1; i--)
                {
                    if (modelPanel.Children.OfType<ModelUIElement3D>().Where(mo => (mo.Model.Bounds.X == i)).Count() == 0)
                        modelPanel.Children.Add(CreateModel(row, i));
                }
                break;
            }
        }

        private void RemoveLeftColumns()
        {
            // Removes models more than 20 columns to the right of CurrentColumn. ToList takes a
            // snapshot of the matches, so removing from Children does not disturb the enumeration.
            foreach (ModelUIElement3D mod in modelPanel.Children.OfType<ModelUIElement3D>().
               Where(mod => (mod.Model.Bounds.X > this.CurrentColumn + ((CREATE_COLUMNS / 3) * 2))).ToList()
               )
            {
                // The model kept from the previous iteration is removed again before the current
                // one, and the current one is then kept for the next iteration.
                modelPanel.Children.Remove(this.previusModel);
                modelPanel.Children.Remove(mod);
                this.previusModel = mod;
                // Removed models are also taken out of tab navigation.
                mod.SetValue(KeyboardNavigation.IsTabStopProperty, false);
            }
        }
        private void RemoveRightColumns()
        {
            // Removes models more than 20 columns to the left of CurrentColumn, again iterating
            // over a snapshot.
            foreach (ModelUIElement3D mod in modelPanel.Children.OfType<ModelUIElement3D>().
                Where(mod => (mod.Model.Bounds.X < this.CurrentColumn - ((CREATE_COLUMNS / 3) * 2))).ToList()
                )
            {
                modelPanel.Children.Remove(this.previusModel);
                modelPanel.Children.Remove(mod);
                this.previusModel = mod;
                mod.SetValue(KeyboardNavigation.IsTabStopProperty, false);
            }
        }
        private double GetMaxRightBoundsX()
        {
            // With CurrentColumn 0, this returns -15 + 20 = 5.
            return (this.CurrentColumn - 15) + ((CREATE_COLUMNS / 3) * 2);
        }
        private double GetLeftMinBoundsX()
        {
            // 1 / 3 is integer division and gives 0, so this returns CurrentColumn - 15, which is
            // -15 when CurrentColumn is 0.
            return (this.CurrentColumn - 15) + ((1 / 3) * 3);
        }
        public void Refresh()
        {
            // Runs a full UpdateRows pass, which only syncs selection flags when the book ids are
            // unchanged.
            this.UpdateRows();
        }

        public void FocusFirstControl()
        {
        }

       #endregion
        public void SelectBook(object selectitem)
        {
            // Accepts only a FrameworkElement whose Tag is a Book, and ignores anything else. The
            // view model's book with the same id becomes SelectedBook, or null if none matches.
            // The id is then logged and the book is passed to OpenCommand.
            if (selectitem is FrameworkElement && ((FrameworkElement)selectitem).Tag is Book)
            {
                this.viewModel.Value.SelectedBook = this.viewModel.Value.Books.Where(b => b.BookId.Equals(((Book)((FrameworkElement)selectitem).Tag).BookId)).FirstOrDefault();
                this.CurrentSelectedBook_Id = ((Book)((FrameworkElement)selectitem).Tag).BookId;
                NLog.LogManager.GetCurrentClassLogger().Info("Opening book: [{0}], 'wallpresenter'", this.CurrentSelectedBook_Id);
                this.viewModel.Value.OpenCommand.Execute(this.viewModel.Value.SelectedBook);
            }
        }
    }
}
