using System;

namespace Lorvomex.WebAPI.Module.RepX.Abstractions
{
    public class DictionaryElement
    {
        /// <summary>
        /// A new element is active with Id 0, and Title, Description and Shortcut are empty strings
        /// rather than null.
        /// </summary>
        public DictionaryElement()
        {
            Id = 0;
            IsActive = true;
            Title = Description = Shortcut = string.Empty;
        }

        /// <summary>
        /// Numer wiersza
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Identyfikator GUID
        /// </summary>
        public Guid Guid { get; set; }

        /// <summary>
        /// Id słownika
        /// </summary>
        public int DictionaryId { get; set; }

        /// <summary>
        /// Nazwa
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Czy jest aktywny
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Numer konta
        /// </summary>
        public string AccountNo { get; set; }

        /// <summary>
        /// Uwagi
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Skrót
        /// </summary>
        public string Shortcut { get; set; }

        /// <summary>
        /// Pozycja w słowniku
        /// </summary>
        public int Position { get; set; }
    }
}
