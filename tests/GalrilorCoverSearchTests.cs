/*
 * Tests the picture search used for covers. The search runs against a local image server started
 * once for the class, and against a small page served by OpdsServer. Search turns the event-driven
 * GPictureSearch into a task that completes on SearchComplete or SearchFailed. Each test then
 * awaits a single PictureSearchEventArgs and checks its status, pictures or error.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using ImageSearchServer;
using SoltaRia.GALRILOR.Presentation.GPictureSearch;
using Xunit;

namespace Enterprise.Tests
{
    public sealed class ImageServerFixture : IDisposable
    {
        public ImageServerFixture()
        {
            // The server serves the PictureCatalogue folder beside the test binaries, on a port
            // ProductServerFixture reports free.
            Server = new ImageServer(Path.Combine(AppContext.BaseDirectory, "PictureCatalogue"), ProductServerFixture.FreePort());
            Server.Start();
        }

        public ImageServer Server { get; }

        public void Dispose()
        {
            Server.Dispose();
        }
    }

    /// <summary>
    /// xUnit builds one ImageServerFixture for all tests in this class and disposes it, stopping
    /// the server, after the last one.
    /// </summary>
    public class CoverSearchTests : IClassFixture<ImageServerFixture>
    {
        private readonly ImageServer server;

        public CoverSearchTests(ImageServerFixture fixture)
        {
            server = fixture.Server;
        }

        private static Task<PictureSearchEventArgs> Search(string serviceUri, string terms)
        {
            // The handlers are attached before SearchAsync, so an event raised during that call is
            // not missed. TrySetResult lets whichever event comes first win and ignores any later
            // one. If neither event fires, the task never completes.
            var search = new GPictureSearch(serviceUri);
            var done = new TaskCompletionSource<PictureSearchEventArgs>();
            search.SearchComplete += (sender, e) => done.TrySetResult(e);
            search.SearchFailed += (sender, e) => done.TrySetResult(e);
            search.SearchAsync(new PictureSearchArgs { Terms = terms });
            return done.Task;
        }

        [Fact]
        public async Task ImageSearchReturnsTheServersPicturesForAQuery()
        {
            var e = await Search(server.SearchAddress, "voyage lantern");

            Assert.Equal(SoltaRia.GALRILOR.GPictureSearch.SearchStatus.Completed, e.Status);
            var pictures = e.Result.ResultPictures;
            // The pictures must keep the server's order. Full pictures are found under pictures/
            // and thumbnails under thumbs/ of the server address.
            Assert.Equal(new[] { "voyage-lantern-front.png", "voyage-lantern-back.png", "lantern-keepers.png" }, pictures.Select(p => p.Title));
            Assert.Equal(server.Address + "pictures/voyage-lantern-back.png", pictures[1].PictureURL);
            Assert.Equal(server.Address + "thumbs/lantern-keepers.png", pictures[2].ThumbPictureURL);
        }

        [Fact]
        public async Task APageWithFewerOrEmptyThumbnailTablesKeepsEveryPicture()
        {
            using (var page = new OpdsServer())
            {
                // The page holds two result links but only a table without thumbnail cells. Both
                // pictures must still be kept, with null thumbnails.
                page.Files["/search"] = ("text/html", Encoding.UTF8.GetBytes("<html><body>" +
                    "<a class=\"rg_l\" href=\"/imgres?imgurl=http%3A%2F%2F127.0.0.1%2Fa.png\"></a><a class=\"rg_l\" href=\"/imgres?imgurl=http%3A%2F%2F127.0.0.1%2Fb.png\"></a>" +
                    "<table><tr><td>Results</td></tr></table></body></html>"));

                // The timeout makes the test fail instead of hanging if the parser raises no
                // event.
                var e = await Search(page.Root + "search", "lantern").WaitAsync(TimeSpan.FromSeconds(30));

                Assert.Equal(SoltaRia.GALRILOR.GPictureSearch.SearchStatus.Completed, e.Status);
                Assert.Equal(new[] { "a.png", "b.png" }, e.Result.ResultPictures.Select(p => p.Title));
                Assert.All(e.Result.ResultPictures, p => Assert.Null(p.ThumbPictureURL));
            }
        }

        [Fact]
        public async Task FailedRequestRaisesSearchFailed()
        {
            // A path that answers no search must give Error status with the exception set and no
            // result.
            var e = await Search(server.Address + "nothing-here", "lantern");

            Assert.Equal(SoltaRia.GALRILOR.GPictureSearch.SearchStatus.Error, e.Status);
            Assert.NotNull(e.Ex);
            Assert.Null(e.Result);
        }
    }
}
