/*
 * Stores one version row per module GUID. Every read and write is sent as a single batch that
 * starts with a CREATE TABLE guarded by OBJECT_ID, so the table appears on first use without a
 * separate setup step.
 */
using System;
using System.Linq;
using PrilaDex.WebAPI.DAL.Adapters;
using PrilaDex.WebAPI.DAL.Interfaces;
using PrilaDex.WebAPI.DAL.SQLCreator.Interfaces;
using PrilaDex.WebAPI.DAL.SQLCreator.Objects;
using Unity;

namespace PrilaDex.WebAPI.DAL.SQLCreator.DataAdapters
{
    /// <summary>
    /// Wersje bazy danych modułów w tabeli dbo.WS_ModuleVersions (tworzonej przy pierwszym użyciu).
    /// </summary>
    public class ModuleSQLVersionDataAdapter : BaseReadOnlyDataAdapter<ModuleSQLVersionModel>, IModuleSQLVersionDataAdapter
    {
        public ModuleSQLVersionDataAdapter(IUnityContainer unityContainer, ISQLHelper sqlHelper)
            : base(unityContainer, sqlHelper)
        {
        }

        private string Table => "[" + ClassDefinition.Schema + "].[" + ClassDefinition.TableName + "]";

        /// <summary>
        /// Environment.NewLine separates the creation statement from the statement that follows it
        /// in the same batch.
        /// </summary>
        private string CreateTableCommand =>
            $"IF OBJECT_ID(N'{Table}', N'U') IS NULL CREATE TABLE {Table} (" +
            "[ModuleGuid] UNIQUEIDENTIFIER NOT NULL PRIMARY KEY, [ModuleDescription] NVARCHAR(255) NULL, " +
            "[Version] INT NOT NULL, [ModifiedAt] DATETIME NOT NULL DEFAULT (GETDATE()));" + Environment.NewLine;

        public int GetVersion(Guid moduleGuid)
        {
            var command = CreateTableCommand +
                $"SELECT [ModuleGuid], [ModuleDescription], [Version], [ModifiedAt] FROM {Table} WHERE [ModuleGuid] = '{moduleGuid}';";
            // DefaultIfEmpty(0).Max() gives 0 for a module with no row and the stored version
            // otherwise.
            return GetList<ModuleSQLVersionModel>(command).Select(x => x.Version).DefaultIfEmpty(0).Max();
        }

        public void SetVersion(Guid moduleGuid, string moduleDescription, int version)
        {
            // A null description is stored as empty text, and apostrophes are doubled for the N''
            // literal.
            var description = (moduleDescription ?? string.Empty).Replace("'", "''");
            // An existing row is updated with a fresh ModifiedAt. A new row takes ModifiedAt from
            // the column default.
            SQLHelper.ExecuteCommand(CreateTableCommand +
                $"IF EXISTS (SELECT 1 FROM {Table} WHERE [ModuleGuid] = '{moduleGuid}') " +
                $"UPDATE {Table} SET [Version] = {version}, [ModuleDescription] = N'{description}', [ModifiedAt] = GETDATE() WHERE [ModuleGuid] = '{moduleGuid}' " +
                $"ELSE INSERT INTO {Table} ([ModuleGuid], [ModuleDescription], [Version]) VALUES ('{moduleGuid}', N'{description}', {version});");
        }
    }
}
