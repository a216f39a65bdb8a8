-- Kindlian's library database, as KindlianContext maps it. A new library file is made from this.
CREATE TABLE Images (
    ImageId uniqueidentifier NOT NULL PRIMARY KEY,
    ImageByte blob
);
CREATE TABLE EReaders (
    Id uniqueidentifier NOT NULL PRIMARY KEY,
    SerialPrefix nvarchar UNIQUE,
    Name nvarchar,
    Year nvarchar,
    ImageId uniqueidentifier NOT NULL REFERENCES Images (ImageId),
    Number int NOT NULL,
    IsKindle bit NOT NULL,
    IsCanSyncCollections bit NOT NULL,
    IsSyncCollections bit NOT NULL,
    Notes nvarchar
);
CREATE TABLE Devices (
    Id uniqueidentifier NOT NULL PRIMARY KEY,
    Name nvarchar NOT NULL UNIQUE,
    Serial nvarchar,
    Model nvarchar,
    EReaderId uniqueidentifier NOT NULL REFERENCES EReaders (Id),
    SizeRaw nvarchar,
    FreeSpaceRaw nvarchar,
    Letter nvarchar,
    FileDataTypeRow blob,
    BookDirectory nvarchar
);
CREATE TABLE Books (
    Id uniqueidentifier NOT NULL PRIMARY KEY,
    Title nvarchar,
    Author nvarchar,
    FilePath nvarchar,
    CoverPath nvarchar,
    DateAdd datetime NOT NULL,
    Description nvarchar,
    Rating int NOT NULL,
    IsDRM bit NOT NULL,
    Series nvarchar,
    SeriesNumber int NOT NULL,
    IsDownloaded bit NOT NULL,
    SizeRaw nvarchar
);
CREATE TABLE Collections (
    Id uniqueidentifier NOT NULL PRIMARY KEY,
    Name nvarchar NOT NULL,
    Device_Id uniqueidentifier REFERENCES Devices (Id) ON DELETE CASCADE
);
CREATE TABLE DeviceBooks (
    Device_Id uniqueidentifier NOT NULL REFERENCES Devices (Id) ON DELETE CASCADE,
    Book_Id uniqueidentifier NOT NULL REFERENCES Books (Id) ON DELETE CASCADE,
    FilePath nvarchar,
    KindleHashValue nvarchar,
    PRIMARY KEY (Device_Id, Book_Id)
);
CREATE TABLE CollectionsBooks (
    Collection_Id uniqueidentifier NOT NULL REFERENCES Collections (Id) ON DELETE CASCADE,
    Book_Id uniqueidentifier NOT NULL REFERENCES Books (Id) ON DELETE CASCADE,
    PRIMARY KEY (Collection_Id, Book_Id)
);

-- The reader models Kindlian knows, by the first characters of their serial numbers; they share
-- a blank picture.
INSERT INTO Images (ImageId, ImageByte) VALUES ('00000000-0000-0000-0000-000000000001', NULL);
INSERT INTO EReaders (Id, SerialPrefix, Name, Year, ImageId, Number, IsKindle, IsCanSyncCollections, IsSyncCollections) VALUES ('00000000-0000-0000-0000-000000000100', 'B001', 'Kindle', '2007', '00000000-0000-0000-0000-000000000001', 1, 1, 0, 0);
INSERT INTO EReaders (Id, SerialPrefix, Name, Year, ImageId, Number, IsKindle, IsCanSyncCollections, IsSyncCollections) VALUES ('00000000-0000-0000-0000-000000000101', 'B002', 'Kindle 2', '2009', '00000000-0000-0000-0000-000000000001', 2, 1, 1, 0);
INSERT INTO EReaders (Id, SerialPrefix, Name, Year, ImageId, Number, IsKindle, IsCanSyncCollections, IsSyncCollections) VALUES ('00000000-0000-0000-0000-000000000102', 'B003', 'Kindle 2 International', '2009', '00000000-0000-0000-0000-000000000001', 3, 1, 1, 0);
INSERT INTO EReaders (Id, SerialPrefix, Name, Year, ImageId, Number, IsKindle, IsCanSyncCollections, IsSyncCollections) VALUES ('00000000-0000-0000-0000-000000000103', 'B004', 'Kindle DX', '2009', '00000000-0000-0000-0000-000000000001', 4, 1, 1, 0);
INSERT INTO EReaders (Id, SerialPrefix, Name, Year, ImageId, Number, IsKindle, IsCanSyncCollections, IsSyncCollections) VALUES ('00000000-0000-0000-0000-000000000104', 'B005', 'Kindle DX International', '2010', '00000000-0000-0000-0000-000000000001', 5, 1, 1, 0);
INSERT INTO EReaders (Id, SerialPrefix, Name, Year, ImageId, Number, IsKindle, IsCanSyncCollections, IsSyncCollections) VALUES ('00000000-0000-0000-0000-000000000105', 'B009', 'Kindle DX Graphite', '2010', '00000000-0000-0000-0000-000000000001', 6, 1, 1, 0);
INSERT INTO EReaders (Id, SerialPrefix, Name, Year, ImageId, Number, IsKindle, IsCanSyncCollections, IsSyncCollections) VALUES ('00000000-0000-0000-0000-000000000106', 'B006', 'Kindle Keyboard 3G', '2010', '00000000-0000-0000-0000-000000000001', 7, 1, 1, 0);
INSERT INTO EReaders (Id, SerialPrefix, Name, Year, ImageId, Number, IsKindle, IsCanSyncCollections, IsSyncCollections) VALUES ('00000000-0000-0000-0000-000000000107', 'B008', 'Kindle Keyboard Wi-Fi', '2010', '00000000-0000-0000-0000-000000000001', 8, 1, 1, 0);
INSERT INTO EReaders (Id, SerialPrefix, Name, Year, ImageId, Number, IsKindle, IsCanSyncCollections, IsSyncCollections) VALUES ('00000000-0000-0000-0000-000000000108', 'B00E', 'Kindle 4', '2011', '00000000-0000-0000-0000-000000000001', 9, 1, 1, 0);
INSERT INTO EReaders (Id, SerialPrefix, Name, Year, ImageId, Number, IsKindle, IsCanSyncCollections, IsSyncCollections) VALUES ('00000000-0000-0000-0000-000000000109', 'B00F', 'Kindle Touch 3G', '2011', '00000000-0000-0000-0000-000000000001', 10, 1, 1, 0);
INSERT INTO EReaders (Id, SerialPrefix, Name, Year, ImageId, Number, IsKindle, IsCanSyncCollections, IsSyncCollections) VALUES ('00000000-0000-0000-0000-00000000010a', 'B011', 'Kindle Touch', '2011', '00000000-0000-0000-0000-000000000001', 11, 1, 1, 0);
INSERT INTO EReaders (Id, SerialPrefix, Name, Year, ImageId, Number, IsKindle, IsCanSyncCollections, IsSyncCollections) VALUES ('00000000-0000-0000-0000-00000000010b', 'B024', 'Kindle Paperwhite', '2012', '00000000-0000-0000-0000-000000000001', 12, 1, 1, 0);
