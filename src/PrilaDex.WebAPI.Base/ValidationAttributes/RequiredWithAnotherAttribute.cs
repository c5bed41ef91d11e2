/*
 * Validation attribute that makes the annotated property mandatory only while another named
 * property of the same object is non-null; AllowMultiple lets one property depend on several
 * partners.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace PrilaDex.WebAPI.Base.ValidationAttributes
{
    /// <summary>
    /// Konstruktor główny: [RequiredWithAnother(nameof(property2))].
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class RequiredWithAnotherAttribute : ValidationAttribute
    {
        private readonly string _propName;

        public RequiredWithAnotherAttribute(string propertyName)
        {
            _propName = propertyName;
        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (value == null)
            {
                // GetProperty looks the name up on the object's runtime type, and a name that
                // matches no public property makes the check pass silently.
                var relatedProperty = validationContext.ObjectInstance.GetType().GetProperty(_propName);

                if (relatedProperty == null) return ValidationResult.Success;

                var isRelatedPropertyValue = relatedProperty.GetValue(validationContext.ObjectInstance, null);

                // With [RequiredWithAnother(nameof(B))] on A, the check fails on A when A is null
                // and B is set; it passes when both are null or when A is set.
                if (isRelatedPropertyValue != null)
                {
                    var err = string.IsNullOrWhiteSpace(ErrorMessage)
                        ? $"Właściwość {validationContext.MemberName} musi być wypełniona, gdy właściwość {_propName} jest wypełniona."
                        : ErrorMessage;

                    return new ValidationResult(err, new[] { validationContext.MemberName });
                }
            }

            return ValidationResult.Success;
        }
    }
}
