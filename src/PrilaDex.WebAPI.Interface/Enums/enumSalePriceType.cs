using System.ComponentModel;

namespace PrilaDex.WebAPI.Interface.Enums
{
    /// <summary>
    /// Rodzaj ceny sprzedaży; opis jest nazwą ceny w programie Handel.
    /// </summary>
    public enum enumSalePriceType
    {
        /// <summary>Cena handlowa (domyślna)</summary>
        [Description("handlowa")]
        Handlowa = 0,
        /// <summary>Cena sprzedaży (domyślna)</summary>
        [Description("handlowa")]
        SalePrice = Handlowa,
        /// <summary>Cena sprzedaży 1</summary>
        [Description("cena 1")]
        PriceSalePrice1 = 1,
        /// <summary>Cena sprzedaży 2</summary>
        [Description("cena 2")]
        PriceSalePrice2 = 2,
        /// <summary>Cena sprzedaży 3</summary>
        [Description("cena 3")]
        PriceSalePrice3 = 3,
        /// <summary>Cena sprzedaży 4</summary>
        [Description("cena 4")]
        PriceSalePrice4 = 4,
    }
}
