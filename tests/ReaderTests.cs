/*
 * Tests the reader's book factory and view models against real files built in a temporary
 * directory: EPUB zips with an NCX or EPUB 3 navigation table of contents, a CBZ of small BMP
 * pages, silent WAV files and a hand-built MP3. Before each test the constructor points IoC and
 * the static SettingsController at that directory and resets its flags, and Dispose removes it
 * afterwards. The helpers write each book, Open or ViewModelFactory turns it into a view model,
 * and the tests assert on the rendered chapter files, the selection marks and the positions saved
 * between openings. Because chapters load on other threads, the steps that depend on them poll
 * with Until rather than asserting at once.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using Caliburn.Micro;
using MeltaDex.Reader.ViewModels;
using MeltaDex.ReaderService.Common;
using MeltaDex.ReaderService.Helpers;
using MeltaDex.ReaderService.IModels;
using MeltaDex.ReaderService.Models;
using NAudio.Wave;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// xUnit never runs tests of one collection in parallel, which matters here because every test
    /// rewrites the static IoC hook and SettingsController values.
    /// </summary>
    [Collection("IoC")]
    public class ReaderTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own directory and its
        /// saved positions never leak into another test.
        /// </summary>
        private readonly string dir = Directory.CreateTempSubdirectory("reader").FullName;

        public ReaderTests()
        {
            var events = new EventAggregator();
            // Every IoC lookup, whatever the type or key, gets this one aggregator, so the view
            // models publish and subscribe on a shared event bus.
            IoC.GetInstance = (type, key) => events;
            // Data and temp folders live under the test directory, so the positions saved here and
            // the chapter files written here vanish with it in Dispose.
            SettingsController.DataFolder = Path.Combine(dir, "data");
            SettingsController.TempFolder = Path.Combine(dir, "temp");
            SettingsController.IsHtml5 = false;
            SettingsController.IsSetCurrentPage = false;
            SettingsController.IsUseIternalCss = true;
            SettingsController.IsUseLineHeight = false;
            SettingsController.LineHeight = "medium";
        }

        public void Dispose()
        {
            // The recursive delete also removes files the reader extracted or rendered under the
            // data and temp folders.
            Directory.Delete(dir, true);
        }

        private static void Until(Func<bool> condition)
        {
            // SpinUntil returns false after 5000 ms without success, which fails the test rather
            // than hanging it.
            Assert.True(SpinWait.SpinUntil(condition, 5000));
        }

        private string Zip(string name, params (string Entry, byte[] Data)[] entries)
        {
            var path = Path.Combine(dir, name);
            // The archive is disposed before the path is returned, so the central directory is
            // written and readers can open the file.
            using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                foreach (var (entry, data) in entries)
                {
                    // Entries are written in the order given, which lets the comic test store
                    // pages out of order.
                    using (var stream = zip.CreateEntry(entry).Open()) stream.Write(data, 0, data.Length);
                }
            }
            return path;
        }

        /// <summary>
        /// Encoding.UTF8.GetBytes writes no byte order mark, so the XML and text entries start
        /// directly with their content.
        /// </summary>
        private static (string, byte[]) Text(string entry, string text) => (entry, Encoding.UTF8.GetBytes(text));

        /// <summary>
        /// The stylesheet link is relative to OEBPS/Text, so it names OEBPS/book.css; the paragraph
        /// id "part" is the fragment target of the third chapter's table of contents entry.
        /// </summary>
        private static string Chapter(string title) =>
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><html xmlns=\"http://www.w3.org/1999/xhtml\"><head><title>" + title
            + "</title><link rel=\"stylesheet\" href=\"../book.css\" /></head><body><p id=\"part\">" + title + " text</p></body></html>";

        /// <summary>
        /// Three chapters in OEBPS/Text; the table of contents is an NCX file, or with nav an EPUB 3
        /// navigation document in another folder.
        /// </summary>
        private string Epub(bool nav)
        {
            // The manifest lists the three chapters plus either a nav item flagged
            // properties="nav" or an NCX item with the NCX media type.
            var items = "<item id=\"c1\" href=\"Text/ch1.xhtml\" media-type=\"application/xhtml+xml\"/>"
                        + "<item id=\"c2\" href=\"Text/ch2.xhtml\" media-type=\"application/xhtml+xml\"/>"
                        + "<item id=\"c3\" href=\"Text/ch3.xhtml\" media-type=\"application/xhtml+xml\"/>"
                        + (nav ? "<item id=\"nav\" href=\"Nav/toc.xhtml\" properties=\"nav\" media-type=\"application/xhtml+xml\"/>"
                               : "<item id=\"ncx\" href=\"toc.ncx\" media-type=\"application/x-dtbncx+xml\"/>");
            // Only the NCX variant names its table of contents through the spine's toc attribute;
            // the nav variant is found through the manifest property.
            var opf = "<package xmlns=\"http://www.idpf.org/2007/opf\" version=\"3.0\"><metadata xmlns:dc=\"http://purl.org/dc/elements/1.1/\">"
                      + "<dc:title>Test Book</dc:title><dc:creator>Ann Author</dc:creator></metadata><manifest>" + items + "</manifest>"
                      + "<spine" + (nav ? "" : " toc=\"ncx\"") + "><itemref idref=\"c1\"/><itemref idref=\"c2\"/><itemref idref=\"c3\"/></spine></package>";
            // The third navPoint sits inside the second, so the contents have two top-level
            // entries with "Three" as the child of "Two".
            var ncx = "<ncx xmlns=\"http://www.daisy.org/z3986/2005/ncx/\"><navMap>"
                      + "<navPoint id=\"n1\"><navLabel><text>One</text></navLabel><content src=\"Text/ch1.xhtml\"/></navPoint>"
                      + "<navPoint id=\"n2\"><navLabel><text>Two</text></navLabel><content src=\"Text/ch2.xhtml\"/>"
                      + "<navPoint id=\"n3\"><navLabel><text>Three</text></navLabel><content src=\"Text/ch3.xhtml#part\"/></navPoint></navPoint>"
                      + "</navMap></ncx>";
            // The landmarks nav comes first, ahead of the toc nav, so a reader taking the first
            // nav would list "Landmark"; the hrefs climb out of OEBPS/Nav with "../".
            var navDocument = "<html xmlns=\"http://www.w3.org/1999/xhtml\" xmlns:epub=\"http://www.idpf.org/2007/ops\"><body>"
                              + "<nav epub:type=\"landmarks\"><ol><li><a href=\"../Text/ch3.xhtml\">Landmark</a></li></ol></nav>"
                              + "<nav epub:type=\"toc\"><ol><li><a href=\"../Text/ch1.xhtml\">One</a></li><li><a href=\"../Text/ch2.xhtml\">Two</a>"
                              + "<ol><li><a href=\"../Text/ch3.xhtml#part\">Three</a></li></ol></li></ol></nav></body></html>";
            // The mimetype entry is written first, then the container that points at
            // OEBPS/content.opf, then the package, table of contents, stylesheet and chapters.
            return Zip(nav ? "nav.epub" : "book.epub",
                Text("mimetype", "application/epub+zip"),
                Text("META-INF/container.xml", "<container xmlns=\"urn:oasis:names:tc:opendocument:xmlns:container\"><rootfiles>"
                                               + "<rootfile full-path=\"OEBPS/content.opf\" media-type=\"application/oebps-package+xml\"/></rootfiles></container>"),
                Text("OEBPS/content.opf", opf),
                nav ? Text("OEBPS/Nav/toc.xhtml", navDocument) : Text("OEBPS/toc.ncx", ncx),
                Text("OEBPS/book.css", "p { color: red; }"),
                Text("OEBPS/Text/ch1.xhtml", Chapter("One")),
                Text("OEBPS/Text/ch2.xhtml", Chapter("Two")),
                Text("OEBPS/Text/ch3.xhtml", Chapter("Three")));
        }

        private static HtmlBookViewModel Open(string path)
        {
            // The cast throws InvalidCastException if the factory returns anything other than an
            // HTML book view model.
            return (HtmlBookViewModel)ViewModelFactory.CreateBookViewModel(ViewModelFactory.CreateBook(path));
        }

        [Fact]
        public void EpubOpensListsChaptersMovesAndKeepsThePositionAcrossReopening()
        {
            var path = Epub(false);
            var reader = Open(path);
            Assert.Equal("Test Book", reader.Book.DisplayTitle);
            // Only the top-level navPoints appear in the collection; the nested third chapter is
            // reached through Children.
            Assert.Equal(new[] { "One", "Two" }, reader.BookChapterCollection.Select(c => c.Title));
            Assert.Equal("Three", reader.BookChapterCollection[1].Children.Single().Title);

            reader.GotoPosition();
            Assert.EndsWith(Path.Combine("OEBPS", "Text", "ch1.xhtml"), reader.CurrentUri);
            var shown = File.ReadAllText(reader.CurrentUri);
            Assert.Contains("One text", shown);
            // The rendered chapter gains an empty anchor with id "bottom" just before the body
            // ends; PreviousChapter later lands on it.
            Assert.Contains("<a id=\"bottom\"></a></body>", shown);
            Assert.True(reader.IsTOCEnabled);
            Until(() => reader.BookChapterCollection[0].IsSelected);

            reader.NextChapter();
            // Chapters load on other threads, and the marks arrive on others: each step waits for both.
            Until(() => !reader.IsDownloading && reader.CurrentUri.EndsWith("ch2.xhtml") && reader.CurrentChapterTitle == "Two" && reader.BookChapterCollection[1].IsSelected);
            reader.PreviousChapter();
            // Going back opens the earlier chapter at "#bottom", its end, and moves the selection
            // mark from "Two" to "One".
            Until(() => !reader.IsDownloading && reader.CurrentUri.EndsWith("ch1.xhtml#bottom") && reader.BookChapterCollection[0].IsSelected && !reader.BookChapterCollection[1].IsSelected);
            Assert.False(reader.CanPreviousChapter);

            var three = reader.BookChapterCollection[1].Children.Single();
            three.GotoChapter();
            // The child entry points into the third spine item, so its segment index is 2 and the
            // fragment "#part" stays on the URI.
            Assert.Equal(2, reader.CurrentSegmentIndex);
            Assert.EndsWith("ch3.xhtml#part", reader.CurrentUri);
            // Chapter three is the last spine item, so there is no next chapter.
            Assert.False(reader.CanNextChapter);
            Until(() => three.IsSelected && !reader.BookChapterCollection[0].IsSelected);

            // Scrolling mode reports no page: the chapter alone is kept.
            reader.SaveBookInfo();
            // A fresh opening reads the saved text position, which is the chapter path without the
            // fragment.
            Assert.EndsWith("ch3.xhtml", Open(path).HTMLBook.GetTextPosition());

            // With a page set, the saved position restores both the chapter and the global
            // CurrentPage setting on reopening.
            reader.CurrentPage = "4";
            reader.SaveBookInfo();
            var reopened = Open(path);
            reopened.GotoPosition();
            Assert.Equal(2, reopened.CurrentSegmentIndex);
            Assert.EndsWith("ch3.xhtml", reopened.CurrentUri);
            Assert.Equal("4", SettingsController.CurrentPage);
        }

        [Fact]
        public void Html5ModePagesTheChapterFromTheSavedPageOnlyOnOpening()
        {
            var path = Epub(false);
            var reader = Open(path);
            // The position is saved in scrolling mode with segment 1 and page 3, then HTML5 mode
            // is switched on before reopening.
            reader.CurrentSegmentIndex = 1;
            reader.CurrentPage = "3";
            reader.SaveBookInfo();

            SettingsController.IsHtml5 = true;
            SettingsController.IsUseIternalCss = false;
            reader = Open(path);
            var view = new BrowserView();
            ((IViewAware)reader).AttachView(view);
            var shown = File.ReadAllText(reader.CurrentUri);
            // In HTML5 mode the body content is wrapped in an x-meltadex element and followed by
            // the paging script, which starts at the saved page 3.
            Assert.Contains("<body><x-meltadex><p id=\"part\">Two text</p></x-meltadex><script", shown);
            Assert.Contains("var page = 3,", shown);
            // With IsUseIternalCss false the book's own stylesheet link is left out of the
            // rendered file.
            Assert.DoesNotContain("book.css", shown);
            Assert.False(SettingsController.IsSetCurrentPage);

            reader.NextChapter();
            Until(() => !reader.IsDownloading && reader.CurrentUri.EndsWith("ch3.xhtml"));
            // A chapter reached by NextChapter starts at page 1; the saved page only applies to
            // the chapter opened first.
            Until(() => File.ReadAllText(reader.CurrentUri).Contains("var page = 1,"));

            // The page script turns pages; after PreviousChapter the chapter opens at its last page, once.
            reader.NextPage();
            reader.LastPage();
            reader.PreviousChapter();
            Until(() => reader.CurrentUri.EndsWith("ch2.xhtml"));
            reader.LastPage();
            reader.LastPage();
            // Each recorded script is reduced to its last dotted part with "(", ")" and ";"
            // trimmed; the test expects just two scripts, so of the three LastPage calls only one
            // reaches the view.
            Assert.Equal(new[] { "nextpage", "lastpage" }, view.Scripts.Select(s => s.Split('.').Last().TrimEnd('(', ')', ';')));
        }

        [Fact]
        public void Html5PageCommandsFollowThePageWithinTheFirstAndLastChapter()
        {
            SettingsController.IsHtml5 = true;
            var reader = Open(Epub(false));
            reader.GotoPosition();
            // The scripting helper is the object the page script calls back; SetPages reports the
            // current page and page count to the reader.
            var script = new MeltaDex.Reader.Helpers.ScriptingHelper(reader);
            script.SetPages(3, 5);
            // In the first chapter, page 3 of 5 can go back but page 1 cannot, since no earlier
            // chapter exists.
            Assert.True(reader.CanPreviousPage);
            script.SetPages(1, 5);
            Assert.False(reader.CanPreviousPage);

            // GotoIndex jumps to the last spine item, where page 3 of 3 leaves nothing to go
            // forward to.
            reader.GotoIndex(2, false);
            script.SetPages(1, 3);
            Assert.True(reader.CanNextPage);
            script.SetPages(3, 3);
            Assert.False(reader.CanNextPage);
        }

        [Fact]
        public void OptionsRewriteTheChapterAndKeepItsPage()
        {
            SettingsController.IsHtml5 = true;
            var reader = Open(Epub(false));
            var view = new BrowserView();
            ((IViewAware)reader).AttachView(view);
            reader.CurrentPage = "2";

            // Each option setter rewrites the current chapter file and refreshes the attached
            // view; Refreshes counts 2 after the two setters.
            var options = new Html5OptionsViewModel(reader);
            options.IsUseLineHeight = true;
            options.IsLargeLineHeight = true;
            var shown = File.ReadAllText(reader.CurrentUri);
            Assert.Contains("line-height: 1.8 !important", shown);
            // The rewritten chapter keeps the current page 2 instead of restarting at page 1.
            Assert.Contains("var page = 2,", shown);
            Assert.Equal(2, view.Refreshes);
            Assert.False(SettingsController.IsSetCurrentPage);

            options.IsSmallLineHeight = false;
            // Clearing the small option leaves the large one set.
            Assert.True(options.IsLargeLineHeight);
        }

        private sealed class BrowserView : MeltaDex.Reader.IViews.IHtmlBookView
        {
            /// <summary>
            /// Scripts records every script the reader sends, in order, so tests can check which
            /// page commands reached the browser.
            /// </summary>
            public System.Collections.Generic.List<string> Scripts { get; } = new System.Collections.Generic.List<string>();

            public int Refreshes { get; private set; }

            public void InvokeScript(string script) => Scripts.Add(script);

            public void Refresh() => Refreshes++;

            public void Focus()
            {
            }
        }

        [Fact]
        public void Epub3NavigationDocumentGivesTheContents()
        {
            var reader = Open(Epub(true));
            Assert.Equal(new[] { "One", "Two" }, reader.BookChapterCollection.Select(c => c.Title));
            var three = reader.BookChapterCollection[1].Children.Single();
            // The href "../Text/ch3.xhtml#part", relative to OEBPS/Nav, resolves to a path from
            // the archive root with the fragment kept.
            Assert.Equal("OEBPS/Text/ch3.xhtml#part", three.Chapter.Source);
            Assert.Equal("Two", reader.HTMLBook.GetChapterFromTableOfContents(reader.HTMLBook.GetCurrentContentFilePath(1)).Title);
            // The navigation document is in the manifest but not the spine, so it has no content
            // index.
            Assert.Equal(-1, reader.HTMLBook.GetContentIndex("OEBPS/Nav/toc.xhtml"));
        }

        /// <summary>
        /// A BMP of the given width and height, one byte of colour per pixel row padding aside.
        /// </summary>
        private static byte[] Bitmap(int width, int height)
        {
            // Each pixel row takes width*3 bytes rounded up to a multiple of 4; for width 10 that
            // is 33/4*4 = 32, giving 54 + 32*20 = 694 bytes in all.
            int row = (width * 3 + 3) / 4 * 4, size = 54 + row * height;
            var data = new byte[size];
            // BMP header fields: file size at 2, pixel data offset 54 at 10, header size 40 at 14,
            // width and height at 18 and 22, one plane at 26 and 24 bits per pixel at 28; the
            // pixels stay zero.
            data[0] = (byte)'B';
            data[1] = (byte)'M';
            BitConverter.GetBytes(size).CopyTo(data, 2);
            BitConverter.GetBytes(54).CopyTo(data, 10);
            BitConverter.GetBytes(40).CopyTo(data, 14);
            BitConverter.GetBytes(width).CopyTo(data, 18);
            BitConverter.GetBytes(height).CopyTo(data, 22);
            BitConverter.GetBytes((short)1).CopyTo(data, 26);
            BitConverter.GetBytes((short)24).CopyTo(data, 28);
            return data;
        }

        [Fact]
        public void ComicArchiveOpensItsPagesInOrderAndKeepsThePage()
        {
            // The widths differ, so the three pages differ byte for byte and the order check can
            // tell them apart.
            var pages = new[] { Bitmap(10, 20), Bitmap(11, 20), Bitmap(12, 20) };
            // Entries are stored out of order, with a non-image file and an upper-case extension;
            // the test expects pages ordered by path as a, b, c with ComicInfo.xml left out.
            var path = Zip("comic.cbz", ("b/page2.bmp", pages[1]), ("a/page1.bmp", pages[0]), ("ComicInfo.xml", new byte[] { 60 }), ("c/page3.BMP", pages[2]));
            var book = (ImageBook)ViewModelFactory.CreateBook(path);
            Assert.Equal(3, book.NumberOfPages);
            for (int i = 0; i < 3; i++)
            {
                using (var stream = book.OpenPage(i))
                using (var page = new MemoryStream())
                {
                    stream.CopyTo(page);
                    Assert.Equal(pages[i], page.ToArray());
                }
            }
            // CoerceIndex clamps into 0..count-1: with three pages, 3 becomes 2 and -1 becomes 0.
            Assert.Equal(2, book.NumberOfPages.CoerceIndex(book.NumberOfPages));
            Assert.Equal(0, (-1).CoerceIndex(book.NumberOfPages));

            Assert.Equal(0, book.GetImagePosition());
            book.SetImagePosition(2);
            // The page position set on one instance is read back by a new one built from the same
            // path.
            Assert.Equal(2, ((IImageBook)ViewModelFactory.CreateBook(path)).GetImagePosition());

            // A folder of images or a single image file under the extracted temp folder opens as a
            // one-page book.
            Assert.Equal(1, ((IImageBook)ViewModelFactory.CreateBook(Path.Combine(book.TempFolder, "a"))).NumberOfPages);
            Assert.Equal(1, ((IImageBook)ViewModelFactory.CreateBook(Path.Combine(book.TempFolder, "c", "page3.BMP"))).NumberOfPages);
        }

        private string Wave(string name, double seconds)
        {
            var path = Path.Combine(dir, name);
            using (var writer = new WaveFileWriter(path, new WaveFormat(8000, 16, 1)))
            {
                // At 8000 Hz, 16 bits and mono a second takes 16000 bytes, so 1.5 s writes 24000
                // zero bytes.
                var silence = new byte[(int)(16000 * seconds)];
                writer.Write(silence, 0, silence.Length);
            }
            return path;
        }

        [Fact]
        public void WaveFilesOpenAsAnAudioBookOfTracks()
        {
            var audio = (AudioBookViewModel)ViewModelFactory.CreateBookViewModel(ViewModelFactory.CreateBook(Wave("b.wav", 1.5)));
            var first = audio.SelectedAudioFile;
            Assert.Equal(TimeSpan.FromSeconds(1.5), first.Duration);
            Assert.Equal(1.5, audio.TrackLength);
            // The description reports 8 kHz and 8000 * 16 = 128000 bits per second, shown as
            // 128kbs.
            Assert.StartsWith("WAV :: 8kHz, 128kbs, ", first.Description);
            Assert.False(audio.CanNextChapter);

            // The list given includes the file already open; the test expects two tracks
            // afterwards, so it is not added twice.
            audio.AddBooks(new[] { Wave("a.wav", 0.5), first.FullPath });
            Assert.Equal(2, audio.AudioFiles.Count);
            // After sorting, a.wav comes first, which puts the open b.wav second and gives it a
            // previous track.
            audio.SetSort();
            Assert.EndsWith("a.wav", audio.AudioFiles[0].FullPath);
            Assert.True(audio.CanPreviousChapter);
            audio.PreviousChapter();
            Assert.Equal(TimeSpan.FromSeconds(0.5), audio.SelectedAudioFile.Duration);
            Assert.False(audio.CanPreviousChapter);
        }

        [Fact]
        public void Mp3TagAndFramesGiveTitleArtistTrackLengthAndBitrate()
        {
            var tag = new MemoryStream();
            foreach (var (id, text) in new[] { ("TIT2", "Chapter"), ("TPE1", "Reader"), ("TRCK", "2/9") })
            {
                // Each ID3v2 text frame body starts with an encoding byte 0, for ISO-8859-1,
                // followed by the text.
                var body = new byte[] { 0 }.Concat(Encoding.Latin1.GetBytes(text)).ToArray();
                tag.Write(Encoding.ASCII.GetBytes(id));
                // The frame size is four big-endian bytes with only the last one used, then two
                // flag bytes; all three bodies are under 256 bytes.
                tag.Write(new byte[] { 0, 0, 0, (byte)body.Length, 0, 0 });
                tag.Write(body);
            }
            var path = Path.Combine(dir, "track.mp3");
            using (var file = File.Create(path))
            {
                // The ID3v2.3 header puts the tag size in four seven-bit bytes; here it is 18 + 17
                // + 14 = 49, which fits in the last byte.
                file.Write(new byte[] { (byte)'I', (byte)'D', (byte)'3', 3, 0, 0, 0, 0, 0, (byte)tag.Length });
                tag.WriteTo(file);
                // MPEG-1 layer III frames at 128 kbps and 44.1 kHz: 417 bytes and 1152 samples each.
                var frame = new byte[417];
                new byte[] { 0xFF, 0xFB, 0x90, 0x64 }.CopyTo(frame, 0);
                for (int i = 0; i < 100; i++) file.Write(frame);
            }

            var track = new AudioFileViewModel((IAudioBook)ViewModelFactory.CreateBook(path));
            // The track number comes from the part of "2/9" before the slash, and the full title
            // joins it with the artist and the title.
            Assert.Equal("2. Reader - Chapter", track.TitleFull);
            Assert.Equal(2u, track.Track);
            Assert.Equal(44100, track.AudioSampleRate);
            Assert.Equal(128, track.AudioBitrate);
            // 100 frames of 1152 samples at 44100 Hz last about 2.612 s, compared to three decimal
            // places.
            Assert.Equal(100 * 1152 / 44100.0, track.Duration.TotalSeconds, 3);
        }

        [Fact]
        public void BookFactoryRefusesUnknownFiles()
        {
            Assert.True(BookFactory.IsReadableBook(".epub"));
            Assert.True(BookFactory.IsReadableBook(".cbz"));
            // The checks take an extension with its leading dot, as returned by Path.GetExtension.
            Assert.False(BookFactory.IsReadableBook(".xyz"));
            Assert.True(BookFactory.IsAudioBook(".mp3"));
            Assert.False(BookFactory.IsAudioBook(".epub"));
            var path = Path.Combine(dir, "notes.xyz");
            File.WriteAllText(path, "x");
            // An existing file with an unknown extension makes CreateBook throw
            // NotSupportedException.
            Assert.Throws<NotSupportedException>(() => ViewModelFactory.CreateBook(path));
        }
    }
}
