/*
 * Checks dimension input against the definitions held in the classification buffer. Each public
 * overload walks its input, looks definitions up by id or by code, and adds model state errors for
 * unknown definitions or for values missing from a definition's dictionary. The sales part of this
 * class shares the error messages, the buffer and the exists helper. Null lists and null items are
 * skipped rather than reported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http.ModelBinding;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Module.Common.Interfaces;
using PrilaDex.WebAPI.ObjectBuffer.Interfaces;
using PrilaDex.WebAPI.ObjectBuffer.Objects;

namespace PrilaDex.WebAPI.Module.Common.Services
{
    /// <summary>
    /// Walidator wymiarów modułu oparty na buforze klasyfikacji (definicje wymiarów i ich wartości słownikowe).
    /// </summary>
    public partial class ClassificationValidator : IClassificationValidator
    {
        /// <summary>
        /// Message templates for string.Format: the first two take the missing id or code, and the
        /// third takes the value first and then the definition code.
        /// </summary>
        private const string notFoundIdError = "Nie odnaleziono wymiaru o id: [{0}].";
        private const string notFoundCodeError = "Nie odnaleziono wymiaru o kodzie: [{0}].";
        private const string notFoundValueError = "Wartość [{0}] nie występuje w słowniku wymiaru o kodzie: [{1}].";

        private readonly IClassificationBuffer classificationBuffer;

        public ClassificationValidator(IClassificationBuffer classificationBuffer)
        {
            this.classificationBuffer = classificationBuffer;
        }

        /// <summary>Definicje wymiarów z bufora (wczytywane przy pierwszym użyciu).</summary>
        private Lazy<List<BufferedClassification>> classifications => new Lazy<List<BufferedClassification>>(() => classificationBuffer.GetClassifications());

        /// <summary>
        /// A code exists when the buffer returns a definition for it.
        /// </summary>
        private bool exists(string code) => classificationBuffer.GetClassification(code) != null;

        public void Validate(ref ModelStateDictionary modelState, List<FilterDimensionCriteria> dimensions, string prefix)
        {
            if (dimensions == null)
                return;
            // The definitions are fetched once for the whole list and matched by Oid against each
            // criterion's Id.
            var classifications = classificationBuffer.GetClassifications();
            for (int i = 0; i < dimensions.Count; i++)
            {
                var classification = classifications.FirstOrDefault(x => x.Oid == dimensions[i]?.Id);
                // A null criterion finds no match and adds no error. A criterion whose Id matches
                // no definition is reported on its Id key; otherwise its dictionary value is
                // checked.
                if (dimensions[i] != null && classification == null)
                    modelState.AddModelError($"{prefix}[{i}].{nameof(FilterDimensionCriteria.Id)}", string.Format(notFoundIdError, dimensions[i].Id));
                else if (classification != null)
                    validateValue(modelState, $"{prefix}[{i}].{nameof(FilterDimensionCriteria.DictionaryValue)}", classification, dimensions[i].DictionaryValue);
            }
        }

        public void Validate(ref ModelStateDictionary modelState, Dimension dimension)
        {
            // An empty prefix gives plain "Code" and "DictionaryValue" keys, while the list
            // overload adds a "[i]." prefix.
            validate(modelState, string.Empty, dimension);
        }

        public void Validate(ref ModelStateDictionary modelState, List<Dimension> dimensions)
        {
            if (dimensions == null)
                return;
            for (int i = 0; i < dimensions.Count; i++)
                validate(modelState, $"[{i}].", dimensions[i]);
        }

        private void validate(ModelStateDictionary modelState, string prefix, Dimension dimension)
        {
            if (dimension == null)
                return;
            var classification = classificationBuffer.GetClassification(dimension.Code);
            // An unknown code records an error on Code. Otherwise the dictionary value is checked
            // against the definition's dictionary, or the plain value when the dictionary value is
            // null, and any error is keyed on DictionaryValue.
            if (classification == null)
                modelState.AddModelError(prefix + nameof(Dimension.Code), string.Format(notFoundCodeError, dimension.Code));
            else
                validateValue(modelState, prefix + nameof(Dimension.DictionaryValue), classification, dimension.DictionaryValue ?? dimension.Value);
        }

        private static void validateValue(ModelStateDictionary modelState, string key, BufferedClassification classification, string value)
        {
            // A value passes when it is empty, when the definition has no dictionary entries, or
            // when it equals either a key or a mapped entry. For a dictionary {"A": "Alpha"}, both
            // "A" and "Alpha" pass and "B" is reported.
            if (!string.IsNullOrEmpty(value) && classification.Values?.Count > 0 && !classification.Values.ContainsKey(value) && !classification.Values.ContainsValue(value))
                modelState.AddModelError(key, string.Format(notFoundValueError, value, classification.Code));
        }
    }
}
