/*
 * Declares the library data store contract. It exposes the book, collection, device and e-reader
 * lists, and lookups by path, file name, serial, serial prefix or drive letter. It also covers
 * operations that add, remove, clone or move books and collections between the library and
 * devices. Load and Save bracket the in-memory state. The interface itself fixes no call order
 * beyond what each implementation requires.
 */
using Kindlian.Domain;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Kindlian.Data
{
    public interface IKindlianRepository
    {
        void Load();

        #region # Collection Manager

        /// <summary>
        /// Books is an ObservableCollection, so bound views get add and remove notifications.
        /// Collections, Devices and EReaders are plain Collection&lt;T&gt; and raise none.
        /// </summary>
        ObservableCollection<Book> Books { get; }

        Collection<Collection> Collections { get; }

        Collection<Device> Devices { get; }

        Collection<EReader> EReaders { get; }


        EReader GetEReaderByPrefix(string serial);


        void AddBook(Book book);

        void RemoveBook(Book book);

        Book GetBookByPath(string path);

        Collection CreateAndAddCollectionByName(string name, Device device);

        Collection CloneCollection(Collection collection);

        Collection CloneCollection(Collection collection, Device device);

        void AddCollection(Collection collection, Device device);

        void RemoveCollection(Collection collection);

        /// <summary>
        /// isMove defaults to false, so callers must pass true explicitly to request move semantics
        /// instead of the default.
        /// </summary>
        void AddBookToCollection(Collection collection, Book book, bool isMove = false);

        void RemoveBookFromCollection(Book book, Collection collection);

        #endregion
        void Save();

        IEnumerable<Collection> GetLibraryCollections();

        IEnumerable<Book> GetLibraryBooks();

        Book CheckFileInLibrary(string file);

        Book CheckFilePathInLibrary(string filepath);

        IEnumerable<Device> GetDevices();

        Device GetDeviceBySerial(string serial);

        #region DEVICE

        Book FindBookOnDeviceByPath(Device device, SchwabenCode.QuickIO.QuickIOFileInfo file);

        /// <summary>
        /// Returns a flag paired with a string rather than throwing, so callers must inspect both
        /// parts.
        /// </summary>
        Tuple<bool, string> CheckDeviceBookFileExists(Device device, Book book);


        Book CheckFileNameInLibrary(SchwabenCode.QuickIO.QuickIOFileInfo qfile);
        #endregion
        void AddBookToDevice(Device device, Collection collection, Book book, string path, bool isMove = false);
        void AddDevice(Device device);

        void RemoveBookFromDevice(Book book, Device device);

        /// <summary>
        /// Deletes the device.
        /// </summary>
        /// <param name="device">The device.</param>
        void DeleteDevice(Device device);

        Collection CheckUniqueCollectionName(Device device, string name);

        /// <summary>
        /// Returns a sequence, so a letter may match several devices or none.
        /// </summary>
        IEnumerable<Device> GetDeviceByLetter(string letter);

        void AddBooksToCollection(Collection collection, IEnumerable<Book> books, bool isMove = false);
    }
}
