/*
 * Exception that wraps a Web API model state dictionary under a fixed validation-failure message.
 * Callers can test the collected error messages for two specific error texts, and ToString renders
 * every error as text.
 */
using System;
using System.Linq;
using System.Web.Http.ModelBinding;

namespace PrilaDex.WebAPI.Core.Exceptions
{
    public class ModelStateIsInvalidException : System.Exception
    {
        public const string SwaggerDescription = "W przypadku gdy model jest niepoprawny.";

        private const string ERROR_BTRV = "Błąd BTRV nr: -1";
        private const string ERROR_771 = "Metoda zwróciła błąd [771].";

        public ModelStateIsInvalidException(ModelStateDictionary modelState) : base("Błąd walidacji wykonania operacji.")
        {
            ModelState = modelState;
        }

        /// <summary>
        /// True when any non-empty error message contains the BTRV error text, and false for null
        /// or empty state. Because this is a substring match, longer messages that embed the text
        /// also count.
        /// </summary>
        public bool IsBtrv1()
        {
            if (ModelState == null || !ModelState.Values.Any())
            {
                return false;
            }

            return ModelState.Values.Where(x => x.Errors != null).SelectMany(x => x.Errors)
                .Where(x => !string.IsNullOrEmpty(x.ErrorMessage))
                .Any(x => x.ErrorMessage.Contains(ERROR_BTRV));
        }

        public bool Is771()
        {
            if (ModelState == null || !ModelState.Values.Any())
            {
                return false;
            }

            return ModelState.Values.Where(x => x.Errors != null).SelectMany(x => x.Errors)
                .Where(x => !string.IsNullOrEmpty(x.ErrorMessage))
                .Any(x => x.ErrorMessage.Contains(ERROR_771));
        }

        /// <summary>
        /// Overrides the base rendering, so the result holds only the errors and omits the
        /// exception type and stack trace. Each error becomes one "[key]: [message]" line, so key
        /// name with errors a and b gives "[name]: [a]", a newline, then "[name]: [b]".
        /// </summary>
        public override string ToString()
        {
            var errorMessage = string.Empty;

            if (ModelState == null)
            {
                return errorMessage;
            }

            foreach (var state in ModelState.Keys)
            {
                foreach (var modelError in ModelState[state].Errors)
                {
                    errorMessage = errorMessage + "[" + state + "]: [" + modelError.ErrorMessage + "]" + Environment.NewLine;
                }
            }

            // Drops the newline left after the last error. With no errors LastIndexOf returns -1,
            // so the empty string is kept.
            var lastIndexOf = errorMessage.LastIndexOf(Environment.NewLine, StringComparison.Ordinal);
            if (lastIndexOf >= 0)
            {
                errorMessage = errorMessage.Substring(0, lastIndexOf);
            }

            return errorMessage;
        }

        public ModelStateDictionary ModelState { get; private set; }
    }
}
