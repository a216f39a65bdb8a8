/*
 * Splits Author names into separate first and last name columns, and adds author metadata to
 * Author and two author text columns to Book. The split runs in SQL after the columns exist.
 */
namespace SoltaRia.GALRILOR.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class GALRILOR6 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Author", "FirstName", c => c.String(maxLength: 255));
            AddColumn("dbo.Author", "LastName", c => c.String(nullable: false, maxLength: 255));
            AddColumn("dbo.Author", "Role", c => c.String(maxLength: 100));
            AddColumn("dbo.Author", "BirthDate", c => c.String(maxLength: 20));
            AddColumn("dbo.Author", "DeathDate", c => c.String(maxLength: 20));
            AddColumn("dbo.Author", "Link", c => c.String());
            AddColumn("dbo.Book", "AuthorsLine", c => c.String());
            AddColumn("dbo.Book", "AuthorsSort", c => c.String());

            // For each row, the text before the first comma becomes LastName. The text after it,
            // with commas removed and leading spaces trimmed, becomes FirstName. For example,
            // 'Doe, Jane, Jr.' gives LastName 'Doe' and FirstName 'Jane Jr.'. A name with no
            // comma, or one that starts with a comma, is kept whole as LastName with a null
            // FirstName.
            Sql(@"UPDATE [Author] 
SET[FirstName] =
CASE
WHEN LEN(REPLACE(SUBSTRING(Name, 1, CHARINDEX(',', Name)), ',', '')) = 0
THEN NULL
ELSE   LTRIM(REPLACE(SUBSTRING(Name, CHARINDEX(',', Name), LEN(Name)), ',', ''))
END
,[LastName] =
   CASE
   WHEN LEN(REPLACE(SUBSTRING(Name, 1, CHARINDEX(',', Name)), ',', '')) = 0
   THEN Name
   ELSE LTRIM(REPLACE(SUBSTRING(Name, 1, CHARINDEX(',', Name)), ',', ''))
   END");
        }
        
        /// <summary>
        /// Besides dropping every added column, Down makes Name required with a 255-character
        /// limit.
        /// </summary>
        public override void Down()
        {
            AlterColumn("dbo.Author", "Name", c => c.String(nullable: false, maxLength: 255));
            DropColumn("dbo.Book", "AuthorsSort");
            DropColumn("dbo.Book", "AuthorsLine");
            DropColumn("dbo.Author", "Link");
            DropColumn("dbo.Author", "DeathDate");
            DropColumn("dbo.Author", "BirthDate");
            DropColumn("dbo.Author", "Role");
            DropColumn("dbo.Author", "LastName");
            DropColumn("dbo.Author", "FirstName");
        }
    }
}
