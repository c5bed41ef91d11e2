using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Lorvomex.WebApi.CurrencyExchange.Shared.Models
{
    /// <summary>
    /// Reprezentuje tabelę z ustawieniami "plików inicjalizujących"
    /// </summary>
    [Table("INIFILE", Schema = "HM")]
    public class Settings
    {
        /// <summary>
        /// File, Section and Key together address one row. The service matches all three when
        /// removing a row, and matches Key within its fixed file and section when reading one rate.
        /// </summary>
        [Column("plik")]
        [MaxLength(100)]
        public string File { get; set; }
        [Column("sekcja")]
        [MaxLength(100)]
        public string Section { get; set; }
        [Column("klucz")]
        [MaxLength(100)]
        public string Key { get; set; }
        [Column("napis")]
        [MaxLength(255)]
        public string Value { get; set; }
    }
}
