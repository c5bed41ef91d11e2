namespace Lorvomex.WebAPI.Module.RepX.Services
{
    /// <summary>
    /// Wynik wyszukania pola własnego (nazwa wyświetlana w projektancie wydruku)
    /// </summary>
    public class GetCustomFieldResult
    {
        public string Name { get; set; }

        public bool IsActive { get; set; } = true;

        public bool IsDictionary { get; set; }

        /// <summary>
        /// True for both null and empty Name; the flags are not consulted.
        /// </summary>
        public bool IsEmpty => string.IsNullOrEmpty(Name);
    }
}
