using System.Data.Entity;
using System.Runtime.CompilerServices;
using Kindlian.Controllers;
using SoltaRia.GALRILOR.Domain;

namespace Enterprise.Tests
{
    /// <summary>
    /// Both programs' databases are tested in this one process, where Entity Framework takes one
    /// configuration for all contexts: GALRILOR's, which its domain assembly holds, with the SQLite
    /// provider that Kindlian's EntityController adds as the configuration loads. Set before any
    /// test, so the order of the tests does not matter.
    /// </summary>
    internal static class EntityFrameworkSetup
    {
        [ModuleInitializer]
        internal static void Initialize()
        {
            RuntimeHelpers.RunClassConstructor(typeof(EntityController).TypeHandle);
            DbConfiguration.SetConfiguration(new BookLibraryConfiguration());
        }
    }
}
