/*
 * Validation attribute that fails a member whose value is null or an ICollection with zero
 * elements, reporting the member name. Any other non-null value passes, so an IEnumerable that is
 * not an ICollection is never checked for emptiness.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Lorvomex.WebApi.Infrastructure.ValidationAttributes
{
    public class NotEmptyCollectionAttribute : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (value == null)
                return ValidationError(validationContext.MemberName);

            // Sprawdzamy, czy to kolekcja
            if (value is ICollection collection)
            {
                if (collection.Count == 0)
                    return ValidationError(validationContext.MemberName);
            }

            // Wartość niebędąca kolekcją jest uznawana za poprawną
            return ValidationResult.Success;
        }

        private ValidationResult ValidationError(String propName)
        {
            // A blank or whitespace ErrorMessage on the attribute falls back to the built-in
            // default text.
            var errorMessage = string.IsNullOrWhiteSpace(ErrorMessage) ? "Lista nie może być pusta." : ErrorMessage;
            return new ValidationResult(errorMessage, new[] { propName });
        }

    }
}
