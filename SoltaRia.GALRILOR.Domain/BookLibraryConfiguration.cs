using System.Data.Entity;
using System.Data.Entity.SqlServerCompact;

namespace SoltaRia.GALRILOR.Domain
{
    /// <summary>
    /// Entity Framework settings of the library: the SQL Server Compact 4.0 provider that the
    /// context names, and connection strings read as SQL Server Compact ones.
    /// </summary>
    public class BookLibraryConfiguration : DbConfiguration
    {
        public BookLibraryConfiguration()
        {
            SetProviderFactory(SqlCeProviderServices.ProviderInvariantName, SqlCeProviderServices.ProviderFactory);
            SetProviderServices(SqlCeProviderServices.ProviderInvariantName, SqlCeProviderServices.Instance);
            SetDefaultConnectionFactory(new SqlCeSQLiteConnectionFactory());
        }
    }
}
