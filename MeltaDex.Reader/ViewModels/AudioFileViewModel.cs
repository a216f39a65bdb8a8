/*
 * Presents one audio book file to the views, with its track, artist, titles, cover, format details
 * and chapters, and raises change notices for the selected chapter and the playing flag. The
 * artist is read once, at construction, from the book's first author. Each chapter wrapper points
 * back to this object, and a chapter's command records itself here as SelectedChapter.
 */
namespace MeltaDex.Reader.ViewModels
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Caliburn.Micro;
	using ReaderService.EpubLibrary;
	using ReaderService.Helpers;
	using ReaderService.IModels;
	using ReaderService.Models;
	using SoltaRia.GALRILOR.Domain.Common;

	public class AudioFileViewModel : PropertyChangedBase
	{
		public IAudioBook Book {get;}
		public AudioFileViewModel(IAudioBook audioBook)
		{
			Book = audioBook;
			// With no authors Artist stays null, and DisplayArtist then adds nothing.
			var author = ((IBaseBook)audioBook).BaseAuthors.FirstOrDefault();
			if (author != null) Artist = author.Name;
		}

		public uint Track => Book.Track;

		public string DisplayTrack => Book.Track == 0 ? string.Empty : Track + ". ";

		public string Title => ((IBaseBook)Book).Title;

		public string Artist { get; set; }

		public string DisplayArtist => string.IsNullOrEmpty(Artist) ? string.Empty : Artist + " - ";

		public string FullPath => ((IBaseBook)Book).FilePath;

		/// <summary>
		/// Each read builds new wrappers, so two reads (HasTOC calls it too) give different
		/// objects.
		/// </summary>
		public List<AudioBookChapterViewModel> TableOfContents
		{
			get
			{
				var list = new List<AudioBookChapterViewModel>();
				foreach (var x in ((IBaseBook)Book).TableOfContents)
				{
					var item = new AudioBookChapterViewModel(x as AudioBookChapter, this);
					list.Add(item);
				}
				return list;
			}
		}

		private AudioBookChapterViewModel selectedChapter;

		public AudioBookChapterViewModel SelectedChapter
		{
			get
			{
				return this.selectedChapter;
			}

			set
			{
				this.selectedChapter = value;
				NotifyOfPropertyChange(() => SelectedChapter);
			}
		}

		public bool HasTOC => this.TableOfContents.Any();


		public int AudioSampleRate => Book.AudioSampleRate;

		public int AudioBitrate => Book.AudioBitrate;

		public TimeSpan Duration => Book.Duration;

		public string Cover => ((IBaseBook)Book).SmallImage;

		/// <summary>
		/// Example: track 3, artist "Ann" and display title "Intro" give "3. Ann - Intro"; track 0
		/// and no artist give just "Intro".
		/// </summary>
		public string TitleFull => $"{DisplayTrack}{DisplayArtist}{((IBaseBook)Book).DisplayTitle}";

		public string TitleMain => $"{DisplayArtist}{((IBaseBook)Book).DisplayTitle}";

		/// <summary>
		/// The sample rate is divided as an integer, so 44100 shows as 44kHz.
		/// </summary>
		public string Description => $"{((IBaseBook)Book).FileType} :: {AudioSampleRate / 1000}kHz, {AudioBitrate}kbs, {string.Format(new FileSizeFormatProvider(), "{0:fs}", ((IBaseBook)Book).Size)}";

		private bool isPlaying;

		public bool IsPlaying
		{
			get { return isPlaying; }
			set
			{
				isPlaying = value;
				NotifyOfPropertyChange(()=>IsPlaying);
			}
		}

		public override string ToString()
		{
			return ((IBaseBook)Book).FilePath;
		}

		public void GotoChapter()
		{
		}

	}
}
