/*
 * A modal WPF window, exported through MEF as IScanListView with a new instance per import, that
 * shows a data grid named listview and passes the view interface's select-all, refresh, close and
 * show calls on to the grid or the window. ShowDialog sets the owner and shows the window modally.
 * If that throws, it tries again on a thread from ThreadManager, which sends the modal show back
 * to this window's dispatcher. The ScrollSpeed attached property, once set on an element, hooks
 * the first ScrollViewer in that element's visual tree after load and scales mouse-wheel scrolling
 * by the element's speed.
 */
using System;
using System.ComponentModel.Composition;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using SoltaRia.GALRILOR.Applications.Views;
using ContextMenu = System.Windows.Controls.ContextMenu;
using DataGrid = System.Windows.Controls.DataGrid;
using DataGridRow = System.Windows.Controls.DataGridRow;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;

namespace SoltaRia.GALRILOR.Presentation.Views
{
    /// <summary>
    /// Interaction logic for ScanListView.xaml
    /// </summary>
    [Export(typeof(IScanListView)), PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class ScanListView : Window, IScanListView
    {
        public ScanListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// These pass the window's BeginInit/EndInit on to callers so they can batch property
        /// changes; each BeginInitManual call must be matched by one EndInitManual.
        /// </summary>
        public void BeginInitManual() { BeginInit(); }
        public void EndInitManual() { EndInit(); }

        public void SelectAll()
        {
            listview.SelectAll();
        }



        public void Refresh() { listview.Items.Refresh(); }

        void IScanListView.Close() { Close(); }

        public void FocusFirstControl()
        {

        }

        public void ShowDialog(object owner)
        {
            try
            {
                // A non-Window owner makes this cast throw. That failure, or any failure from the
                // modal show, goes to the retry path below.
                Owner = (System.Windows.Window)owner;
                ShowDialog();
            }
            catch
            {
                try
                {
                    // When the owner is another scan list, the worker waits 20 ms and activates
                    // the owner before the show, and it runs as STA; otherwise it runs as MTA with
                    // no wait.
                    var isBook = Owner is ScanListView;
                    var t = Threading.ThreadManager.CreateThread(delegate
                    {
                        if (isBook) System.Threading.Thread.Sleep(20);
                        // BeginInvoke queues the activation without waiting. Invoke below blocks
                        // the worker until the modal show, which runs on this window's dispatcher
                        // thread, returns.
                        Dispatcher.BeginInvoke(new Action(delegate
                        {
                            if (isBook) Owner.Activate();
                        }));
                        Dispatcher.Invoke(new Action(() =>
                        {
                            // base.ShowDialog is the parameterless Window method, so this call
                            // does not re-enter the owner overload.
                            base.ShowDialog();
                        }));
                    });
                    // Apartment state can only be set before Start, so it is assigned here, ahead
                    // of the Start call at the end.
                    t.SetApartmentState(isBook ? ApartmentState.STA : ApartmentState.MTA);

                    t.Name = "RFID_Test_thread";
                    t.Priority = ThreadPriority.AboveNormal;
                    t.Start();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// On a right-click with at most one row selected, this selects the last selected row again
        /// by its index. If that row is the grid's last row, the index becomes -1 and the selection
        /// is cleared. With several rows selected nothing changes. Example: with 10 rows and row 3
        /// selected, SelectedIndex stays 3; with row 9 selected it becomes -1.
        /// </summary>
        private void listview_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            var items = (sender as DataGrid).SelectedItems;
            if (items == null || items.Count == 0) return;
            // The last entry of SelectedItems is looked up in the grid's own item list to get its
            // row index.
            var selectedindex = listview.Items.IndexOf(items[items.Count - 1]);
            if (items == null || items.Count <= 1) listview.SelectedIndex = selectedindex == listview.Items.Count - 1 ? -1 : selectedindex;
        }

        #region ScrollSpeedProperty

        /// <summary>
        /// Attached property with a default of 1.0. Setting it on an element runs
        /// OnScrollSpeedChanged, which connects the element's inner ScrollViewer once the element
        /// loads.
        /// </summary>
        public static readonly DependencyProperty ScrollSpeedProperty =
      DependencyProperty.RegisterAttached("ScrollSpeed", typeof(double), typeof(ScanListView),
                                          new FrameworkPropertyMetadata(1.0,
                                              FrameworkPropertyMetadataOptions.None,
                                              OnScrollSpeedChanged));

        public static double GetScrollSpeed(DependencyObject obj)
        {
            return (double)obj.GetValue(ScrollSpeedProperty);
        }

        public static void SetScrollSpeed(DependencyObject obj, double value)
        {
            obj.SetValue(ScrollSpeedProperty, value);
        }

        /// <summary>
        /// Depth-first search of the visual tree that starts with o itself. It returns the first
        /// ScrollViewer found, or null when the subtree has none.
        /// </summary>
        public static DependencyObject GetScrollViewer(DependencyObject o)
        {
            // Return the DependencyObject if it is a ScrollViewer  
            if (o is ScrollViewer)
            { return o; }

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(o); i++)
            {
                var child = VisualTreeHelper.GetChild(o, i);

                var result = GetScrollViewer(child);
                if (result == null)
                {
                    continue;
                }
                else
                {
                    return result;
                }
            }
            return null;
        }

        /// <summary>
        /// Only FrameworkElements are handled. The speed is copied at load time, so the value used
        /// is the one current when Loaded fires.
        /// </summary>
        private static void OnScrollSpeedChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement element = o as FrameworkElement;

            if (element != null)
            {
                element.Loaded += (sender, _) =>
                {
                    ScrollViewer scrollviewer = GetScrollViewer(sender as DependencyObject) as ScrollViewer;
                    if (scrollviewer != null)
                    {
                        // The element's speed is given to its ScrollViewer, where the wheel
                        // handler reads it.
                        SetScrollSpeed(scrollviewer, GetScrollSpeed(sender as DependencyObject));
                        // Removing the handler before adding it keeps a single wheel handler on
                        // the ScrollViewer even if Loaded fires more than once.
                        scrollviewer.PreviewMouseWheel -= OnPreviewMouseWheelScrolled;
                        scrollviewer.PreviewMouseWheel += OnPreviewMouseWheelScrolled;
                    }
                };
            }
        }

        /// <summary>
        /// This replaces the default wheel scrolling when the ScrollViewer's speed is positive. The
        /// offset moves by Delta times speed and is clamped to the range 0 to ScrollableHeight.
        /// Example: offset 300, Delta -120 (wheel down) and speed 1.5 give 300 + 180 = 480, which
        /// is cut to 400 if that is the scrollable height. A speed of zero or less leaves the event
        /// unhandled, so normal scrolling applies.
        /// </summary>
        private static void OnPreviewMouseWheelScrolled(object sender, MouseWheelEventArgs e)
        {
            ScrollViewer scrollviewer = sender as ScrollViewer;
            if (scrollviewer != null)
            {
                double speed = GetScrollSpeed(sender as DependencyObject);
                if (speed > 0)
                {
                    // Marking the event handled stops the ScrollViewer's own wheel scrolling from
                    // adding to this one.
                    e.Handled = true;

                    double verticalOffset = scrollviewer.VerticalOffset;           //Current Vertical Offset
                    double newVerticalOffset = verticalOffset - (e.Delta * speed);

                    // Scroll only to a valid offset: between zero and the scrollable height
                    if (newVerticalOffset < 0)
                        newVerticalOffset = 0;
                    else if (newVerticalOffset > scrollviewer.ScrollableHeight)
                        newVerticalOffset = scrollviewer.ScrollableHeight;

                    scrollviewer.ScrollToVerticalOffset(newVerticalOffset);
                }
            }
        }

        #endregion

        private void chb_RequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
        }

        private void listview_LoadingRow(object sender, DataGridRowEventArgs e)
        {
        }

        /// <summary>
        /// If the link's local path exists as a file or folder, Explorer opens with that item
        /// selected; otherwise Explorer opens the path's parent folder. The path is quoted so that
        /// spaces in it are kept.
        /// </summary>
        private void DG_Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Documents.Hyperlink hl = sender as System.Windows.Documents.Hyperlink;
            if (File.Exists(hl.NavigateUri.LocalPath) || Directory.Exists(hl.NavigateUri.LocalPath))
                System.Diagnostics.Process.Start("explorer.exe", "/select,\"" + hl.NavigateUri.LocalPath + "\"");
            else System.Diagnostics.Process.Start("explorer.exe", "\"" + Path.GetDirectoryName(hl.NavigateUri.LocalPath) + "\"");
        }
    }
}
