/*
 * Report function that translates text into a given language through the translation service,
 * either as a whole or word by word. Evaluate checks the operands and resolves the service from
 * the container on each call. It then either passes the full text to the service or lets
 * TranslateWords split the text, translate each word and keep the separators in place. Missing
 * text or a missing language gives an empty string, and failures come back as the exception
 * message.
 */
using DevExpress.XtraReports.Expressions;
using Lorvomex.WebAPI.Module.RepX.Services;
using System;
using System.Linq;
using System.Text;
using Unity;
using Unity.Resolution;

namespace Lorvomex.WebAPI.Module.RepX.Customization.Functions
{
    internal class TranslateText : ReportCustomFunctionOperatorBase
    {
        private readonly IUnityContainer unityContainer;

        /// <summary>
        /// Category to which a function relates
        /// </summary>
        public override string FunctionCategory => "Lorvomex";
        /// <summary>
        /// Min number of operands
        /// </summary>
        public override int MinOperandCount => 2;
        /// <summary>
        /// Max number of operands
        /// </summary>
        public override int MaxOperandCount => 3;

        public TranslateText(IUnityContainer unityContainer)
        {
            this.unityContainer = unityContainer;
        }

        /// <summary>
        /// Evaluate function
        /// </summary>
        /// <param name="operands"></param>
        /// <returns></returns>
        public override object Evaluate(params object[] operands)
        {
            string text = operands?.Length > 0 ? operands[0]?.ToString() : null;
            // Both text and language are required; if either is missing the result is an empty
            // string rather than an error.
            if (string.IsNullOrEmpty(text))
                return string.Empty;

            string localization = operands?.Length > 1 ? operands[1]?.ToString() : null;
            if (string.IsNullOrEmpty(localization))
                return string.Empty;

            bool translateEveryWord = false;
            if (operands?.Length > 2)
            {
                // Optional third operand; text that does not parse as a boolean leaves word mode
                // off.
                bool.TryParse(operands[2]?.ToString(), out translateEveryWord);
            }

            try
            {
                var translateService = unityContainer.Resolve<ITranslateTextService>();
                if (translateEveryWord)
                {
                    return TranslateWords(translateService, text, localization);
                }

                return translateService.Translate(text, localization);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Scans the text once, treating space, comma, period and colon as separators; termStart
        /// holds the start index of the current word, or -1 between words. Example: "Net, total."
        /// calls Translate for "Net" and "total" and yields translated Net, comma, space,
        /// translated total, period.
        /// </summary>
        private string TranslateWords(ITranslateTextService translateService, string text, string localization)
        {
            var chars = new[] { ' ', ',', '.', ':' };
            StringBuilder result = new();
            int i = 0;
            int termStart = -1;
            while (i < text.Length)
            {
                var ch = text[i];
                if (chars.Any(x => x == ch))
                {
                    // A run of separators translates nothing, because no word is open between
                    // them.
                    if (termStart >= 0)
                    {
                        result.Append(translateService.Translate(text.Substring(termStart, i - termStart), localization));
                        termStart = -1;
                    }
                    result.Append(ch);
                }
                else
                {
                    if (termStart < 0)
                    {
                        termStart = i;
                    }
                }
                i++;
            }

            // Flushes the last word when the text does not end with a separator.
            if (termStart >= 0)
            {
                result.Append(translateService.Translate(text.Substring(termStart, i - termStart), localization));
                termStart = -1;
            }

            return result.ToString();
        }

        /// <summary>
        /// Description about function. Default text contains sygnature of function.
        /// </summary>
        public override string Description => $"{Name}(string text, string localization, bool translateEveryWord = false)\r\nTłumaczy tekst na podstawie definicji w bazie.\r\nParametr 'localization' określa docelowy język tłumaczenia.\r\nParametr 'translateEveryWord' powoduje, że wszystkie słowa są tłumaczone osobno.\r\n";
        /// <summary>
        /// A name of the function
        /// </summary>
        public override string Name => "TranslateText";
    }
}
