using System.Linq;
using PrilaDex.WebAPI.DAL.Interfaces;
using PrilaDex.WebAPI.DAL.SQLCreator.Interfaces;

namespace PrilaDex.WebAPI.DAL.SQLCreator.Services
{
    /// <summary>
    /// Włącza i wyłącza triggery (ENABLE/DISABLE TRIGGER) na tabelach bazy danych modułu; trigger nieistniejący w bazie jest pomijany.
    /// </summary>
    public class TriggersManager : ITriggersManager
    {
        private readonly ISQLHelper sqlHelper;

        public TriggersManager(ISQLHelper sqlHelper)
        {
            this.sqlHelper = sqlHelper;
        }

        public void EnableTrigger(string name, string scheme, string table)
        {
            sqlHelper.ExecuteCommand(Command("ENABLE", name, scheme, table));
        }

        public void DisableTrigger(string name, string scheme, string table)
        {
            sqlHelper.ExecuteCommand(Command("DISABLE", name, scheme, table));
        }

        private static string Command(string action, string name, string scheme, string table)
        {
            var trigger = ProcedureCreator.QuoteName(scheme) + "." + ProcedureCreator.QuoteName(name);
            // Moduły podają tabelę ze schematem ("HM.TW"), tak jak atrybuty SyncTrigger.
            var tableName = table.Contains(".") ? table : scheme + "." + table;
            return $"IF OBJECT_ID(N'{trigger.Replace("'", "''")}', N'TR') IS NOT NULL " +
                   $"{action} TRIGGER {trigger} ON {string.Join(".", tableName.Split('.').Select(ProcedureCreator.QuoteName))};";
        }
    }
}
