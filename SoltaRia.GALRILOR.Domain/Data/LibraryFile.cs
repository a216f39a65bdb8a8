/*
 * Builds a new library database. It creates the folder and runs the schema script embedded in the
 * assembly. It then writes one __MigrationHistory row holding the last migration id, the migration
 * configuration's type name as context key, the compressed model of BookLibraryEntities and the
 * Entity Framework version. Both statements run on one command over one open connection, with the
 * schema first, because the insert needs the history table the script makes.
 */
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.SqlServerCompact;
using System.IO;
using System.IO.Compression;
using System.Xml;

namespace SoltaRia.GALRILOR.Domain.Data
{
    /// <summary>
    /// A library file: its connection string, and a new empty library made at the model of the
    /// last migration, so that BookLibraryEntities finds it compatible and needs no migration.
    /// </summary>
    public static class LibraryFile
    {
        /// <summary>
        /// Has to change together with Library.sql whenever a migration is added, so that the
        /// script's schema, this id and the model from GetModel all describe the same migration.
        /// </summary>
        private const string LastMigrationId = "201605131138270_GALRILOR6";

        public static string GetConnectionString(string path)
        {
            // Adds Max Database Size, which the connection that Create opens for itself does not
            // carry.
            return "Data Source=" + path + ";Max Database Size=2000";
        }

        public static void Create(string path)
        {
            // The path is made absolute first. For a bare name such as "books.sdf",
            // GetDirectoryName would give an empty string, which CreateDirectory rejects; made
            // absolute, it gives the current folder.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            using (DbConnection connection = new SqlCeSQLiteConnectionFactory().CreateConnection("Data Source=" + path))
            {
                connection.Open();
                using (DbCommand command = connection.CreateCommand())
                {
                    // If the resource name does not match, GetManifestResourceStream returns null,
                    // and the StreamReader constructor then throws ArgumentNullException.
                    using (var reader = new StreamReader(typeof(LibraryFile).Assembly.GetManifestResourceStream("SoltaRia.GALRILOR.Domain.Data.Library.sql")))
                    {
                        command.CommandText = reader.ReadToEnd();
                    }
                    command.ExecuteNonQuery();

                    command.CommandText = "INSERT INTO [__MigrationHistory] ([MigrationId], [ContextKey], [Model], [ProductVersion]) VALUES (@id, @key, @model, @version)";
                    AddParameter(command, "@id", LastMigrationId);
                    AddParameter(command, "@key", typeof(Migrations.Configuration).FullName);
                    AddParameter(command, "@model", GetModel());
                    AddParameter(command, "@version", typeof(DbContext).Assembly.GetName().Version.ToString(3));
                    command.ExecuteNonQuery();
                }
            }
        }

        private static void AddParameter(DbCommand command, string name, object value)
        {
            DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = value;
            command.Parameters.Add(parameter);
        }

        /// <summary>
        /// The model of the context, compressed as Entity Framework keeps it in the history table.
        /// </summary>
        private static byte[] GetModel()
        {
            using (var stream = new MemoryStream())
            {
                using (var gzip = new GZipStream(stream, CompressionMode.Compress))
                using (var writer = XmlWriter.Create(gzip, new XmlWriterSettings { Indent = true }))
                using (var context = new BookLibraryEntities())
                {
                    EdmxWriter.WriteEdmx(context, writer);
                }
                // Read only after the XmlWriter and GZipStream are disposed, because disposing
                // flushes the last compressed block. ToArray still works even though the
                // GZipStream has closed the MemoryStream.
                return stream.ToArray();
            }
        }
    }
}
