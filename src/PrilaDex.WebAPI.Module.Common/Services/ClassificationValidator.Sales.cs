/*
 * Checks dimension references used on sales documents against the classification definitions.
 * These are a code with an optional dictionary value, position dimensions, aspect split
 * dimensions, and lists of codes or single codes. The first overload throws for a missing or
 * mismatched definition and writes the resolved dictionary entry into its ref value. The others
 * add model state errors under keys that follow the request's property paths, and return without
 * errors for a null input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http.ModelBinding;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Interface.Common.ViewModels.Aspects;
using PrilaDex.WebAPI.Module.Common.Exceptions;

namespace PrilaDex.WebAPI.Module.Common.Services
{
    public partial class ClassificationValidator
    {
        /// <summary>
        /// The code matches case-insensitively. An empty dictionary value passes and leaves value
        /// unchanged. Otherwise the definition must have dictionary entries and must contain the
        /// given key, whose mapped entry replaces value; for example, a key "A" mapped to "Alpha"
        /// sets value to "Alpha".
        /// </summary>
        public void Validate(string code, ref string value, string dictionaryValue)
        {
            var classification = classifications.Value.FirstOrDefault(x => string.Equals(x.Code, code, StringComparison.OrdinalIgnoreCase));
            if (classification == null)
                throw new DimensionNotFoundExcepetion(code);
            if (string.IsNullOrEmpty(dictionaryValue))
                return;
            if (classification.Values == null || classification.Values.Count == 0)
                throw new DimensionTypeMismatchException(code);
            if (!classification.Values.TryGetValue(dictionaryValue, out var element))
                throw new DictionaryElementNotFoundException(code, dictionaryValue);
            value = element;
        }

        public void Validate(ref ModelStateDictionary modelState, List<PositionDimension> positionsDimensions)
        {
            if (positionsDimensions == null)
                return;
            // Null entries are skipped, and errors are keyed as "[i].Code" using the entry's index
            // in the list.
            for (int i = 0; i < positionsDimensions.Count; i++)
                if (positionsDimensions[i] != null && !exists(positionsDimensions[i].Code))
                    modelState.AddModelError($"[{i}].{nameof(PositionDimension.Code)}", string.Format(notFoundCodeError, positionsDimensions[i].Code));
        }

        /// <summary>Wymiar DimN rozksięgowania musi mieć definicję o indeksie N wśród klasyfikacji aspektów.</summary>
        public void Validate(ref ModelStateDictionary modelState, AspectPositionEdit aspectPosition)
        {
            if (aspectPosition?.Splits == null)
                return;
            for (int i = 0; i < aspectPosition.Splits.Count; i++)
            {
                var split = aspectPosition.Splits[i];
                if (split == null)
                    continue;
                // DimN is checked only against how many definitions exist, not against its id.
                // With 3 definitions, Dim0 to Dim2 pass whatever they hold, while a non-null Dim3
                // is reported under "Splits[i].Dim3" with its id in the message.
                var dims = new int?[] { split.Dim0, split.Dim1, split.Dim2, split.Dim3, split.Dim4, split.Dim5, split.Dim6, split.Dim7, split.Dim8, split.Dim9 };
                for (int d = 0; d < dims.Length; d++)
                    if (dims[d] != null && d >= classifications.Value.Count)
                        modelState.AddModelError($"{nameof(AspectPositionEdit.Splits)}[{i}].Dim{d}", string.Format(notFoundIdError, dims[d]));
            }
        }

        public void Validate(ref ModelStateDictionary modelState, List<string> codes, string key)
        {
            if (codes == null)
                return;
            // Each entry is looked up by code, and a miss is recorded under the given key with the
            // index added, such as "Codes[2]".
            for (int i = 0; i < codes.Count; i++)
                if (!exists(codes[i]))
                    modelState.AddModelError($"{key}[{i}]", string.Format(notFoundCodeError, codes[i]));
        }

        public void Validate(ref ModelStateDictionary modelState, string code, string key)
        {
            // A null or empty code counts as valid, so an optional single code needs no separate
            // check.
            if (!string.IsNullOrEmpty(code) && !exists(code))
                modelState.AddModelError(key, string.Format(notFoundCodeError, code));
        }
    }
}
