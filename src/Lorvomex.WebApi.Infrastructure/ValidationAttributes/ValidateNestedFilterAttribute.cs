/*
 * Validation attribute for a filter value whose meaning depends on a sibling operator property
 * named in the constructor. The operator is read by reflection from the containing object, and the
 * value must be a DynamicFilterCriteriaModel exactly when the operator is Filter. In that case the
 * nested model is validated against all its own attributes, and any failures are folded into one
 * result on the member.
 */
using Lorvomex.WebApi.Infrastructure.Enums;
using Lorvomex.WebApi.Infrastructure.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace Lorvomex.WebApi.Infrastructure.ValidationAttributes
{
    public class ValidateNestedFilterAttribute : ValidationAttribute
    {
        private readonly string _operatorPropertyName;

        public ValidateNestedFilterAttribute(string operatorPropertyName)
        {
            _operatorPropertyName = operatorPropertyName;
        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (value == null)
                return ValidationResult.Success;

            var container = validationContext.ObjectInstance;
            var operatorProperty = container.GetType().GetProperty(_operatorPropertyName);
            // The named property must be of type OperatorValueEnum; otherwise validation aborts
            // with an exception rather than returning a result.
            if (operatorProperty.PropertyType != typeof(OperatorValueEnum))
                throw new ValidationException("");
            var operatorValue = (OperatorValueEnum)operatorProperty.GetValue(container);
            // Neither a filter group nor the Filter operator means there is nothing to check. Past
            // this line at least one of the two holds, so the next two checks catch a mismatch in
            // either direction.
            if (!(value is DynamicFilterCriteriaModel) && operatorValue != OperatorValueEnum.Filter)
                return ValidationResult.Success; // To nie jest grupa filtrów

            if (operatorValue != OperatorValueEnum.Filter)
                return new ValidationResult($"Grupy filtrów mogą być tylko wykorzystywane z operatorem: {OperatorValueEnum.Filter}.", new[] { validationContext.MemberName });

            if (!(value is DynamicFilterCriteriaModel))
                return new ValidationResult($"Wartość prosta nie może być zastosowana w przypadku wykorzystania operatora: {OperatorValueEnum.Filter}.", new[] { validationContext.MemberName });

            var filterValidationContext = new ValidationContext(value);
            var filterValidationResults = new List<ValidationResult>();
            if (Validator.TryValidateObject(value, filterValidationContext, filterValidationResults, validateAllProperties: true))
                return ValidationResult.Success;


            return new ValidationResult("Błąd w grupie filtrów:" + Environment.NewLine +
                string.Join($",{Environment.NewLine}", filterValidationResults.Select(r => r.ToString())),
                new[] { validationContext.MemberName });
        }
    }
}
