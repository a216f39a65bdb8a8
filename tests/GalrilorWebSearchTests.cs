using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using AmazonHelper;
using ProductAdvertisingServer;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The replacement product service on a free port of 127.0.0.1, shared by the tests of a class.
    /// </summary>
    public sealed class ProductServerFixture : IDisposable
    {
        public ProductServerFixture()
        {
            Server = new ProductServer(Path.Combine(AppContext.BaseDirectory, "ProductCatalogue"), FreePort());
            Server.Start();
        }

        public ProductServer Server { get; }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            Server.Dispose();
        }
    }

    public class WebSearchPluginTests : IClassFixture<ProductServerFixture>
    {
        private readonly ProductServer server;

        public WebSearchPluginTests(ProductServerFixture fixture)
        {
            server = fixture.Server;
        }

        [Fact]
        public void TitleSearchReturnsTheMatchingBooksWithAuthorsIsbnAndCover()
        {
            var plugin = new AmazonPlugin(server.ServiceAddress) { IsGetSubjects = true, IsGetTags = true };

            plugin.Searching("lantern");

            Assert.Equal(2, plugin.TotalBaseBookInfos);
            var book = plugin.Results.Single(b => b.ISBN13 == "9780306406157");
            Assert.Equal("The Voyage of the Lantern", book.Title);
            Assert.Equal("0306406152", book.ISBN10);
            Assert.Equal("Mara Ellison, Tomas Reyes", book.AllAuthors);
            Assert.Equal(server.Address + "images/blank.png", book.LargeImage);
            Assert.Equal(server.Address + "images/blank.png", book.BackImage);
            Assert.NotNull(book.ThumbBytes);
            Assert.Equal("4,5", book.Rating);
            Assert.Equal("Books||Subjects||Literature & Fiction||Adventure", book.Genres.Single());
            Assert.Equal(new[] { "sea", "voyage" }, book.Tags);
            Assert.Null(book.Exception);
        }

        [Fact]
        public void IsbnLookupReturnsOneBook()
        {
            var items = Search.ItemLookUp("key", "secret", "9781861972712", server.ServiceAddress);

            Assert.Equal("Lantern Keepers", items.Single().ItemAttributes.Title);
        }

        [Fact]
        public void HyphenatedIsbnIsSearchedAsItsDigits()
        {
            var plugin = new AmazonPlugin(server.ServiceAddress) { IsAdvancedSearch = false };

            plugin.Searching("0-8044-2957-X");

            Assert.Equal("A Field Guide to Quiet Machines", plugin.Results.Single().Title);
        }

        [Fact]
        public void BookWithoutBrowseNodesIsKeptWhenSubjectsAreAsked()
        {
            var plugin = new AmazonPlugin(server.ServiceAddress) { IsGetSubjects = true };

            plugin.Searching("northgate");

            Assert.Equal(2, plugin.Results.Count);
            Assert.Empty(plugin.Results.Single(b => b.Title == "Programming the Small Server").Genres);
        }

        [Fact]
        public void SearchWithoutMatchLeavesNoResults()
        {
            var plugin = new AmazonPlugin(server.ServiceAddress);
            plugin.Searching("lantern");

            plugin.Searching("nothing like this");

            Assert.Empty(plugin.Results);
            Assert.Equal(0, plugin.TotalPages);
        }
    }
}
