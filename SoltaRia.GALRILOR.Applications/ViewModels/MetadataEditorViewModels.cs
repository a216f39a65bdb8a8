using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using System.Waf.Foundation;
using System.Windows.Input;
using MeltaDex.ReaderService.EpubLibrary;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.Views;

namespace SoltaRia.GALRILOR.Applications.ViewModels
{
    /// <summary>
    /// One list of a book file's metadata in its properties window. Add and Edit open the list's
    /// editor on a new item or on a copy of the selected one, which joins the list or takes the
    /// selected one's place on OK; Remove takes the selected item out.
    /// </summary>
    public class MetadataList : Model
    {
        private readonly Func<MetadataEntry, bool> edit;
        private MetadataEntry selectedItem;

        public MetadataList(ObservableCollection<MetadataEntry> items, Func<MetadataEntry, bool> edit)
        {
            Items = items;
            this.edit = edit;
            AddCommand = new DelegateCommand(Add);
            EditCommand = new DelegateCommand(Edit);
            RemoveCommand = new DelegateCommand(() => Items.Remove(SelectedItem));
        }

        public ObservableCollection<MetadataEntry> Items { get; }

        public MetadataEntry SelectedItem
        {
            get { return selectedItem; }
            set { SetProperty(ref selectedItem, value); }
        }

        public ICommand AddCommand { get; }

        public ICommand EditCommand { get; }

        public ICommand RemoveCommand { get; }

        private void Add()
        {
            var entry = new MetadataEntry();
            if (edit(entry))
            {
                Items.Add(entry);
                SelectedItem = entry;
            }
        }

        private void Edit()
        {
            if (SelectedItem == null)
            {
                return;
            }
            MetadataEntry copy = SelectedItem.Clone();
            if (edit(copy))
            {
                Items[Items.IndexOf(SelectedItem)] = copy;
                SelectedItem = copy;
            }
        }
    }

    /// <summary>
    /// Opens the MetaData editors over the properties windows.
    /// </summary>
    [Export]
    public class MetadataEditors
    {
        private readonly ExportFactory<PersonViewModel> persons;
        private readonly ExportFactory<SubjectViewModel> subjects;
        private readonly ExportFactory<GenreTypeViewModel> genres;
        private readonly ExportFactory<IdentifierViewModel> identifiers;
        private readonly ExportFactory<SequenceTypeViewModel> sequences;
        private readonly ExportFactory<FileTOCViewModel> contents;

        [ImportingConstructor]
        public MetadataEditors(ExportFactory<PersonViewModel> persons, ExportFactory<SubjectViewModel> subjects, ExportFactory<GenreTypeViewModel> genres,
            ExportFactory<IdentifierViewModel> identifiers, ExportFactory<SequenceTypeViewModel> sequences, ExportFactory<FileTOCViewModel> contents)
        {
            this.persons = persons;
            this.subjects = subjects;
            this.genres = genres;
            this.identifiers = identifiers;
            this.sequences = sequences;
            this.contents = contents;
        }

        public bool EditPerson(object owner, MetadataEntry entry) => Show(persons, e => e.ShowDialog(owner, entry));

        public bool EditSubject(object owner, MetadataEntry entry) => Show(subjects, e => e.ShowDialog(owner, entry));

        public bool EditGenre(object owner, MetadataEntry entry) => Show(genres, e => e.ShowDialog(owner, entry));

        public bool EditIdentifier(object owner, MetadataEntry entry) => Show(identifiers, e => e.ShowDialog(owner, entry));

        public bool EditSequence(object owner, MetadataEntry entry) => Show(sequences, e => e.ShowDialog(owner, entry));

        public bool ShowContents(object owner, IList<BookChapter> chapters) => Show(contents, e => e.ShowDialog(owner, chapters));

        /// <summary>
        /// Makes a new view model (and so a new window), shows it and lets it go.
        /// </summary>
        internal static TResult Show<T, TResult>(ExportFactory<T> factory, Func<T, TResult> show)
        {
            using (var export = factory.CreateExport())
            {
                return show(export.Value);
            }
        }
    }

    /// <summary>
    /// A MetaData editor of one item of a list. The item handed over is a copy, so that Cancel
    /// changes nothing.
    /// </summary>
    public abstract class MetadataEntryViewModel<TView> : MetadataDialogViewModel<TView> where TView : IMetadataDialogView
    {
        private MetadataEntry entry;

        protected MetadataEntryViewModel(TView view, Action close) : base(view, close)
        {
        }

        public MetadataEntry Entry
        {
            get { return entry; }
            private set { SetProperty(ref entry, value); }
        }

        /// <summary>
        /// True when the item was edited and the editor closed by OK.
        /// </summary>
        public bool ShowDialog(object owner, MetadataEntry entry)
        {
            Entry = entry;
            return ShowDialogCore(owner);
        }
    }

    /// <summary>
    /// A person: name, and role (Value) picked in the author type window.
    /// </summary>
    [Export]
    public class PersonViewModel : MetadataEntryViewModel<IPersonView>
    {
        [ImportingConstructor]
        public PersonViewModel(IPersonView view, ExportFactory<AuthorTypeViewModel> authorTypes) : base(view, view.Close)
        {
            SelectRoleCommand = new DelegateCommand(() =>
                Entry.Value = MetadataEditors.Show(authorTypes, a => a.SelectRole(View, Entry.Value)) ?? Entry.Value);
        }

        public ICommand SelectRoleCommand { get; }
    }

    [Export]
    public class SubjectViewModel : MetadataEntryViewModel<ISubjectView>
    {
        [ImportingConstructor]
        public SubjectViewModel(ISubjectView view) : base(view, view.Close)
        {
        }
    }

    /// <summary>
    /// An FB2 genre: its code, and its match in percent (Value).
    /// </summary>
    [Export]
    public class GenreTypeViewModel : MetadataEntryViewModel<IGenreTypeView>
    {
        [ImportingConstructor]
        public GenreTypeViewModel(IGenreTypeView view) : base(view, view.Close)
        {
        }
    }

    /// <summary>
    /// An identifier: its scheme (Name) and value.
    /// </summary>
    [Export]
    public class IdentifierViewModel : MetadataEntryViewModel<IIdentifierView>
    {
        [ImportingConstructor]
        public IdentifierViewModel(IIdentifierView view) : base(view, view.Close)
        {
        }
    }

    /// <summary>
    /// An FB2 sequence: its name, and the book's number in it (Value).
    /// </summary>
    [Export]
    public class SequenceTypeViewModel : MetadataEntryViewModel<ISequenceTypeView>
    {
        [ImportingConstructor]
        public SequenceTypeViewModel(ISequenceTypeView view) : base(view, view.Close)
        {
        }
    }

    /// <summary>
    /// Picks the role of a person among the MARC relator codes that books use.
    /// </summary>
    [Export]
    public class AuthorTypeViewModel : MetadataDialogViewModel<IAuthorTypeView>
    {
        private string selectedRole;

        [ImportingConstructor]
        public AuthorTypeViewModel(IAuthorTypeView view) : base(view, view.Close)
        {
        }

        /// <summary>
        /// Code and name of each role.
        /// </summary>
        public IReadOnlyList<KeyValuePair<string, string>> Roles { get; } = new Dictionary<string, string>
        {
            [MetadataEntry.AuthorRole] = "Author", [MetadataEntry.TranslatorRole] = "Translator", ["edt"] = "Editor", ["ill"] = "Illustrator",
            ["ctb"] = "Contributor", ["nrt"] = "Narrator", ["bkp"] = "Book producer"
        }.ToList();

        public string SelectedRole
        {
            get { return selectedRole; }
            set { SetProperty(ref selectedRole, value); }
        }

        /// <summary>
        /// The role picked, or null when the window closed by Cancel.
        /// </summary>
        public string SelectRole(object owner, string role)
        {
            SelectedRole = role;
            return ShowDialogCore(owner) ? SelectedRole : null;
        }
    }

    /// <summary>
    /// The table of contents of a book file, chapter within chapter.
    /// </summary>
    [Export]
    public class FileTOCViewModel : MetadataDialogViewModel<IFileTOCView>
    {
        private IList<BookChapter> chapters;

        [ImportingConstructor]
        public FileTOCViewModel(IFileTOCView view) : base(view, view.Close)
        {
        }

        public IList<BookChapter> Chapters
        {
            get { return chapters; }
            private set { SetProperty(ref chapters, value); }
        }

        public bool ShowDialog(object owner, IList<BookChapter> chapters)
        {
            Chapters = chapters;
            return ShowDialogCore(owner);
        }
    }
}
