using System;
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Windows.Input;
using SoltaRia.GALRILOR.Applications.Views;

namespace SoltaRia.GALRILOR.Applications.ViewModels
{
    /// <summary>
    /// A window that shows or edits a text of a book under the book's title.
    /// </summary>
    public abstract class TextViewModel<TView> : ViewModel<TView> where TView : IDialogView
    {
        private string title;
        private string text;

        protected TextViewModel(TView view, Action close) : base(view)
        {
            OkCommand = new DelegateCommand(() =>
            {
                Accepted = true;
                close();
            });
        }

        public string Title
        {
            get { return title; }
            set { SetProperty(ref title, value); }
        }

        public string Text
        {
            get { return text; }
            set { SetProperty(ref text, value); }
        }

        public bool Accepted { get; protected set; }

        public ICommand OkCommand { get; }

        /// <summary>
        /// Shows the text; true when it was accepted, then Text holds it as edited.
        /// </summary>
        public bool Edit(string title, string text, object owner)
        {
            Title = title;
            Text = text;
            Accepted = false;
            Show(owner);
            return Accepted;
        }

        protected virtual void Show(object owner)
        {
            ViewCore.ShowDialog(owner);
        }
    }

    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class TextEditorViewModel : TextViewModel<ITextEditorView>
    {
        [ImportingConstructor]
        public TextEditorViewModel(ITextEditorView view) : base(view, view.Close)
        {
        }
    }

    /// <summary>
    /// The rich text editor: its own OK button sets the dialog result.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class RichTextEditorViewModel : TextViewModel<IRichTextEditor>
    {
        [ImportingConstructor]
        public RichTextEditorViewModel(IRichTextEditor view) : base(view, view.Close)
        {
        }

        protected override void Show(object owner)
        {
            base.Show(owner);
            Accepted |= ViewCore.DialogResult == true;
        }
    }

    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class DescriptionViewModel : TextViewModel<IDescriptionView>
    {
        [ImportingConstructor]
        public DescriptionViewModel(IDescriptionView view) : base(view, view.Close)
        {
        }
    }

    /// <summary>
    /// A cover shown large: Text is the path of its image.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class CoverViewerViewModel : TextViewModel<ICoverViewerView>
    {
        [ImportingConstructor]
        public CoverViewerViewModel(ICoverViewerView view) : base(view, view.Close)
        {
        }
    }
}
