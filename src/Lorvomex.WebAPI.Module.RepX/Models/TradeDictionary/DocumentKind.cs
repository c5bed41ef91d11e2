
namespace Lorvomex.WebAPI.Module.RepX.Models.TradeDictionary
{
    /// <summary>
    /// Document-based counterpart of ProductKind's card fields. Here CardName is stored directly,
    /// while ProductKind derives it from Shortcut. DocumentBaseType is a numeric code and
    /// DocumentType a text one.
    /// </summary>
    public class DocumentKind
    {

        /// <summary>
        /// Id rodzaju towaru
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Nazwa rodzaju towaru wg którego tworzona jest karta towaru - używane przy tworzeniu kart towarów
        /// </summary>
        public string CardName { get; set; }

        /// <summary>
        /// Typ dokumetu handlu korzystającego z rodzaju towarów - uzywane to tworzenia karty towaru
        /// </summary>
        public short DocumentBaseType { get; set; }

        /// <summary>
        /// Typ dokumetu handlu korzystającego z rodzaju towarów - uzywane to tworzenia karty towaru
        /// </summary>
        public string DocumentType { get; set; }

        /// <summary>
        /// Seria dokumetu handlu korzystającego z rodzaju towarów - uzywane to tworzenia karty towaru
        /// </summary>
        public string DocumentSeries { get; set; }
    }
}
