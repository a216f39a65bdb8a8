namespace SoltaRia.GALRILOR.Domain.Migrations
{
    using System.Data.Entity.Migrations;

    internal sealed class Configuration : DbMigrationsConfiguration<BookLibraryEntities>
    {
        public Configuration()
        {
            // Schema changes apply only through explicit migration classes such as GALRILOR5 and GALRILOR6.
            AutomaticMigrationsEnabled = false;
        }

        protected override void Seed(BookLibraryEntities context)
        {
        }
    }
}
