using PrilaDex.WebAPI.DAL;

namespace PrilaDex.WebAPI.Module.Common.Models
{
    /// <summary>
    /// Rodzaj ceny sprzedaży zdefiniowany w programie Handel.
    /// </summary>
    public partial class PriceTypeModel : IReadModel
    {
        public int PriceType { get; set; }
        public string Name { get; set; }
        public bool Active { get; set; }
    }
}
