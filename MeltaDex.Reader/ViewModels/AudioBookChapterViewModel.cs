/*
 * Wraps one audiobook chapter for binding: it shows the chapter's title and duration, and its
 * command marks the chapter as selected on the owning file view model and then publishes the
 * chapter through the event aggregator.
 */
namespace MeltaDex.Reader.ViewModels
{
	using System;
	using System.Windows.Input;
	using Caliburn.Micro;
	using Common;
	using ReaderService.EpubLibrary;

	public class AudioBookChapterViewModel : PropertyChangedBase
	{
		readonly AudioBookChapter bookChapter;

		public AudioBookChapterViewModel(AudioBookChapter bookChapter, AudioFileViewModel audioFileViewModel)
		{
			this.bookChapter = bookChapter;
			this.AudioFileViewModel = audioFileViewModel;

			this.GoToChapterCommand = new DelegateCommand(this.GotoChapter);
		}

		public ICommand GoToChapterCommand { get; set; }

		public TimeSpan Duration => this.bookChapter.Duration;

		public string Title => this.bookChapter.Title;

		public AudioFileViewModel AudioFileViewModel { get; }

		public void GotoChapter(object obj)
		{
			// The selection is set before the message is sent, so UI-thread handlers already see
			// this chapter as SelectedChapter.
			this.AudioFileViewModel.SelectedChapter = this;
			EventAggregatorExtensions.PublishOnUIThreadAsync(IoC.Get<IEventAggregator>(), this);
		}
	}
}
