/*
 * Validation attribute that fails on null and on ICollection values with a Count of zero; any
 * other non-null value passes unchecked.
 */
using System.ComponentModel.DataAnnotations;

namespace PrilaDex.WebAPI.Base.ValidationAttributes
{
    public class NotEmptyCollectionAttribute : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (value == null) return ValidationError(validationContext.MemberName);

            // Only ICollection exposes Count, so an empty list or array fails, while a lazily
            // built IEnumerable that is not a collection passes even when empty.
            if (value is System.Collections.ICollection collection)
                return collection.Count > 0 ? ValidationResult.Success : ValidationError(validationContext.MemberName);

            return ValidationResult.Success;
        }

        private ValidationResult ValidationError(string propName)
        {
            // A non-blank ErrorMessage set on the attribute replaces the default text.
            var err = string.IsNullOrWhiteSpace(ErrorMessage)
                ? $"Lista nie może być pusta."
                : ErrorMessage;
            return new ValidationResult(err, new[] { propName });
        }
    }
}
