using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.IO;
using System.Linq;
using Kindlian.Domain;
using Kindlian.Lifecycle;
using SchwabenCode.QuickIO;

namespace Kindlian.Data
{
    /// <summary>
    /// The library's books, collections, devices and reader models, as the context holds them;
    /// changes are written by Save. Placing a book on a device copies its file there, and removing
    /// it deletes that copy.
    /// </summary>
    internal class KindlianRepository : IKindlianRepository
    {
        private readonly IUnitOfWork unitOfWork;

        public KindlianRepository(IUnitOfWork unitOfWork)
        {
            this.unitOfWork = unitOfWork;
        }

        private KindlianContext Context => unitOfWork.KindlianContext;

        public void Load()
        {
            if (Context == null)
                unitOfWork.Initialize();
            Context.Images.Load();
            Context.EReaders.Load();
            Context.Devices.Load();
            Context.Collections.Load();
            Context.Books.Load();
            Context.Set<DeviceBook>().Load();
        }

        public ObservableCollection<Book> Books => Context.Books.Local;

        public Collection<Collection> Collections => Context.Collections.Local;

        public Collection<Device> Devices => Context.Devices.Local;

        public Collection<EReader> EReaders => Context.EReaders.Local;

        /// <summary>
        /// The model whose prefix begins the serial, the longest prefix first.
        /// </summary>
        public EReader GetEReaderByPrefix(string serial)
        {
            return EReaders.Where(e => !string.IsNullOrEmpty(e.SerialPrefix) && serial != null
                                       && serial.StartsWith(e.SerialPrefix, StringComparison.OrdinalIgnoreCase))
                .OrderByDescending(e => e.SerialPrefix.Length).FirstOrDefault();
        }

        public void AddBook(Book book)
        {
            Context.Books.Add(book);
        }

        /// <summary>
        /// Takes the book out of its collections and off the devices' lists, then out of the library;
        /// its files stay.
        /// </summary>
        public void RemoveBook(Book book)
        {
            foreach (var collection in Collections.Where(c => c.Books.Contains(book)).ToList())
                collection.Books.Remove(book);
            foreach (var deviceBook in book.DeviceBooks.ToList())
                Context.DeleteObject(deviceBook);
            Context.DeleteObject(book);
        }

        public Book GetBookByPath(string path)
        {
            return Books.FirstOrDefault(b => string.Equals(b.FilePath, path, StringComparison.OrdinalIgnoreCase));
        }

        public Collection CreateAndAddCollectionByName(string name, Device device)
        {
            var collection = new Collection { Name = name };
            AddCollection(collection, device);
            return collection;
        }

        /// <summary>
        /// A library collection with the same name and books.
        /// </summary>
        public Collection CloneCollection(Collection collection)
        {
            return CloneCollection(collection, null);
        }

        public Collection CloneCollection(Collection collection, Device device)
        {
            var clone = CreateAndAddCollectionByName(collection.Name, device);
            foreach (var book in collection.Books)
                clone.Books.Add(book);
            return clone;
        }

        public void AddCollection(Collection collection, Device device)
        {
            collection.Device = device;
            Context.Collections.Add(collection);
        }

        public void RemoveCollection(Collection collection)
        {
            collection.Books.Clear();
            Context.DeleteObject(collection);
        }

        /// <summary>
        /// With isMove the book leaves the other collections of the same device (or of the library).
        /// </summary>
        public void AddBookToCollection(Collection collection, Book book, bool isMove = false)
        {
            if (isMove)
            {
                foreach (var other in Collections.Where(c => c != collection && c.Device == collection.Device && c.Books.Contains(book)).ToList())
                    other.Books.Remove(book);
            }
            if (!collection.Books.Contains(book))
                collection.Books.Add(book);
        }

        public void RemoveBookFromCollection(Book book, Collection collection)
        {
            collection.Books.Remove(book);
        }

        public void Save()
        {
            unitOfWork.Save();
        }

        public IEnumerable<Collection> GetLibraryCollections()
        {
            return Collections.Where(c => c.Device == null);
        }

        /// <summary>
        /// The books whose files are in the library, not those known only from a device.
        /// </summary>
        public IEnumerable<Book> GetLibraryBooks()
        {
            return Books.Where(b => b.FilePath != null);
        }

        /// <summary>
        /// A library book with the same file name.
        /// </summary>
        public Book CheckFileInLibrary(string file)
        {
            var name = Path.GetFileName(file);
            return Books.FirstOrDefault(b => string.Equals(Path.GetFileName(b.FilePath), name, StringComparison.OrdinalIgnoreCase));
        }

        public Book CheckFilePathInLibrary(string filepath)
        {
            return GetBookByPath(filepath);
        }

        public IEnumerable<Device> GetDevices()
        {
            return Devices;
        }

        public Device GetDeviceBySerial(string serial)
        {
            return Devices.FirstOrDefault(d => d.Serial == serial);
        }

        public Book FindBookOnDeviceByPath(Device device, QuickIOFileInfo file)
        {
            return device.DeviceBooks.FirstOrDefault(d => string.Equals(d.FilePath, file.FullName, StringComparison.OrdinalIgnoreCase))?.Book;
        }

        /// <summary>
        /// Whether the device's copy of the book is there, with its path (null when the book was
        /// never placed on the device).
        /// </summary>
        public Tuple<bool, string> CheckDeviceBookFileExists(Device device, Book book)
        {
            var path = book.DeviceBooks.FirstOrDefault(d => d.Device == device)?.FilePath;
            return Tuple.Create(path != null && File.Exists(path), path);
        }

        public Book CheckFileNameInLibrary(QuickIOFileInfo qfile)
        {
            return CheckFileInLibrary(qfile.Name);
        }

        /// <summary>
        /// Records the book on the device at path, copying its file there when the copy is missing,
        /// and puts it in the device's collection.
        /// </summary>
        public void AddBookToDevice(Device device, Collection collection, Book book, string path, bool isMove = false)
        {
            if (!book.DeviceBooks.Any(d => d.Device == device))
                Context.Set<DeviceBook>().Add(new DeviceBook { Device = device, Device_Id = device.Id, Book = book, Book_Id = book.Id, FilePath = path });

            if (path != null && !File.Exists(path) && File.Exists(book.FilePath))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.Copy(book.FilePath, path);
            }

            if (collection != null)
                AddBookToCollection(collection, book, isMove);
        }

        public void AddDevice(Device device)
        {
            Context.Devices.Add(device);
        }

        /// <summary>
        /// Takes the book out of the device's collections and deletes the device's copy.
        /// </summary>
        public void RemoveBookFromDevice(Book book, Device device)
        {
            foreach (var collection in device.Collections)
                collection.Books.Remove(book);

            var deviceBook = book.DeviceBooks.FirstOrDefault(d => d.Device == device);
            if (deviceBook == null) return;
            if (File.Exists(deviceBook.FilePath))
                File.Delete(deviceBook.FilePath);
            Context.DeleteObject(deviceBook);
        }

        public void DeleteDevice(Device device)
        {
            foreach (var collection in device.Collections.ToList())
                RemoveCollection(collection);
            foreach (var deviceBook in device.DeviceBooks.ToList())
                Context.DeleteObject(deviceBook);
            Context.DeleteObject(device);
        }

        public Collection CheckUniqueCollectionName(Device device, string name)
        {
            return Collections.FirstOrDefault(c => c.Device == device && string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase))
                   ?? CreateAndAddCollectionByName(name, device);
        }

        public IEnumerable<Device> GetDeviceByLetter(string letter)
        {
            return Devices.Where(d => string.Equals(d.Letter, letter, StringComparison.OrdinalIgnoreCase));
        }

        public void AddBooksToCollection(Collection collection, IEnumerable<Book> books, bool isMove = false)
        {
            foreach (var book in books)
                AddBookToCollection(collection, book, isMove);
        }
    }
}
