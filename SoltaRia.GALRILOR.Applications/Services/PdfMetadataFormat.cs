using System.IO;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace SoltaRia.GALRILOR.Applications.Services
{
    /// <summary>
    /// A PDF file's document information, through PDFsharp. On saving PDFsharp names itself as
    /// the producer, keeping the producer given as "(Original: ...)".
    /// </summary>
    public class PdfMetadataFormat : MetadataFormat
    {
        public override string Name => "PDF";

        public override FileMetadata Read(string path)
        {
            using (var document = PdfReader.Open(path, PdfDocumentOpenMode.Import))
            {
                PdfDocumentInformation info = document.Info;
                return new FileMetadata
                {
                    Title = info.Title,
                    Author = info.Author,
                    Subject = info.Subject,
                    Keywords = info.Keywords,
                    Creator = info.Creator,
                    Producer = info.Producer
                };
            }
        }

        public override void Write(string path, FileMetadata metadata)
        {
            // The whole file is read first, so that it can be saved over itself.
            using (var document = PdfReader.Open(new MemoryStream(File.ReadAllBytes(path)), PdfDocumentOpenMode.Modify))
            {
                PdfDocumentInformation info = document.Info;
                info.Title = metadata.Title ?? string.Empty;
                info.Author = metadata.Author ?? string.Empty;
                info.Subject = metadata.Subject ?? string.Empty;
                info.Keywords = metadata.Keywords ?? string.Empty;
                info.Creator = metadata.Creator ?? string.Empty;
                info.Elements.SetString("/Producer", metadata.Producer ?? string.Empty);
                document.Save(path);
            }
        }
    }
}
