/*
 * Maps the domain types to the database through Entity Framework 6, using SQLite.CodeFirst
 * attributes. It configures the relationships in the fluent model, including the composite-key
 * DeviceBook link and the CollectionsBooks join table. It also exposes a guarded delete and a
 * check for unsaved work that reads the underlying ObjectContext state manager.
 */
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.ModelConfiguration.Configuration;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using SQLite.CodeFirst;

namespace Kindlian.Domain
{
    public class KindlianContext : DbContext
    {
        /// <summary>
        /// This constructor skips Configure and keeps the EF defaults.
        /// </summary>
        public KindlianContext() : base()
        {

        }

        /// <summary>
        /// The named connection entry is loaded first, then its string is replaced so the database
        /// file comes from the argument; for example, "lib.db" becomes "Data Source = 'lib.db';".
        /// </summary>
        public KindlianContext(string connection) : base("name=KindlianContext")
        {
            Configure();
            this.Database.Connection.ConnectionString = $"Data Source = '{connection}';";
        }

        public KindlianContext(System.Data.Common.DbConnection existingConnection, bool contextOwnsConnection)
            : base(existingConnection, contextOwnsConnection)
        {
            Configure();
        }

        private void Configure()
        {
            this.Configuration.AutoDetectChangesEnabled = true;
            // Proxies plus lazy loading let the virtual navigation collections load when first
            // touched.
            this.Configuration.ProxyCreationEnabled = true;
            this.Configuration.LazyLoadingEnabled = true;
        }

        public ObjectContext ObjectContext { get { return ((System.Data.Entity.Infrastructure.IObjectContextAdapter)this).ObjectContext; } }

        public virtual DbSet<Device> Devices { get; set; }
        public virtual DbSet<Collection> Collections { get; set; }
        public virtual DbSet<Book> Books { get; set; }
        public virtual DbSet<EReader> EReaders { get; set; }
        public virtual DbSet<Image> Images { get; set; }

        /// <summary>
        /// Virtual delete
        /// </summary>
        /// <param name="entry"></param>
        public void DeleteObject(object entry)
        {
            // Untracked entities are ignored without error; tracked ones are marked Deleted and
            // are removed at the next SaveChanges.
            if (this.Entry(entry).State != EntityState.Detached)
            {
                ObjectContext.DeleteObject(entry);
            }
        }

        /// <summary>
        /// Indicates whether there are unsaved changes.
        /// </summary>
        public bool HasChanges
        {
            get
            {
                // Detecting changes first makes edits to plain, non-proxy entities count; only
                // Added, Modified and Deleted entries make this true.
                ChangeTracker.DetectChanges();
                return ObjectContext.ObjectStateManager.GetObjectStateEntries(EntityState.Added).Any()
                        || ObjectContext.ObjectStateManager.GetObjectStateEntries(EntityState.Modified).Any()
                        || ObjectContext.ObjectStateManager.GetObjectStateEntries(EntityState.Deleted).Any();
            }
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // WithOptional gives Collections a nullable device key.
            modelBuilder.Entity<Device>()
                .HasMany(b => b.Collections)
                .WithOptional(b => b.Device);

            // DeviceBook carries its own FilePath and KindleHashValue, so the device-book relation
            // is an explicit entity with two required ends instead of an implicit join table.
            modelBuilder.Entity<DeviceBook>()
                .HasKey(q => new { q.Device_Id, q.Book_Id });

            modelBuilder.Entity<DeviceBook>()
                .HasRequired(t => t.Device)
                .WithMany(t => t.DeviceBooks)
                .HasForeignKey(t => t.Device_Id);

            modelBuilder.Entity<DeviceBook>()
                .HasRequired(t => t.Book)
                .WithMany(t => t.DeviceBooks)
                .HasForeignKey(t => t.Book_Id);

            modelBuilder.Entity<Collection>()
                .HasMany(s => s.Books)
                .WithMany(a => a.Collections)
                .Map(m =>
                {
                    // The left key refers to Collection and the right key to Book, producing the
                    // columns Collection_Id and Book_Id.
                    m.MapLeftKey("Collection_Id");
                    m.MapRightKey("Book_Id");
                    m.ToTable("CollectionsBooks");
                });

            modelBuilder.Entity<EReader>()
                .HasRequired(s => s.Image)
                .WithMany(g => g.EReaders)
                .HasForeignKey(s => s.ImageId);

            // Every Device must point to an EReader through EReaderId, just as every EReader must
            // point to an Image above.
            modelBuilder.Entity<Device>()
                .HasRequired(s => s.EReader)
                .WithMany(g => g.Devices)
                .HasForeignKey(s => s.EReaderId);

            base.OnModelCreating(modelBuilder);
        }
    }
}
