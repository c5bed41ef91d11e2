/*
 * One filter condition: a column name, a comparison operator and a right-hand value, read from
 * JSON under the lowercase names. Instances compare by value, so lists of them can be matched
 * element by element.
 */
using Newtonsoft.Json;
using Lorvomex.WebApi.Infrastructure.Enums;
using Lorvomex.WebApi.Infrastructure.ValidationAttributes;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Lorvomex.WebApi.Infrastructure.Models
{
    [JsonObject]
    public class ColumnFilterCriteriaModel : IEquatable<ColumnFilterCriteriaModel>
    {
        /// <summary>
        /// nazwa kolumny
        /// </summary>
        [JsonProperty(PropertyName = "columnName")]
        public string ColumnName { get; set; }

        /// <summary>
        /// rodzaj operatora
        /// </summary>
        [JsonProperty(PropertyName = "operator")]
        [Required(ErrorMessage = "Operator jest wymagany.")]
        [EnumDataType(typeof(OperatorValueEnum))]
        public OperatorValueEnum Operator { get; set; }

        /// <summary>
        /// prawa strona operatora
        /// </summary>
        [JsonProperty(PropertyName = "value")]
        [ValidateNestedFilter("Operator")]
        public object Value { get; set; }



        #region Overrides of Object

        public override bool Equals(object obj)
        {
            return this.Equals(obj as ColumnFilterCriteriaModel);
        }

        #endregion

        #region Implementation of IEquatable<ColumnFilterCriteriaModel>

        /// <summary>
        /// Requires a non-null other, the same ColumnName by ordinal string comparison, and the
        /// same Operator. Value is compared through its own Equals, so boxed numbers or strings
        /// with equal contents match.
        /// </summary>
        public bool Equals(ColumnFilterCriteriaModel other)
        {
            return other != null && ColumnName == other.ColumnName && Operator == other.Operator &&
                   EqualityComparer<object>.Default.Equals(Value, other.Value);
        }

        #endregion

        #region GetHashCode

        /// <summary>
        /// Hashes exactly the fields Equals compares, so equal instances give equal hashes as long
        /// as Value's GetHashCode agrees with its Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(ColumnName, Operator, Value);
        }

        #endregion

        #region Operators

        /// <summary>
        /// The default comparer treats two nulls as equal and one null as unequal, and otherwise
        /// calls Equals(ColumnFilterCriteriaModel). This keeps == from throwing on null operands.
        /// </summary>
        public static bool operator ==(ColumnFilterCriteriaModel left, ColumnFilterCriteriaModel right)
        {
            return EqualityComparer<ColumnFilterCriteriaModel>.Default.Equals(left, right);
        }

        public static bool operator !=(ColumnFilterCriteriaModel left, ColumnFilterCriteriaModel right)
        {
            return !(left == right);
        }

        #endregion
    }
}
