INSERT INTO [dbo].[WS_Test] ([Oid]) VALUES (1)
