DELETE FROM [dbo].[WS_Test]
