/*
 * Checks the SQL that the card-index builder produces from filter criteria for the Products card
 * index, using a container from CardIndexFixture that holds a definition file and fake custom
 * fields. Each Build call returns a data query and a count query, each with its own parameter
 * list. The tests cover every operator, nested groups, sorting and paging, and the exceptions
 * raised for unknown columns or invalid values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Lorvomex.WebApi.Domain.DTOs;
using Lorvomex.WebApi.Infrastructure.Enums;
using Lorvomex.WebApi.Infrastructure.Models;
using Lorvomex.WebApi.Infrastructure.Services;
using Unity;
using Xunit;

namespace Lorvomex.WebApi.Infrastructure.Tests
{
    // PATCH Products/Filter i Find: CardIndexController -> FilterRepository -> builder
    public class CardIndexDynamicSqlBuilderServiceTests
    {
        /// <summary>
        /// Expected SQL joins its lines with the platform newline, as the builder's output does.
        /// </summary>
        private static readonly string NL = Environment.NewLine;
        /// <summary>
        /// Resolved once per test instance, each from a new container with its own definition file.
        /// </summary>
        private readonly ICardIndexDynamicSqlBuilderService _builder =
            CardIndexFixture.Create().Resolve<ICardIndexDynamicSqlBuilderService>();

        private static ColumnFilterCriteriaModel F(string column, OperatorValueEnum op, object value) =>
            new ColumnFilterCriteriaModel { ColumnName = column, Operator = op, Value = value };

        /// <summary>
        /// A group is a filter whose Operator is Multiple and whose Value is a nested criteria
        /// model; its filters are joined by the given operator inside parentheses.
        /// </summary>
        private static ColumnFilterCriteriaModel Group(GlobalOperatorValueEnum op, params ColumnFilterCriteriaModel[] filters) =>
            new ColumnFilterCriteriaModel { Operator = OperatorValueEnum.Multiple, Value = new DynamicFilterCriteriaModel { GlobalOperator = op, Filters = filters.ToList() } };

        /// <summary>
        /// User id 7 appears in the sp_SetAppUserID line that heads both queries.
        /// </summary>
        private Task<CardIndexQueryDefinition> Build(DynamicFilterCriteriaModel criteria) =>
            _builder.BuildAsync(criteria, 7, CardIndexMetadataModel.Products);

        [Fact]
        public async Task Where_EachOperator_TypedParameters()
        {
            var query = await Build(new DynamicFilterCriteriaModel
            {
                Filters = new List<ColumnFilterCriteriaModel>
                {
                    F("Name", OperatorValueEnum.Equals, " Ala "), F("Name", OperatorValueEnum.NotEqual, "Ola"),
                    F("Name", OperatorValueEnum.StartsWith, "Ko"), F("Name", OperatorValueEnum.EndsWith, "ek"),
                    F("Color", OperatorValueEnum.Contains, "%ot%"), F("Price", OperatorValueEnum.Less, "10"),
                    F("Price", OperatorValueEnum.LessOrEqual, "11"), F("Price", OperatorValueEnum.Greater, "1"),
                    F("Id", OperatorValueEnum.GreaterOrEqual, "2"), F("Color", OperatorValueEnum.Equal, null),
                    F("Name", OperatorValueEnum.NotEqual, ""),
                }
            });

            // Parameter names are built from the column, the nesting level and a running index;
            // Color is a custom field, so its column is CF_Color. Equal null becomes IS NULL and
            // NotEqual empty becomes <> '', neither with a parameter, so eleven filters give nine
            // parameters.
            var where = "WHERE Name = @Name_0_0 AND Name != @Name_0_1 AND Name Like @Name_0_2 AND Name Like @Name_0_3"
                + " AND CF_Color Like @CF_Color_0_4 AND Price < @Price_0_5 AND Price <= @Price_0_6 AND Price > @Price_0_7"
                + " AND Id >= @Id_0_8 AND CF_Color IS NULL  AND Name <> ''";
            Assert.Equal("EXEC SSCommon.sp_SetAppUserID @UserId = 7" + NL
                + "SELECT PCX.[Id], PCX.[Name], PCX.[Price], PCX.[CF_Color] [Color], PCX.[CF_Time] [Time]" + NL
                + "FROM HM.ProductsCardIndexView AS PCX" + NL + where, query.FullSql);
            Assert.Equal("EXEC SSCommon.sp_SetAppUserID @UserId = 7" + NL
                + "SELECT COUNT(*) FROM HM.ProductsCardIndexView AS PCX" + NL + where, query.CountingSql);

            // Values are trimmed (' Ala ' becomes 'Ala'); StartsWith and EndsWith add % on one
            // side, and a Contains value that already holds % stays as given.
            Assert.Equal(new object[] { "Ala", "Ola", "Ko%", "%ek", "%ot%", "10", "11", "1", "2" }, query.SqlParameters.Select(p => p.Value));
            // Parameter types follow the column types in the definition file: String to NVarChar,
            // Decimal to Decimal and Int32 to Int.
            Assert.Equal(new[] { SqlDbType.NVarChar, SqlDbType.Decimal, SqlDbType.Int },
                new[] { query.SqlParameters[0].SqlDbType, query.SqlParameters[5].SqlDbType, query.SqlParameters[8].SqlDbType });
            // The count query gets parameters with the same names but as separate objects, since
            // one SqlParameter cannot be added to two commands' parameter collections.
            Assert.Equal(query.SqlParameters.Select(p => p.ParameterName), query.CountingParameters.Select(p => p.ParameterName));
            Assert.All(query.SqlParameters, p => Assert.DoesNotContain(p, query.CountingParameters));
        }

        [Fact]
        public async Task Where_NestedGroupsOnOneColumn_UniqueParameterNames()
        {
            var query = await Build(new DynamicFilterCriteriaModel
            {
                GlobalOperator = GlobalOperatorValueEnum.AND,
                Filters = new List<ColumnFilterCriteriaModel>
                {
                    F("Price", OperatorValueEnum.GreaterOrEqual, "10"),
                    Group(GlobalOperatorValueEnum.OR, F("Name", OperatorValueEnum.StartsWith, "A"), F("Name", OperatorValueEnum.StartsWith, "B")),
                    Group(GlobalOperatorValueEnum.OR, F("Name", OperatorValueEnum.StartsWith, "C"),
                        Group(GlobalOperatorValueEnum.AND, F("Name", OperatorValueEnum.Contains, "x"))),
                }
            });

            // The index keeps running across groups while the level counts nesting: Price is level
            // 0 index 0, the first group is level 1 with indices 1 and 2, and the inner AND group
            // is level 2 with index 4.
            Assert.EndsWith(NL + "WHERE Price >= @Price_0_0 AND (Name Like @Name_1_1 OR Name Like @Name_1_2)"
                + " AND (Name Like @Name_1_3 OR (Name Like @Name_2_4))", query.CountingSql);
            var names = query.SqlParameters.Select(p => p.ParameterName).ToList();
            Assert.Equal(names.Count, names.Distinct().Count());
            Assert.Equal(new object[] { "10", "A%", "B%", "C%", "%x%" }, query.CountingParameters.Select(p => p.Value));
        }

        [Fact]
        public async Task OrderByAndPaging()
        {
            var query = await Build(new DynamicFilterCriteriaModel
            {
                Filters = new List<ColumnFilterCriteriaModel>(),
                OrderBy = new[] { "Name desc", "[Price]", "Id ", "[Id] ASC" },
                PageNumber = 3,
                PageSize = 20,
            });

            // Sort entries are trimmed and bare names bracketed, with desc written as DESC. Page 3
            // of 20 gives offset (3 - 1) * 20 = 40 and count 20, and the count query gets neither
            // the sort nor the paging parameters.
            Assert.EndsWith("FROM HM.ProductsCardIndexView AS PCX" + NL + "ORDER BY [Name] DESC, [Price], [Id], [Id] ASC" + NL
                + "OFFSET @rowsOffset ROWS" + NL + "FETCH NEXT @rowsCount ROWS ONLY", query.FullSql);
            Assert.Equal(new object[] { 40, 20 }, query.SqlParameters.Select(p => p.Value));
            Assert.Equal(new[] { "@rowsOffset", "@rowsCount" }, query.SqlParameters.Select(p => p.ParameterName));
            Assert.Empty(query.CountingParameters);
            Assert.DoesNotContain("ORDER BY", query.CountingSql);

            // bez sortowania: domyślnie po [ID], strona 100 wierszy
            query = await Build(new DynamicFilterCriteriaModel { Filters = new List<ColumnFilterCriteriaModel>(), PageNumber = 1 });
            // With no OrderBy and no PageSize the sort defaults to [ID] and a page holds 100 rows,
            // so page 1 starts at offset 0.
            Assert.EndsWith(NL + "ORDER BY [ID]" + NL + "OFFSET @rowsOffset ROWS" + NL + "FETCH NEXT @rowsCount ROWS ONLY", query.FullSql);
            Assert.Equal(new object[] { 0, 100 }, query.SqlParameters.Select(p => p.Value));
        }

        [Fact]
        public async Task RejectsUnknownColumnsSortAndLikeWithoutValue()
        {
            // Wraps bare filters in top-level criteria.
            Task Where(params ColumnFilterCriteriaModel[] f) => Build(new DynamicFilterCriteriaModel { Filters = f.ToList() });

            // Unknown columns fail with IndexOutOfRangeException, both at the top level and inside
            // a group. The same exception comes from a sort on the custom field Color and from an
            // unknown direction such as UP.
            await Assert.ThrowsAsync<IndexOutOfRangeException>(() => Where(F("Secret", OperatorValueEnum.Equal, "1")));
            await Assert.ThrowsAsync<IndexOutOfRangeException>(() => Where(Group(GlobalOperatorValueEnum.OR, F("Secret", OperatorValueEnum.Equal, "1"))));
            await Assert.ThrowsAsync<IndexOutOfRangeException>(() => Build(new DynamicFilterCriteriaModel { Filters = new List<ColumnFilterCriteriaModel>(), OrderBy = new[] { "Color" } }));
            await Assert.ThrowsAsync<IndexOutOfRangeException>(() => Build(new DynamicFilterCriteriaModel { Filters = new List<ColumnFilterCriteriaModel>(), OrderBy = new[] { "Name UP" } }));
            // Like operators need a non-empty value and Less rejects null, all with
            // ArgumentOutOfRangeException; Time is a TimeSpan custom field.
            await Assert.ThrowsAsync<ArgumentOutOfRangeException>(() => Where(F("Price", OperatorValueEnum.Contains, null)));
            await Assert.ThrowsAsync<ArgumentOutOfRangeException>(() => Where(F("Name", OperatorValueEnum.StartsWith, "")));
            await Assert.ThrowsAsync<ArgumentOutOfRangeException>(() => Where(F("Time", OperatorValueEnum.Contains, null)));
            await Assert.ThrowsAsync<ArgumentOutOfRangeException>(() => Where(F("Name", OperatorValueEnum.Less, null)));
        }
    }
}
