namespace PrilaDex.WebAPI.Module.Products.SQL._024
{
    /// <summary>
    /// Skrypty uruchamiane po instalacji wersji 24 bazy modułu.
    /// </summary>
    public static class Scripts
    {
        /// <summary>
        /// Usuwa z logu zmian towarów wpisy obiektów, które nie są kartotekami towarów (zachowuje wpisy usunięć).
        /// </summary>
        public const string DeleteNonProductsFromTWLogs = @"
IF OBJECT_ID('dbo.WS_TWLogs') IS NOT NULL
    DELETE l FROM dbo.WS_TWLogs l
    WHERE l.ModifyKind <> 2 AND NOT EXISTS (SELECT 1 FROM HM.TW t WHERE t.id = l.Oid);";
    }
}
