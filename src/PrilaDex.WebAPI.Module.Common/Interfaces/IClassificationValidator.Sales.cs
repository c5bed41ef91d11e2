/*
 * Adds dimension checks for sales positions, aspect edits and lists of codes to the partial
 * classification validator. Errors go into the model state, or, for the single-code overload with
 * a value, are thrown as exceptions.
 */
using System.Collections.Generic;
using System.Web.Http.ModelBinding;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Interface.Common.ViewModels.Aspects;

namespace PrilaDex.WebAPI.Module.Common.Interfaces
{
    public partial interface IClassificationValidator
    {
        /// <summary>Sprawdza kod wymiaru i (dla wymiaru słownikowego) wartość słownikową; wyjątki DimensionNotFoundExcepetion, DimensionTypeMismatchException, DictionaryElementNotFoundException.</summary>
        void Validate(string code, ref string value, string dictionaryValue);
        /// <summary>
        /// ModelStateDictionary is passed by ref, so an implementation may replace the whole
        /// instance and not only add errors to it.
        /// </summary>
        void Validate(ref ModelStateDictionary modelState, List<PositionDimension> positionsDimensions);
        void Validate(ref ModelStateDictionary modelState, AspectPositionEdit aspectPosition);
        void Validate(ref ModelStateDictionary modelState, List<string> codes, string key);
        void Validate(ref ModelStateDictionary modelState, string code, string key);
    }
}
