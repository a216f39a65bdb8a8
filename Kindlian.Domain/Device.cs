/*
 * Represents a connected reader: its identity, model, capacity and free space kept as text, and
 * its drive letter and book folder. Per-format file statistics live in a binary blob column and
 * are turned into a FilesTypeData object on each read. A type binder limits what that blob may
 * deserialize into. Books come from the DeviceBook link rows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Kindlian.Domain
{
    [Table("Devices")]
    public class Device
    {
        public Device()
        {
            Id = System.Guid.NewGuid();
            Collections = new ObservableCollection<Collection>();
            DeviceBooks = new ObservableCollection<DeviceBook>();
        }

        [Key]
        public System.Guid Id { get; set; }

        /// <summary>
        /// A unique index means no two devices may share a Name; a failed Required check reports
        /// "Name is mandatory".
        /// </summary>
        [Index(IsUnique = true)]
        [Required(ErrorMessage = "{0} is mandatory")]
        public string Name { get; set; }

        public string Serial { get; set; }

        public virtual ICollection<Collection> Collections { get; set; }

        public virtual ICollection<DeviceBook> DeviceBooks { get; set; }

        [NotMapped]
        public IEnumerable<Book> Books
        {
            get
            {
                // Same filtering as Book.Devices, from the device side.
                return DeviceBooks.Where(d => d.Device.Equals(this)).Select(b => b.Book);
            }
        }

        public string Model { get; set; }

        public Guid EReaderId { get; set; }

        /// <summary>
        /// This property is not virtual, so EF6 will not lazy-load it; it is filled by eager
        /// loading or by fix-up with an already tracked EReader.
        /// </summary>
        public EReader EReader { get; set; }

        public string SizeRaw { get; set; }

        [NotMapped]
        public UInt64 Size
        {
            get
            {
                // Like Book.Size, this throws until SizeRaw holds a number; FreeSpace below
                // follows the same rule.
                return UInt64.Parse(SizeRaw);

            }
            set
            {
                SizeRaw = value.ToString();
            }
        }

        public string FreeSpaceRaw { get; set; }

        [NotMapped]
        public UInt64 FreeSpace
        {
            get
            {
                return UInt64.Parse(FreeSpaceRaw);

            }
            set
            {
                FreeSpaceRaw = value.ToString();
            }
        }

        public string Letter { get; set; }

        public byte[] FileDataTypeRow { get; set; }

        public string BookDirectory { get; set; } = "documents";

        [NotMapped]
        public string BooksPath => Path.Combine(Letter + Path.DirectorySeparatorChar, BookDirectory ?? string.Empty);

        public override string ToString() => Name;


        [NotMapped]
        public FilesTypeData FilesTypeData
        {
            // Each get deserializes a fresh object, so changes made to the returned instance are
            // not stored until it is assigned back through the setter.
            get { return DeSerialize(FileDataTypeRow); }
            set { FileDataTypeRow = Serialize(value); }
        }

        [NotMapped]
        public bool IsUnplugged { get; set; }

        private FilesTypeData DeSerialize(byte[] serializedObject)
        {
            // A column that was never written reads as an empty FilesTypeData with all counts
            // zero, never null.
            if (serializedObject == null)
            {
                return new FilesTypeData();
            }
            else
            {
                IFormatter br = new BinaryFormatter();
                // The binder must be set before Deserialize runs, so that the stream cannot
                // produce any type other than FilesTypeData.
                br.Binder = new FilesTypeDataBinder();
                using (System.IO.Stream objStream = new System.IO.MemoryStream(serializedObject))
                {
                    var result = (FilesTypeData)br.Deserialize(objStream);
                    objStream.Close();
                    return result;
                }
            }
        }

        private byte[] Serialize(FilesTypeData filesTypeData)
        {
            // Assigning null clears the column, which the getter then reads back as an empty
            // object.
            if (filesTypeData == null)
            {
                return null;
            }

            IFormatter br = new BinaryFormatter();
            using (MemoryStream ms = new MemoryStream())
            {
                br.Serialize(ms, filesTypeData);
                return ms.ToArray();
            }
        }

        private sealed class FilesTypeDataBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Matching is on the full type name alone; the assembly name is ignored, and any
                // other name throws SerializationException.
                if (typeName == typeof(FilesTypeData).FullName)
                {
                    return typeof(FilesTypeData);
                }

                throw new SerializationException($"Unexpected type {typeName}");
            }
        }
    }
}
