using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using System.Windows.Input;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.Views;

namespace SoltaRia.GALRILOR.Applications.ViewModels
{
    /// <summary>
    /// Picks a book's cover among the images beside its files, an image file the user chooses or
    /// an image downloaded from an address.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class BookCoverSelectorViewModel : ViewModel<IBookCoverSelectorView>
    {
        private Func<string, string> download;
        private string selectedImage;
        private string address;
        private bool accepted;

        [ImportingConstructor]
        public BookCoverSelectorViewModel(IBookCoverSelectorView view, IQuestionService questionService) : base(view)
        {
            OkCommand = new DelegateCommand(() =>
            {
                accepted = true;
                ViewCore.Close();
            });
            BrowseCommand = new DelegateCommand(() => Add(questionService.SelectImageFile(string.Empty)));
            DownloadCommand = new DelegateCommand(() => Add(string.IsNullOrEmpty(Address) ? null : download(Address)));
        }

        public ObservableCollection<string> Images { get; } = new ObservableCollection<string>();

        public string SelectedImage
        {
            get { return selectedImage; }
            set { SetProperty(ref selectedImage, value); }
        }

        /// <summary>
        /// The web address of an image to download.
        /// </summary>
        public string Address
        {
            get { return address; }
            set { SetProperty(ref address, value); }
        }

        public ICommand OkCommand { get; }

        public ICommand BrowseCommand { get; }

        public ICommand DownloadCommand { get; }

        /// <summary>
        /// Shows the images; returns the one picked, or null. The download gives the path of the
        /// image it saved, or null.
        /// </summary>
        public string Select(IEnumerable<string> images, object owner, Func<string, string> download)
        {
            this.download = download;
            accepted = false;
            Images.Clear();
            foreach (string image in images)
            {
                Images.Add(image);
            }
            SelectedImage = Images.FirstOrDefault();
            ViewCore.FocusFirstControl();
            ViewCore.ShowDialog(owner);
            return accepted ? SelectedImage : null;
        }

        private void Add(string image)
        {
            if (string.IsNullOrEmpty(image))
            {
                return;
            }
            if (!Images.Contains(image))
            {
                Images.Add(image);
            }
            SelectedImage = image;
        }
    }
}
