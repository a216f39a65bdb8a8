using System;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Infrastructure.DependencyResolution;
using System.Data.SQLite;
using System.Data.SQLite.EF6;
using System.Diagnostics;
using System.IO;
using Kindlian.Domain;
using Kindlian.Helpers;
using Kindlian.Lifecycle;

namespace Kindlian.Controllers
{
    /// <summary>
    /// Owns the library's context on the SQLite file at IOHelper.DatabasePath; a missing file is
    /// made from the schema that ships with the program.
    /// </summary>
    internal class EntityController : IUnitOfWork, IEntityController
    {
        static EntityController()
        {
            // Entity Framework finds the SQLite provider through these, without a configuration
            // file and whichever configuration it loads; the library file is made from the
            // schema, not by Entity Framework.
            DbProviderFactories.RegisterFactory("System.Data.SQLite", SQLiteFactory.Instance);
            DbConfiguration.Loaded += (sender, e) =>
            {
                e.AddDependencyResolver(new SingletonDependencyResolver<DbProviderServices>(
                    (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices)), "System.Data.SQLite"), false);
                e.AddDependencyResolver(new SingletonDependencyResolver<IDatabaseInitializer<KindlianContext>>(
                    new NullDatabaseInitializer<KindlianContext>()), false);
            };
        }

        public KindlianContext KindlianContext { get; set; }

        public bool HasChanges => KindlianContext != null && KindlianContext.HasChanges;

        public void Initialize()
        {
            var path = IOHelper.DatabasePath;
            Directory.CreateDirectory(IOHelper.KindlianBookDirectory);
            if (!File.Exists(path))
                CreateDatabase(path);
            KindlianContext = new KindlianContext(new SQLiteConnection($"Data Source={path};Foreign Keys=True;BinaryGUID=False"), true);
        }

        private static void CreateDatabase(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var schema = new StreamReader(typeof(EntityController).Assembly.GetManifestResourceStream("Kindlian.Data.KindlianSchema.sql")))
            using (var connection = new SQLiteConnection($"Data Source={path}"))
            {
                connection.Open();
                using (var command = new SQLiteCommand(schema.ReadToEnd(), connection))
                {
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// False when the database refuses the changes; they stay pending.
        /// </summary>
        public bool Save()
        {
            try
            {
                KindlianContext.SaveChanges();
                return true;
            }
            catch (Exception e) when (e is DbUpdateException || e is System.Data.Entity.Validation.DbEntityValidationException)
            {
                Trace.TraceError(e.ToString());
                return false;
            }
        }

        public void Shutdown()
        {
            KindlianContext?.Dispose();
            KindlianContext = null;
        }
    }
}
