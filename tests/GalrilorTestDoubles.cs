/*
 * Supplies the services the presentation layer would give the application layer, plus a host that
 * composes both into one MEF container. TestSettings keeps every setting in memory. TestQuestions
 * answers each dialog from properties the tests set beforehand and records errors and messages.
 * GalrilorTestHost opens the library named in the settings when it is built and shuts it down on
 * Dispose. A restart is simulated by passing one host's TestSettings to a new host.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using SoltaRia.GALRILOR.Applications;
using SoltaRia.GALRILOR.Applications.Controllers;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Domain;

namespace Enterprise.Tests
{
    /// <summary>
    /// The settings and the question service the presentation layer gives the controllers.
    /// </summary>
    internal class TestSettings : IUserSettingsService
    {
        /// <summary>
        /// Path of the library opened at start; the host fills it with a file in a fresh temp
        /// folder unless settings are passed in.
        /// </summary>
        public string LastOpenedDB { get; set; }

        public int PaneActivated { get; set; }

        /// <summary>
        /// Does nothing: values live only as long as this object, so a restart must reuse the
        /// object itself.
        /// </summary>
        public void Save()
        {
        }

        public ViewMode SelectedViewMode { get; set; } = ViewMode.Wrap;

        public string HTMLExportFolder { get; set; }

        public bool HTMLIsViewResult { get; set; }

        public bool HTMLIsDetailed { get; set; }

        public int HTMLBooksCount { get; set; } = 5;

        public string HTMLIndex { get; set; } = "index.html";

        public bool HTMLIsPagedbyPage { get; set; }

        /// <summary>
        /// Collections start empty rather than null, so code reading them finds no entries.
        /// </summary>
        public StringCollection RenamingFilesTemplates { get; set; } = new StringCollection();

        public StringCollection Extension { get; set; } = new StringCollection();

        public StringCollection ExtensionChecked { get; set; } = new StringCollection();

        public bool IsGroupScanBooks { get; set; }

        public string BookWindowPosition { get; set; }

        public bool IsAutoUpdate { get; set; }

        public string Custom1 { get; set; }

        public string Custom2 { get; set; }

        public string Custom3 { get; set; }

        public string Custom4 { get; set; }

        public string Custom5 { get; set; }

        public string WebSearchService { get; set; }

        public bool IsAmazonLargeImage { get; set; }

        public bool IsGetSubjects { get; set; }

        public bool IsGetTags { get; set; }

        public string EbookFolder { get; set; }

        public bool IsOPDSSaveCover { get; set; }

        private readonly Dictionary<string, bool> transferOptions = new Dictionary<string, bool>();

        public bool this[string transferOption]
        {
            // Options never set read as true; only an option set to false reads false, so
            // this["x"] is true until a test sets it otherwise.
            get { return !transferOptions.TryGetValue(transferOption, out var on) || on; }
            set { transferOptions[transferOption] = value; }
        }

        public string[] TransferFrontCoverFolder { get; set; } = new string[0];
    }

    /// <summary>
    /// File pickers return FileToOpen, folder pickers FolderToSelect and yes/no questions Answer,
    /// so no dialog ever waits for a user.
    /// </summary>
    internal class TestQuestions : IQuestionService
    {
        public List<string> Errors { get; } = new List<string>();

        public string FileToOpen { get; set; }

        public void ShowError(string message)
        {
            Errors.Add(message);
        }

        public string OpenSDFFile(string title)
        {
            return FileToOpen;
        }

        public List<string> Messages { get; } = new List<string>();

        public string FolderToSelect { get; set; }

        /// <summary>
        /// Defaults to yes, so confirmations go ahead unless a test sets false.
        /// </summary>
        public bool Answer { get; set; } = true;

        public void ShowMessage(string message)
        {
            Messages.Add(message);
        }

        public bool ShowYesNoQuestion(string message)
        {
            return Answer;
        }

        public string[] SelectFiles(string filepath, string title)
        {
            // Always one element, which is null when FileToOpen is unset.
            return new[] { FileToOpen };
        }

        public string SelectImageFile(string filename)
        {
            return FileToOpen;
        }

        public string SaveCSVFile(string title)
        {
            return FileToOpen;
        }

        public string OpenTXTCSVFile()
        {
            return FileToOpen;
        }

        public string SelectXMLFile()
        {
            return FileToOpen;
        }

        public string SelectFolder(string dir)
        {
            return FolderToSelect;
        }

        public string CopyMoveFile(bool isCopy, string file, object owner)
        {
            return FolderToSelect;
        }

        /// <summary>
        /// Reports every copy as not done.
        /// </summary>
        public bool CopyFile(string source, string destination, object owner)
        {
            return false;
        }

        public void ShowSplashMessage(string mess)
        {
        }

        public void SplashEndDisplay()
        {
        }
    }

    /// <summary>
    /// GALRILOR's application layer composed as the program composes it, with the test doubles
    /// above in place of the presentation's services, started on a library file in a new folder.
    /// </summary>
    internal sealed class GalrilorTestHost : IDisposable
    {
        public GalrilorTestHost(string libraryFileName = "library.sdf", TestSettings settings = null)
        {
            // Each host without settings gets its own temp subdirectory, so tests never share a
            // library file; settings passed in keep their path, so a second host reopens the same
            // library.
            Settings = settings ?? new TestSettings { LastOpenedDB = Path.Combine(Directory.CreateTempSubdirectory("galrilor").FullName, libraryFileName) };
            // The catalog covers the assembly holding EntityController, so the application layer
            // is composed from its own parts, with only the exports below added.
            Container = new CompositionContainer(new AssemblyCatalog(typeof(EntityController).Assembly));
            Container.ComposeExportedValue<IUserSettingsService>(Settings);
            // The Questions initializer has run before this constructor body, so the instance
            // exported here is the one tests read.
            Container.ComposeExportedValue<IQuestionService>(Questions);
            // Comes after both exports, since it opens or creates the library at LastOpenedDB and
            // reports failures through the questions.
            Get<EntityController>().Initialize();
        }

        public TestSettings Settings { get; }

        public TestQuestions Questions { get; } = new TestQuestions();

        public CompositionContainer Container { get; }

        /// <summary>
        /// Follows LastOpenedDB, so after another library is opened it names that file's folder.
        /// </summary>
        public string Folder => Path.GetDirectoryName(Settings.LastOpenedDB);

        /// <summary>
        /// Fetched on each use, so it always gives the context of the library open now.
        /// </summary>
        public BookLibraryEntities Entities => Get<IEntityService>().Entities;

        public T Get<T>()
        {
            return Container.GetExportedValue<T>();
        }

        public void Dispose()
        {
            // Shuts down the entity controller before the container disposes its parts.
            Get<EntityController>().Shutdown();
            Container.Dispose();
        }
    }
}
