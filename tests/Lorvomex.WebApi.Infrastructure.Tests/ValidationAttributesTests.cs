/*
 * Checks the data-annotation rules of the filter criteria model by running the standard validator
 * over hand-built models and comparing only the member names of the errors it reports. Criteria
 * and F build models with a fixed column name. The CriteriaExt extensions change an existing model
 * in place and return it, so calls can be chained.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Lorvomex.WebApi.Infrastructure.Enums;
using Lorvomex.WebApi.Infrastructure.Models;
using Xunit;

namespace Lorvomex.WebApi.Infrastructure.Tests
{
    // Walidacja treści PATCH Filter (model wiązany przez DynamicFilterCriteriaModelBinder)
    public class ValidationAttributesTests
    {
        /// <summary>
        /// Gathers every error with all property attributes checked, not only Required ones, and
        /// flattens their member names. An error that names no member adds nothing, so an assertion
        /// of exactly one name means exactly one named error.
        /// </summary>
        private static List<string> Validate(DynamicFilterCriteriaModel model)
        {
            var results = new List<ValidationResult>();
            Validator.TryValidateObject(model, new ValidationContext(model), results, validateAllProperties: true);
            return results.SelectMany(r => r.MemberNames).ToList();
        }

        private static DynamicFilterCriteriaModel Criteria(params ColumnFilterCriteriaModel[] filters) =>
            new DynamicFilterCriteriaModel { Filters = filters.ToList() };

        private static ColumnFilterCriteriaModel F(OperatorValueEnum op, object value) =>
            new ColumnFilterCriteriaModel { ColumnName = "Name", Operator = op, Value = value };

        [Fact]
        public void Paging_PageAndSizeStartAtOne()
        {
            // With replaces the list set by the initializer, so only the paging values are under
            // test here; 1 is the lowest value that passes for each.
            Assert.Empty(Validate(new DynamicFilterCriteriaModel { Filters = { }, PageNumber = 1, PageSize = 1 }.With(F(OperatorValueEnum.Equal, "a"))));
            Assert.Equal(new[] { "PageNumber" }, Validate(Criteria(F(OperatorValueEnum.Equal, "a")).Paged(0, 10)));
            Assert.Equal(new[] { "PageSize" }, Validate(Criteria(F(OperatorValueEnum.Equal, "a")).Paged(1, 0)));
        }

        [Fact]
        public void Filters_RequiredNotEmpty_EachItemAndNestedGroupsChecked()
        {
            var nestedOk = new DynamicFilterCriteriaModel { Filters = new List<ColumnFilterCriteriaModel> { F(OperatorValueEnum.Contains, "x") } };
            var nestedEmpty = new DynamicFilterCriteriaModel { Filters = new List<ColumnFilterCriteriaModel>() };

            // TryValidateObject does not descend into list items or nested models, so errors of
            // single filters and of nested groups have to surface under the outer Filters member,
            // as the assertions below expect. A group value with the Multiple operator passes.
            Assert.Empty(Validate(Criteria(F(OperatorValueEnum.Equal, "a"), F(OperatorValueEnum.Multiple, nestedOk))));
            Assert.Equal(new[] { "Filters" }, Validate(new DynamicFilterCriteriaModel()));
            Assert.Equal(new[] { "Filters" }, Validate(Criteria()));
            // grupa z operatorem prostym, wartość prosta z operatorem grupy, pusta grupa
            Assert.Equal(new[] { "Filters" }, Validate(Criteria(F(OperatorValueEnum.Equal, nestedOk))));
            Assert.Equal(new[] { "Filters" }, Validate(Criteria(F(OperatorValueEnum.Filter, "a"))));
            Assert.Equal(new[] { "Filters" }, Validate(Criteria(F(OperatorValueEnum.Filter, nestedEmpty))));
            // 99 is cast into the enum without being one of its named members, and that value is
            // also reported under Filters.
            Assert.Equal(new[] { "Filters" }, Validate(Criteria(F((OperatorValueEnum)99, "a"))));
        }
    }

    internal static class CriteriaExt
    {
        public static DynamicFilterCriteriaModel With(this DynamicFilterCriteriaModel m, params ColumnFilterCriteriaModel[] f) { m.Filters = f.ToList(); return m; }
        public static DynamicFilterCriteriaModel Paged(this DynamicFilterCriteriaModel m, int page, int size) { m.PageNumber = page; m.PageSize = size; return m; }
    }
}
