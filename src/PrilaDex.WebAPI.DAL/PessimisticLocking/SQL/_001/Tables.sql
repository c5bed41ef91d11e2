IF OBJECT_ID(N'[dbo].[WS_BlockedObjectTypes]', N'U') IS NULL
CREATE TABLE [dbo].[WS_BlockedObjectTypes] (
    [Oid] INT IDENTITY(1, 1) NOT NULL PRIMARY KEY,
    [TypeName] NVARCHAR(400) NOT NULL UNIQUE
);
GO
IF OBJECT_ID(N'[dbo].[WS_BlockedObjects]', N'U') IS NULL
CREATE TABLE [dbo].[WS_BlockedObjects] (
    [Oid] INT IDENTITY(1, 1) NOT NULL PRIMARY KEY,
    [TypeOid] INT NOT NULL REFERENCES [dbo].[WS_BlockedObjectTypes] ([Oid]),
    [ObjectOid] INT NOT NULL,
    [SessionGuid] UNIQUEIDENTIFIER NULL,
    [BlockedAt] DATETIME NOT NULL DEFAULT (GETDATE()),
    CONSTRAINT [UQ_WS_BlockedObjects] UNIQUE ([TypeOid], [ObjectOid])
);
GO
