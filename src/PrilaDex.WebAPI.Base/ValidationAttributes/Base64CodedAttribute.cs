/*
 * Validation attribute requiring a Base64 string: non-string values, and strings that
 * Base64Extensions.IsBase64Decodable rejects, fail with a message naming the member.
 */
using PrilaDex.WebAPI.Base.Extensions;
using System.ComponentModel.DataAnnotations;

namespace PrilaDex.WebAPI.Base.ValidationAttributes
{
    public class Base64CodedAttribute : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // Null passes, so a mandatory Base64 member also needs [Required].
            if (value == null) return ValidationResult.Success;

            // A byte array or number fails here before any decoding is tried.
            if (!(value is string)) return Base64CodedValidationError(validationContext.MemberName);

            if (!Base64Extensions.IsBase64Decodable(value.ToString())) return Base64CodedValidationError(validationContext.MemberName);

            return ValidationResult.Success;
        }

        private static ValidationResult Base64CodedValidationError(string propName)
        {
            return new ValidationResult($"{propName} musi być zakodowane w formacie Base64.", new[] { propName });
        }
    }
}
