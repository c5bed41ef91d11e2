/*
 * Tests BaseReadOnlyDataAdapter over FakeSqlHelper. TestModel names the table WS_Test, so the
 * adapter calls dbo.essp_WS_Test_RetrieveAll and dbo.essp_WS_Test_Retrieve, and the rows the fake
 * returns are mapped onto model properties. TestDataAdapter exposes the protected schema and the
 * text-query path, and the last test resolves an adapter through an open generic factory
 * registration.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PrilaDex.WebAPI.DAL.Adapters;
using PrilaDex.WebAPI.DAL.Attributes;
using PrilaDex.WebAPI.DAL.Interfaces;
using Unity;
using Xunit;

namespace PrilaDex.WebAPI.DAL.Tests
{
    /// <summary>
    /// The value 2 lets the short 2 in a result column map to Service.
    /// </summary>
    public enum TestKind { None = 0, Service = 2 }

    [ClassDefinition(TableName = "WS_Test")]
    public class TestModel : IReadModel
    {
        public int Oid { get; set; }
        public string Code { get; set; }
        /// <summary>
        /// This property is filled from column nazwa rather than from Name.
        /// </summary>
        [PropertyDefinition(FieldName = "nazwa")] public string Name { get; set; }
        public TestKind Kind { get; set; }
        public decimal? Price { get; set; }
        public bool Active { get; set; }
        public DateTime? ModifiedAt { get; set; }
        public Guid UnitGuid { get; set; }
        /// <summary>
        /// No column supplies this property, so it keeps its initializer value.
        /// </summary>
        public string NotInResult { get; set; } = "default";
    }

    public class TestDataAdapter : BaseReadOnlyDataAdapter<TestModel>
    {
        public TestDataAdapter(IUnityContainer unityContainer, ISQLHelper sqlHelper) : base(unityContainer, sqlHelper) { }
        public string Schema => ClassDefinition.Schema;
        public List<TestModel> ByText(string sql) => GetList<TestModel>(sql);
    }

    public class DataAdapterTests
    {
        private static readonly Guid unit = Guid.NewGuid();

        [Fact]
        public void GetList_fills_models_from_rows_by_column_name_and_converts_types()
        {
            // Column CODE still fills Code, and Extra has no property and is ignored. Int 1 and 0
            // become true and false, and DBNull leaves nullable and string properties null.
            var sql = new FakeSqlHelper
            {
                Rows = sp => FakeSqlHelper.Table(new[] { "Oid", "CODE", "nazwa", "Kind", "Price", "Active", "ModifiedAt", "UnitGuid", "Extra" },
                    new object[] { 5, "T1", "Towar", (short)2, 12.50m, 1, DBNull.Value, unit, "x" },
                    new object[] { 6, "T2", DBNull.Value, (short)0, DBNull.Value, 0, new DateTime(2024, 1, 2), unit, "y" })
            };
            var adapter = new TestDataAdapter(new UnityContainer(), sql);

            var list = adapter.GetList();

            Assert.Equal("dbo.essp_WS_Test_RetrieveAll", sql.Calls.Single().Name);
            Assert.Equal("dbo", adapter.Schema);
            Assert.Equal(2, list.Count);
            var first = list[0];
            Assert.Equal((5, "T1", "Towar", TestKind.Service, 12.50m, true, unit), (first.Oid, first.Code, first.Name, first.Kind, first.Price.Value, first.Active, first.UnitGuid));
            Assert.Null(first.ModifiedAt);
            Assert.Equal("default", first.NotInResult);
            Assert.Null(list[1].Name);
            Assert.Null(list[1].Price);
            Assert.Equal(new DateTime(2024, 1, 2), list[1].ModifiedAt);
        }

        [Fact]
        public void GetObject_calls_Retrieve_with_Oid_and_returns_null_without_rows()
        {
            // Without Rows the fake returns no table, so GetObject finds no row and returns null.
            var sql = new FakeSqlHelper();
            var adapter = new TestDataAdapter(new UnityContainer(), sql);

            Assert.Null(adapter.GetObject(7));
            var call = sql.Calls.Single();
            Assert.Equal("dbo.essp_WS_Test_Retrieve", call.Name);
            Assert.Equal(("@Oid", (object)7), (call.Parameters.Single().ParameterName, call.Parameters.Single().Value));
        }

        [Fact]
        public void GetList_by_text_runs_the_batch_as_command_and_gives_empty_list_without_result()
        {
            var sql = new FakeSqlHelper();
            // The text is passed on unchanged as one command, and a missing result gives an empty
            // list rather than null.
            var list = new TestDataAdapter(new UnityContainer(), sql).ByText("CREATE TABLE #T (Oid INT); exec dbo.x;");
            Assert.Empty(list);
            Assert.Equal("CREATE TABLE #T (Oid INT); exec dbo.x;", sql.Commands.Single());
        }

        [Fact]
        public void Open_generic_registration_builds_adapter_as_the_server_registers_it()
        {
            var container = new UnityContainer();
            var sql = new FakeSqlHelper();
            container.RegisterInstance<ISQLHelper>(sql);
            // Unity passes the closed type being resolved, here
            // BaseReadOnlyDataAdapter<TestModel>, and Activator calls its (container, ISQLHelper)
            // constructor.
            container.RegisterFactory(typeof(BaseReadOnlyDataAdapter<>), (con, type, name) => Activator.CreateInstance(type, con, con.Resolve<ISQLHelper>()));

            var adapter = container.Resolve<BaseReadOnlyDataAdapter<TestModel>>();
            adapter.GetObject(1);

            Assert.Equal("dbo.essp_WS_Test_Retrieve", sql.Calls.Single().Name);
        }
    }
}
