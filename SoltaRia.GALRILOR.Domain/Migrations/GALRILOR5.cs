/*
 * Moves per-book file data out of Book into a new BookFile table and adds three classification
 * columns to Book. Up runs in a fixed order: it adds the columns, creates BookFile, copies
 * existing values across with raw SQL, and only then drops the old Book columns, so no data is
 * read after its column is gone. Down drops the three added columns and the BookFile table.
 */
namespace SoltaRia.GALRILOR.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class GALRILOR5 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Book", "LCCN", c => c.String(maxLength: 30));
            AddColumn("dbo.Book", "LcCall", c => c.String(maxLength: 30));
            AddColumn("dbo.Book", "Dewey", c => c.String(maxLength: 30));
            CreateTable(
                "dbo.BookFile",
                c => new
                    {
                        BookFileId = c.Guid(nullable: false),
                        Path = c.String(),
                        Size = c.Long(nullable: false),
                        MD5 = c.String(maxLength: 32),
                        DriveId = c.Guid(nullable: false),
                        BookId = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.BookFileId)
                .ForeignKey("dbo.Drive", t => t.DriveId, cascadeDelete: true)
                .ForeignKey("dbo.Book", t => t.BookId, cascadeDelete: true)
                .Index(t => t.DriveId)
                .Index(t => t.BookId);
            
            // Each Book with both Location and DriveIdLocation set yields one BookFile row whose
            // BookFileId equals its BookId. Books missing either value get no row.
            Sql("INSERT INTO [BookFile] ([BookFileId] ,[Path] ,[Size] ,[DriveId] ,[BookId] ,[MD5]) SELECT  [BookId] ,[Location] ,[Size] ,[DriveIdLocation] ,[BookId] ,[MD5] FROM [Book] WHERE [Location] IS NOT NULL AND [DriveIdLocation] IS NOT NULL;");
            // The constraint on DriveIdLocation is dropped first because SQL Server will not drop
            // a column that a constraint still references.
            Sql("ALTER TABLE [Book] DROP CONSTRAINT [BookLocationDrive];");
            Sql("ALTER TABLE [Book] DROP COLUMN [DriveIdLocation];");

            // These drops must stay after the copy above, which still reads Location, Size and
            // MD5.
            DropColumn("dbo.Book", "Location");
            DropColumn("dbo.Book", "MD5");
            DropColumn("dbo.Book", "Size");
            DropColumn("dbo.Book", "Foreground");
            DropColumn("dbo.Book", "Background");
            DropColumn("dbo.Book", "Version");

        }
        
        public override void Down()
        {
            DropColumn("dbo.Book", "Dewey");
            DropColumn("dbo.Book", "LcCall");
            DropColumn("dbo.Book", "LCCN");
            DropForeignKey("dbo.BookFile", "BookId", "dbo.Book");
            DropForeignKey("dbo.BookFile", "DriveId", "dbo.Drive");
            DropIndex("dbo.BookFile", new[] { "BookId" });
            DropIndex("dbo.BookFile", new[] { "DriveId" });
            DropTable("dbo.BookFile");
        }
    }
}
