// Stand-in for the kindlegen converter program: it makes a MOBI file beside the EPUB, OPF or HTML
// file it is given. The MOBI file is a Palm database (BOOKMOBI): its first record holds PalmDOC's
// header, a MOBI header and an EXTH header with the title and the author (the OPF's dc:title and
// dc:creator, or the HTML's title); the records after it hold the book's text uncompressed, the
// documents of the spine in their order. It prints what it made; on a file it cannot read it
// prints why and ends with a failure code.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace KindleGen
{
    internal static class Program
    {
        private const int RecordSize = 4096;

        private static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: kindlegen <book.epub | book.opf | book.html>");
                return 1;
            }
            string input = args[0];
            try
            {
                (string title, string author, List<string> documents) book;
                string extension = Path.GetExtension(input).ToLowerInvariant();
                if (extension == ".epub")
                {
                    using (ZipArchive zip = ZipFile.OpenRead(input))
                    {
                        string Entry(string name)
                        {
                            using (var reader = new StreamReader((zip.GetEntry(name) ?? throw new InvalidDataException(name + " is not in the book.")).Open()))
                            {
                                return reader.ReadToEnd();
                            }
                        }
                        XElement rootfile = XDocument.Parse(Entry("META-INF/container.xml")).Descendants().First(e => e.Name.LocalName == "rootfile");
                        book = Package((string)rootfile.Attribute("full-path"), Entry);
                    }
                }
                else if (extension == ".opf")
                {
                    book = Package(Path.GetFileName(input), name => File.ReadAllText(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(input)), name)));
                }
                else
                {
                    string html = File.ReadAllText(input);
                    string title = Regex.Match(html, "<title[^>]*>(.*?)</title>", RegexOptions.Singleline | RegexOptions.IgnoreCase).Groups[1].Value;
                    book = (WebUtility.HtmlDecode(title).Trim(), null, new List<string> { html });
                }
                if (string.IsNullOrWhiteSpace(book.title))
                {
                    book.title = Path.GetFileNameWithoutExtension(input);
                }
                string output = Path.ChangeExtension(input, ".mobi");
                int count = Write(output, book.title, book.author, book.documents);
                Console.WriteLine("Made " + output + ": " + count + " text records of " + book.documents.Count + " documents, title \"" + book.title + "\", author \"" + book.author + "\".");
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("kindlegen: " + input + " was not converted: " + e.Message);
                return 1;
            }
        }

        /// <summary>
        /// The title, the author and the documents of the spine of the package at opf, whose
        /// files read gives by their path.
        /// </summary>
        private static (string, string, List<string>) Package(string opf, Func<string, string> read)
        {
            XDocument package = XDocument.Parse(read(opf));
            XNamespace dc = "http://purl.org/dc/elements/1.1/";
            string folder = opf.Substring(0, opf.LastIndexOf('/') + 1);
            var manifest = package.Descendants().Where(e => e.Name.LocalName == "item").ToDictionary(e => (string)e.Attribute("id"), e => (string)e.Attribute("href"));
            var spine = package.Descendants().Where(e => e.Name.LocalName == "itemref").Select(e => folder + Uri.UnescapeDataString(manifest[(string)e.Attribute("idref")])).ToList();
            if (spine.Count == 0)
            {
                throw new InvalidDataException(opf + " has no spine.");
            }
            return ((string)package.Descendants(dc + "title").FirstOrDefault(), (string)package.Descendants(dc + "creator").FirstOrDefault(), spine.Select(read).ToList());
        }

        /// <summary>
        /// Writes the Palm database: the first record, then the text (the bodies of the documents
        /// with a page break between them, UTF-8) in records of at most 4096 bytes, each ending at
        /// a whole character. Returns the number of text records.
        /// </summary>
        private static int Write(string path, string title, string author, List<string> documents)
        {
            string Body(string html)
            {
                Match body = Regex.Match(html, "<body[^>]*>(.*)</body>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                return body.Success ? body.Groups[1].Value : html;
            }
            byte[] text = Encoding.UTF8.GetBytes("<html><head></head><body>" + string.Join("<mbp:pagebreak/>", documents.Select(Body)) + "</body></html>");
            var records = new List<byte[]> { null };
            for (int start = 0, end; start < text.Length; start = end)
            {
                end = Math.Min(start + RecordSize, text.Length);
                while (end < text.Length && (text[end] & 0xC0) == 0x80)
                {
                    end--;
                }
                records.Add(text[start..end]);
            }
            int count = records.Count - 1;

            var exth = new MemoryStream();
            int exthCount = 0;
            foreach (var (type, value) in new[] { (100, author), (503, title) }.Where(r => !string.IsNullOrEmpty(r.Item2)))
            {
                byte[] data = Encoding.UTF8.GetBytes(value);
                exth.Write(Big(type));
                exth.Write(Big(8 + data.Length));
                exth.Write(data);
                exthCount++;
            }
            byte[] name = Encoding.UTF8.GetBytes(title);
            var first = new MemoryStream();
            first.Write(new byte[16 + 232]);
            first.Write(Encoding.ASCII.GetBytes("EXTH"));
            first.Write(Big(12 + (int)exth.Length));
            first.Write(Big(exthCount));
            exth.WriteTo(first);
            first.Write(new byte[Padded(first.Length) - first.Length]);
            int nameOffset = (int)first.Length;
            first.Write(name);
            first.Write(new byte[Padded(first.Length + 2) - first.Length]);
            records[0] = first.ToArray();

            byte[] record = records[0];
            void Int(int at, int value) => BinaryPrimitives.WriteInt32BigEndian(record.AsSpan(at), value);
            void Short(int at, int value) => BinaryPrimitives.WriteUInt16BigEndian(record.AsSpan(at), (ushort)value);
            Short(0, 1); // no compression
            Int(4, text.Length);
            Short(8, count);
            Short(10, RecordSize);
            Encoding.ASCII.GetBytes("MOBI").CopyTo(record, 16);
            Int(20, 232); // header length
            Int(24, 2); // a book
            Int(28, 65001); // UTF-8
            Int(32, Random.Shared.Next());
            Int(36, 6); // file version
            foreach (int at in new[] { 40, 44, 48, 52, 56, 60, 64, 68, 72, 76, 108, 164, 168, 200, 208, 224, 236, 244 })
            {
                Int(at, -1); // no index, image, DRM, FCIS, FLIS or INDX record
            }
            Int(80, count + 1); // first record after the text
            Int(84, nameOffset);
            Int(88, name.Length);
            Int(104, 6); // reader version needed
            Int(128, 0x40); // there is an EXTH header
            Short(192, 1);
            Short(194, count);
            Int(196, 1);

            var header = new byte[78 + 8 * records.Count + 2];
            Encoding.ASCII.GetBytes(title).Take(31).ToArray().CopyTo(header, 0);
            Big((int)DateTimeOffset.UtcNow.ToUnixTimeSeconds()).CopyTo(header, 36);
            Big((int)DateTimeOffset.UtcNow.ToUnixTimeSeconds()).CopyTo(header, 40);
            Encoding.ASCII.GetBytes("BOOKMOBI").CopyTo(header, 60);
            Big(2 * records.Count - 1).CopyTo(header, 68);
            BinaryPrimitives.WriteUInt16BigEndian(header.AsSpan(76), (ushort)records.Count);
            for (int i = 0, offset = header.Length; i < records.Count; offset += records[i].Length, i++)
            {
                Big(offset).CopyTo(header, 78 + 8 * i);
                Big(2 * i).CopyTo(header, 82 + 8 * i);
            }
            File.WriteAllBytes(path, header.Concat(records.SelectMany(r => r)).ToArray());
            return count;
        }

        private static byte[] Big(int value)
        {
            var bytes = new byte[4];
            BinaryPrimitives.WriteInt32BigEndian(bytes, value);
            return bytes;
        }

        private static long Padded(long length)
        {
            return (length + 3) / 4 * 4;
        }
    }
}
