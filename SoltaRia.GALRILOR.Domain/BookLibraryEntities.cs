/*
 * Entity Framework context for the book library, stored in a SQL Server Compact file. Opening it
 * with a connection string first compares the stored model with the code model. A file without
 * model metadata is copied to a backup, and a file that does not match the model is migrated.
 * After migration, any index on Author.Name is dropped and that column is set to nvarchar(255).
 * OnModelCreating splits the Book table between Book and BookFull and names the join tables.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Migrations;
using System.Data.Entity.ModelConfiguration.Configuration;
using System.IO;
using System.Linq;
using SoltaRia.GALRILOR.Domain;
using SoltaRia.GALRILOR.Domain.Data;
using SoltaRia.GALRILOR.Domain.Migrations;

namespace SoltaRia.GALRILOR.Domain
{
	public class BookLibraryEntities: DbContext
	{
		/// <summary>
		/// Uses the fixed connection string and goes straight to the base constructor, so this path
		/// runs no compatibility check, backup or migration.
		/// </summary>
		public BookLibraryEntities() : base(BookLibraryEntities.connectionString) { }

		private const string connectionString = "Data Source=e:\\Programming\\RealProjects\\Torlafen Ebooks Manager\\SoltaRia.GALRILOR.Domain\\newlibrary2.sdf;Max Database Size=2000";

		public BookLibraryEntities(string connection) : base(connection)
		{
			this.IsCompatible = false;
			try
			{
				// With true, a database that has no model metadata throws NotSupportedException
				// instead of returning false. That path makes a backup and then falls through to
				// migration, because IsCompatible is still false; a backup that fails stops the
				// opening before anything is migrated.
				this.IsCompatible = this.Database.CompatibleWithModel(true);
			}
			catch (NotSupportedException)
			{
				try
				{
					// Path.ChangeExtension swaps the last extension, so library.sdf is copied to
					// library.backup.sdf, overwriting any earlier backup with that name.
					var backup = Path.ChangeExtension(this.Database.Connection.DataSource, ".backup.sdf");
					File.Copy(this.Database.Connection.DataSource, backup, true);
				}
				catch (Exception e)
				{
					string s = e.Message;
					throw;
				}
			}
			if (!this.IsCompatible)
			{
				Configuration configuration = new Configuration();
				// Points the migrator at this same connection with the SQL Server Compact 4.0
				// provider, so Update migrates this file and not the configuration's default
				// target.
				configuration.TargetDatabase = new DbConnectionInfo(connection, "System.Data.SqlServerCe.4.0");
				new DbMigrator(configuration).Update();
				// Takes the name of the first index on Author.Name, or null when there is none;
				// the async query is waited on synchronously through Result.
				string result = this.Database.SqlQuery<string>("SELECT INDEX_NAME FROM INFORMATION_SCHEMA.INDEXES WHERE TABLE_NAME = 'Author' AND COLUMN_NAME='Name'", new object[0]).FirstOrDefaultAsync().Result;
				if (!string.IsNullOrEmpty(result))
				{
					// Any ] in the index name is doubled so it stays inside the bracketed
					// identifier; the column is retyped only when an index was found, after that
					// index is dropped.
					this.Database.ExecuteSqlCommand(string.Format("ALTER TABLE[Author] DROP CONSTRAINT[{0}];", result.Replace("]", "]]")), new object[0]);
					this.Database.ExecuteSqlCommand("ALTER TABLE Author ALTER COLUMN Name nvarchar(255);", new object[0]);
				}
			}
			// Passing true makes the initializer run for this context even if it has already run
			// in this application domain.
			this.Database.Initialize(true);
		}

		/// <summary>
		/// True only when the opening check found the database matching the model; it stays false
		/// after a migration has run.
		/// </summary>
		public bool IsCompatible { get; set; }

		protected override void OnModelCreating(DbModelBuilder modelBuilder)
		{
			// Book and BookFull share the BookId key and the Book table, so one row is split
			// across two entities; Book is the principal of the required one-to-one link, and
			// deleting it cascades to BookFull.
			modelBuilder.Entity<BookFull>().HasKey<Guid>((BookFull g) => g.BookId);
			modelBuilder.Entity<Book>().HasKey<Guid>((Book g) => g.BookId).HasRequired<BookFull>(a => a.BookFull).WithRequiredPrincipal(t => t.Book).WillCascadeOnDelete(true);
			modelBuilder.Entity<Book>().ToTable("Book");
			modelBuilder.Entity<BookFull>().ToTable("Book");
			// Each many-to-many link gets its own join table, keyed by BookId plus the id of the
			// other side.
			modelBuilder.Entity<Book>().HasMany<Author>((Book s) => s.Authors).WithMany((Author a) => a.Books).Map(delegate(ManyToManyAssociationMappingConfiguration m)
			{
				m.MapLeftKey(new string[]
				{
					"BookId"
				});
				m.MapRightKey(new string[]
				{
					"AuthorId"
				});
				m.ToTable("AuthorBook");
			});
			modelBuilder.Entity<Book>().HasMany<Genre>((Book s) => s.Genres).WithMany((Genre a) => a.Books).Map(delegate(ManyToManyAssociationMappingConfiguration m)
			{
				m.MapLeftKey(new string[]
				{
					"BookId"
				});
				m.MapRightKey(new string[]
				{
					"GenreId"
				});
				m.ToTable("GenreBook");
			});
			modelBuilder.Entity<Book>().HasMany<Tag>((Book s) => s.Tags).WithMany((Tag a) => a.Books).Map(delegate(ManyToManyAssociationMappingConfiguration m)
			{
				m.MapLeftKey(new string[]
				{
					"BookId"
				});
				m.MapRightKey(new string[]
				{
					"TagId"
				});
				m.ToTable("TagBook");
			});
			// Every BookFile needs exactly one Book and one Drive, so both foreign keys are
			// required.
			modelBuilder.Entity<Book>().HasMany<BookFile>((Book b) => b.BookFiles).WithRequired((BookFile f) => f.Book);
			modelBuilder.Entity<BookFile>().HasRequired<Drive>((BookFile b) => b.Drive).WithMany((Drive f) => f.BookFiles);
			base.OnModelCreating(modelBuilder);
		}

		public bool HasChanges
		{
			get
			{
				// Detecting changes first turns unnoticed edits on tracked entities into Modified
				// entries, which the state queries below would otherwise miss.
				base.ChangeTracker.DetectChanges();
				var added = (from obj in this.ObjectContext.ObjectStateManager.GetObjectStateEntries(EntityState.Added)
					      select obj);
				var modified = (from obj in this.ObjectContext.ObjectStateManager.GetObjectStateEntries(EntityState.Modified)
					       select obj);
				var deleted = (from obj in this.ObjectContext.ObjectStateManager.GetObjectStateEntries(EntityState.Deleted)
					       select obj);
				return added.Any<ObjectStateEntry>() || modified.Any<ObjectStateEntry>() || deleted.Any<ObjectStateEntry>();
			}
		}

		public System.Data.Entity.Core.Objects.ObjectContext ObjectContext
		{
			get
			{
				return ((IObjectContextAdapter)this).ObjectContext;
			}
		}

		public virtual DbSet<Drive> Drives
		{
			get; set;
		}

		public virtual DbSet<Book> Books
		{
			get; set;
		}

		public virtual DbSet<BookFull> BookFullSet
		{
			get; set;
		}

		public virtual DbSet<Genre> Genres
		{
			get; set;
		}

		public virtual DbSet<Author> Authors
		{
			get; set;
		}

		public virtual DbSet<Publisher> Publishers
		{
			get; set;
		}

		public virtual DbSet<Tag> Tags
		{
			get; set;
		}

		public virtual DbSet<Series> Series
		{
			get; set;
		}

		public virtual DbSet<BookFile> BookFiles
		{
			get; set;
		}
	}
}
