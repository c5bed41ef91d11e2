/*
 * Translates a text for a localization by looking it up in the lazily resolved translation
 * repository. When no translation is found, the original text is returned unchanged.
 */
using System;
using Lorvomex.WebAPI.Module.RepX.Repositories;

namespace Lorvomex.WebAPI.Module.RepX.Services
{
    public class TranslateTextService : ITranslateTextService
    {
        private readonly Lazy<ITranslationRepository> translationRepository;

        public TranslateTextService(Lazy<ITranslationRepository> translationRepository)
        {
            this.translationRepository = translationRepository;
        }

        public string Translate(string text, string localization)
        {
            var translationModel = translationRepository.Value.Retrieve(text, localization);

            if (translationModel is null)
            {
                // Falling back to the input means that an untranslated text is shown as given,
                // rather than as null.
                return text;
            }

            // A found translation is returned as stored, so a null TranslatedValue is returned as
            // null.
            return translationModel?.TranslatedValue;
        }
    }
}
