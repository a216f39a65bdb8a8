/*
 * Code-behind for an exported presenter that shows books in a list view whose items are laid out
 * by a VirtualizingWrapPanel. Layout settings live in dependency properties, and
 * SetVirtualWrapPanelProperty copies offset, item size and float-width onto the panel and asks it
 * to measure again, but only once the panel is known. The panel reference comes from its Loaded
 * event, scroll events record the viewport and then push the settings, and focus, selection and
 * refresh calls go straight to the list view.
 */
using System.ComponentModel.Composition;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.Controls;
using System;
using System.Windows.Media.Imaging;
using System.Windows.Controls.Primitives;
using MouseButtons = System.Windows.Forms.MouseButtons;
using System.Windows.Media;

namespace SoltaRia.GALRILOR.Presentation.Views.BooksView
{
	[Export(typeof (IWrapViewPresenter))]
	public partial class WrapPresenter : UserControl, IWrapViewPresenter
	{
		/// <summary>
		/// Defaults to false and has no change callback, so a new value reaches the panel only at
		/// the next SetVirtualWrapPanelProperty call.
		/// </summary>
		public static readonly DependencyProperty IsFloatWidthProperty =
			DependencyProperty.Register("IsFloatWidth", typeof (Boolean),
			                            typeof (WrapPresenter),
			                            new UIPropertyMetadata(false));

		/// <summary>
		/// Item width and height both default to 200 device-independent units and, like the other
		/// layout values, are copied to the panel rather than bound to it.
		/// </summary>
		public static readonly DependencyProperty ItemWidthProperty = DependencyProperty.Register(
			"ItemWidth", typeof (double), typeof (WrapPresenter), new UIPropertyMetadata((double) 200));

		public static readonly DependencyProperty ItemHeightProperty = DependencyProperty.Register(
			"ItemHeight", typeof (double), typeof (WrapPresenter), new UIPropertyMetadata((double) 200));

		public static readonly DependencyProperty BackgroundImageProperty =
			DependencyProperty.Register("BackgroundImage", typeof (ImageSource),
			                            typeof (WrapPresenter), new UIPropertyMetadata(null));

		public static readonly DependencyProperty TextureImageProperty =
			DependencyProperty.Register("TextureImage", typeof (ImageSource),
			                            typeof (WrapPresenter), new UIPropertyMetadata(null));

		public static readonly DependencyProperty VerticaloffsetProperty =
			DependencyProperty.Register("Verticaloffset", typeof (double),
			                            typeof (WrapPresenter), new UIPropertyMetadata(0.0));

		/// <summary>
		/// Applied to the named panel element's Margin by the public SetViewportSize; defaults to
		/// zero on every side.
		/// </summary>
		public static readonly DependencyProperty PanelMarginProperty =
			DependencyProperty.Register("PanelMargin", typeof (Thickness),
			                            typeof (WrapPresenter),
			                            new UIPropertyMetadata(new Thickness(0, 0, 0, 0)));

		/// <summary>
		/// Holds the scroll offsets as X and Y and the viewport as Width and Height; for example,
		/// horizontal offset 0, vertical offset 350 and an 800 by 600 viewport give Rect(0, 350,
		/// 800, 600).
		/// </summary>
		public static readonly DependencyProperty ViewportSizeProperty =
			DependencyProperty.Register("ViewportSize", typeof (Rect),
			                            typeof (WrapPresenter),
			                            new UIPropertyMetadata(new Rect(0, 0, 0, 0)));

		private ScrollViewer scrollViewer;

		/// <summary>
		/// Null until VpanelLoaded runs; while it is null SetVirtualWrapPanelProperty returns
		/// without doing anything.
		/// </summary>
		private VirtualizingWrapPanel vpanel;

		public WrapPresenter()
		{
			// A local null value stops the control from inheriting its parent's DataContext until
			// one is assigned through the IView member.
			this.DataContext = null;
			InitializeComponent();
		}

        public bool IsFloatWidth
		{
			get { return (bool) GetValue(IsFloatWidthProperty); }
			set { SetValue(IsFloatWidthProperty, value); }
		}

		public double ItemWidth
		{
			get { return (double) GetValue(ItemWidthProperty); }
			set { SetValue(ItemWidthProperty, value); }
		}

		public double ItemHeight
		{
			get { return (double) GetValue(ItemHeightProperty); }
			set { SetValue(ItemHeightProperty, value); }
		}

		public ImageSource BackgroundImage
		{
			get { return (ImageSource) GetValue(BackgroundImageProperty); }
			set { SetValue(BackgroundImageProperty, value); }
		}

		public ImageSource TextureImage
		{
			get { return (ImageSource) GetValue(TextureImageProperty); }
			set { SetValue(TextureImageProperty, value); }
		}

		public double Verticaloffset
		{
			get { return (double) GetValue(VerticaloffsetProperty); }
			set { SetValue(VerticaloffsetProperty, value); }
		}

		public Thickness PanelMargin
		{
			get { return (Thickness) GetValue(PanelMarginProperty); }
			set { SetValue(PanelMarginProperty, value); }
		}

		public Rect ViewportSize
		{
			get { return (Rect) GetValue(ViewportSizeProperty); }
			set { SetValue(ViewportSizeProperty, value); }
		}

		#region IViewPresenter Members

		object System.Waf.Applications.IView.DataContext
		{
			get { return DataContext; }
			set { DataContext = value; }
		}

		#endregion

		#region IBookShelfView Members

		public void FocusFirstControl()
		{
			listview.Focus();
		}

		/// <summary>
		/// The item is selected first, then ScrollIntoView brings it into view in the list.
		/// </summary>
		public void SelectBook(object selecteditem)
		{
			listview.SelectedItem = selecteditem;
			listview.ScrollIntoView(selecteditem);
		}

		public void SelectAll()
		{
			listview.SelectAll();
		}

		#endregion

		public void UpdateSort()
		{
		}
		private void LvThumbsContextMenuOpening(object sender, ContextMenuEventArgs e)
		{
			e.Handled = false;
             }

		
	
		private void ListviewContextMenuClosing(object sender, ContextMenuEventArgs e)
		{
			e.Handled = false;
		}

		/// <summary>
		/// Shows the bound books again.
		/// </summary>
		public void RefreshItems()
		{
			// Refresh rebuilds the displayed items from the bound source; ApplyTemplate then
			// builds the template's visual tree if that has not happened yet.
			listview.Items.Refresh();
			listview.ApplyTemplate();
		}
		private void SetVirtualWrapPanelProperty()
		{
			if (vpanel == null)
				return;
			vpanel.Verticaloffset = Verticaloffset;
			vpanel.ItemWidth = ItemWidth;
			vpanel.ItemHeight = ItemHeight;
			vpanel.IsFloatWidth = IsFloatWidth;
			// Asks for a new measure pass, so the panel arranges its items with the values just
			// copied.
			vpanel.InvalidateMeasure();
		}
		/// <summary>
		/// Applies PanelMargin to the panel element, then pushes the layout values to the wrap
		/// panel.
		/// </summary>
		public void SetViewportSize()
		{
			panel.Margin = PanelMargin;
			SetVirtualWrapPanelProperty();
		}
		/// <summary>
		/// The sender must be a ScrollViewer or the cast throws; the viewport is stored before the
		/// layout values are pushed to the panel.
		/// </summary>
		private void SetViewportSize(object sender, EventArgs e)
		{
			System.Windows.Controls.ScrollViewer svw = (System.Windows.Controls.ScrollViewer)sender;
			this.ViewportSize = new Rect
				(
				svw.HorizontalOffset,
				svw.VerticalOffset,
				svw.ViewportWidth,
				svw.ViewportHeight
				);
			this.SetVirtualWrapPanelProperty();
		}
		/// <summary>
		/// Returns null when no file exists at the path, so a missing image yields no background
		/// instead of an exception.
		/// </summary>
		private BitmapImage GetBookshelfBackgroundImage(string imagePath)
		{
			if (File.Exists(imagePath))
				return new BitmapImage(new Uri(imagePath, UriKind.RelativeOrAbsolute));

			return null;
		}
		private void ListviewLoaded(object sender, RoutedEventArgs e)
		{

			// Throws instead of subscribing to a generator that is not there.
			if (listview.ItemContainerGenerator == null)
				throw new ApplicationException
					(
					"ItemContainerGenerator in ExtendedListView.cs should not be null at this point");
			// Removed first, so that a list that is loaded again gets the handler only once.
			listview.ItemContainerGenerator.StatusChanged -= ItemContainerGeneratorStatusChanged;
			listview.ItemContainerGenerator.StatusChanged += ItemContainerGeneratorStatusChanged;
		}

		private void VpanelLoaded(object sender, RoutedEventArgs e)
		{
			// The handler must be attached to a VirtualizingWrapPanel, or this cast throws.
			vpanel = (VirtualizingWrapPanel)sender;
			if (vpanel.ItemContainerGenerator == null)
				throw new ApplicationException
					("ItemContainerGenerator in VirtualizingWrapPanel.cs should not be null at this point");

			// The panel receives its own generator's status changes and handles them in its own
			// Generator_StatusChanged. Removed first, so that a panel loaded again gets it once.
			vpanel.ItemContainerGenerator.StatusChanged -= vpanel.Generator_StatusChanged;
			vpanel.ItemContainerGenerator.StatusChanged += vpanel.Generator_StatusChanged;
		}

		private void ItemContainerGeneratorStatusChanged(object sender, EventArgs e)
		{
		}
	}
}
