using System;
using System.Drawing;

namespace PrilaDex.WebAPI.Configurator.Helpers
{
    /// <summary>
    /// Kolory wspólne dla siatek konfiguratora
    /// </summary>
    public sealed class StyleHelper
    {
        /// <summary>
        /// Created once, on first access, even when the first calls happen at the same time.
        /// </summary>
        private static readonly Lazy<StyleHelper> lazy = new Lazy<StyleHelper>(() => new StyleHelper());

        public static StyleHelper Instance => lazy.Value;

        private StyleHelper()
        {
        }

        /// <summary>
        /// Kolor tła zaznaczonego wiersza
        /// </summary>
        public Color FocusedRowColor { get; } = Color.FromArgb(0, 120, 212);

        /// <summary>
        /// Kolor czcionki zaznaczonego wiersza
        /// </summary>
        public Color FocusedRowFontColor { get; } = Color.White;
    }
}
