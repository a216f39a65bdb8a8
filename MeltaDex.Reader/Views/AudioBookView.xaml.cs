/*
 * Hosts an audio book player panel, and lets files be dropped onto it. The view model is fetched
 * from DataContext on first use. Dropped files go either to the view model as audio books or out
 * as a message to open a book. A trackbar seeks, with seeking held back while the user drags the
 * thumb. One spectrum analyzer control is shared by every instance of the view; it is placed into
 * this view's panel and tied to the view model's playback in LoadAnalyzer, then removed when the
 * view unloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using MeltaDex.Reader.Common;
using MeltaDex.Reader.ViewModels;
using MeltaDex.ReaderService.Models;
using Caliburn.Micro;
using WPFSoundVisualizationLib;

namespace MeltaDex.Reader.Views
{
    public partial class AudioBookView
    {
        /// <summary>
        /// Lazy because DataContext is read on first access rather than in the constructor; the
        /// first value is cached even if DataContext later changes.
        /// </summary>
        private readonly Lazy<AudioBookViewModel> viewModel;
        /// <summary>
        /// While true, trackbar value changes from dragging do not seek.
        /// </summary>
        private bool dragStarted;
        /// <summary>
        /// Static, so it is created once and moved between views; a WPF element can have only one
        /// parent, hence the clear on unload.
        /// </summary>
        private static SpectrumAnalyzer spectrumAnalyzer;

        public AudioBookView()
        {
            InitializeComponent();
            viewModel = new Lazy<AudioBookViewModel>(() =>  DataContext as AudioBookViewModel);
            // Reselects the current file once list containers exist, since selection fails before
            // then.
            TreeViewAudioBook.ItemContainerGenerator.StatusChanged += ItemContainerGenerator_StatusChanged;
            Unloaded += AudioBookView_Unloaded;
        }

        private void AudioBookView_Unloaded(object sender, RoutedEventArgs e)
        {
            SpectrumAnalyzer.Children.Clear();
        }

        private void ItemContainerGenerator_StatusChanged(object sender, EventArgs e)
        {
            SetSelecteditem(viewModel.Value.SelectedAudioFile);
        }

        public void LoadAnalyzer()
        {
            if (spectrumAnalyzer == null)
            {
                spectrumAnalyzer = new SpectrumAnalyzer();
                var style = FindResource("SpectrumAnalyzerStyle") as Style;
                spectrumAnalyzer.BarCount = 32;
                spectrumAnalyzer.Style = style;
            }
            // Runs on every call so the shared analyzer follows this view's playback.
            spectrumAnalyzer.RegisterSoundPlayer(viewModel.Value.Playback);

            SpectrumAnalyzer.Children.Clear();

            SpectrumAnalyzer.Children.Add(spectrumAnalyzer);

            // Queued at Render priority so the state update runs after the new child is laid out.
            Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(viewModel.Value.UpdateState));
        }

        private void TrackSlider_OnDragStarted(object sender, System.Windows.Controls.Primitives.DragStartedEventArgs e)
        {
            dragStarted = true;
            // Stops timer-driven progress updates so they do not move the thumb during the drag.
            viewModel.Value.Timer.Stop();
            Cursor = Cursors.Hand;
        }

        private void TrackSlider_OnDragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            dragStarted = false;
            // Drag completion seeks once to the final position.
            viewModel.Value.SetProgress((int)TrackSlider.Value);
            viewModel.Value.Timer.Start();
            Cursor = Cursors.Arrow;
        }

        private void TrackSlider_OnValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Skips values set by the view model itself and intermediate drag values, so only user
            // clicks or keys seek here.
            if (!viewModel.Value.IsAutoChangedProgress && !dragStarted)
            {
                viewModel.Value.SetProgress((int)e.NewValue);
            }
        }

        /// <summary>
        /// Returns null when the data holds no file drop, or a possibly empty list of files whose
        /// lowercased extension, dot included, is a readable book type.
        /// </summary>
        public static List<string> GetFiles(DragEventArgs args)
        {
            if (!args.Data.GetDataPresent(DataFormats.FileDrop, true))
                return null;
            var list = new List<string>();
            var files = args.Data.GetData(DataFormats.FileDrop, true) as string[];
            if (files != null)
                list.AddRange(files
                    .Select(file => new {file, ext = System.IO.Path.GetExtension(file)})
                    .Where(a => !string.IsNullOrEmpty(a.ext) && BookFactory.IsReadableBook(a.ext.ToLower()))
                    .Select(a => a.file)
                    );
            return list;
        }

        private void AudioPlayBackView_OnPreviewDragOver(object sender, DragEventArgs e)
        {
            if (e.Data == null)
                return;
            var list = GetFiles(e);
            if (list == null)
                return;

            // Offers Copy whenever file-drop data is present, even if no file passes the filter.
            e.Effects = DragDropEffects.Copy;
            e.Handled = true;
        }

        private void AudioPlayBackView_OnDrop(object sender, DragEventArgs e)
        {
            var list = GetFiles(e);

            if (list == null || !list.Any())
                return;

            var audioFiles = list
                .Select(file => new { file, ext = System.IO.Path.GetExtension(file) })
                .Where(a => !string.IsNullOrEmpty(a.ext) && BookFactory.IsAudioBook(a.ext.ToLower())
                )
                .Select(a => a.file);

            // Audio files are added to this player; otherwise only the first readable file is
            // opened through the event aggregator, published on a background task.
            if (audioFiles.Any())
            {
                viewModel.Value.AddBooks(audioFiles);
            }
            else
            {
                IoC.Get<IEventAggregator>().Publish(
                    new BookMessage(Messages.ViewBook, list.FirstOrDefault()),
                    action => Task.Factory.StartNew(action)
                    );
            }

            e.Handled = true;
        }

        public void SetSelecteditem(AudioFileViewModel fileViewModel)
        {
            // Containers exist only after generation, and ContainerFromItem returns null for an
            // item with no container.
            if (fileViewModel != null && TreeViewAudioBook.ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
            {
                var item = TreeViewAudioBook.ItemContainerGenerator.ContainerFromItem(fileViewModel) as ListViewItem;
                if (item != null) item.IsSelected = true;
            }
        }		
    }
}
