-- The tables of a new library, at the model of the last migration (GALRILOR6).
CREATE TABLE [Drive] (
    [DriveId] uniqueidentifier NOT NULL PRIMARY KEY,
    [Serial] nvarchar(100), [Name] nvarchar(100), [Letter] nvarchar(100), [Type] nvarchar(100));
CREATE TABLE [Publisher] (
    [PublisherId] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(255) NOT NULL, [Image] image, [About] ntext);
CREATE TABLE [Series] (
    [SeriesId] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(255) NOT NULL, [Image] image, [About] ntext);
CREATE TABLE [Tag] (
    [TagId] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(255) NOT NULL, [Image] image, [About] ntext);
CREATE TABLE [Genre] (
    [GenreId] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(255) NOT NULL, [Image] image, [About] ntext,
    [ParentGenreId] uniqueidentifier REFERENCES [Genre] ([GenreId]));
CREATE TABLE [Author] (
    [AuthorId] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(255), [FirstName] nvarchar(255), [LastName] nvarchar(255) NOT NULL,
    [Role] nvarchar(100), [BirthDate] nvarchar(20), [DeathDate] nvarchar(20),
    [Link] ntext, [Image] image, [About] ntext);
CREATE TABLE [Book] (
    [BookId] uniqueidentifier NOT NULL PRIMARY KEY,
    [PublisherId] uniqueidentifier REFERENCES [Publisher] ([PublisherId]),
    [SeriesId] uniqueidentifier REFERENCES [Series] ([SeriesId]),
    [Title] nvarchar(255) NOT NULL, [SubTitle] nvarchar(255), [PublishDate] datetime,
    [Language] nvarchar(40), [Pages] int NOT NULL, [ISBN10] nvarchar(20), [ISBN13] nvarchar(20),
    [Binding] nvarchar(100), [Edition] smallint, [Height] float, [Width] float, [Lenght] float,
    [Weight] nvarchar(100), [Price] nvarchar(10), [Link] ntext, [FrontCover] ntext, [BackCover] ntext,
    [DateAdd] datetime, [DateLastAccess] datetime, [Rating] smallint,
    [LCCN] ntext, [LcCall] ntext, [Dewey] ntext,
    [Custom1] ntext, [Custom2] ntext, [Custom3] ntext, [Custom4] ntext, [Custom5] ntext,
    [DriveIdFrontCover] uniqueidentifier REFERENCES [Drive] ([DriveId]),
    [DriveIdBackCover] uniqueidentifier REFERENCES [Drive] ([DriveId]),
    [AuthorsLine] ntext, [AuthorsSort] ntext, [Thumb] image, [TOC] ntext, [Description] ntext);
CREATE TABLE [BookFile] (
    [BookFileId] uniqueidentifier NOT NULL PRIMARY KEY,
    [Path] ntext, [Size] integer, [MD5] nvarchar(32),
    [DriveId] uniqueidentifier NOT NULL REFERENCES [Drive] ([DriveId]) ON DELETE CASCADE,
    [BookId] uniqueidentifier NOT NULL REFERENCES [Book] ([BookId]) ON DELETE CASCADE);
CREATE TABLE [AuthorBook] (
    [BookId] uniqueidentifier NOT NULL REFERENCES [Book] ([BookId]) ON DELETE CASCADE,
    [AuthorId] uniqueidentifier NOT NULL REFERENCES [Author] ([AuthorId]) ON DELETE CASCADE,
    PRIMARY KEY ([BookId], [AuthorId]));
CREATE TABLE [GenreBook] (
    [BookId] uniqueidentifier NOT NULL REFERENCES [Book] ([BookId]) ON DELETE CASCADE,
    [GenreId] uniqueidentifier NOT NULL REFERENCES [Genre] ([GenreId]) ON DELETE CASCADE,
    PRIMARY KEY ([BookId], [GenreId]));
CREATE TABLE [TagBook] (
    [BookId] uniqueidentifier NOT NULL REFERENCES [Book] ([BookId]) ON DELETE CASCADE,
    [TagId] uniqueidentifier NOT NULL REFERENCES [Tag] ([TagId]) ON DELETE CASCADE,
    PRIMARY KEY ([BookId], [TagId]));
CREATE TABLE [__MigrationHistory] (
    [MigrationId] nvarchar(150) NOT NULL, [ContextKey] nvarchar(300) NOT NULL,
    [Model] image NOT NULL, [ProductVersion] nvarchar(32) NOT NULL,
    PRIMARY KEY ([MigrationId], [ContextKey]));
