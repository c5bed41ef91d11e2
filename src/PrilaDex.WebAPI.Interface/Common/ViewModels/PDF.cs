using System;

namespace PrilaDex.WebAPI.Interface.Common.ViewModels
{
    /// <summary>
    /// Plik PDF wydruku
    /// </summary>
    public class PDF
    {
        /// <summary>
        /// Skrót SHA-1 zawartości pliku (Base64)
        /// </summary>
        public string Hash_SHA1 { get; set; }
        /// <summary>
        /// Zawartość pliku (Base64)
        /// </summary>
        public string ContentFile_Base64 { get; set; }
        /// <summary>
        /// Data utworzenia
        /// </summary>
        public DateTime CreateDate { get; set; }
    }
}
