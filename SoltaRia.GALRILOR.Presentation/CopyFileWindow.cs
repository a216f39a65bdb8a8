/*
 * Copies one file on a background thread while a window shows its progress. The thread is created
 * in the constructor and started when the window loads. Each progress report updates the bar
 * through the dispatcher and returns whether to continue. The cancel button only sets a flag that
 * the next report reads. When the copy finishes, fails or is cancelled, the thread closes the
 * window, and IsComplete holds the copy's result.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace SoltaRia.GALRILOR.Presentation
{
    /// <summary>
    /// Interaction logic for CopyFileWindow.xaml
    /// </summary>
    public partial class CopyFileWindow : Window
    {
        readonly FileInfo srcFile;
        public readonly FileInfo dstFile;
        CopyFileCallback callbackAction;
        /// <summary>
        /// Volatile because the UI thread writes it in AbortTread and the copy thread reads it in
        /// CopyInProgress.
        /// </summary>
        volatile bool isCancelled;
        readonly ThreadStart Ths;
        readonly Thread Th;
        public bool IsComplete = false;

        /// <summary>
        /// The thread is a background thread, so it does not keep the process alive after the
        /// application exits.
        /// </summary>
        public CopyFileWindow(string _srcFile, string _dstFile)
        {
            InitializeComponent();
            Ths = new ThreadStart(Copying);
            Th = new Thread(Ths)
            {
                IsBackground = true,
                Priority = ThreadPriority.Highest,
                Name = "Копирование файла"
            };
            srcFile = new FileInfo(_srcFile);
            src.Text = srcFile.FullName;
            dstFile = new FileInfo(_dstFile);
            dst.Text = dstFile.FullName;
            Loaded += new RoutedEventHandler(Window_Loaded);
        }

        void Window_Loaded(object sender, RoutedEventArgs e)
        {
            callbackAction = new CopyFileCallback(CopyInProgress);
            // The percentage label follows the bar through ValueChanged, so CopyInProgress only
            // has to set the bar.
            pbCopy.ValueChanged += delegate { ProgressBar_Changed(Convert.ToInt32(pbCopy.Value)); };
            Th.Start();
        }

        void ProgressBar_Changed(int i)
        {
            lblproc.Text = i + @"%";
        }

        /// <summary>
        /// Runs on the copy thread; Dispatcher.Invoke waits for the UI update. Example: 2500 of
        /// 10000 bytes gives 2500*100/10000 = 25; multiplying first keeps integer precision, and a
        /// zero-size file shows 100 instead of dividing by zero.
        /// </summary>
        CopyFileCallbackAction CopyInProgress(FileInfo source, FileInfo destination, object state, long totalFileSize, long totalBytesTransferred)
        {
            Dispatcher.Invoke((ThreadStart)delegate
            {
                pbCopy.Value = totalFileSize > 0 ? totalBytesTransferred * 100 / totalFileSize : 100;
            });
            // Cancel stops the copy and deletes the part copied.
            return isCancelled ? CopyFileCallbackAction.Cancel : CopyFileCallbackAction.Continue;
        }

        void Copying()
        {
            // Overwrite is false, so an existing destination makes CopyTo throw: the failure is
            // shown and IsComplete stays false.
            string error = null;
            try
            {
                // IsComplete is written on the copy thread; callers should read it only after the
                // window has closed.
                IsComplete = srcFile.CopyTo(dstFile, callbackAction, null, false);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                error = e.Message;
            }
            // MessageBox and Close must run on the UI thread, so the final step is marshalled
            // there; the window closes in every handled outcome.
            Dispatcher.Invoke((ThreadStart)delegate
            {
                if (error != null) MessageBox.Show(this, error);
                Close();
            });
        }

        /// <summary>
        /// The copy stops at its next progress report; the copying thread then closes the window.
        /// </summary>
        void AbortTread()
        {
            isCancelled = true;
        }

        void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            AbortTread();
        }

        void Grid_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            DragMove();
        }
    }
}
