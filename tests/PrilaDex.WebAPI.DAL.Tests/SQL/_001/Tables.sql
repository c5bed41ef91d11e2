CREATE TABLE [dbo].[WS_Test] ([Oid] INT NOT NULL)
GO
-- komentarz
GO
CREATE INDEX [IX_WS_Test] ON [dbo].[WS_Test] ([Oid])
