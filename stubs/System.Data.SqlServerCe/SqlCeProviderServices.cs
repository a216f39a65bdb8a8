// Stand-in for SQL Server Compact 4.0 (System.Data.SqlServerCe) and its EF6 provider
// (EntityFramework.SqlServerCompact): the provider name "System.Data.SqlServerCe.4.0" hands on
// to System.Data.SQLite, so a library file is a SQLite database.
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;
using System.Data.SQLite.EF6;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace System.Data.Entity.SqlServerCompact
{
    /// <summary>
    /// Unlike the real EF6 SQL Server Compact provider, which runs its own engine, these classes
    /// pass command definitions, manifest tokens and database-exists checks to System.Data.SQLite's
    /// EF6 provider services, fetched once from SQLiteProviderFactory. GetDbProviderManifest wraps
    /// SQLite's manifest so that CreateDbCommandDefinition can cast it back and unwrap it, which
    /// means it accepts only manifests made here. The wrapper's type list is SQLite's own plus
    /// "ntext" and "image", and store types are looked up by name in that list.
    /// </summary>
    public sealed class SqlCeProviderServices : DbProviderServices
    {
        public const string ProviderInvariantName = "System.Data.SqlServerCe.4.0";

        public static readonly SqlCeProviderServices Instance = new SqlCeProviderServices();

        private static readonly DbProviderServices sqlite = (DbProviderServices)((IServiceProvider)SQLiteProviderFactory.Instance).GetService(typeof(DbProviderServices));

        /// <summary>
        /// The ADO.NET factory of the provider: SQLite's.
        /// </summary>
        public static DbProviderFactory ProviderFactory => SQLiteFactory.Instance;

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            return sqlite.CreateCommandDefinition(((SqlCeProviderManifest)providerManifest).Sqlite, commandTree);
        }

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return sqlite.GetProviderManifestToken(connection);
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return new SqlCeProviderManifest(sqlite.GetProviderManifest(manifestToken));
        }

        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            return sqlite.DatabaseExists(connection, commandTimeout, storeItemCollection);
        }
    }

    /// <summary>
    /// The connection to a library, made from its SQL Server Compact connection string: SQLite's,
    /// keeping Guids as text, as Entity Framework writes a Guid key into its SQL.
    /// </summary>
    public sealed class SqlCeSQLiteConnectionFactory : IDbConnectionFactory
    {
        public DbConnection CreateConnection(string nameOrConnectionString)
        {
            return new SQLiteConnection(nameOrConnectionString + ";BinaryGUID=False");
        }
    }

    /// <summary>
    /// SQLite's types plus the SQL Server Compact types "ntext" and "image" that the library's
    /// columns name, stored as SQLite text and blob.
    /// </summary>
    internal sealed class SqlCeProviderManifest : DbXmlEnabledProviderManifest
    {
        public SqlCeProviderManifest(DbProviderManifest sqlite) : base(CreateManifest())
        {
            Sqlite = sqlite;
        }

        public DbProviderManifest Sqlite { get; }

        private static XmlReader CreateManifest()
        {
            var assembly = typeof(SQLiteProviderFactory).Assembly;
            XDocument manifest;
            using (var stream = assembly.GetManifestResourceStream("System.Data.SQLite.SQLiteProviderServices.ProviderManifest.xml"))
            {
                manifest = XDocument.Load(stream);
            }
            XNamespace ns = manifest.Root.Name.Namespace;
            var types = manifest.Root.Element(ns + "Types");
            // Added last, so that SQLite's own types stay first when a model type is mapped.
            types.Add(new XElement(ns + "Type", new XAttribute("Name", "ntext"), new XAttribute("PrimitiveTypeKind", "String"),
                          new XElement(ns + "FacetDescriptions",
                              new XElement(ns + "MaxLength", new XAttribute("DefaultValue", "1073741823"), new XAttribute("Constant", "true")),
                              new XElement(ns + "Unicode", new XAttribute("DefaultValue", "true"), new XAttribute("Constant", "true")),
                              new XElement(ns + "FixedLength", new XAttribute("DefaultValue", "false"), new XAttribute("Constant", "true")))),
                      new XElement(ns + "Type", new XAttribute("Name", "image"), new XAttribute("PrimitiveTypeKind", "Binary"),
                          new XElement(ns + "FacetDescriptions",
                              new XElement(ns + "MaxLength", new XAttribute("DefaultValue", "1073741823"), new XAttribute("Constant", "true")),
                              new XElement(ns + "FixedLength", new XAttribute("DefaultValue", "false"), new XAttribute("Constant", "true")))));
            return XmlReader.Create(new StringReader(manifest.ToString()));
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            switch (storeType.EdmType.Name)
            {
                case "ntext":
                    return TypeUsage.CreateStringTypeUsage(PrimitiveType.GetEdmPrimitiveType(PrimitiveTypeKind.String), true, false);
                case "image":
                    return TypeUsage.CreateBinaryTypeUsage(PrimitiveType.GetEdmPrimitiveType(PrimitiveTypeKind.Binary), false);
                default:
                    return Sqlite.GetEdmType(storeType);
            }
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            TypeUsage storeType = Sqlite.GetStoreType(edmType);
            return TypeUsage.Create(GetStoreTypes().First(t => t.Name == storeType.EdmType.Name), storeType.Facets);
        }

        protected override XmlReader GetDbInformation(string informationType)
        {
            return Sqlite.GetInformation(informationType);
        }
    }
}
