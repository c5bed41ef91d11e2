/*
 * Validation attribute for a sequence of ColumnFilterCriteriaModel items: each item is validated
 * against its own data-annotation attributes, and the failures from all items are merged into one
 * result on the member. A null value passes, while a value of any other type throws instead of
 * failing validation.
 */
using Lorvomex.WebApi.Infrastructure.Models;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Lorvomex.WebApi.Infrastructure.ValidationAttributes
{
    public class ValidateEachItemAttribute : ValidationAttribute
    {
        public ValidateEachItemAttribute()
        { }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (value == null)
                return ValidationResult.Success;

            var enumerableValue = value as IEnumerable<ColumnFilterCriteriaModel>;
            if (enumerableValue == null)
                throw new InvalidCastException("Atrybut walidacji ValidateEachItemAttribute może być zastosowany tylko do właściwości implementujących interfejs IEnumerable.");

            var validationResults = new List<ValidationResult>();

            // Sprawdzamy każdy element kolekcji
            var isSuccess = true;
            // Every item is validated even after an earlier failure, because &= does not
            // short-circuit and all errors collect in one shared list; the index only names each
            // item's context, e.g. "item[2]".
            foreach (var item in enumerableValue.Select((val, i) => new { val, i }))
            {
                var context = new ValidationContext(item.val)
                { MemberName = $"item[{item.i}]" };
                isSuccess &= Validator.TryValidateObject(item.val, context, validationResults, validateAllProperties: true);
            }

            if (isSuccess)
                return ValidationResult.Success;


            return new ValidationResult("Kolekcja zawiera błędne dane:" + Environment.NewLine +
                string.Join($",{Environment.NewLine}", validationResults.Select(r => r.ErrorMessage)),
                new[] { validationContext.MemberName });
        }
    }
}
