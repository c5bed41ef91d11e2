/*
 * Text printed on a report; each value carries its Polish label through EnumPolishName.
 */
using PrilaDex.WebAPI.Interface.Attributes;

namespace Lorvomex.WebAPI.Interface.RepX.ViewModels
{
    /// <summary>
    /// Napis drukowany na raporcie RepX
    /// </summary>
    public enum enumRepXReportText
    {
        /// <summary>
        /// Explicit values keep the numbers 0 to 4 stable if members are reordered.
        /// </summary>
        [EnumPolishName("")]
        None = 0,
        [EnumPolishName("ORYGINAŁ")]
        Original = 1,
        [EnumPolishName("KOPIA")]
        Copy = 2,
        [EnumPolishName("ORYGINAŁ/KOPIA")]
        OriginalCopy = 3,
        [EnumPolishName("DUPLIKAT")]
        Duplicate = 4
    }
}
