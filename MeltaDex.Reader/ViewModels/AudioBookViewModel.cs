/*
 * Holds a playlist of audio file view models, which starts with the opened book and grows through
 * AddBooks, and drives one AudioPlayback with it. Play loads the selected path only when it
 * differs from the one last loaded, so pausing and playing again resumes in place. Changing the
 * selection while playing starts the new file, and the playback's stopped event moves on when a
 * stream ends. A 500 ms timer copies the stream position into TrackSlider, and UpdateState
 * re-raises the Can* guards and derived properties after each change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using MeltaDex.Reader.Views;
using MeltaDex.ReaderService.Common;
using MeltaDex.ReaderService.IModels;
using MeltaDex.ReaderService.Models;
using NAudio.Wave;

namespace MeltaDex.Reader.ViewModels
{
    /// <summary>
    /// Plays a list of audio files. The selected file is loaded when it is played; the chapter
    /// buttons step through the list, and a file that plays to its end goes on to the next one.
    /// TrackSlider follows the position every half second.
    /// </summary>
    public class AudioBookViewModel : BaseBookViewModel
    {
        private AudioFileViewModel selectedAudioFile;
        /// <summary>
        /// Path last passed to Playback.Load. Play compares it with the selected path to decide
        /// whether to reload.
        /// </summary>
        private string loadedFile;
        private double trackSlider;

        public AudioBookViewModel(IAudioBook book)
            : base((IBaseBook)book)
        {
            Playback = new AudioPlayback();
            Playback.AudioPlaybackStopped += PlaybackStopped;
            Timer = new System.Timers.Timer(500);
            // Elapsed is raised on a thread pool thread, so UpdateProgress runs off the UI thread.
            Timer.Elapsed += (sender, e) => UpdateProgress();
            AudioFiles.Add(new AudioFileViewModel(book));
            SelectedAudioFile = AudioFiles[0];
        }

        public AudioPlayback Playback { get; }

        public System.Timers.Timer Timer { get; }

        public BindableCollection<AudioFileViewModel> AudioFiles { get; } = new BindableCollection<AudioFileViewModel>();

        public AudioFileViewModel SelectedAudioFile
        {
            get { return selectedAudioFile; }
            set
            {
                // Whether playback was running is read before the selection changes, so switching
                // files during play carries playing over to the new file. A null selection plays
                // nothing.
                bool play = Playback.IsPlaying;
                selectedAudioFile = value;
                NotifyOfPropertyChange(() => SelectedAudioFile);
                if (play && value != null) Play();
                UpdateState();
            }
        }

        public string Cover => SelectedAudioFile?.Cover;

        /// <summary>
        /// Seconds played of the selected file; the view's slider shows it.
        /// </summary>
        public double TrackSlider
        {
            get { return trackSlider; }
            set
            {
                trackSlider = value;
                NotifyOfPropertyChange(() => TrackSlider);
            }
        }

        /// <summary>
        /// 0 when nothing is selected.
        /// </summary>
        public double TrackLength => SelectedAudioFile?.Duration.TotalSeconds ?? 0;

        /// <summary>
        /// True while the timer moves TrackSlider, so the view does not seek.
        /// </summary>
        public bool IsAutoChangedProgress { get; private set; }

        public bool IsSpeedCheckBox
        {
            get { return SettingsController.IsSpeedControl; }
            set
            {
                SettingsController.IsSpeedControl = value;
                NotifyOfPropertyChange(() => IsSpeedCheckBox);
            }
        }

        public void AddBooks(IEnumerable<string> files)
        {
            foreach (var file in files)
            {
                // Paths are compared in full form and ignoring case. So a relative and an absolute
                // path to the same file, or two spellings that differ only in case, add the file
                // once.
                if (AudioFiles.Any(f => string.Equals(f.FullPath, System.IO.Path.GetFullPath(file), StringComparison.OrdinalIgnoreCase))) continue;
                AudioFiles.Add(new AudioFileViewModel((IAudioBook)BookFactory.CreateBook(file)));
            }
            // The first file is selected only when nothing was selected before, as after ClearAll.
            if (SelectedAudioFile == null) SelectedAudioFile = AudioFiles.FirstOrDefault();
            UpdateState();
        }

        /// <summary>
        /// Orders the files by track number, then by path.
        /// </summary>
        public void SetSort()
        {
            // Example: the tracks (2, b), (1, c) and (1, a) become a, c, b. The same collection is
            // cleared and refilled rather than replaced.
            var sorted = AudioFiles.OrderBy(f => f.Track).ThenBy(f => f.FullPath, StringComparer.OrdinalIgnoreCase).ToList();
            AudioFiles.Clear();
            AudioFiles.AddRange(sorted);
            UpdateState();
        }

        public void ClearAll()
        {
            // Stopping first halts the timer and resets the slider before the list empties.
            Stop();
            AudioFiles.Clear();
            SelectedAudioFile = null;
        }

        public void Play()
        {
            if (SelectedAudioFile == null) return;
            if (loadedFile != SelectedAudioFile.FullPath)
            {
                Playback.Load(SelectedAudioFile.FullPath);
                loadedFile = SelectedAudioFile.FullPath;
            }
            Playback.Play();
            // Only the selected file is marked as playing.
            foreach (var file in AudioFiles) file.IsPlaying = file == SelectedAudioFile;
            Timer.Start();
            UpdateState();
        }

        public bool CanPlay => SelectedAudioFile != null && !Playback.IsPlaying;

        public void Pause()
        {
            Playback.Pause();
            UpdateState();
        }

        public bool CanPause => Playback.IsPlaying;

        public void Stop()
        {
            Timer.Stop();
            Playback.Stop();
            foreach (var file in AudioFiles) file.IsPlaying = false;
            TrackSlider = 0;
            UpdateState();
        }

        public bool CanStop => Playback.PlaybackState != PlaybackState.Stopped;

        public override void NextChapter()
        {
            // Example: with three files and the second selected, the third becomes selected. The
            // selection setter then starts it if playback was running.
            if (CanNextChapter) SelectedAudioFile = AudioFiles[AudioFiles.IndexOf(SelectedAudioFile) + 1];
        }

        public override bool CanNextChapter => SelectedAudioFile != null && AudioFiles.IndexOf(SelectedAudioFile) < AudioFiles.Count - 1;

        public override void PreviousChapter()
        {
            if (CanPreviousChapter) SelectedAudioFile = AudioFiles[AudioFiles.IndexOf(SelectedAudioFile) - 1];
        }

        /// <summary>
        /// IndexOf gives -1 when nothing is selected, so the guard is false then too.
        /// </summary>
        public override bool CanPreviousChapter => AudioFiles.IndexOf(SelectedAudioFile) > 0;

        /// <summary>
        /// Moves the playing file to the second given.
        /// </summary>
        public void SetProgress(int seconds)
        {
            // With nothing loaded, only the slider moves.
            if (Playback.FileStream != null) Playback.FileStream.CurrentTime = TimeSpan.FromSeconds(seconds);
            TrackSlider = seconds;
        }

        public void UpdateState()
        {
            NotifyOfPropertyChange(() => CanPlay);
            NotifyOfPropertyChange(() => CanPause);
            NotifyOfPropertyChange(() => CanStop);
            NotifyOfPropertyChange(() => CanNextChapter);
            NotifyOfPropertyChange(() => CanPreviousChapter);
            NotifyOfPropertyChange(() => Cover);
            NotifyOfPropertyChange(() => TrackLength);
        }

        private void UpdateProgress()
        {
            if (Playback.FileStream == null) return;
            // The flag is raised only around the timer's own assignment, so this change can be
            // told apart from a slider move by the user.
            IsAutoChangedProgress = true;
            TrackSlider = Playback.FileStream.CurrentTime.TotalSeconds;
            IsAutoChangedProgress = false;
        }

        /// <summary>
        /// A file played to its end goes on to the next; Stop rewinds before this runs.
        /// </summary>
        private void PlaybackStopped(object sender, StoppedEventArgs e)
        {
            var stream = Playback.FileStream;
            // A position at or past Length marks a file that played out. The selection setter
            // plays only while Playback reports playing, so Play is called explicitly after
            // NextChapter.
            if (stream != null && stream.Position >= stream.Length && CanNextChapter)
            {
                NextChapter();
                Play();
            }
            UpdateState();
        }

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            (view as AudioBookView)?.LoadAnalyzer();
        }

        protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            await base.OnDeactivateAsync(close, cancellationToken);
            // Deactivating without closing keeps playback running. Only closing stops the timer
            // and releases the playback.
            if (!close) return;
            Timer.Stop();
            Playback.Dispose();
        }
    }
}
