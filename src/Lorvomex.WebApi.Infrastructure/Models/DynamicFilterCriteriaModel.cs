/*
 * A filter request: a list of column conditions joined by one global operator, plus optional
 * paging and ordering, read from JSON. Attribute validation checks the properties, and Validate
 * adds no object-level errors of its own. Value equality covers every property, which Empty's
 * results rely on to compare equal to each other.
 */
using Newtonsoft.Json;
using Lorvomex.WebApi.Infrastructure.Enums;
using Lorvomex.WebApi.Infrastructure.ValidationAttributes;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Lorvomex.WebApi.Infrastructure.Extensions;

namespace Lorvomex.WebApi.Infrastructure.Models
{
    [JsonObject]
    public class DynamicFilterCriteriaModel : IValidatableObject, IEquatable<DynamicFilterCriteriaModel>
    {
        public DynamicFilterCriteriaModel()
        {
            
        }
        /// <summary>
        /// Rodzaj operatora globalnego 
        /// </summary>
        [JsonProperty(PropertyName = "globalOperator")]
        [EnumDataType(typeof(GlobalOperatorValueEnum))]
        [Required]
        public GlobalOperatorValueEnum GlobalOperator { get; set; } = GlobalOperatorValueEnum.AND;

        /// <summary>
        /// Filtry / lista obiektów filtrów warunku
        /// </summary>
        [JsonProperty(PropertyName = "filters")]
        [Required(ErrorMessage = "Brak filtra.")]
        [NotEmptyCollection]
        [ValidateEachItem]
        public List<ColumnFilterCriteriaModel> Filters { get; set; }

        /// <summary>
        /// Range skips null, so an omitted page number is valid. Only 0 or negatives are rejected.
        /// When serializing, a null value is left out of the JSON.
        /// </summary>
        [JsonProperty(PropertyName = "pageNumber", NullValueHandling = NullValueHandling.Ignore)]
        [Range(1, int.MaxValue, ErrorMessage = "Numer strony nie może być mniejszy niż 1.")]
        public int? PageNumber { get; set; }

        [JsonProperty(PropertyName = "pageSize", NullValueHandling = NullValueHandling.Ignore)]
        [Range(1, int.MaxValue, ErrorMessage = "Rozmiar strony nie może być mniejszy niż 1.")]
        public int? PageSize { get; set; }

        /// <summary>
        /// Left out of the JSON when null.
        /// </summary>
        [JsonProperty(PropertyName = "orderBy", NullValueHandling = NullValueHandling.Ignore)]
        public string[] OrderBy { get; set; }

        /// <summary>
        /// Derived classes can override this to add cross-property checks. The base returns no
        /// results, so only the attribute checks apply.
        /// </summary>
        public virtual IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            return Enumerable.Empty<ValidationResult>();
        }
        #region Overrides of Object

        public override bool Equals(object obj)
        {
            return this.Equals(obj as DynamicFilterCriteriaModel);
        }

        #endregion

        #region Implementation of IEquatable<DynamicFilterCriteriaModel>

        /// <summary>
        /// When both Filters are null or the same list they match, and when only one is null they
        /// do not. Otherwise the filters are compared in order with
        /// ColumnFilterCriteriaModel.Equals. OrderBy uses the default array comparer, which
        /// compares references. Two models each with new[] {"Id"} are therefore unequal, while two
        /// with OrderBy null are equal.
        /// </summary>
        public bool Equals(DynamicFilterCriteriaModel other)
        {
            return other != null && GlobalOperator == other.GlobalOperator &&
                   (ReferenceEquals(Filters, other.Filters) || (Filters != null && other.Filters != null && Filters.SequenceEqual(other.Filters))) &&
                   PageNumber == other.PageNumber && PageSize == other.PageSize && 
                   EqualityComparer<string[]>.Default.Equals(OrderBy, other.OrderBy);
        }

        #endregion

        #region GetHashCode

        /// <summary>
        /// Filters contributes a hash built from its elements, so equal filter sequences in
        /// different list instances hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(GlobalOperator, Filters.GetSequenceHashCode(), PageNumber, PageSize, OrderBy);
        }


        #endregion

        #region Operators

        /// <summary>
        /// Handles null operands before delegating to Equals(DynamicFilterCriteriaModel).
        /// </summary>
        public static bool operator ==(DynamicFilterCriteriaModel left, DynamicFilterCriteriaModel right)
        {
            return EqualityComparer<DynamicFilterCriteriaModel>.Default.Equals(left, right);
        }

        public static bool operator !=(DynamicFilterCriteriaModel left, DynamicFilterCriteriaModel right)
        {
            return !(left == right);
        }

        #endregion

        /// <summary>
        /// Metoda tworzy empty
        /// </summary>
        public static DynamicFilterCriteriaModel Empty()
        {
            // The result has an empty, non-null Filters list, GlobalOperator AND, and null paging
            // and ordering. By Equals, two results of Empty() are equal to each other.
            return new DynamicFilterCriteriaModel () {Filters = new List<ColumnFilterCriteriaModel>()};
        }
    }
}
