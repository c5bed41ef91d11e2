/*
 * Reports, for a list of product codes, those whose product cannot be found, each with its place
 * in the list.
 */
using System;
using System.Collections.Generic;
using PrilaDex.WebAPI.Module.Common.DataAdapters;
using PrilaDex.WebAPI.Module.Common.Interfaces;
using PrilaDex.WebAPI.Module.Common.Models;

namespace PrilaDex.WebAPI.Module.Common.Services
{
    /// <summary>
    /// Sprawdza istnienie towarów pozycji dokumentu.
    /// </summary>
    public class PositionValidator : IPositionValidator
    {
        /// <summary>
        /// Lazy, so the data adapter is created only at the first code that needs a lookup.
        /// </summary>
        private readonly Lazy<IsExistDataAdapter> isExistDataAdapter;

        public PositionValidator(Lazy<IsExistDataAdapter> isExistDataAdapter)
        {
            this.isExistDataAdapter = isExistDataAdapter;
        }

        public IEnumerable<PositionValidationError> Validate(IEnumerable<string> codes)
        {
            var result = new List<PositionValidationError>();
            int index = 0;
            foreach (var code in codes ?? new string[0])
            {
                // Null or empty codes are skipped without a lookup; a product counts as missing
                // when IsProductExist returns 0 or less.
                if (!string.IsNullOrEmpty(code) && isExistDataAdapter.Value.IsProductExist(code) <= 0)
                    result.Add(new PositionValidationError { Index = index, Code = code });
                // Advanced for skipped codes too, so Index matches the code's position in the
                // input.
                index++;
            }
            return result;
        }
    }
}
