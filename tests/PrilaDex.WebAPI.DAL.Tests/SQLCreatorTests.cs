/*
 * Exercises the loader that brings SQL modules up to their declared database version, against a
 * fake SQL helper that records each command and answers version lookups. TestSqlModule declares
 * version 3 and issues a comment command before and after each version it installs. Those markers
 * let the tests read the install order from the recorded commands. Loader builds a container
 * holding the HMF, FKF and test modules, with a given stored version for the test module only. The
 * last test checks the statements the trigger manager generates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.DAL.Interfaces;
using PrilaDex.WebAPI.DAL.SQLCreator;
using PrilaDex.WebAPI.DAL.SQLCreator.DataAdapters;
using PrilaDex.WebAPI.DAL.SQLCreator.Interfaces;
using PrilaDex.WebAPI.DAL.SQLCreator.Services;
using Unity;
using Xunit;

namespace PrilaDex.WebAPI.DAL.Tests
{
    public class TestSqlModule : ISQLModule, IBeforeAfterSqlInstallForVersion
    {
        public static readonly Guid Guid = new Guid("11111111-2222-3333-4444-555555555555");
        private readonly ISQLHelper sqlHelper;
        public TestSqlModule(ISQLHelper sqlHelper) { this.sqlHelper = sqlHelper; }
        /// <summary>
        /// The statements the tests expect for versions 1 to 3 come from scripts under this
        /// namespace.
        /// </summary>
        public string SQLFilesNamespace => "PrilaDex.WebAPI.DAL.Tests.SQL";
        public Guid ModuleGuid => Guid;
        /// <summary>
        /// The apostrophes matter: a test checks that the description is written as an N'' literal
        /// with doubled quotes.
        /// </summary>
        public string ModuleDescription => "Moduł 'testowy'";
        public Assembly Assembly => GetType().Assembly;
        public int DatabaseVersion => 3;
        public List<ISQLCreator> Creators => new List<ISQLCreator>();
        public enumSQLModuleType Type => enumSQLModuleType.webapi_module;
        /// <summary>
        /// The "-- before N" and "-- after N" commands serve as markers in the recorded command
        /// list; the tests find version boundaries by them.
        /// </summary>
        public void BeforeInstallForVersion(int version) => sqlHelper.ExecuteCommand($"-- before {version}");
        public void AfterInstallForVersion(int version) => sqlHelper.ExecuteCommand($"-- after {version}");
    }

    public class SQLCreatorTests
    {
        /// <summary>
        /// The fake answers only queries that name WS_ModuleVersions and the test module's guid,
        /// returning one row with the given version. Every other query gets null, so the HMF and
        /// FKF modules look not installed. Each call builds a fresh container and fake, so tests
        /// never share recorded commands.
        /// </summary>
        private static (SQLModuleLoader loader, FakeSqlHelper sql) Loader(int installed)
        {
            var sql = new FakeSqlHelper
            {
                Rows = text => text.Contains("WS_ModuleVersions") && text.Contains(TestSqlModule.Guid.ToString())
                    ? FakeSqlHelper.Table(new[] { "ModuleGuid", "Version" }, new object[] { TestSqlModule.Guid.ToString(), installed })
                    : null
            };
            var container = new UnityContainer();
            container.RegisterInstance<ISQLHelper>(sql);
            container.RegisterInstance<ILogService>(new FakeLog());
            container.RegisterType<IModuleSQLVersionDataAdapter, ModuleSQLVersionDataAdapter>();
            container.RegisterType<IProcedureCreator, ProcedureCreator>();
            // Registered under distinct names, so all three modules exist side by side as
            // ISQLModule.
            container.RegisterType<ISQLModule, HMFSQLCreatorModule>("HMF_SQLCreator");
            container.RegisterType<ISQLModule, FKFSQLCreatorModule>("FKF_SQLCreator");
            container.RegisterType<ISQLModule, TestSqlModule>("Test");
            container.RegisterSingleton<SQLModuleLoader>();
            return (container.Resolve<SQLModuleLoader>(), sql);
        }

        [Fact]
        public void Installs_missing_versions_in_order_and_records_each_version()
        {
            // Stored version 1 against a declared version 3, so versions 2 and 3 must run.
            var (loader, sql) = Loader(installed: 1);

            // Per the asserts, the HMF module gets a version row and the test module is upgraded,
            // while nothing for the FKF module is issued.
            loader.InitalizeDatabases(enumSQLModuleType.HM);

            // Normalises the log: version lookups are dropped, marker comments are kept, and each
            // version update becomes "version N". N is the single character after "SET [Version] =
            // " (16 characters), which only works for single-digit versions.
            var steps = sql.Commands.Where(c => !c.Contains("SELECT [ModuleGuid]")).Select(c =>
                c.StartsWith("--") ? c
                : c.Contains("UPDATE [dbo].[WS_ModuleVersions]") ? "version " + c.Substring(c.IndexOf("SET [Version] = ") + 16, 1)
                : c).ToList();
            var hmf = new HMFSQLCreatorModule().ModuleGuid.ToString();
            // The HMF module has no stored row, so it is inserted at version 1 with its
            // description.
            Assert.Contains(sql.Commands, c => c.Contains($"VALUES ('{hmf}', N'WebAPI Handel', 1)"));
            Assert.DoesNotContain(sql.Commands, c => c.Contains(new FKFSQLCreatorModule().ModuleGuid.ToString()));
            // Everything before the first "-- before" marker belongs to other modules and is
            // skipped.
            var test = steps.SkipWhile(s => !s.StartsWith("-- before")).ToList();
            // Each version is wrapped in its before/after markers and followed by its version
            // update. Version 2 drops a procedure and creates it again; version 3 inserts a row.
            Assert.Equal(new[]
            {
                "-- before 2",
                "DROP",
                "CREATE PROCEDURE [dbo].[essp_WS_Test_RetrieveAll] AS SELECT [Oid] FROM [dbo].[WS_Test]",
                "-- after 2",
                "version 2",
                "-- before 3",
                "INSERT INTO [dbo].[WS_Test] ([Oid]) VALUES (1)",
                "-- after 3",
                "version 3",
            }, test.Select(s => s.Contains("DROP PROCEDURE [dbo].[essp_WS_Test_RetrieveAll]") ? "DROP" : s));
            Assert.DoesNotContain(sql.Commands, c => c.Contains("DELETE FROM [dbo].[WS_Test]"));
            // The description reaches SQL with each apostrophe doubled inside the N'' literal.
            Assert.Contains(sql.Commands, c => c.Contains("N'Moduł ''testowy'''"));
        }

        [Fact]
        public void Fresh_database_runs_version_1_batches_split_on_GO_and_current_module_runs_nothing()
        {
            // Stored version 0, so installation starts at version 1.
            var (loader, sql) = Loader(installed: 0);
            loader.InitializeDatabase(new TestSqlModule(sql));
            // The version 1 script becomes two separate commands, so it is split into batches on
            // GO and each batch is executed on its own.
            Assert.Equal(new[] { "CREATE TABLE [dbo].[WS_Test] ([Oid] INT NOT NULL)", "CREATE INDEX [IX_WS_Test] ON [dbo].[WS_Test] ([Oid])" },
                sql.Commands.SkipWhile(c => c != "-- before 1").Skip(1).Take(2));

            // The stored version equals the declared one, so nothing should be installed.
            var (current, sql3) = Loader(installed: 3);
            current.InitializeDatabase(new TestSqlModule(sql3));
            // Only the version lookup itself is recorded.
            Assert.Single(sql3.Commands);
        }

        [Fact]
        public void TriggersManager_enables_and_disables_trigger_on_its_table()
        {
            var sql = new FakeSqlHelper();
            var manager = new TriggersManager(sql);

            // The third argument is schema.table. Each part is bracketed, and OBJECT_ID guards the
            // statement so that a missing trigger is skipped.
            manager.EnableTrigger("WS_TWLogs_AIU", "HM", "HM.TW");
            manager.DisableTrigger("WS_PCLogs_AIU", "SSCommon", "SSCommon.ProductClassification");

            Assert.Equal(new[]
            {
                "IF OBJECT_ID(N'[HM].[WS_TWLogs_AIU]', N'TR') IS NOT NULL ENABLE TRIGGER [HM].[WS_TWLogs_AIU] ON [HM].[TW];",
                "IF OBJECT_ID(N'[SSCommon].[WS_PCLogs_AIU]', N'TR') IS NOT NULL DISABLE TRIGGER [SSCommon].[WS_PCLogs_AIU] ON [SSCommon].[ProductClassification];",
            }, sql.Commands);
        }
    }
}
